using System.Runtime.Serialization;

namespace NationalInstruments.Skyline.License.LicenseMessages
{
    /// <summary>
    /// Enumeration values describing a request to start a demo of a license-locked feature.
    /// </summary>
    public enum DemoStartMode
    {
        /// <summary>
        /// Check out demos of all components when none of them is licensed.
        /// </summary>
        [EnumMember(Value = "CHECKOUT_ALL_IF_NO_LICENSES")]
        CheckoutAllIfNoLicenses,

        /// <summary>
        /// Check out a demo of each component that is not licensed.
        /// </summary>
        [EnumMember(Value = "CHECKOUT_INDIVIDUALLY_IF_NO_LICENSE")]
        CheckoutIndividuallyIfNoLicense,

        /// <summary>
        /// Don't start the demo.
        /// </summary>
        [EnumMember(Value = "DO_NOT_BEGIN_DEMO")]
        CheckoutNone
    }
}
