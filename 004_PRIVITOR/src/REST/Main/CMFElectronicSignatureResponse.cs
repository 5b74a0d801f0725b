/*
 * Carries the answer to an electronic signature prompt and the request it belongs to, and writes
 * itself as indented JSON through the application's shared serializer.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;
	using Newtonsoft.Json;
	using System.IO;

	[Serializable]
	public class CMFElectronicSignatureResponse
	{
		public CMFTypeInfo __type;
		/// <summary>
		/// The three text fields start as empty strings rather than null, so a response built in
		/// code writes "" for any text the caller did not set.
		/// </summary>
		public string freeFormText = "";
		public string signatureMeaning = "";
		public string signatureReason = "";
		public int reasonMeaningItem;
		public string signatureProofSessionId;
		public CMFElectronicSignatureRequest Request;

		public CMFElectronicSignatureResponse()
		{
			// Stamps every instance with its type name and version 1, so the type tag is present
			// even when no caller sets it.
			__type = new CMFTypeInfo("class CMF_ElectronicSignatureResponse", 1);
		}

		public string ToJSONString()
		{
			StringWriter strWriter = new StringWriter();
			JsonWriter jsonWriter = new JsonTextWriter(strWriter);
			jsonWriter.Formatting = Newtonsoft.Json.Formatting.Indented;
			PRIVITOR.RestHandlerFactory.GetJsonSerializer().Serialize(jsonWriter, this);
			return strWriter.ToString();
		}
	}
}
