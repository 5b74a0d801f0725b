namespace BriviNor.Structs.MFilesAPIJSON
{
	using System.Security.Cryptography;
	using MFilesAPI;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A sink receiving server data push responses.
	/// </summary>
	public class ServerDataPushSink : IServerDataPushSink
	{
		/// <summary>
		/// The responses.
		/// </summary>
		public string Response;

		/// <summary>
		/// The requests.
		/// </summary>
		public string Request;

		/// <summary>
		/// Used for sending response back to the server.
		/// </summary>
		public Vault VaultClone;

		/// <summary>
		/// The responses.
		/// </summary>
		public List<string> Responses = new List<string>();

		/// <summary>
		/// The vault clones
		/// </summary>
		public List<Vault> VaultClones = new List<Vault>();

		public ServerDataPushSink()
		{
		}

		/// <summary>
		/// Invoked when the server pushes server data to the client.
		/// </summary>
		/// <param name="requestID">The server request identifier.</param>
		/// <param name="jsonDataContent">The json data content.</param>
		public void OnServerDataPush(int requestID, string jsonDataContent)
		{
			CMFTypeInfoWrapper typeInfo = CMFTypeInfoWrapper.Deserialize(jsonDataContent);
		  if (Responses.Count > 0)
		  {
		    VaultClone = VaultClones[0];
				VaultClone.ServerDataPushOperations.SendResponse(requestID, Responses[0]);
				
				Responses.RemoveAt(0);
				VaultClones.RemoveAt(0);
		  }
      else if (typeInfo.__type.name == MFilesAPIJSON.CMFElectronicSignatureRequest.ClassName)
				{ 
          Request = jsonDataContent;
          throw new Exception(PRIVITOR.ESignException.ErrorMessage);
				}
		}


  }
}
