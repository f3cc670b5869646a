// Stand-in for the maker's message bus library, which can't be had: the messages, their headers, the
// conversions for the graphical environment and one process-wide, in-process bus of named queues.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NationalInstruments.Skyline.MessageBus.Errors;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NationalInstruments.Skyline.MessageBus.Errors {
  public enum SkylineErrorCodes {
    FailedToParse,
    InternalServiceError
  }
}

namespace NationalInstruments.Skyline.MessageBus.Interfaces {
  public interface IRoutingSource {
    string ReplyTo { get; }
    string CorrelationId { get; }
  }

  public interface ILvConversion {
    IEnumerable<KeyValuePair<string, MessageConversion>> Conversions { get; }
  }
}

namespace NationalInstruments.Skyline.MessageBus.JsonConverters {
  /// <summary>
  /// The graphical environment's JSON carries enums as their numbers.
  /// </summary>
  public class LabviewJsonConverter : JsonConverter {
    public static readonly LabviewJsonConverter Instance = new LabviewJsonConverter();

    public override bool CanConvert(Type objectType) {
      return objectType.IsEnum;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
      writer.WriteValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
      return Enum.ToObject(objectType, Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture));
    }
  }
}

namespace NationalInstruments.Skyline.MessageBus {
  public class MessageHeader {
    public MessageHeader(string messageName, string contentType, string routingParameter) {
      MessageName = messageName;
      ContentType = contentType;
      RoutingParameter = routingParameter;
    }

    public string MessageName { get; }
    public string ContentType { get; }
    /// <summary>
    /// The queue the message goes to: a service's name for a request, the request's ReplyTo for a
    /// response.
    /// </summary>
    public string RoutingParameter { get; }
    public string ReplyTo { get; set; }
    public string CorrelationId { get; set; }
    public Error Error { get; set; }
  }

  public abstract class MessageBase {
    /// <summary>
    /// Enums travel as their [EnumMember] codes.
    /// </summary>
    public static readonly JsonConverter[] DefaultConverters = { new StringEnumConverter() };

    private readonly byte[] _body;

    protected MessageBase(MessageHeader header, byte[] body) {
      Header = header;
      _body = body ?? new byte[0];
    }

    protected MessageBase(string messageName, string contentType, string routingParameter)
      : this(new MessageHeader(messageName, contentType, routingParameter), null) {
    }

    public MessageHeader Header { get; }

    /// <summary>
    /// The body the message was received with; empty for a message built from its fields.
    /// </summary>
    public string BodyString => Encoding.UTF8.GetString(_body);

    protected virtual byte[] GetMessageBodyAsBytes() {
      return _body;
    }

    internal GenericMessage ToGenericMessage() {
      return new GenericMessage(Header, GetMessageBodyAsBytes());
    }
  }

  public abstract class RequestMessage : MessageBase, IRoutingSource {
    protected RequestMessage(MessageHeader header, byte[] body) : base(header, body) {
    }

    protected RequestMessage(string messageName, string contentType, string routingParameter)
      : base(messageName, contentType, routingParameter) {
    }

    public string ReplyTo => Header.ReplyTo;
    public string CorrelationId => Header.CorrelationId;
  }

  public abstract class ResponseMessage : MessageBase {
    protected ResponseMessage(MessageHeader header, byte[] body) : base(header, body) {
    }

    protected ResponseMessage(string messageName, string contentType, string routingParameter)
      : base(messageName, contentType, routingParameter) {
    }

    public string CorrelationId {
      get => Header.CorrelationId;
      set => Header.CorrelationId = value;
    }

    public Error Error {
      get => Header.Error;
      set => Header.Error = value;
    }
  }

  public class GenericMessage {
    public GenericMessage(MessageHeader header, byte[] bodyBytes) {
      Header = header;
      BodyBytes = bodyBytes;
    }

    public MessageHeader Header { get; }
    public string MessageName => Header.MessageName;
    public byte[] BodyBytes { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class MessageAttribute : Attribute {
    public string Name { get; set; }
  }

  public class Error {
    public Error(SkylineErrorCodes code) {
      Code = code;
    }

    public SkylineErrorCodes Code { get; }

    public override string ToString() {
      return Code.ToString();
    }
  }

  public class MessageConversion {
    public MessageConversion(Action<GenericMessage> toLv, Action<GenericMessage> fromLv) {
      ToLv = toLv;
      FromLv = fromLv;
    }

    public Action<GenericMessage> ToLv { get; }
    public Action<GenericMessage> FromLv { get; }
  }

  /// <summary>
  /// One process-wide bus of named queues; each message goes to the queue named by its routing
  /// parameter.
  /// </summary>
  public static class InProcessBus {
    private static readonly ConcurrentDictionary<string, BlockingCollection<GenericMessage>> Queues =
      new ConcurrentDictionary<string, BlockingCollection<GenericMessage>>();

    private static BlockingCollection<GenericMessage> GetQueue(string name) {
      return Queues.GetOrAdd(name, _ => new BlockingCollection<GenericMessage>());
    }

    public static void Publish(GenericMessage message) {
      GetQueue(message.Header.RoutingParameter).Add(message);
    }

    /// <summary>
    /// The next message on the queue, or null when none comes in time.
    /// </summary>
    public static GenericMessage Take(string queueName, TimeSpan timeout) {
      GetQueue(queueName).TryTake(out var message, timeout);
      return message;
    }

    public static GenericMessage Request(MessageBase request, TimeSpan timeout) {
      return Request(request.ToGenericMessage(), timeout);
    }

    /// <summary>
    /// Sends the request with a fresh ReplyTo queue and CorrelationId and returns the reply, or null
    /// when none comes in time.
    /// </summary>
    public static GenericMessage Request(GenericMessage request, TimeSpan timeout) {
      var replyTo = "Reply." + Guid.NewGuid();
      request.Header.ReplyTo = replyTo;
      request.Header.CorrelationId = Guid.NewGuid().ToString();
      Publish(request);
      var reply = Take(replyTo, timeout);
      Queues.TryRemove(replyTo, out _);
      return reply;
    }
  }
}
