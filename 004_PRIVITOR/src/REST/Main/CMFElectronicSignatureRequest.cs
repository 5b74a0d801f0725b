/*
 * Carries an electronic signature request as JSON: the signing context, the settings, the user,
 * the state transition and the target object version with its title. Deserialize builds an
 * instance from JSON text, and ClassName holds the type-name string for this request.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;
	using Newtonsoft.Json;
	using System.IO;
	using Newtonsoft.Json.Serialization;
	using Newtonsoft.Json.Bson;

	[Serializable]
	public class CMFElectronicSignatureRequest
	{
		public CMFTypeInfo __type;
		public int context;
		public CMFElectronicSignatureSettings electronicSignatureSettings;
		public int userId;
		public int stateTransitionId;
		public CMFObjVer targetObjVer;
		public string targetObjectTitle;

		/// <summary>
		/// Sets every field to zero or null, which are also the CLR defaults, so a new instance
		/// serializes with no settings and no target.
		/// </summary>
		public CMFElectronicSignatureRequest()
		{
			context = 0;
			electronicSignatureSettings = null;
			userId = 0;
			stateTransitionId = 0;
			targetObjVer = null;
			targetObjectTitle = null;
			__type = null;
		}

		/// <summary>
		/// Uses a new JsonSerializer with default settings, not the shared one from
		/// RestHandlerFactory, so settings made there do not apply here; invalid JSON throws from
		/// the reader.
		/// </summary>
		public static CMFElectronicSignatureRequest Deserialize(string json)
		{
			var builder = new JsonSerializer();
			var reader = new JsonTextReader(new StringReader(json));
			return builder.Deserialize<CMFElectronicSignatureRequest>(reader);
		}

		public static string ClassName = "class CMF_ElectronicSignatureRequest";
	}
}
