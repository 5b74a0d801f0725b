/*
 * Serializable type tag made of a name and a version, the shape used in the __type fields of the
 * signature structures.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;
	using Newtonsoft.Json;
	using System.IO;

	[Serializable]
	public class CMFTypeInfo
	{
		public string name;
		public int version;

		public CMFTypeInfo()
		{
			name = null;
			version = 0;
		}

		/// <summary>
		/// Response objects use this to stamp their own tag, for example a name with version 1.
		/// </summary>
		public CMFTypeInfo(string typeName, int version)
		{
			name = typeName;
			this.version = version;
		}

		/// <summary>
		/// Parses with a default JsonSerializer; the tag's name and version come straight from the
		/// JSON keys.
		/// </summary>
		public static CMFTypeInfo Deserialize(string json)
		{
			var builder = new JsonSerializer();
			var reader = new JsonTextReader(new StringReader(json));
			return builder.Deserialize<CMFTypeInfo>(reader);
		}
	}
}
