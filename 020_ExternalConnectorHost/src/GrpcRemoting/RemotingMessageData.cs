using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// Generic message data for message driven, procedure call style communications over GroundLink
	/// i.e., local requests sent to remote connections and remote responses received from remote connections.
	/// </summary>
	public class RemotingMessageData
	{
		#region Private

		private static BinaryFormatter Serializer => new BinaryFormatter { Binder = new HeaderTypeBinder() };

		/// <summary>
		/// Restricts header deserialization to the types carried in transport headers.
		/// </summary>
		private sealed class HeaderTypeBinder : SerializationBinder
		{
			private static readonly HashSet<System.Type> AllowedTypes = new HashSet<System.Type>
			{
				typeof(string),
				typeof(DateTime),
				typeof(TimeSpan),
				typeof(Guid),
				typeof(decimal),
				typeof(ArrayList),
				typeof(Hashtable),
				typeof(DictionaryEntry),
				typeof(TransportHeaders),
				// Mono's TransportHeaders hold a case-insensitive Hashtable.
				typeof(CaseInsensitiveComparer),
				typeof(CaseInsensitiveHashCodeProvider),
				typeof(System.Globalization.CompareInfo),
				typeof(System.Globalization.TextInfo),
				typeof(System.Globalization.CultureInfo)
			};

			public override System.Type BindToType(string assemblyName, string typeName)
			{
				var type = System.Type.GetType(typeName + ", " + assemblyName, false);
				if (type != null && (type.IsPrimitive || type.IsEnum || AllowedTypes.Contains(type)))
					return type;

				throw new SerializationException("Header type not allowed: " + typeName);
			}
		}

		#endregion

		#region General

		/// <summary>
		/// Message type.
		/// </summary>
		public RemotingMessageType Type
		{
			get { return GetHeaderOrDefault("groundlink-message-type", RemotingMessageType.Undefined); } 
			set { Headers["groundlink-message-type"] = value; }
		}

		/// <summary>
		/// Gets a standard name for the message type.
		/// </summary>
		public string MessageTypeName
		{
			get
			{
				if (Type == RemotingMessageType.Request)
					return "request";
				
				if (Type == RemotingMessageType.Response)
					return "response";

				return "<undefined message type>";
			}
		}

		/// <summary>
		/// Id of the message.
		/// 
		/// By convention: id of a request and its corresponding response are the same.
		/// </summary>
		public string RequestId
		{
			get { return Headers["groundlink-request-id"] as string; }
			set { Headers["groundlink-request-id"] = value; }
		}

		/// <summary>
		/// When being a request, this indicates the remote method name being invoked.
		/// </summary>
		public string MethodName
		{
			get { return Headers["groundlink-method-name"] as string; }
			set { Headers["groundlink-method-name"] = value; }
		}

		/// <summary>
		/// When being a request, the endpoint uri the message is targeted it.
		/// 
		/// A bit like HTTP uri.
		/// </summary>
		public string Uri
		{
			get { return Headers["__RequestUri"] as string; }
			set { Headers["__RequestUri"] = value; }
		}

		/// <summary>
		/// When being a request, the receiving connection for this request.
		/// 
		/// Corresponds to the external connector id. EmptyString (i.e., not null) id
		/// for the vault watchdog/"server connection".
		/// </summary>
		public string ConnectionId
		{
			get { return Headers["__ConnectionId"] as string; }
			set { Headers["__ConnectionId"] = value; }
		}

		/// <summary>
		/// When being a request, define if the request is synchronous (false) or asynchronous (true).
		/// For example, calling service INotificationCallback_IServer2.NotifyUserLoggedIn2 is an asynchronous call.
		/// 
		/// If not set or false, the reveiving side will call the method as it would be called is the caller had called an C# method directly.
		/// I.e., the callee method will block until the call has finished or has some fault.
		/// 
		/// Note: the sender will send a response if the call succeeds or fails. Not setting this does NOT mean "fire and forget".
		/// </summary>
		public bool IsAsync
		{
			get { return GetHeaderOrDefault("groundlink-async", false); }
			set { Headers["groundlink-async"] = value; }
		}

		/// <summary>
		/// When set, this message is a test message (auto generated ping).
		/// </summary>
		public bool IsTestMessage
		{
			get { return GetHeaderOrDefault("groundlink-test", false); }
			set { Headers["groundlink-test"] = value; }
		}

		/// <summary>
		/// Error response indicator. Indicates that failure occurred on the receiving side.
		/// Error might be caused by either the remote method throwing an exception or failure in remoting transport.
		/// The error contains message explaining the cause of the error in more detail.
		/// </summary>
		public bool IsErrorMessage => Error != null;

		/// <summary>
		/// Receiving side error when processing the remoting call.
		/// </summary>
		public string Error
		{
			get { return Headers["groundlink-error"] as string; }
			set { Headers["groundlink-error"] = value; }
		}

		/// <summary>
		/// Flag indicating that this is a partial "split" message.
		/// 
		/// Partial messages are "split messages" that must be reassembled to build the
		/// original message.
		/// </summary>
		public bool IsPartial => PartialIndex >= 0;

		/// <summary>
		/// Index of the partial message if this is a partial part of a split message.
		/// </summary>
		public int PartialIndex
		{
			get { return GetHeaderOrDefault("groundlink-split-message-index", -1); }
			set { Headers["groundlink-split-message-index"] = value; }
		}

		/// <summary>
		/// Is this a split partial message terminating a split partial response party?
		/// 
		/// Note: Carries id + index, but has an no limit on size of the payload.
		/// </summary>
		public bool IsFinalPartial
		{
			get { return GetHeaderOrDefault("groundlink-split-message-terminator", false); }
			set { Headers["groundlink-split-message-terminator"] = value; }
		}

		/// <summary>
		/// Is this a split partial message canceling a split partial response party?
		/// 
		/// Note: Carries id + index, but has an no limit on size of the payload.
		/// </summary>
		public bool IsCanceled
		{
			get { return GetHeaderOrDefault("groundlink-split-message-cancelled", false); }
			set { Headers["groundlink-split-message-cancelled"] = value; }
		}

		/// <summary>
		/// Timeout in relation to the arrival of message i.e., when received at the receiving end.
		/// </summary>
		public TimeSpan? Timeout
		{
			get { return Headers["groundlink-timeout"] as TimeSpan? ; }
			set { Headers["groundlink-timeout"] = value; }
		}

		/// <summary>
		/// Gets or sets the time this response was received by the receiving (local) end.
		/// Used for central "watchdog" style timeout management for each pending call.
		/// </summary>
		public DateTime? Received
		{
			get { return Headers["groundlink-message-received"] as DateTime?; }
			set { Headers["groundlink-message-received"] = value; }
		}
		#endregion

		#region Data

		/// <summary>
		/// Key-value data of the message.
		/// </summary>
		public ITransportHeaders Headers { get; protected set; }

		/// <summary>
		/// Binary data of the message.
		/// </summary>
		public System.IO.Stream Stream { get; protected set; }

		#endregion

		#region Constructing

		/// <summary>
		/// Create a new remoting request message.
		/// </summary>
		public static RemotingMessageData CreateRequest(string uri, ITransportHeaders headers, System.IO.Stream stream)
		{
			if (string.IsNullOrEmpty(uri))
				throw new ArgumentNullException("uri");

			if (headers == null)
				throw new ArgumentNullException("headers");

			if (stream == null)
				throw new ArgumentNullException("stream");

			return new RemotingMessageData(headers, stream)
			{
				Type = RemotingMessageType.Request,
				RequestId = Guid.NewGuid().ToString("N"),
				Uri = uri
			};
		}

		/// <summary>
		/// Create a new remoting response message.
		/// </summary>
		public static RemotingMessageData CreateResponse(string requestId, ITransportHeaders headers, System.IO.Stream stream)
		{
			if (string.IsNullOrEmpty(requestId))
				throw new ArgumentNullException("requestId");

			if (headers == null)
				throw new ArgumentNullException("headers");

			if (stream == null)
				throw new ArgumentNullException("stream");

			return new RemotingMessageData(headers, stream)
			{
				Type = RemotingMessageType.Response,
				RequestId = requestId
			};
		}

		/// <summary>
		/// Create a new error response.
		/// </summary>
		/// <param name="requestId">Request id related to this error response.</param>
		/// <param name="errorMessage">Error message.</param>
		public static RemotingMessageData CreateErrorResponse(string requestId, string errorMessage)
		{
			if (string.IsNullOrEmpty(requestId))
				throw new ArgumentNullException("requestId");

			if (string.IsNullOrEmpty(errorMessage))
				throw new ArgumentNullException("errorMessage");

			return new RemotingMessageData(new TransportHeaders(), null)
			{
				Type = RemotingMessageType.Response,
				RequestId = requestId,
				Error = errorMessage
			};
		}

		/// <summary>
		/// Create a new ping message.
		/// </summary>
		/// <remarks>
		/// Payload size is a size hit. Any performance impacts f large messages are to be appreciated.
		/// </remarks>
		/// <param name="payloadSize">Size of ping payload in bytes.</param>
		public static RemotingMessageData CreateTestMessage(int payloadSize = 1024)
		{
			byte[] payload = null;
			if (payloadSize > 0)
			{
				payload = new byte[payloadSize];
				new Random().NextBytes(payload); // Test message is required to have "junk characters" in payload (to test full 8 bit transfer).
			}

			return new RemotingMessageData(new TransportHeaders(), null)
			{
				Type = RemotingMessageType.Request,
				IsTestMessage = true
			};
		}

		/// <summary>
		/// Empty message. Used by the serializer.
		/// </summary>
		public RemotingMessageData()
		{
			Headers = new TransportHeaders();
			Stream = new MemoryStream(); // Internal (callee) buffer by default.
		}

		/// <summary>
		/// Create a new remoting message.
		/// </summary>
		/// <param name="headers">Headers.</param>
		/// <param name="stream">Stream.</param>
		public RemotingMessageData(ITransportHeaders headers, Stream stream)
		{
			if (headers == null)
				throw new ArgumentNullException("headers");

			Headers = headers;
			Stream = stream;
		}

		/// <summary>
		/// Wrap a ProtoBuf message.
		/// </summary>
		public RemotingMessageData(GroundLinkMessage message)
		{
			if (message == null)
				throw new ArgumentNullException("message");

			if (!message.Headers.IsEmpty)
				Headers = DeserializeHeaders(message.Headers);

			if (!message.Data.IsEmpty)
			{
				Stream = new MemoryStream();
				message.Data.WriteTo(Stream);
				Stream.Position = 0;
			}

			if (message.Id != null)
			{
				Type = (GroundLinkMessageType)message.Type == GroundLinkMessageType.Request ? RemotingMessageType.Request : RemotingMessageType.Response;
				RequestId = message.Id;
				Uri = message.Uri;
			}
		}

		#endregion

		#region Worker methods

		/// <summary>
		/// Convert to a protocol buffer message.
		/// </summary>
		/// <returns>Message as protocol buffer message.</returns>
		/// <exception cref="InvalidOperationException">Message type or message id not defined.</exception>
		public GroundLinkMessage ToProtoBuf()
		{
			if (Type == RemotingMessageType.Undefined)
				throw new InvalidOperationException("Message type not defined.");

			if (RequestId == null)
				throw new InvalidOperationException("Message id not defined.");

			var message = new GroundLinkMessage()
			{
				Id = RequestId,
				Headers = SerializeHeaders(Headers)
			};

			if (Stream != null && Stream.Length > 0)
			{
				if (Stream.CanSeek)
					Stream.Position = 0; // Make sure we always start from the beginning.

				message.Data = Google.Protobuf.ByteString.FromStream(Stream);
			}

			if (Type == RemotingMessageType.Request)
			{
				message.Type = GroundLinkMessageType.Request;
				message.Uri = Uri ?? ""; // Always expected to have a value.
			}
			else if (Type == RemotingMessageType.Response)
			{
				message.Type = GroundLinkMessageType.Response;
			}

			return message;
		}

		/// <summary>
		/// Gets the deadline for the response relative to when the message was received.
		/// </summary>
		public DateTime? GetResponseDeadline()
		{
			return Timeout.HasValue && Received.HasValue ? Received.Value.Add(Timeout.Value) : (DateTime?)null;
		}

		/// <summary>
		/// Deserialize remoting message headers from ProtoBuf encoded form.
		/// </summary>
		/// <param name="headerData">ProtoBuf encoded headers.</param>
		/// <returns></returns>
		public static ITransportHeaders DeserializeHeaders(Google.Protobuf.ByteString headerData)
		{
			using (var memoryStream = new MemoryStream())
			{
				headerData.WriteTo(memoryStream);
				memoryStream.Position = 0;
				return (ITransportHeaders)Serializer.Deserialize(memoryStream);
			}
		}

		/// <summary>
		/// Serialize transport(!) headers to ProtoBuf encoded form.
		/// </summary>
		/// <param name="headers">Headers to serialize.</param>
		/// <returns>Binary data of transport headers.</returns>
		public static Google.Protobuf.ByteString SerializeHeaders(ITransportHeaders headers)
		{
			using (var memoryStream = new MemoryStream())
			{
				Serializer.Serialize(memoryStream, headers);	
				memoryStream.Position = 0;
				return Google.Protobuf.ByteString.FromStream(memoryStream);
			}
		}

		/// <summary>
		/// Gets the value of a header or a default value if not found.
		/// </summary>
		/// <typeparam name="T">Expected type value.</typeparam>
		/// <param name="name">Name of the header.</param>
		/// <param name="defaultValue">Default value if not found.</param>
		/// <returns>Value of the header or default value if not set or not the expected type in the message context.</returns>
		private T GetHeaderOrDefault<T>(string name, T defaultValue = default(T))
		{
			var value = Headers[name];
			if (value != null && value is T)
				return (T)value;
			
			return defaultValue;
		}

		#endregion
	}

}
