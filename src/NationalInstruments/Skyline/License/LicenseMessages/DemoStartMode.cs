using System.Runtime.Serialization;

namespace NationalInstruments.Skyline.License.LicenseMessages
{
    /// <summary>
    /// Enumeration values describing a request to start a demo of a license-locked feature.
    /// </summary>
    public enum DemoStartMode
    {
        /// <summary>
        /// Begin a demo of any version.
        /// </summary>
        [EnumMember(Value = "BEGIN_ANY_DEMO")]
        BeginAnyDemo,

        /// <summary>
        /// Begin a demo only of this version.
        /// </summary>
        [EnumMember(Value = "BEGIN_SAME_VERSION_DEMO")]
        BeginSameVersionDemo,

        /// <summary>
        /// Don't start the demo.
        /// </summary>
        [EnumMember(Value = "DO_NOT_BEGIN_DEMO")]
        DoNotBeginDemo
    }
}
