using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using MFilesAPI;
using System.Runtime.Serialization.Json;

namespace CyviRel.ExternalConnectorHost.Json
{
	/// <summary>
	/// Common json utilities
	/// </summary>
	public static class JsonUtilities
	{
		/// <summary>
		/// Generic method for converting objects to JSON strings.
		/// </summary>
		public static string ToJson<T>(T obj)
			where T : class
		{
			JsonSerializerSettings settings = new JsonSerializerSettings()
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver(),
				NullValueHandling = NullValueHandling.Ignore,
			};
			return JsonConvert.SerializeObject(obj, settings);
		}

		/// <summary>
		/// Generic method for converting objects to JSON strings using <see cref="DataContractJsonSerializer"/>.<br/>
		/// This should not be used for public APIs, but can be used as a fallback method in the unlikely scenario that the user
		/// has specifically enabled the legacy configuration $viewvariable_605.
		/// </summary>
		public static string ToJsonDataContract<T>(T obj)
			where T : class
		{
			// This will produce JSON that adheres to .NET's JSON convention with multiple
			// type attributes, which don't always play very nicely with the .NET API
			// consumer. As such, for API-facing endpoints we recommend using the Newtonsoft
			// based ToJson().
			var dataContractSerializer = new DataContractJsonSerializer(
				typeof(T),
				new DataContractJsonSerializerSettings()
				{
					UseSimpleDictionaryFormat = true
				});
			using (var memoryStream = new MemoryStream())
			{
				dataContractSerializer.WriteObject(memoryStream, obj);
				return Encoding.UTF8.GetString(memoryStream.ToArray());
			}
		}
		
		/// <summary>
		/// Generic method for converting configuration objects to JSON strings using default Newtonsoft settings.
		/// </summary>
		public static string ToConfigurationJson<T>(T obj)
			where T : class
		{
			JsonSerializerSettings settings = new JsonSerializerSettings();
			return JsonConvert.SerializeObject(obj, settings);
		}

		/// <summary>
		/// Generic method for converting JSON strings to objects.
		/// </summary>
		public static T FromJson<T>(this string json)
			where T : class
		{
			return JsonConvert.DeserializeObject<T>(json);
		}

		/// <summary>
		/// Generic method for converting JSON strings to objects.<br/>
		/// This should not be used for public APIs, but can be used as a fallback method in the unlikely scenario that the user
		/// has specifically enabled the legacy configuration $viewvariable_605.
		/// </summary>
		public static T FromJsonDataContract<T>(string json)
			where T : class
		{
			var dataContractSerializer = new DataContractJsonSerializer(
				typeof(T),
				new DataContractJsonSerializerSettings()
				{
					UseSimpleDictionaryFormat = true
				});
			using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
				return (T)dataContractSerializer.ReadObject(memoryStream);
		}

		/// <summary>
		/// Generic method for converting JSON strings to configuration objects.
		/// </summary>
		public static T FromConfigurationJson<T>(string json)
			where T : class
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
