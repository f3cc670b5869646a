/*
 * Answers license-status queries for components and keeps recent per-component results in a
 * process-wide dictionary for a few seconds, so repeated queries skip the license manager.
 * GetComponentsStatuses takes fresh cache entries where it can, sends all remaining components in
 * one batched checkout while holding a lock on the cache, and writes those results into both its
 * answer and the cache. The per-user check-out and check-in methods build one library request for
 * each component and user pair and call the shared client directly, leaving the cache untouched.
 * GetRemainingLicensedDays and EnumHelpers convert library results into message fields for both
 * paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.LicenseManagement;
using LicenseMessages = NationalInstruments.Skyline.License.LicenseMessages;
using Version = NationalInstruments.LicenseManagement.Version;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Errors;

namespace NationalInstruments.Skyline.License {
  internal static class LicenseManagerCache {
    /// <summary>
    /// Returns null on success, with componentResults in the same order as componentRequests. If a
    /// KeyNotFoundException is raised during the checkout, it returns an InternalServiceError and
    /// componentResults stays as the empty list assigned at entry.
    /// </summary>
    public static Error GetComponentsStatuses(
      IEnumerable<LicenseMessages.ComponentStatusRequest> componentRequests,
      LicenseManagement.DemoStartMode demoStartMode,
      out List<LicenseMessages.ComponentStatus> componentResults
    ) {
      componentResults = new List<LicenseMessages.ComponentStatus>();
      LicenseMessages.ComponentStatusRequest[]
        componentRequestArray = componentRequests.ToArray();
      var neededComponentStatuses = new List<LicenseMessages.ComponentStatus>();
      var checkOutRequests = new List<IndexedCheckOutRequest>();

      // The lock covers both the cache scan and the checkout, so callers of this method run one at
      // a time and cannot interleave reads and writes of cache entries.
      lock (CachedComponents) {
        for (var requestIndex = 0; requestIndex < componentRequestArray.Length; requestIndex++) {
          var request = componentRequestArray[requestIndex];
          // A cached status is reused only if it is not expired and either the caller asked for
          // CheckoutNone or the cached status is not NoOrInvalidLicense. This stops a cached
          // failure from answering a request that may start a demo.
          if (CachedComponents.TryGetValue(request, out var stat)
            && stat.IsCompatibleDemoMode(demoStartMode)
            && !stat.IsExpired()) neededComponentStatuses.Add(stat.Status);
          else {
            // Index records the position in the answer list so the batch result can be written
            // back to the matching placeholder; a request repeated in the input is queued once for
            // each occurrence.
            checkOutRequests.Add(new IndexedCheckOutRequest {
              CheckOutRequest = new CheckoutRequest(request.Name, new Version(request.Version)),
              Index = requestIndex
            });
            // Placeholder holding only name and version, filled in after the checkout; it keeps
            // neededComponentStatuses aligned index for index with componentRequestArray.
            neededComponentStatuses.Add(new LicenseMessages.ComponentStatus {
              Name = request.Name,
              Version = request.Version
            });
          }

        }

        if (checkOutRequests.Any())
          try {
            // License information is reloaded before every batch, and only when at least one
            // component missed the cache.
            NilmClient.ReloadLicenseInformation();
            var checkOutResults = NilmClient.Checkout(checkOutRequests.Select(x => x.CheckOutRequest), demoStartMode);

            foreach (var indexedRequest in checkOutRequests) {
              var checkOutRequest = indexedRequest.CheckOutRequest;
              var requestIndex = indexedRequest.Index;
              var serviceResult = neededComponentStatuses[requestIndex];
              var checkOutStatus = checkOutResults.GetStatus(checkOutRequest);
              serviceResult.Status = EnumHelpers.GetLicenseServiceLicenseStatus(checkOutStatus);
              serviceResult.RemainingDays = GetRemainingLicensedDays(checkOutRequest, checkOutResults, checkOutStatus);
              serviceResult.IsServerCheckout = checkOutResults.IsCheckoutFromServer(checkOutRequest);
              // Stored under the original request, so a later request with the same name and
              // version finds this entry through ComponentStatusRequestComparer; the timestamp is
              // taken at this point.
              CachedComponents[componentRequestArray[requestIndex]] = new TimeStampedComponentStatus(serviceResult);
            }

          } catch (KeyNotFoundException) {
            // Entries already written to the cache earlier in this loop stay there even though the
            // partial answer is discarded.
            return new Error(SkylineErrorCodes.InternalServiceError);
          }
      }

      componentResults = neededComponentStatuses;
      return null;
    }

    /// <summary>
    /// Builds a component-major cross product: with components A and B and users u1 and u2, the
    /// four requests are A/u1, A/u2, B/u1, B/u2. The users sequence is copied to a list once so it
    /// can be walked again for each component.
    /// </summary>
    public static void CheckOutUserLicenses(IEnumerable<LicenseMessages.ComponentStatusRequest> componentRequests,
      IEnumerable<string> users,
      out List<LicenseMessages.UserComponentStatus> successes,
      out List<LicenseMessages.UserComponentStatus> failures) {
      var licenseRequests = new List<LicenseRequest>();
      var userList = users.ToList();

      foreach (var request in componentRequests)
        foreach (var user in userList) {
          licenseRequests.Add(new LicenseRequest {
            ServiceRequest = request,
            CheckOutRequest = new CheckoutRequest(request.Name, new Version(request.Version), user)
          });
        }

      // Goes straight to the client without reading or taking the cache lock; each result is later
      // read back by its own request object.
      var checkOutResults = NilmClient.CheckoutUsingServerProduct(licenseRequests.Select(x => x.CheckOutRequest));

      successes = new List<LicenseMessages.UserComponentStatus>();
      failures = new List<LicenseMessages.UserComponentStatus>();
      foreach (var licenseRequest in licenseRequests) {
        var serviceRequest = licenseRequest.ServiceRequest;
        var checkOutRequest = licenseRequest.CheckOutRequest;
        var checkOutStatus = checkOutResults.GetStatus(checkOutRequest);
        var userStatus = new LicenseMessages.UserComponentStatus {
          User = checkOutRequest.ClientId,
          ComponentStatus = new LicenseMessages.ComponentStatus {
            Name = serviceRequest.Name,
            Version = serviceRequest.Version,
            Status = EnumHelpers.GetLicenseServiceLicenseStatus(checkOutStatus),
            RemainingDays = GetRemainingLicensedDays(checkOutRequest, checkOutResults, checkOutStatus),
            IsServerCheckout = checkOutResults.IsCheckoutFromServer(checkOutRequest)
          }
        };
        // Only the no-or-invalid status counts as a failure; every other status, including
        // trial-expired and error, is added to successes.
        if (checkOutStatus == CheckoutStatus.nival_status_no_or_invalid_license) failures.Add(userStatus);
        else successes.Add(userStatus);
      }
    }

    /// <summary>
    /// Uses the same component-by-user pairing as CheckOutUserLicenses, returns no outcome, and
    /// leaves cached component statuses unchanged.
    /// </summary>
    public static void CheckInUserLicenses(IEnumerable<LicenseMessages.ComponentStatusRequest> componentRequests,
      IEnumerable<string> users) {
      var licenseRequests = new List<CheckoutRequest>();
      var userList = users.ToList();

      foreach (var request in componentRequests) {
        foreach (var user in userList) {
          licenseRequests.Add(new CheckoutRequest(request.Name, new Version(request.Version), user));
        }
      }

      NilmClient.CheckinUsingServerProduct(licenseRequests);
    }

    private struct IndexedCheckOutRequest {
      public int Index;
      public CheckoutRequest CheckOutRequest;
    }

    /// <summary>
    /// Keys are matched by name and version through the custom comparer rather than by reference.
    /// </summary>
    private static readonly Dictionary<LicenseMessages.ComponentStatusRequest, TimeStampedComponentStatus> CachedComponents =
      new Dictionary<LicenseMessages.ComponentStatusRequest, TimeStampedComponentStatus>(new ComponentStatusRequestComparer());

    private class TimeStampedComponentStatus {
      public TimeStampedComponentStatus(LicenseMessages.ComponentStatus status) {
        _timestamp = DateTime.Now;
        Status = status;
      }

      public LicenseMessages.ComponentStatus Status { get; }

      /// <summary>
      /// An entry expires once more than CacheIntervalSec seconds have passed, or if the clock has
      /// moved backwards so elapsed time is negative. For example, an entry stored at t is reused
      /// at t+4s and refetched at t+6s.
      /// </summary>
      public bool IsExpired() {
        var secElapsed = (DateTime.Now - _timestamp).TotalSeconds;
        return secElapsed > CacheIntervalSec || secElapsed < 0;
      }

      /// <summary>
      /// Any cached status is acceptable for CheckoutNone; a demo-starting mode accepts a cached
      /// status only if it is not NoOrInvalidLicense.
      /// </summary>
      public bool IsCompatibleDemoMode(LicenseManagement.DemoStartMode demoStartMode) {
        return demoStartMode == LicenseManagement.DemoStartMode.CheckoutNone ||
          Status.Status != LicenseMessages.LicenseStatus.NoOrInvalidLicense;
      }

      private const int CacheIntervalSec = 5;
      private readonly DateTime _timestamp;

    }

    private struct LicenseRequest {
      public LicenseMessages.ComponentStatusRequest ServiceRequest;
      public CheckoutRequest CheckOutRequest;
    }

    /// <summary>
    /// One client is shared by every method here, created with the culture that is current when
    /// this class is initialized.
    /// </summary>
    private static readonly Client NilmClient = new Client(System.Globalization.CultureInfo.CurrentCulture);

    private class ComponentStatusRequestComparer : IEqualityComparer<LicenseMessages.ComponentStatusRequest> {
      public bool Equals(LicenseMessages.ComponentStatusRequest x, LicenseMessages.ComponentStatusRequest y) {
        if (x is null && y is null)
          return true;
        if (x is null || y is null)
          return false;

        return (x.Name == y.Name) && (x.Version == y.Version);
      }

      /// <summary>
      /// Combines the two parts as name hash times 17 plus version hash, with a null part hashing
      /// to 0, which matches Equals. The arithmetic wraps on overflow in C#'s default unchecked
      /// context, and a null request throws.
      /// </summary>
      public int GetHashCode(LicenseMessages.ComponentStatusRequest obj) {
        if (obj is null) throw new ArgumentNullException(nameof(obj));
        var hashNameIfNotNull = obj.Name?.GetHashCode() ?? 0;
        var hashVersionIfNotNull = obj.Version?.GetHashCode() ?? 0;
        return hashNameIfNotNull * 17 + hashVersionIfNotNull;
      }
    }

    /// <summary>
    /// Returns -1 for a no-or-invalid status, a missing expiry, or DateTime.MinValue. Otherwise it
    /// returns the whole days between the expiry, converted to local time to match DateTime.Now,
    /// and now: an expiry 2 days 20 hours ahead gives 2.
    /// </summary>
    private static int GetRemainingLicensedDays(CheckoutRequest checkOutRequest, CheckoutResults checkOutResults, CheckoutStatus checkOutStatus) {
      DateTime? expireDate = (checkOutStatus != CheckoutStatus.nival_status_no_or_invalid_license)
        ? checkOutResults.WhenDoesSuccessExpire(checkOutRequest)
        : null;
      if (expireDate != null && expireDate != DateTime.MinValue) return (expireDate.Value.ToLocalTime() - DateTime.Now).Days;
      return -1;
    }
  }
}
