using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using System.Threading;
using NationalInstruments.Skyline.License.LicenseMessages;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Errors;
using NationalInstruments.Skyline.SkylineUtilities;
using Xunit;

namespace NationalInstruments.Skyline.License.Tests {
  /// <summary>
  /// Each test makes the service as its host does and sends it requests over the in-process bus.
  /// </summary>
  public class LicenseServiceTests : IDisposable {
    /// <summary>
    /// Bounds each wait for a reply; InProcessBus.Request gives null when no reply comes in this
    /// time.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);
    private readonly ManualResetEvent _shutdownEvent = new ManualResetEvent(false);

    private static readonly List<ComponentStatusRequest> Components = new List<ComponentStatusRequest> {
      new ComponentStatusRequest { Name = "Alpha", Version = "1.0" },
      new ComponentStatusRequest { Name = "Beta", Version = "2.5" }
    };

    public LicenseServiceTests() {
      var container = new CompositionContainer(new AssemblyCatalog(typeof(LicenseService).Assembly));
      container.ComposeExportedValue(_shutdownEvent);
      // Reading Value creates the export whose "-li" option picks it; Single fails the test if no
      // export, or more than one, carries that option.
      _ = container.GetExports<ManagedServiceBase, IDictionary<string, object>>()
        .Single(export => (string)export.Metadata["Option"] == "-li").Value;
    }

    public void Dispose() {
      _shutdownEvent.Set();
    }

    [Fact]
    public void GetComponentsStatusesAnswersEachComponentInOrderAndFailsToParseAnUnknownDemoMode() {
      var request = new LicenseGetComponentsStatusesRequest(Components, DemoStartMode.CheckoutNone);
      var response = InProcessBus.Request(request, Timeout).ToLicenseGetComponentsStatusesResponse();
      // This holds because ToGenericMessage reuses the request's header, so the fresh
      // CorrelationId that Request writes there is seen through the request object too.
      Assert.Equal(request.CorrelationId, response.CorrelationId);
      Assert.Null(response.Error);
      Assert.Equal(new[] { "Alpha 1.0", "Beta 2.5" }, response.Result.Select(s => s.Name + " " + s.Version));
      Assert.All(response.Result, status => {
        Assert.Equal(LicenseStatus.NoOrInvalidLicense, status.Status);
        Assert.Equal(-1, status.RemainingDays);
        Assert.False(status.IsServerCheckout);
      });

      // Built as a raw message so that the body can carry a demo mode string that matches no enum
      // member. The service must answer it with FailedToParse and no result.
      var badRequest = new GenericMessage(new MessageHeader(LicenseGetComponentsStatusesRequest.Name, "application/json", LicenseService.Name),
        Encoding.UTF8.GetBytes("{\"components\":[],\"startDemoMode\":\"NO_SUCH_MODE\"}"));
      var badResponse = InProcessBus.Request(badRequest, Timeout).ToLicenseGetComponentsStatusesResponse();
      Assert.Equal(SkylineErrorCodes.FailedToParse, badResponse.Error.Code);
      Assert.Null(badResponse.Result);
    }

    [Fact]
    public void CheckOutUserLicensesFailsEachComponentForEachUser() {
      var request = new LicenseCheckOutUserLicensesRequest(Components, new List<string> { "ann", "bob" });
      var response = InProcessBus.Request(request, Timeout).ToLicenseCheckOutUserLicensesResponse();
      Assert.Null(response.Error);
      Assert.Empty(response.Successes);
      // The order puts components on the outside and users inside: each component is tried for ann
      // and then for bob.
      Assert.Equal(new[] { "ann Alpha 1.0", "bob Alpha 1.0", "ann Beta 2.5", "bob Beta 2.5" },
        response.Failures.Select(f => f.User + " " + f.ComponentStatus.Name + " " + f.ComponentStatus.Version));
    }

    [Fact]
    public void CheckInUserLicensesRepliesWithoutError() {
      var request = new LicenseCheckInUserLicensesRequest(Components, new List<string> { "ann" });
      var response = InProcessBus.Request(request, Timeout).ToLicenseCheckInUserLicensesResponse();
      Assert.Equal(request.CorrelationId, response.CorrelationId);
      Assert.Null(response.Error);
    }
  }
}
