/*
 * Defines JSON data contracts and typed message-bus messages for three license exchanges: querying
 * component license statuses, checking out user licenses, and checking them back in. Each message
 * class except the check-in response wraps a plain body class. Its public properties forward to a
 * cached body object, which is parsed from the base message's BodyString on first access or
 * created empty, and GetMessageBodyAsBytes serializes that same object back to UTF-8 JSON.
 * Requests are built with the fixed routing parameter "License". Responses copy ReplyTo and
 * CorrelationId from an IRoutingSource and carry either a payload or an Error. Static ToLv/FromLv
 * pairs re-encode a GenericMessage body between the default converters and the LabVIEW converter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using Newtonsoft.Json;
using System.ComponentModel.Composition;

namespace NationalInstruments.Skyline.License.LicenseMessages
{
	/// <summary>
	/// Names one component by its name and version strings, serialized under the lowercase keys
	/// given in the attributes.
	/// </summary>
	public class ComponentStatusRequest
	{
		/// <summary>
		/// Json.NET creates instances through this empty constructor and then fills the properties
		/// by their JSON names.
		/// </summary>
		[JsonConstructor]
		public ComponentStatusRequest()
		{
		}
		
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("version")]
		public string Version { get; set; }

	}

	/// <summary>
	/// Per-component status returned by the status query. RemainingDays and IsServerCheckout are
	/// value types, so a missing key leaves 0 and false rather than null.
	/// </summary>
	public class ComponentStatus
	{
		[JsonConstructor]
		public ComponentStatus()
		{
		}
		
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("version")]
		public string Version { get; set; }

		[JsonProperty("status")]
		public LicenseStatus Status { get; set; }

		[JsonProperty("remainingDays")]
		public int RemainingDays { get; set; }

		[JsonProperty("isServerCheckout")]
		public bool IsServerCheckout { get; set; }

	}

	/// <summary>
	/// Ties one user name to the status of one component; the check-out response uses it for both
	/// its success and failure lists.
	/// </summary>
	public class UserComponentStatus
	{
		[JsonConstructor]
		public UserComponentStatus()
		{
		}
		
		[JsonProperty("user")]
		public string User { get; set; }

		[JsonProperty("componentStatus")]
		public ComponentStatus ComponentStatus { get; set; }

	}

	/// <exclude />
	public class LicenseGetComponentsStatusesRequestBody
	{
		/// <summary>
		/// Null when the JSON has no "components" key, because nothing here substitutes an empty
		/// list.
		/// </summary>
		[JsonProperty("components")]
		public List<ComponentStatusRequest> Components { get; set; }
		/// <summary>
		/// As an enum, this reads as the enum's zero value when the key is absent.
		/// </summary>
		[JsonProperty("startDemoMode")]
		public DemoStartMode StartDemoMode { get; set; }
		public LicenseGetComponentsStatusesRequestBody()
		{
		}

	}

	/// <exclude />
	/// <summary>
	/// LicenseGetComponentsStatusesRequest
	/// </summary>
	[Message(Name = @"LicenseGetComponentsStatusesRequest")]
	public class LicenseGetComponentsStatusesRequest : RequestMessage
	{
		/// <summary>
		/// Used as the message name for new requests and as this type's key in the LabVIEW
		/// conversion list; it matches the Message attribute text.
		/// </summary>
		public const string Name = @"LicenseGetComponentsStatusesRequest";
		/// <summary>
		/// Routing parameter given to the base constructor for every request built from its parts.
		/// </summary>
		private const string RoutingParam = "License";
		/// <summary>
		/// Cached parsed body: null until MessageBody is first read, then shared by every property
		/// accessor and by GetMessageBodyAsBytes.
		/// </summary>
		private LicenseGetComponentsStatusesRequestBody _body;

		/// <summary>
		/// Rebuilds a received message from its header and raw bytes. Parsing waits until a body
		/// property is first used.
		/// </summary>
		[JsonConstructor]
		public LicenseGetComponentsStatusesRequest(MessageHeader header, byte[] body)
			: base(header, body)
		{
		}
		/// <summary>
		/// Builds an outgoing request. The property assignments go through MessageBody, which
		/// creates a fresh body when BodyString is null or empty.
		/// </summary>
		public LicenseGetComponentsStatusesRequest(List<ComponentStatusRequest> components, DemoStartMode startDemoMode)
			: base(Name, "application/json", RoutingParam)
		{
			Components = components;
			StartDemoMode = startDemoMode;

		}

		[JsonIgnore]
		public List<ComponentStatusRequest> Components
		{ 
			get { return MessageBody.Components; }
			set { MessageBody.Components = value; }
		}
		[JsonIgnore]
		public DemoStartMode StartDemoMode
		{ 
			get { return MessageBody.StartDemoMode; }
			set { MessageBody.StartDemoMode = value; }
		}

		[JsonIgnore]
		private LicenseGetComponentsStatusesRequestBody MessageBody
		{
			get
			{
				// Parsing runs at most once per instance; after that the cached object is returned
				// as is.
				if (_body == null)
				{
					var nonNullBlobString = BodyString;
					// An empty or null body string gives a default body with null lists instead of
					// a parse error. Non-empty text must be valid JSON, or the deserializer
					// throws.
					_body = string.IsNullOrEmpty(nonNullBlobString) ? new LicenseGetComponentsStatusesRequestBody() : JsonConvert.DeserializeObject<LicenseGetComponentsStatusesRequestBody>(nonNullBlobString, MessageBase.DefaultConverters);
				}
				return _body;
			}
		}

		/// <summary>
		/// Writes the cached body, so values set through the properties are what get encoded. If
		/// nothing was read or set yet, the body is first parsed from BodyString and then written
		/// back.
		/// </summary>
		protected override byte[] GetMessageBodyAsBytes()
		{
			return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
		}

		/// <summary>
		/// Rewrites the generic message's body in place: it parses with the default converters and
		/// re-serializes with the LabVIEW converter. The name and header stay untouched; only the
		/// JSON encoding of the body changes.
		/// </summary>
		public static void ToLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseGetComponentsStatusesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, LabviewJsonConverter.Instance));
		}

		/// <summary>
		/// Inverse of ToLv: reads LabVIEW-style JSON and writes it back with the default
		/// converters. JSON members that the body class lacks are dropped in the round trip.
		/// </summary>
		public static void FromLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseGetComponentsStatusesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, MessageBase.DefaultConverters));
		}
		/// <summary>
		/// Formats with the invariant culture. Lists print through their ToString, so the log shows
		/// the list's type name rather than its items, e.g.
		/// "Components=System.Collections.Generic.List`1[...] | StartDemoMode=... | ". A null list
		/// prints as empty text.
		/// </summary>
		public string GetBodyLogString()
		{
			var logString = string.Empty;
			logString += string.Format(CultureInfo.InvariantCulture, "Components={0} | ", Components);
			logString += string.Format(CultureInfo.InvariantCulture, "StartDemoMode={0} | ", StartDemoMode);
			return logString;
		}
	}

	/// <exclude />
	public class LicenseGetComponentsStatusesResponseBody
	{
		/// <summary>
		/// Null when the reply JSON lacks "result", for example in a reply that carries only an
		/// Error.
		/// </summary>
		[JsonProperty("result")]
		public List<ComponentStatus> Result { get; set; }
		public LicenseGetComponentsStatusesResponseBody()
		{
		}

	}

	/// <exclude />
	/// <summary>
	/// LicenseGetComponentsStatusesResponse
	/// </summary>
	[Message(Name = @"LicenseGetComponentsStatusesResponse")]
	public class LicenseGetComponentsStatusesResponse : ResponseMessage
	{
		public const string Name = @"LicenseGetComponentsStatusesResponse";
		/// <summary>
		/// Cached body, filled on first MessageBody access as in the request classes.
		/// </summary>
		private LicenseGetComponentsStatusesResponseBody _body;

		[JsonConstructor]
		public LicenseGetComponentsStatusesResponse(MessageHeader header, byte[] body)
			: base(header, body)
		{
		}
		/// <summary>
		/// Builds a successful reply: ReplyTo addresses it to the requester, and CorrelationId
		/// links it to the request.
		/// </summary>
		public LicenseGetComponentsStatusesResponse(IRoutingSource routingSource, List<ComponentStatus> result)
			: base(Name, "application/json", routingSource.ReplyTo)
		{
			CorrelationId = routingSource.CorrelationId;
			Result = result;

		}
		/// <summary>
		/// Builds a failed reply. The body is never touched here, so Result stays unset and
		/// serializes as null.
		/// </summary>
		public LicenseGetComponentsStatusesResponse(IRoutingSource routingSource, Error error)
			: base(Name, "application/json", routingSource.ReplyTo)
		{
			CorrelationId = routingSource.CorrelationId;
			Error = error;

		}

		[JsonIgnore]
		public List<ComponentStatus> Result
		{ 
			get { return MessageBody.Result; }
			set { MessageBody.Result = value; }
		}

		[JsonIgnore]
		private LicenseGetComponentsStatusesResponseBody MessageBody
		{
			get
			{
				if (_body == null)
				{
					var nonNullBlobString = BodyString;
					// Same lazy parse rule as the requests: empty text gives an empty body, and
					// invalid JSON throws.
					_body = string.IsNullOrEmpty(nonNullBlobString) ? new LicenseGetComponentsStatusesResponseBody() : JsonConvert.DeserializeObject<LicenseGetComponentsStatusesResponseBody>(nonNullBlobString, MessageBase.DefaultConverters);
				}
				return _body;
			}
		}

		protected override byte[] GetMessageBodyAsBytes()
		{
			return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
		}

		public static void ToLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseGetComponentsStatusesResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, LabviewJsonConverter.Instance));
		}

		public static void FromLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseGetComponentsStatusesResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, MessageBase.DefaultConverters));
		}
		/// <summary>
		/// The Result list prints as its type name, not its entries.
		/// </summary>
		public string GetBodyLogString()
		{
			var logString = string.Empty;
			logString += string.Format(CultureInfo.InvariantCulture, "Result={0} | ", Result);
			return logString;
		}
	}

	/// <exclude />
	public class LicenseCheckOutUserLicensesRequestBody
	{
		/// <summary>
		/// Components and users are separate lists, so the body itself does not pair each user with
		/// a component.
		/// </summary>
		[JsonProperty("components")]
		public List<ComponentStatusRequest> Components { get; set; }
		[JsonProperty("users")]
		public List<string> Users { get; set; }
		public LicenseCheckOutUserLicensesRequestBody()
		{
		}

	}

	/// <exclude />
	/// <summary>
	/// LicenseCheckOutUserLicensesRequest
	/// </summary>
	[Message(Name = @"LicenseCheckOutUserLicensesRequest")]
	public class LicenseCheckOutUserLicensesRequest : RequestMessage
	{
		/// <summary>
		/// Key for this message in the LabVIEW conversion list.
		/// </summary>
		public const string Name = @"LicenseCheckOutUserLicensesRequest";
		private const string RoutingParam = "License";
		private LicenseCheckOutUserLicensesRequestBody _body;

		[JsonConstructor]
		public LicenseCheckOutUserLicensesRequest(MessageHeader header, byte[] body)
			: base(header, body)
		{
		}
		/// <summary>
		/// Both lists go straight into the body; a null list passed here serializes as null.
		/// </summary>
		public LicenseCheckOutUserLicensesRequest(List<ComponentStatusRequest> components, List<string> users)
			: base(Name, "application/json", RoutingParam)
		{
			Components = components;
			Users = users;

		}

		[JsonIgnore]
		public List<ComponentStatusRequest> Components
		{ 
			get { return MessageBody.Components; }
			set { MessageBody.Components = value; }
		}
		[JsonIgnore]
		public List<string> Users
		{ 
			get { return MessageBody.Users; }
			set { MessageBody.Users = value; }
		}

		[JsonIgnore]
		private LicenseCheckOutUserLicensesRequestBody MessageBody
		{
			get
			{
				if (_body == null)
				{
					var nonNullBlobString = BodyString;
					// Parsed once from BodyString and cached; later reads and writes of Components
					// and Users act on this one object.
					_body = string.IsNullOrEmpty(nonNullBlobString) ? new LicenseCheckOutUserLicensesRequestBody() : JsonConvert.DeserializeObject<LicenseCheckOutUserLicensesRequestBody>(nonNullBlobString, MessageBase.DefaultConverters);
				}
				return _body;
			}
		}

		/// <summary>
		/// Encodes the cached body with the default converters as UTF-8 JSON.
		/// </summary>
		protected override byte[] GetMessageBodyAsBytes()
		{
			return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
		}

		/// <summary>
		/// Same in-place re-encoding as the status request, using this message's body shape.
		/// </summary>
		public static void ToLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseCheckOutUserLicensesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, LabviewJsonConverter.Instance));
		}

		public static void FromLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseCheckOutUserLicensesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, MessageBase.DefaultConverters));
		}
		/// <summary>
		/// Both lists appear by type name only, so user names are not written to the log.
		/// </summary>
		public string GetBodyLogString()
		{
			var logString = string.Empty;
			logString += string.Format(CultureInfo.InvariantCulture, "Components={0} | ", Components);
			logString += string.Format(CultureInfo.InvariantCulture, "Users={0} | ", Users);
			return logString;
		}
	}

	/// <exclude />
	public class LicenseCheckOutUserLicensesResponseBody
	{
		/// <summary>
		/// Entries for the user and component pairs that the reply reports as checked out.
		/// </summary>
		[JsonProperty("successes")]
		public List<UserComponentStatus> Successes { get; set; }
		/// <summary>
		/// Entries the reply reports as not checked out, each with the component status returned
		/// for that user.
		/// </summary>
		[JsonProperty("failures")]
		public List<UserComponentStatus> Failures { get; set; }
		public LicenseCheckOutUserLicensesResponseBody()
		{
		}

	}

	/// <exclude />
	/// <summary>
	/// LicenseCheckOutUserLicensesResponse
	/// </summary>
	[Message(Name = @"LicenseCheckOutUserLicensesResponse")]
	public class LicenseCheckOutUserLicensesResponse : ResponseMessage
	{
		public const string Name = @"LicenseCheckOutUserLicensesResponse";
		private LicenseCheckOutUserLicensesResponseBody _body;

		[JsonConstructor]
		public LicenseCheckOutUserLicensesResponse(MessageHeader header, byte[] body)
			: base(header, body)
		{
		}
		/// <summary>
		/// Success reply carrying both lists; either may be null or empty, and the Error is not
		/// set.
		/// </summary>
		public LicenseCheckOutUserLicensesResponse(IRoutingSource routingSource, List<UserComponentStatus> successes, List<UserComponentStatus> failures)
			: base(Name, "application/json", routingSource.ReplyTo)
		{
			CorrelationId = routingSource.CorrelationId;
			Successes = successes;
			Failures = failures;

		}
		/// <summary>
		/// Error reply. Successes and Failures stay unset and serialize as null.
		/// </summary>
		public LicenseCheckOutUserLicensesResponse(IRoutingSource routingSource, Error error)
			: base(Name, "application/json", routingSource.ReplyTo)
		{
			CorrelationId = routingSource.CorrelationId;
			Error = error;

		}

		[JsonIgnore]
		public List<UserComponentStatus> Successes
		{ 
			get { return MessageBody.Successes; }
			set { MessageBody.Successes = value; }
		}
		[JsonIgnore]
		public List<UserComponentStatus> Failures
		{ 
			get { return MessageBody.Failures; }
			set { MessageBody.Failures = value; }
		}

		[JsonIgnore]
		private LicenseCheckOutUserLicensesResponseBody MessageBody
		{
			get
			{
				if (_body == null)
				{
					var nonNullBlobString = BodyString;
					// Empty body text yields null Successes and Failures, so readers must allow
					// for null lists.
					_body = string.IsNullOrEmpty(nonNullBlobString) ? new LicenseCheckOutUserLicensesResponseBody() : JsonConvert.DeserializeObject<LicenseCheckOutUserLicensesResponseBody>(nonNullBlobString, MessageBase.DefaultConverters);
				}
				return _body;
			}
		}

		protected override byte[] GetMessageBodyAsBytes()
		{
			return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
		}

		public static void ToLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseCheckOutUserLicensesResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, LabviewJsonConverter.Instance));
		}

		public static void FromLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseCheckOutUserLicensesResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, MessageBase.DefaultConverters));
		}
		/// <summary>
		/// Prints both lists by type name, not by their entries.
		/// </summary>
		public string GetBodyLogString()
		{
			var logString = string.Empty;
			logString += string.Format(CultureInfo.InvariantCulture, "Successes={0} | ", Successes);
			logString += string.Format(CultureInfo.InvariantCulture, "Failures={0} | ", Failures);
			return logString;
		}
	}

	/// <exclude />
	public class LicenseCheckInUserLicensesRequestBody
	{
		/// <summary>
		/// Same shape as the check-out request body: a component list and a separate user list.
		/// </summary>
		[JsonProperty("components")]
		public List<ComponentStatusRequest> Components { get; set; }
		[JsonProperty("users")]
		public List<string> Users { get; set; }
		public LicenseCheckInUserLicensesRequestBody()
		{
		}

	}

	/// <exclude />
	/// <summary>
	/// LicenseCheckInUserLicensesRequest
	/// </summary>
	[Message(Name = @"LicenseCheckInUserLicensesRequest")]
	public class LicenseCheckInUserLicensesRequest : RequestMessage
	{
		/// <summary>
		/// Key for this message in the LabVIEW conversion list.
		/// </summary>
		public const string Name = @"LicenseCheckInUserLicensesRequest";
		private const string RoutingParam = "License";
		private LicenseCheckInUserLicensesRequestBody _body;

		[JsonConstructor]
		public LicenseCheckInUserLicensesRequest(MessageHeader header, byte[] body)
			: base(header, body)
		{
		}
		/// <summary>
		/// Builds a check-in request routed with the same "License" parameter as the other
		/// requests.
		/// </summary>
		public LicenseCheckInUserLicensesRequest(List<ComponentStatusRequest> components, List<string> users)
			: base(Name, "application/json", RoutingParam)
		{
			Components = components;
			Users = users;

		}

		[JsonIgnore]
		public List<ComponentStatusRequest> Components
		{ 
			get { return MessageBody.Components; }
			set { MessageBody.Components = value; }
		}
		[JsonIgnore]
		public List<string> Users
		{ 
			get { return MessageBody.Users; }
			set { MessageBody.Users = value; }
		}

		[JsonIgnore]
		private LicenseCheckInUserLicensesRequestBody MessageBody
		{
			get
			{
				if (_body == null)
				{
					var nonNullBlobString = BodyString;
					// Same parse-once rule as the other bodies; a null or empty body string yields
					// null lists.
					_body = string.IsNullOrEmpty(nonNullBlobString) ? new LicenseCheckInUserLicensesRequestBody() : JsonConvert.DeserializeObject<LicenseCheckInUserLicensesRequestBody>(nonNullBlobString, MessageBase.DefaultConverters);
				}
				return _body;
			}
		}

		protected override byte[] GetMessageBodyAsBytes()
		{
			return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
		}

		/// <summary>
		/// Re-encodes the body for the LabVIEW side; a null BodyBytes makes Encoding.GetString
		/// throw ArgumentNullException.
		/// </summary>
		public static void ToLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseCheckInUserLicensesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, LabviewJsonConverter.Instance));
		}

		public static void FromLv(GenericMessage generic)
		{
			var originalData = JsonConvert.DeserializeObject<LicenseCheckInUserLicensesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
			generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(originalData, MessageBase.DefaultConverters));
		}
		/// <summary>
		/// Lists are logged by type name, so no user names appear in the text.
		/// </summary>
		public string GetBodyLogString()
		{
			var logString = string.Empty;
			logString += string.Format(CultureInfo.InvariantCulture, "Components={0} | ", Components);
			logString += string.Format(CultureInfo.InvariantCulture, "Users={0} | ", Users);
			return logString;
		}
	}

	/// <exclude />
	public class LicenseCheckInUserLicensesResponseBody
	{
		/// <summary>
		/// Has no members. LicenseCheckInUserLicensesResponse neither references this class nor
		/// overrides GetMessageBodyAsBytes, so that reply's body encoding is left to the base
		/// class.
		/// </summary>
		public LicenseCheckInUserLicensesResponseBody()
		{
		}

	}

	/// <exclude />
	/// <summary>
	/// LicenseCheckInUserLicensesResponse
	/// </summary>
	[Message(Name = @"LicenseCheckInUserLicensesResponse")]
	public class LicenseCheckInUserLicensesResponse : ResponseMessage
	{
		public const string Name = @"LicenseCheckInUserLicensesResponse";

		[JsonConstructor]
		public LicenseCheckInUserLicensesResponse(MessageHeader header, byte[] body)
			: base(header, body)
		{
		}
		/// <summary>
		/// Success reply with no payload: only the routing fields and the correlation are set.
		/// </summary>
		public LicenseCheckInUserLicensesResponse(IRoutingSource routingSource)
			: base(Name, "application/json", routingSource.ReplyTo)
		{
			CorrelationId = routingSource.CorrelationId;

		}
		/// <summary>
		/// Failure reply: the only content it adds is the Error.
		/// </summary>
		public LicenseCheckInUserLicensesResponse(IRoutingSource routingSource, Error error)
			: base(Name, "application/json", routingSource.ReplyTo)
		{
			CorrelationId = routingSource.CorrelationId;
			Error = error;

		}

	}
}
