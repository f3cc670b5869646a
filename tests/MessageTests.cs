/*
 * Checks the message layer without a running service. Each To extension must turn a generic
 * message into its typed message only when the name matches. The ILvConversion exported through
 * MEF must rewrite status enums between their codes and their numbers. The enum helpers must map
 * between the service's enums and the license manager's enums.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using NationalInstruments.Skyline.License;
using NationalInstruments.Skyline.License.LicenseMessages;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Xunit;
using LicenseManagement = NationalInstruments.LicenseManagement;

namespace NationalInstruments.Skyline.License.Tests {
  public class MessageTests {
    /// <summary>
    /// The routing parameter plays no part here, since no message is published.
    /// </summary>
    private static GenericMessage Generic(string messageName, string body) {
      return new GenericMessage(new MessageHeader(messageName, "application/json", "License"), Encoding.UTF8.GetBytes(body));
    }

    [Fact]
    public void EachToExtensionGivesItsMessageForItsOwnNameOnly() {
      var conversions = new (string Name, Func<GenericMessage, object> To)[] {
        (LicenseGetComponentsStatusesRequest.Name, m => m.ToLicenseGetComponentsStatusesRequest()),
        (LicenseGetComponentsStatusesResponse.Name, m => m.ToLicenseGetComponentsStatusesResponse()),
        (LicenseCheckOutUserLicensesRequest.Name, m => m.ToLicenseCheckOutUserLicensesRequest()),
        (LicenseCheckOutUserLicensesResponse.Name, m => m.ToLicenseCheckOutUserLicensesResponse()),
        (LicenseCheckInUserLicensesRequest.Name, m => m.ToLicenseCheckInUserLicensesRequest()),
        (LicenseCheckInUserLicensesResponse.Name, m => m.ToLicenseCheckInUserLicensesResponse())
      };
      foreach (var (name, to) in conversions) {
        // An empty JSON object is enough for each extension to give its message type, whose class
        // name must equal the message name.
        var message = to(Generic(name, "{}"));
        Assert.Equal(name, message.GetType().Name);
        // A name that the extension does not handle must give null, not throw.
        Assert.Null(to(Generic("OtherRequest", "{}")));
      }
    }

    [Fact]
    public void LvConversionFoundThroughMefWritesStatusesAsNumbersAndReadsThemBack() {
      var container = new CompositionContainer(new AssemblyCatalog(typeof(LicenseService).Assembly));
      // Single asserts that the assembly exports exactly one ILvConversion. The expected list
      // below pins both the five names and the order in which the conversions yield them.
      var conversions = container.GetExportedValues<ILvConversion>().Single().Conversions.ToDictionary(c => c.Key, c => c.Value);
      Assert.Equal(new[] {
        LicenseGetComponentsStatusesRequest.Name, LicenseGetComponentsStatusesResponse.Name,
        LicenseCheckOutUserLicensesRequest.Name, LicenseCheckOutUserLicensesResponse.Name,
        LicenseCheckInUserLicensesRequest.Name
      }, conversions.Keys);

      // Statuses arrive as their codes. ToLv rewrites BodyBytes in place, so that, as asserted,
      // "LICENSED" becomes 1 and "ERROR" becomes 3. FromLv then writes the codes back into the
      // same message.
      var message = Generic(LicenseGetComponentsStatusesResponse.Name,
        "{\"result\":[{\"name\":\"A\",\"version\":\"1.0\",\"status\":\"LICENSED\",\"remainingDays\":3,\"isServerCheckout\":true}," +
        "{\"name\":\"B\",\"version\":\"2.0\",\"status\":\"ERROR\",\"remainingDays\":-1,\"isServerCheckout\":false}]}");
      conversions[LicenseGetComponentsStatusesResponse.Name].ToLv(message);
      var lv = Encoding.UTF8.GetString(message.BodyBytes);
      Assert.Contains("\"status\":1", lv);
      Assert.Contains("\"status\":3", lv);

      conversions[LicenseGetComponentsStatusesResponse.Name].FromLv(message);
      var back = Encoding.UTF8.GetString(message.BodyBytes);
      Assert.Contains("\"status\":\"LICENSED\"", back);
      Assert.Contains("\"status\":\"ERROR\"", back);
      // Parsing the round-tripped body checks that the codes map back to Valid and Error.
      Assert.Equal(new[] { LicenseStatus.Valid, LicenseStatus.Error },
        message.ToLicenseGetComponentsStatusesResponse().Result.Select(s => s.Status));
    }

    [Fact]
    public void EnumHelpersMapDemoModesToTheirNamesakesAndUnknownStatusesToNoLicense() {
      // DemoStartMode here is the service's own enum. For each mode, the helper must give the
      // manager's member of the same name, compared by ToString.
      foreach (var mode in Enum.GetValues<DemoStartMode>())
        Assert.Equal(mode.ToString(), EnumHelpers.GetLicenseManagerDemoStartMode(mode).ToString());
      Assert.Equal(LicenseStatus.Valid, EnumHelpers.GetLicenseServiceLicenseStatus(LicenseManagement.CheckoutStatus.nival_status_valid));
      // 99 is not a member of CheckoutStatus, whose four members run from 0 to 3, and it must map
      // to NoOrInvalidLicense.
      Assert.Equal(LicenseStatus.NoOrInvalidLicense, EnumHelpers.GetLicenseServiceLicenseStatus((LicenseManagement.CheckoutStatus)99));
    }
  }
}
