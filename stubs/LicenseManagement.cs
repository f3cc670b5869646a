// Stand-in for the maker's license manager library, which can't be had. It stands in for a license
// server and always refuses: every checkout comes back as no or invalid license, not from a server,
// with no expiry date. No setting, key, date or call makes it grant a license.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.LicenseManagement {
  public enum CheckoutStatus {
    nival_status_no_or_invalid_license,
    nival_status_valid,
    nival_status_trial_expired,
    nival_status_error
  }

  public enum DemoStartMode {
    CheckoutAllIfNoLicenses,
    CheckoutIndividuallyIfNoLicense,
    CheckoutNone
  }

  /// <summary>
  /// A manager that grants nothing compares no versions, so the text is not kept.
  /// </summary>
  public class Version {
    public Version(string version) {
    }
  }

  public class CheckoutRequest {
    public CheckoutRequest(string name, Version version) : this(name, version, null) {
    }

    public CheckoutRequest(string name, Version version, string clientId) {
      ClientId = clientId;
    }

    public string ClientId { get; }
  }

  public class CheckoutResults {
    private readonly Dictionary<CheckoutRequest, CheckoutStatus> _statuses;

    internal CheckoutResults(IEnumerable<CheckoutRequest> requests) {
      _statuses = requests.ToDictionary(request => request, request => CheckoutStatus.nival_status_no_or_invalid_license);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a request that these results don't hold.
    /// </summary>
    public CheckoutStatus GetStatus(CheckoutRequest request) {
      return _statuses[request];
    }

    public bool IsCheckoutFromServer(CheckoutRequest request) {
      return false;
    }

    public DateTime? WhenDoesSuccessExpire(CheckoutRequest request) {
      return null;
    }
  }

  public class Client {
    public Client(CultureInfo culture) {
    }

    /// <summary>
    /// There is no license information to reload.
    /// </summary>
    public void ReloadLicenseInformation() {
    }

    public CheckoutResults Checkout(IEnumerable<CheckoutRequest> requests, DemoStartMode demoStartMode) {
      return new CheckoutResults(requests);
    }

    public CheckoutResults CheckoutUsingServerProduct(IEnumerable<CheckoutRequest> requests) {
      return new CheckoutResults(requests);
    }

    public void CheckinUsingServerProduct(IEnumerable<CheckoutRequest> requests) {
    }
  }
}
