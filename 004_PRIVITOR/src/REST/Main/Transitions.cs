/*
 * Holds a list of state transitions parsed from JSON by a default serializer.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using Newtonsoft.Json;
	using System.IO;

	public class Transitions
	{
		public CMFStateTransitionBasic[] transitions;

		/// <summary>
		/// A JSON object without a transitions key leaves the array null.
		/// </summary>
		public static Transitions Deserialize(string json)
		{
			var builder = new JsonSerializer();
			var reader = new JsonTextReader(new StringReader(json));
			return builder.Deserialize<Transitions>(reader);
		}
	}
}
