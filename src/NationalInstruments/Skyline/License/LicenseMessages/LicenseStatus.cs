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
        NoOrInvalidLicense,

        /// <summary>
        /// Feature is licensed.
        /// </summary>
        [EnumMember(Value = "LICENSED")]
        Valid,

        /// <summary>
        /// Feature's trial has expired.
        /// </summary>
        [EnumMember(Value = "TRIAL_EXPIRED")]
        TrialExpired,

        /// <summary>
        /// The license status could not be read.
        /// </summary>
        [EnumMember(Value = "ERROR")]
        Error
    }
}
