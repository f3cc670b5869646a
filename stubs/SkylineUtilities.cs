// Stand-in for the maker's service base, which can't be had: it runs a service's work consumers on
// the in-process bus of MessageBus.cs.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.SkylineUtilities {
  public class ManagedServiceBuilder {
    public ManagedServiceBuilder(string name) {
      Name = name;
    }

    public string Name { get; }
    public int NumberOfWorkConsumers { get; set; } = 1;
    /// <summary>
    /// No configuration service stands in here; the setting has nothing behind it.
    /// </summary>
    public bool NoConfigurationRequest { get; set; }
  }

  public abstract class ManagedServiceBase {
    private readonly ManagedServiceBuilder _builder;
    private readonly ManualResetEvent _shutdownEvent;
    private readonly Dictionary<string, Action<GenericMessage>> _callbacks = new Dictionary<string, Action<GenericMessage>>();

    protected ManagedServiceBase(ManagedServiceBuilder builder, ManualResetEvent shutdownEvent) {
      _builder = builder;
      _shutdownEvent = shutdownEvent;
    }

    /// <summary>
    /// Keys the callback by the name in the type's [Message] attribute.
    /// </summary>
    protected void RegisterWorkSubscriberCallback(Type messageType, Action<GenericMessage> callback) {
      _callbacks[messageType.GetCustomAttribute<MessageAttribute>().Name] = callback;
    }

    /// <summary>
    /// Starts the work consumers on the queue named by the service; they end when the shutdown event
    /// is set.
    /// </summary>
    protected void Initialize() {
      for (var i = 0; i < _builder.NumberOfWorkConsumers; i++)
        new Thread(ConsumeWork) { IsBackground = true, Name = _builder.Name + " work consumer " + i }.Start();
    }

    protected void PublishResponse(ResponseMessage response) {
      InProcessBus.Publish(response.ToGenericMessage());
    }

    private void ConsumeWork() {
      while (!_shutdownEvent.WaitOne(0)) {
        var message = InProcessBus.Take(_builder.Name, TimeSpan.FromMilliseconds(100));
        if (message == null) continue;
        if (!_callbacks.TryGetValue(message.MessageName, out var callback)) {
          Console.Error.WriteLine($"{_builder.Name}: no callback for {message.MessageName}");
          continue;
        }
        try {
          callback(message);
        } catch (Exception e) {
          Console.Error.WriteLine($"{_builder.Name}: {message.MessageName} failed: {e}");
        }
      }
    }
  }
}
