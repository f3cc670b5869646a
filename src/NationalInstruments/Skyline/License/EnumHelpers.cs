/*
 * Translates demo-start modes and license statuses between the message-bus enums and the
 * license-management library's enums, using two fixed lookup tables. Demo modes are looked up
 * forward by key. Checkout statuses are looked up backward by searching the status table's values.
 * When a value has no entry, each direction falls back to its most restrictive member.
 */
using System.Collections.Generic;
using System.Linq;
using LicenseMessages = NationalInstruments.Skyline.License.LicenseMessages;

namespace NationalInstruments.Skyline.License {
  internal static class EnumHelpers {
    /// <summary>
    /// A message value that is not in the table is treated as CheckoutNone, so an unrecognized mode
    /// asks for no demo checkout.
    /// </summary>
    public static LicenseManagement.DemoStartMode GetLicenseManagerDemoStartMode(LicenseMessages.DemoStartMode licenseServiceDemoStartMode) {
      if (!StartDemoEnumMap.TryGetValue(licenseServiceDemoStartMode, out var mode)) return LicenseManagement.DemoStartMode.CheckoutNone;
      return mode;
    }

    public static LicenseMessages.LicenseStatus GetLicenseServiceLicenseStatus(LicenseManagement.CheckoutStatus licenseManagerCheckoutStatus) {
      // Reverse lookup by linear search over the four pairs. The library values are distinct, so
      // First finds the single matching key: for example, nival_status_trial_expired yields
      // TrialExpired. Any unmatched status reports NoOrInvalidLicense.
      if (!LicenseStatusEnumMap.ContainsValue(licenseManagerCheckoutStatus)) return LicenseMessages.LicenseStatus.NoOrInvalidLicense;
      return LicenseStatusEnumMap.First(x => x.Value == licenseManagerCheckoutStatus).Key;
    }

    private static readonly Dictionary<LicenseMessages.DemoStartMode, LicenseManagement.DemoStartMode> StartDemoEnumMap = new Dictionary<LicenseMessages.DemoStartMode, LicenseManagement.DemoStartMode> {
      {
        LicenseMessages.DemoStartMode.CheckoutAllIfNoLicenses,
        LicenseManagement.DemoStartMode.CheckoutAllIfNoLicenses
      }, {
        LicenseMessages.DemoStartMode.CheckoutIndividuallyIfNoLicense,
        LicenseManagement.DemoStartMode.CheckoutIndividuallyIfNoLicense
      }, {
        LicenseMessages.DemoStartMode.CheckoutNone,
        LicenseManagement.DemoStartMode.CheckoutNone
      }
    };

    /// <summary>
    /// Read only in the library-to-message direction; if a library value were repeated under two
    /// keys, the reverse lookup would become ambiguous.
    /// </summary>
    private static readonly Dictionary<LicenseMessages.LicenseStatus, LicenseManagement.CheckoutStatus> LicenseStatusEnumMap = new Dictionary<LicenseMessages.LicenseStatus, LicenseManagement.CheckoutStatus> {
      {
        LicenseMessages.LicenseStatus.NoOrInvalidLicense,
        LicenseManagement.CheckoutStatus.nival_status_no_or_invalid_license
      }, {
        LicenseMessages.LicenseStatus.Valid,
        LicenseManagement.CheckoutStatus.nival_status_valid
      }, {
        LicenseMessages.LicenseStatus.TrialExpired,
        LicenseManagement.CheckoutStatus.nival_status_trial_expired
      }, {
        LicenseMessages.LicenseStatus.Error,
        LicenseManagement.CheckoutStatus.nival_status_error
      }
    };
  }
}
