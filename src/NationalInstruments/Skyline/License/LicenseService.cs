/*
 * Hosts the license logic as a message-bus service, exported for composition under the name
 * License with the option -li. It registers one handler per license request type and then calls
 * Initialize. Each handler converts the incoming message to its typed request and delegates to
 * LicenseManagerCache. A JsonSerializationException raised during that call is turned into a
 * FailedToParse error. The handler then publishes a response built from either the results or the
 * error.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using NationalInstruments.LicenseManagement;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Errors;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.SkylineUtilities;
using Newtonsoft.Json;
using LicenseMessages = NationalInstruments.Skyline.License.LicenseMessages;

namespace NationalInstruments.Skyline.License {
  [Export(typeof(ManagedServiceBase))]
  [ExportMetadata("ServiceName", Name)]
  [ExportMetadata("Option", "-li")]
  public class LicenseService : ManagedServiceBase {
    public const string Name = "License";

    private static ManagedServiceBuilder GetServiceBuilder() {
      // One work consumer, with the configuration request switched off.
      return new ManagedServiceBuilder(Name) { NumberOfWorkConsumers = 1, NoConfigurationRequest = true };
    }

    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
      MessageId = "NationalInstruments.LicenseManagement.Client")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "unusedClient")]
    [ImportingConstructor]
    public LicenseService([Import] ManualResetEvent shutdownEvent) : base(GetServiceBuilder(), shutdownEvent) {
      // Pre-load the client instantiation with the current culture so there isn't a delay when the first request is sent
      // This prevents a deferred instantiation deadlock that occurs when multiple threads try to load the client all at once.
      var unusedClient = new Client(System.Globalization.CultureInfo.CurrentCulture);

      // All three callbacks are registered before Initialize; each request type is routed to the
      // handler of the same name.
      RegisterWorkSubscriberCallback(typeof(LicenseMessages.LicenseGetComponentsStatusesRequest), GetComponentsStatuses);
      RegisterWorkSubscriberCallback(typeof(LicenseMessages.LicenseCheckOutUserLicensesRequest), CheckOutUserLicenses);
      RegisterWorkSubscriberCallback(typeof(LicenseMessages.LicenseCheckInUserLicensesRequest), CheckInUserLicenses);
      Initialize();
    }

    private void GetComponentsStatuses(GenericMessage message) {
      // This conversion runs outside the try, so an exception here is not turned into
      // FailedToParse by the catch below.
      var request = message.ToLicenseGetComponentsStatusesRequest();
      var results = new List<LicenseMessages.ComponentStatus>();
      Error error;
      try {
        // The demo mode is mapped first; an unrecognized value becomes CheckoutNone.
        error = LicenseManagerCache.GetComponentsStatuses(
          request.Components,
          EnumHelpers.GetLicenseManagerDemoStartMode(request.StartDemoMode),
          out results
        );
      } catch (JsonSerializationException) {
        error = new Error(SkylineErrorCodes.FailedToParse);
      }


      // A non-null error, whether the cache's InternalServiceError or the parse error from the
      // catch, replaces the result list in the response.
      var response = error == null ?
        new LicenseMessages.LicenseGetComponentsStatusesResponse(request, results) :
        new LicenseMessages.LicenseGetComponentsStatusesResponse(request, error);
      PublishResponse(response);
    }

    private void CheckOutUserLicenses(GenericMessage message) {
      var request = message.ToLicenseCheckOutUserLicensesRequest();
      LicenseMessages.LicenseCheckOutUserLicensesResponse response;
      try {
        // The cache splits the outcomes, putting only no-or-invalid statuses into failures.
        LicenseManagerCache.CheckOutUserLicenses(request.Components, request.Users, out var successes, out var failures);
        response = new LicenseMessages.LicenseCheckOutUserLicensesResponse(request, successes, failures);
      } catch (JsonSerializationException) {
        response = new LicenseMessages.LicenseCheckOutUserLicensesResponse(request,
          new Error(SkylineErrorCodes.FailedToParse));
      }
      PublishResponse(response);
    }

    private void CheckInUserLicenses(GenericMessage message) {
      var request = message.ToLicenseCheckInUserLicensesRequest();
      LicenseMessages.LicenseCheckInUserLicensesResponse response;
      try {
        // Check-in reports no per-user outcome, so the success response only echoes the request.
        LicenseManagerCache.CheckInUserLicenses(request.Components, request.Users);
        response = new LicenseMessages.LicenseCheckInUserLicensesResponse(request);
      } catch (JsonSerializationException) {
        response = new LicenseMessages.LicenseCheckInUserLicensesResponse(request,
          new Error(SkylineErrorCodes.FailedToParse));
      }
      PublishResponse(response);
    }
  }
}
