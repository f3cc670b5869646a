using System.Runtime.Serialization;

namespace NationalInstruments.Skyline.License.LicenseMessages
{
    /// <summary>
    /// Enumeration values describing the license status of a license-locked feature.
    /// </summary>
    public enum LicenseStatus
    {
       /// <summary>
       /// Feature is not licensed.
       /// </summary>
        [EnumMember(Value = "NOT_LICENSED")]
        NotLicensed,

        /// <summary>
        /// Feature is licensed.
        /// </summary>
        [EnumMember(Value = "LICENSED")]
        Licensed,

        /// <summary>
        /// Written on the wire as the text code "DEMO", not as its number, so renaming the member
        /// leaves exchanged messages unchanged.
        /// </summary>
        [EnumMember(Value = "DEMO")]
        Demo,

        /// <summary>
        /// Feature is running as a full demo.
        /// </summary>
        [EnumMember(Value = "FULL_DEMO")]
        FullDemo
    }
}
