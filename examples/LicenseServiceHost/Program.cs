// A short example that plays the part of the service host, which can't be had: it loads a service by
// its option through MEF and carries requests to it from standard input over the in-process bus.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using System.Threading;
using NationalInstruments.Skyline.License;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.SkylineUtilities;

var container = new CompositionContainer(new AssemblyCatalog(typeof(LicenseService).Assembly));
var shutdownEvent = new ManualResetEvent(false);
container.ComposeExportedValue(shutdownEvent);
var services = container.GetExports<ManagedServiceBase, IDictionary<string, object>>().ToList();
var service = services.FirstOrDefault(export => args.Length > 0 && (string)export.Metadata["Option"] == args[0]);
if (service == null) {
  Console.WriteLine("Usage: LicenseServiceHost <option>; options: " + string.Join(", ", services.Select(export => export.Metadata["Option"])));
  return 2;
}
_ = service.Value;
var serviceName = (string)service.Metadata["ServiceName"];
var conversions = container.GetExportedValues<ILvConversion>().SelectMany(c => c.Conversions).ToDictionary(c => c.Key, c => c.Value);

string line;
while ((line = Console.ReadLine()) != null) {
  if (string.IsNullOrWhiteSpace(line)) continue;
  // A line "lv <MessageName> <JSON body>" comes from a client of the graphical environment.
  var fromLv = line.StartsWith("lv ");
  var parts = (fromLv ? line.Substring(3) : line).Trim().Split(' ', 2);
  var request = new GenericMessage(new MessageHeader(parts[0], "application/json", serviceName),
    Encoding.UTF8.GetBytes(parts.Length > 1 ? parts[1] : "{}"));
  if (fromLv && conversions.TryGetValue(request.MessageName, out var requestConversion)) requestConversion.FromLv(request);

  var reply = InProcessBus.Request(request, TimeSpan.FromSeconds(10));
  if (reply == null) {
    Console.WriteLine("no reply");
    continue;
  }
  if (fromLv && conversions.TryGetValue(reply.MessageName, out var replyConversion)) replyConversion.ToLv(reply);
  var error = reply.Header.Error == null ? "" : " error=" + reply.Header.Error;
  Console.WriteLine($"{reply.MessageName}{error} {Encoding.UTF8.GetString(reply.BodyBytes)}".TrimEnd());
}
shutdownEvent.Set();
return 0;
