#define NOGUI
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace SharedLocations
{
	/// <summary>
	/// Provides methods for SkyDrive file upload
	/// </summary>
	class SkyDriveAPI
	{
		/// <summary>
		/// SkyDrive client ID. You need to create your own and insert here. https://manage.dev.live.com/Applications/Index
		/// </summary>
		const string SkyDriveClientID = "YOUR_CLIENT_ID";
        
		/// <summary>
		/// Type of link to create
		/// </summary>
		public enum LinkType {
			read,
			edit
		};

	
        /// <summary>
        /// Creates a new SkyDriveAPI instance
        /// </summary>
        public SkyDriveAPI()
        {
            
        }

		/// <summary>
		/// Refreshes the access token based on the refresh token
		/// </summary>
		/// <param name="refreshToken">Refresh token obtained before</param>
		/// <param name="accessToken">New access token</param>
		/// <param name="updatedRefreshToken">New refresh token</param>
		/// <returns>True for success, false for failure</returns>
		public bool AccessTokenFromRefreshToken(string refreshToken, out string accessToken, out string updatedRefreshToken) {


			try {
				//Build the URL for making the request:
				string accessTokenUri = string.Format("https://oauth.live.com/token?client_id={0}&redirect_uri=http://oauth-redirect.example/WebApplication1/Redirect.aspx&grant_type=refresh_token&refresh_token={1}", Uri.EscapeDataString(SkyDriveAPI.SkyDriveClientID), Uri.EscapeDataString(refreshToken));


				SkyDriveRefreshTokenResponse refreshTokenObject = null;
				SkyDriveAPI.MakeRequest("GET", null, accessTokenUri, null, out refreshTokenObject);
				if (!string.IsNullOrEmpty(refreshTokenObject.refresh_token) && !string.IsNullOrEmpty(refreshTokenObject.access_token)) {
					updatedRefreshToken = refreshTokenObject.refresh_token;
					accessToken = refreshTokenObject.access_token;
					return true;
				}
			}
			catch {
			}
			updatedRefreshToken = refreshToken;
			accessToken = null;
			return false;


		}




		/// <summary>
		/// Uploads the specified file
		/// </summary>
		/// <param name="srcFilePath">Path of the file to upload</param>
		/// <param name="dstFolderName">Name of the folder to upload into; created if missing</param>
		/// <param name="dstFilename">Name to save it under</param>
		/// <param name="accessToken">Access token obtained before</param>
		/// <param name="linkType">Whether to return a read or a write link</param>
		/// <param name="automaticallyChangeNameIfAlreadyExists">Whether to throw an exception or change the name if the target name exists</param>
		/// <param name="fileId">ID of the uploaded file</param>
		/// <returns>Sharing URL</returns>
		public string UploadFile(string srcFilePath, string dstFolderName, string dstFilename,  string accessToken, LinkType linkType, bool automaticallyChangeNameIfAlreadyExists, out string fileId) {

			fileId = null;

			string folderUri = string.Format("https://apis.live.net/v5.0/me/skydrive/files?access_token={0}", Uri.EscapeDataString(accessToken));
			
			//Get list of folders:
			SkyDriveFolderList folders = null;
			SkyDriveAPI.MakeRequest("GET", null, folderUri, null, out folders);

			foreach (SkyDriveFileOrFolder folder in folders.data) {

				if (folder.name.CompareTo(dstFolderName) == 0 && folder.type == "folder") {
					while (true) {
						try {
							return UploadFileToFolder(srcFilePath, folder.id, dstFilename, accessToken, linkType, out fileId);
						}
						catch (SkyDriveException ex) {
							if (ex.ErrorObject.error.code=="resource_already_exists" & automaticallyChangeNameIfAlreadyExists) {
								dstFilename = GetFileNameWithNextSuffix(dstFilename);
							}
							else {
								throw ex;
							}
						}
					}
					

				}
				
			}
            CreateNewFolder("me/skydrive", dstFolderName,accessToken);
            return UploadFile(srcFilePath, dstFolderName, dstFilename, accessToken, linkType, automaticallyChangeNameIfAlreadyExists, out fileId);



		}

		/// <summary>
		/// Receives the file name and returns a new name with suffix, e.g. foo.txt -> foo (2).txt
		/// </summary>
		private static string GetFileNameWithNextSuffix(string filename) {
            
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
			int suffix = 2;
			Match parenthesesSuffix = Regex.Match(nameWithoutExtension, @" \(\d+\)\z", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			if(parenthesesSuffix.Success) {
				suffix = int.Parse(Regex.Match(parenthesesSuffix.Value, @"\d+").Value)+1;
				nameWithoutExtension = nameWithoutExtension.Substring(0, parenthesesSuffix.Index);
			}
			nameWithoutExtension = nameWithoutExtension + " (" + suffix.ToString()+")";
			nameWithoutExtension += Path.GetExtension(filename);
			return nameWithoutExtension;
		}

		/// <summary>
		/// Uploads the given file stream
		/// </summary>
		/// <param name="file">File stream to upload</param>
		/// <param name="filename">Name to save the file under</param>
		/// <param name="folderName">Name of the folder to upload into, or the root if not found</param>
		/// <param name="accessToken">Access token obtained before</param>
		/// <param name="linkType">Whether to return a read or a write link</param>
		/// <param name="fileId">ID of the uploaded file</param>
		/// <returns>Sharing URL</returns>
		public string UploadFile(Stream file, string filename, string folderName, string accessToken, LinkType linkType, out string fileId) {

			filename = Uri.EscapeDataString(filename);
			fileId = null;
			string folderId = null;

			string folderUri = string.Format("https://apis.live.net/v5.0/me/skydrive/files?access_token={0}", Uri.EscapeDataString(accessToken));
			
			//Get list of folders:
			SkyDriveFolderList folders = null;
			SkyDriveAPI.MakeRequest("GET", null, folderUri, null, out folders);

			foreach (SkyDriveFileOrFolder folder in folders.data) {

				if (folder.name.CompareTo(folderName) == 0 && folder.type == "folder") {
					folderId = folder.id;					

				}
				
			}

			//Build the URL for making the request:
			string uploadUri = folderId == null ? null : string.Format("https://apis.live.net/v5.0/{0}/files/{1}?access_token={2}&overwrite=true", Uri.EscapeDataString(folderId), Uri.EscapeDataString(filename), Uri.EscapeDataString(accessToken));
			

			if (folderId == null) {
				uploadUri = string.Format("https://apis.live.net/v5.0/me/skydrive/files/{0}?access_token={1}&overwrite=true", Uri.EscapeDataString(filename), Uri.EscapeDataString(accessToken));
			}
			
			Stream fl = file;
					

			//Perform the upload:
			SkyDriveUploadResponse uploadResponse = null;
			SkyDriveAPI.MakeRequest("PUT", null, uploadUri, fl, out uploadResponse);

			fileId = uploadResponse.id;

			//Build the URL to get the sharing link:
			string shareLinkUri = string.Format("https://apis.live.net/v5.0/{0}/{1}?access_token={2}", Uri.EscapeDataString(uploadResponse.id), Uri.EscapeDataString(GetLinkTypeIdentifier(linkType)), Uri.EscapeDataString(accessToken));

			
			
			//Get the link:
			SkyDriveLink link = null;
			SkyDriveAPI.MakeRequest("GET", null, shareLinkUri, null, out link);

            /* Simplify the sharing URL */
            string sharingurl = link.link;
            if(sharingurl.IndexOf("/redir.aspx?") !=-1 && sharingurl.IndexOf("?cid=") !=-1 && sharingurl.IndexOf("&parid=") !=-1){
                sharingurl = Regex.Replace(sharingurl, @"\/redir\.aspx\?", "/redir?");
                sharingurl = Regex.Replace(sharingurl, @"\?cid\=[^\&]+\&", "?");
                sharingurl = Regex.Replace(sharingurl, @"\&parid\=[^\&]+\&", "&");
                

            }
            

			return sharingurl;

		}

        public string ShortLink(string link) {

            string uploadUri = string.Format("https://shorten.linkservice.example/v1/shorten?username={0}&apikey={1}&longurl={2}", Uri.EscapeDataString("link-user"), Uri.EscapeDataString("YOUR_API_KEY"), Uri.EscapeDataString(link));
            ShortenedLink slink = null;


            SkyDriveAPI.MakeRequest("GET", null, uploadUri, null, out slink);
            
            
			
            return slink.data.url;
        }

		/// <summary>
		/// Uploads the specified file into the given folder without overwriting
		/// </summary>
		/// <param name="srcFilePath">Path of the file to upload</param>
		/// <param name="folderId">ID of the folder to upload into</param>
		/// <param name="dstFilename">Name to save the file under</param>
		/// <param name="accessToken">Access token obtained before</param>
		/// <param name="linkType">Whether to return a read or a write link</param>
		/// <param name="fileId">ID of the uploaded file</param>
		/// <returns>Sharing URL</returns>
		private static string UploadFileToFolder(string srcFilePath, string folderId, string dstFilename, string accessToken, LinkType linkType, out string fileId) {

			string filename = Uri.EscapeDataString(dstFilename);

			//Build the URL for making the request:
			string uploadUri = string.Format("https://apis.live.net/v5.0/{0}/files/{1}?access_token={2}&overwrite=false", Uri.EscapeDataString(folderId), Uri.EscapeDataString(filename), Uri.EscapeDataString(accessToken));

			if (folderId == null) {
				uploadUri = string.Format("https://apis.live.net/v5.0/files/{0}?access_token={1}&overwrite=false", Uri.EscapeDataString(filename), Uri.EscapeDataString(accessToken));
			}

			using (FileStream fl = new FileStream(srcFilePath, FileMode.Open, FileAccess.Read)) {

				//Perform the upload:
				SkyDriveUploadResponse uploadResponse = null;
				SkyDriveAPI.MakeRequest("PUT", null, uploadUri, fl, out uploadResponse);

				fileId = uploadResponse.id;

				//Build the URL to get the sharing link:
				string shareLinkUri = string.Format("https://apis.live.net/v5.0/{0}/{1}?access_token={2}", Uri.EscapeDataString(uploadResponse.id), Uri.EscapeDataString(GetLinkTypeIdentifier(linkType)), Uri.EscapeDataString(accessToken));

				//Get the link:
				SkyDriveLink link = null;
				SkyDriveAPI.MakeRequest("GET", null, shareLinkUri, null, out link);

				/* Simplify the sharing URL */
				string sharingurl = link.link;
				if (sharingurl.IndexOf("/redir.aspx?") != -1 && sharingurl.IndexOf("?cid=") != -1 && sharingurl.IndexOf("&parid=") != -1) {
					sharingurl = Regex.Replace(sharingurl, @"\/redir\.aspx\?", "/redir?");
					sharingurl = Regex.Replace(sharingurl, @"\?cid\=[^\&]+\&", "?");
					sharingurl = Regex.Replace(sharingurl, @"\&parid\=[^\&]+\&", "&");
				}

				return sharingurl;
			}
		}

        /// <summary>
        /// Response of the link shortening service
        /// </summary>
        private class ShortenedLink
        {
            /// <summary>
            /// The data part
            /// </summary>
            public Data data { get; set; }
            /// <summary>
            /// Presents shortening data
            /// </summary>
            public class Data
            {
                /// <summary>
                /// short url
                /// </summary>
                public string url { get; set; }
            }
        }

        /// <summary>
        /// Tells whether a OAuth request was rejected by SkyDrive.
        /// </summary>
		private class SkyDriveException : Exception {

			public SkyDriveError ErrorObject;

            public SkyDriveException(SkyDriveError container, Exception inner) : base(container.error.message,inner) {
				ErrorObject = container;
			}
		}


		/// <summary>
		/// This class is used to pass thread parameters to the thread
		/// </summary>
		private class AuthenticationThreadParams {

			/// <summary>
			/// Creates a new SkyDriveAPI.AuthenticationThreadParams instance.
			/// </summary>
			/// <param name="parentHwnd">Parent window handle</param>
			public AuthenticationThreadParams(IntPtr parentHwnd,string SkyDriveClientID) {
				ParentHwnd = parentHwnd;
				RefreshToken = null;
				AccessToken = null;
				this.SkyDriveClientID = SkyDriveClientID;
			}

			/// <summary>
			/// Parent window handle
			/// </summary>
			public IntPtr ParentHwnd { get; set; }

			/// <summary>
			/// Refresh token
			/// </summary>
			public string RefreshToken { get; set; }

			/// <summary>
			/// Access token
			/// </summary>
			public string AccessToken { get; set; }

			/// <summary>
			/// ClientID
			/// </summary>
			public string SkyDriveClientID { get; set; }
		}

		/// <summary>
		/// Represents error information in SkyDrive responses.
		/// </summary>
		public class SkyDriveError {
			/// <summary>
			/// Details of the error
			/// </summary>
			public SkyDriveErrorDetails error { get; set; }
		}

		/// <summary>
		/// Represents error details in SkyDrive responses.
		/// </summary>
		public class SkyDriveErrorDetails
		{
			/// <summary>
			/// The code of the error
			/// </summary>
			public string code { get; set; }

			/// <summary>
			/// Text describing the error
			/// </summary>
			public string message { get; set; }

		}



		/// <summary>
		/// Represents error information in calling OAuth API
		/// </summary>
		public class OAuthError {

			/// <summary>
			/// Code of the error
			/// </summary>
			public string error { get; set; }

			/// <summary>
			/// Text describing the error
			/// </summary>
			public string error_description { get; set; }

		}


		/// <summary>
		/// Represents a SkyDrive response to refresh token request
		/// </summary>
		private class SkyDriveRefreshTokenResponse {

			/// <summary>
			/// New access token
			/// </summary>
			public string access_token { get; set; }

			/// <summary>
			/// New refresh token
			/// </summary>
			public string refresh_token { get; set; }

		}



		/// <summary>
		/// Represents a SkyDrive upload response
		/// </summary>
		private class SkyDriveUploadResponse {

			public string id { get; set; }
			public string source { get; set; }
		}

		/// <summary>
		/// Represents a SkyDrive folder
		/// </summary>
		private class SkyDriveFolderList {

			public List<SkyDriveFileOrFolder> data { get; set; }
		}



		/// <summary>
		/// Represents a SkyDrive file or folder
		/// </summary>
		private class SkyDriveFileOrFolder {

			public string id { get; set; }
			public string name { get; set; }
			public string description { get; set; }
			public string parent_id { get; set; }
			public string upload_location { get; set; }
			public int count { get; set; }
			public string link { get; set; }
			public string type { get; set; }
			public DateTime created_time { get; set; }
			public DateTime updated_time { get; set; }
		}




		/// <summary>
		/// Represents a SkyDrive link response
		/// </summary>
		public class SkyDriveLink {

			public string link { get; set; }
		}





		/// <summary>
		/// Represents SkyDrive responses that do not have a value
		/// </summary>
		private class SkyDriveNoResult {
		}



		/// <summary>
		/// Dictates the destination parameter for SkyDrive move commands
		/// </summary>
		private class SkyDriveDestination {

			public SkyDriveDestination() {
			}
			public SkyDriveDestination(string destination_) {
				destination = destination_;
			}
			public string destination { get; set; }

		}
		/// <summary>
		/// Dictates the name for SkyDrive folder-create command
		/// </summary>
		private class SkyDriveName {

			public SkyDriveName() {
			}
			public SkyDriveName(string name_) {
				name = name_;
			}
			public string name { get; set; }
		}



		/// <summary>
		/// Gets a SkyDrive link of the specified type
		/// </summary>
		/// <param name="linkType">Link type to get</param>
		/// <returns>Link type identifier by SkyDrive</returns>
		private static string GetLinkTypeIdentifier(LinkType linkType) {

			if (linkType == SkyDriveAPI.LinkType.read) {
				return "shared_read_link";
			}
			else if (linkType == LinkType.edit) {
				return "shared_edit_link";
			}
			else {
				throw new ArgumentException("linkType");
			}
		}



		/// <summary>
		/// Downloads the specified SkyDrive file to disk and removes it from SkyDrive.
		/// The file is first moved into a temporary folder "Download Folder [ticks]"
		/// created beside it; the file and the folder are deleted afterwards.
		/// </summary>
		/// <param name="fileId">ID of the SkyDrive file to download</param>
		/// <param name="dstFilePath">File system path to save to</param>
		/// <param name="accessToken">An access token obtained before</param>
		public void DownloadAndRemoveFile(string fileId, string dstFilePath, string accessToken) 
		{
			
			



			string parentUri = string.Format("https://apis.live.net/v5.0/{0}?access_token={1}", Uri.EscapeDataString(fileId), Uri.EscapeDataString(accessToken));
			SkyDriveFileOrFolder container = null;
			SkyDriveNoResult result = null;

			//Get parent folder ID:
			SkyDriveAPI.MakeRequest("GET", null, parentUri, null, out container);

			//Create new folder for moving purposes:
			string folderName = "Download Folder "+DateTime.Now.Ticks.ToString();
			container = CreateNewFolder(container.parent_id, folderName, accessToken);

			try {
				//Move the file into new folder:
				string folderJson = JsonConvert.SerializeObject(new SkyDriveDestination(container.id));
				using (MemoryStream folderJsonStream = new MemoryStream(Encoding.UTF8.GetBytes(folderJson))) {


					string moveUri = string.Format("https://apis.live.net/v5.0/{0}?access_token={1}", Uri.EscapeDataString(fileId), Uri.EscapeDataString(accessToken));

					SkyDriveAPI.MakeRequest("MOVE", "application/json", moveUri, folderJsonStream, out result);
				}
				
			}
			catch {
				//Clean up then re-throw
				try {
					string deleteUri = string.Format("https://apis.live.net/v5.0/{0}?access_token={1}", Uri.EscapeDataString(container.id), Uri.EscapeDataString(accessToken));
					SkyDriveAPI.MakeRequest("DELETE", null, deleteUri, null, out result);
				}
				catch {
				}
				throw;
			}
			


			//Download the file:
			string downloadUri = string.Format("https://apis.live.net/v5.0/{0}/content?access_token={1}", Uri.EscapeDataString(fileId), Uri.EscapeDataString(accessToken));
			
			SkyDriveAPI.MakeDownloadRequest("GET", null, downloadUri, null, dstFilePath);


			
			//Remove file and temporary folder:
			RemoveFile(fileId, accessToken);

			if (container != null) {
				try {
					string deleteUri = string.Format("https://apis.live.net/v5.0/{0}?access_token={1}", Uri.EscapeDataString(container.id), Uri.EscapeDataString(accessToken));
					SkyDriveAPI.MakeRequest("DELETE", null, deleteUri, null, out result);
				}
				catch {
				}
			}


			
			
		}

		public void RemoveFile(string fileId, string accessToken) {
			string deleteFileUri = string.Format("https://apis.live.net/v5.0/{0}?access_token={1}", Uri.EscapeDataString(fileId), Uri.EscapeDataString(accessToken));
			SkyDriveNoResult result = null;
			SkyDriveAPI.MakeRequest("DELETE", null, deleteFileUri, null, out result);
		}


		/// <summary>
		/// Creates a new folder
		/// </summary>
		/// <param name="parentId">The parent folder to create new folder into</param>
		/// <param name="name">The name of the new folder to create</param>
		/// <param name="accessToken">Access token obtained before</param>
		/// <returns>Object of the created folder</returns>
		private SkyDriveFileOrFolder CreateNewFolder(string parentId, string name, string accessToken) {

			string createUri = string.Format("https://apis.live.net/v5.0/{0}?access_token={1}", Uri.EscapeDataString(parentId), Uri.EscapeDataString(accessToken));

			string nameJson = JsonConvert.SerializeObject(new SkyDriveName(name));
			SkyDriveFileOrFolder newFolderObject = null;
			using (MemoryStream nameJsonStream = new MemoryStream(Encoding.UTF8.GetBytes(nameJson))) {

				
				SkyDriveAPI.MakeRequest("POST", "application/json", createUri, nameJsonStream, out newFolderObject);
				
			}

			return newFolderObject;
		}




		/// <summary>
		/// Makes a SkyDrive request and parses the results
		/// </summary>
		/// <typeparam name="ResultType">Type of the result class</typeparam>
		/// <param name="verb">The verb to use</param>
		/// <param name="contentType">Content type to use (null for default)</param>
		/// <param name="uri">The URI to call</param>
		/// <param name="body">Content to send in the body</param>
		/// <param name="result">The result of the operation</param>
		internal static void MakeRequest<ResultType>(string verb, string contentType, string uri, Stream body, out ResultType result)
			where ResultType : class, new() {

			result = null;

			HttpWebResponse response = MakeRequest(verb, contentType, uri, body);
			try {
				if (typeof(ResultType) == typeof(SkyDriveNoResult)) {
					result = new ResultType();
					return;
				}


				string responseText = new StreamReader(response.GetResponseStream()).ReadToEnd();


				result = JsonConvert.DeserializeObject<ResultType>(responseText);
 
				

			}
			finally {
				if (response != null) {
					response.Close();
				}
			}


		}



		internal static void MakeDownloadRequest(string verb, string contentType, string uri, Stream body, string dstFilePath) {

			HttpWebResponse response = MakeRequest(verb, contentType, uri, body);
			try {

				byte[] buffer = new byte[4096];
				int count = 0;

				using (Stream rs = response.GetResponseStream()) {
					using (FileStream os = new FileStream(dstFilePath, FileMode.Truncate, FileAccess.Write)) {
						while ((count = rs.Read(buffer, 0, buffer.Length)) > 0) {
							os.Write(buffer, 0, count);
						}
						os.Close();
					}
					rs.Close();
				}
				
				return;




			}
			finally {
				if (response != null) {
					response.Close();
				}
			}
			


		}

		/// <summary>
		/// Makes an HTTP request
		/// </summary>
		/// <param name="verb">the verb to be used</param>
		/// <param name="contentType">Content type of the request</param>
		/// <param name="uri">The URI</param>
		/// <param name="body">Stream of HTTP content</param>
		/// <returns>The response</returns>
		internal static HttpWebResponse MakeRequest(string verb, string contentType, string uri, Stream body) {

			HttpWebRequest req = WebRequest.Create(uri) as HttpWebRequest;
			req.Method = verb;
			if (contentType != null) {
				req.ContentType = contentType;
			}






			if (body != null) {
				


				byte[] buffer = new byte[4096];
				int count = 0;
				using (Stream rs = req.GetRequestStream()) {
					while ((count = body.Read(buffer, 0, buffer.Length)) > 0) {
						rs.Write(buffer, 0, count);
					}
					rs.Close();
				}
			}





			HttpWebResponse resp = null;
			try {
				resp = req.GetResponse() as HttpWebResponse;

			}
			catch (WebException ex) {
				//Read the error body, if any:
				string body_ = "";
				resp = ex.Response as HttpWebResponse;
				if (resp != null) {
					body_ = new StreamReader(resp.GetResponseStream()).ReadToEnd();
					resp.Close();
				}
				
				SkyDriveError sdError = null;
				try {
					sdError = JsonConvert.DeserializeObject<SkyDriveError>(body_);
				}
				catch {
				}
				if (sdError != null) {
					throw new SkyDriveException(sdError, ex);
				}


				//Not a SkyDrive error message - maybe it's OAuth message?
				SkyDriveAPI.OAuthError oAuthError = null;
				try {
					oAuthError = JsonConvert.DeserializeObject<SkyDriveAPI.OAuthError>(body_);
				}
				catch {
				}
				if (oAuthError != null) {
					throw new ApplicationException(oAuthError.error + ": " + oAuthError.error_description, ex);
				}

				throw new ApplicationException(ex.Message, ex);
			}
			return resp;
		}


	}
}
