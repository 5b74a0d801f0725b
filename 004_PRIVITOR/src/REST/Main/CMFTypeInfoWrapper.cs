/*
 * Reads only the __type tag from a JSON object, which lets callers see which structure a JSON text
 * holds before fully parsing it.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;
	using Newtonsoft.Json;
	using System.IO;

	[Serializable]
	public class CMFTypeInfoWrapper
	{
		public CMFTypeInfo __type;

		public CMFTypeInfoWrapper()
		{
			__type = null;
		}

		/// <summary>
		/// Keys other than __type are ignored by the default serializer, so any signature JSON can
		/// be passed in.
		/// </summary>
		public static CMFTypeInfoWrapper Deserialize(string json)
		{
			var builder = new JsonSerializer();
			var reader = new JsonTextReader(new StringReader(json));
			return builder.Deserialize<CMFTypeInfoWrapper>(reader);
		}
	}
}
