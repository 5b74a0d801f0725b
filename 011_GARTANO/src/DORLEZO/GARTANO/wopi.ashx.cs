/*
 * Serves WOPI host requests over HTTP for documents and folders kept in a vault. ProcessRequest
 * parses each request's path, method and override headers into a WopiRequest, restores the token's
 * JSON state from application state, checks access and dispatches to one handler per request type.
 * File handlers read and write content through FileHandler and ObjectHandler, checking objects out
 * and in around edits. Container and ecosystem handlers walk views and objects and mint a fresh
 * access token for every pointer they return. Lock requests share one static dictionary of
 * LockInfo entries keyed by the raw request ID, each with a thirty-minute timer that drops the
 * entry when it fires. Requests run one at a time under a static lock, which also keeps the
 * per-instance logicContext field tied to the request that is using it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Configuration;
using System.Net;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

using BriviNor.Structs;
using BriviNor;
using BriviNor.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PRIVITOR.Utils;
using PRIVITOR;
using PRIVITOR.RestHandlers;
using MivaLia;
using CyviRel.Web.Resources;
using System.Timers;

namespace GARTANO
{
	/// <summary>
	/// Implements IRequiresSessionState so the handler runs with session state available;
	/// GetTokenRequestData reads the ASP.NET session cookie whenever a request has no Authorization
	/// header.
	/// </summary>
	public class wopi : IHttpHandler, System.Web.SessionState.IRequiresSessionState
	{
		#region constants

		// Base request path for WOPI requests.
		private const string WopiPath = "wopi.ashx";

		// Paths used by files.
		private const string FilesRequestPath = "files/";
		private const string FoldersRequestPath = "folders/";
		/// <summary>
		/// Suffixes that ParseRequest matches with EndsWith on the decoded path:
		/// ContentsRequestPath selects GetFile or PutFile, and the others select child listing,
		/// ancestry or ecosystem-pointer requests.
		/// </summary>
		private const string ContentsRequestPath = "/contents";
		private const string ChildrenRequestPath = "/children";
		private const string AncestorsRequestPath = "/ancestry";

		// Paths used by folders and ecosystem.
		private const string EcosystemRequestPath = "ecosystem";
		/// <summary>
		/// RootContainerRequestPath turns an ecosystem GET into GetRootContainer, and
		/// EcosystemPointerRequestPath turns a file or container GET into GetEcosystem.
		/// </summary>
		private const string RootContainerRequestPath = "/root_container_pointer";
		private const string EcosystemPointerRequestPath = "/ecosystem_pointer";
		/// <summary>
		/// Prefix of every container URL; the handlers build container endpoints as ServerAddress +
		/// "/wopi.ashx/containers/" + an encoded view path, and ParseRequest strips this prefix
		/// again when parsing.
		/// </summary>
		private const string ContainersRequestPath = "containers/";
		private const string WopiBootstrapperRequestPath = "wopibootstrapper";

		// Storage for local files.
		internal const string LocalStoragePath = @"d:\WopiStorage\";

		#endregion


		#region fields

		/// <summary>
		/// Static, so the table is shared by every handler instance. It is keyed by
		/// WopiRequest.RawID, the ID parsed from the path and saved before any splitting. An entry
		/// lives from a successful Lock until Unlock removes it, Unlock finds another user's
		/// checkout, or its timer fires. The stored Lock string is what later PutFile, RefreshLock,
		/// Unlock and UnlockAndRelock requests must echo in X-WOPI-Lock.
		/// </summary>
		private static readonly Dictionary<string, LockInfo> Locks = new Dictionary<string, LockInfo>();
		/// <summary>
		/// Static, so every ProcessRequest call across all instances runs the whole request inside
		/// one critical section.
		/// </summary>
		private static readonly Object processLock = new object();
		/// <summary>
		/// Reassigned from LogicContext.Acquire on each request and read by ValidateAccess and the
		/// handlers. It is an instance field on a reusable handler, so it depends on processLock to
		/// stay bound to the current request.
		/// </summary>
		private LogicContext logicContext = null;
		/// <summary>
		/// Lock lifetime in milliseconds: 1,800,000 / 60,000 = 30 minutes. It is used for every
		/// timer created by Lock and RefreshLock.
		/// </summary>
		private const double TimeInterval = 1800000;
		#endregion

		#region interfaces/properties

		/// <summary>
		/// Returning true lets ASP.NET reuse one instance for many requests. Per-request data is
		/// kept in locals and in logicContext, which is assigned again at the start of each
		/// request.
		/// </summary>
		public bool IsReusable
		{
			get
			{
				return true;
			}
		}

		#endregion


		#region internal methods

		/// <summary>
		/// Copies sessionID and VaultGUID from a parsed token object into request headers through
		/// Helper.WritableHeaders. Each missing value throws InvalidDataException, which the catch
		/// below only logs. A missing VaultGUID therefore still leaves the session header added,
		/// while a missing sessionID adds neither header.
		/// </summary>
		internal static void AddExistingVaultSessionIdAndVaultHeaders(JObject objectTokenData)
		{
			try
			{
				string sessionID = (string)objectTokenData["sessionID"];
				if (string.IsNullOrEmpty(sessionID))
					throw new InvalidDataException("sessionID not specified.");

				Helper.log($"Wopi > AddExistingVaultSessionIdAndVaultHeaders > sessionID : {sessionID?.ToPartiallyMasked() ?? "null"}");
				Helper.WritableHeaders(HttpContext.Current.Request).Add(Helper.HttpHeaderExistingVaultSessionId, sessionID);

				//vaultGuid
				string vaultGuid = (string)objectTokenData["VaultGUID"];
				if (string.IsNullOrEmpty(vaultGuid))
					throw new InvalidDataException("VaultGUID not specified.");
				Helper.WritableHeaders(HttpContext.Current.Request).Add(Helper.HttpHeaderVaultGuid, vaultGuid);
				Helper.log("Wopi > AddExistingVaultSessionIdAndVaultHeaders > vaultGUID : " + vaultGuid);

			}
			catch (Exception e)
			{
				// Failures never reach the caller, which gets no sign that headers are missing.
				Helper.log("Wopi > AddExistingVaultSessionIdAndVaultHeaders > exception: " + e.Message + Environment.NewLine + e.StackTrace);
			}
		}

		#endregion


		#region IHttpHandler interface implementation

		/// <summary>
		/// Entry point for every request. The steps run in a fixed order: parse, log selected
		/// headers, add vault headers, acquire logicContext, refuse multi-server mode, validate
		/// access, then dispatch on the parsed type. logicContext must be acquired before
		/// ValidateAccess and the handlers, because they read it.
		/// </summary>
		public void ProcessRequest(HttpContext context)
		{
			lock (processLock)
			{
				if (!ValidateWopiProofKey(context.Request))
				{
					ReturnServerError(context.Response);
				}

				WopiRequest requestData = ParseRequest(context.Request);


				// Only these headers are copied into the log; any that are absent or empty are
				// skipped.
				string[] eligibleWOPIHeaders = 
				{ 
					"X-Request-ID", "X-WOPI-AppEndpoint", "X-WOPI-CorrelationId", 
					"X-WOPI-Override", "X-WOPI-Lock", "X-WOPI-OldLock", "X-WOPI-TimeStamp", 
					"Authorization"
				};
				
				var headerBuilder = new StringBuilder();
				headerBuilder.AppendLine("    WOPI headers:");
				foreach (var wopiHeaderKey in eligibleWOPIHeaders)
				{
					string wopiHeaderValue = Helper.GetRequestHeaderValue(context.Request.Headers, wopiHeaderKey);
					if (!string.IsNullOrEmpty(wopiHeaderValue))
					{
						// Authorization is the only value that is partially masked; the other
						// headers are logged as sent.
						if (wopiHeaderKey == "Authorization")
						{
							wopiHeaderValue = wopiHeaderValue.ToPartiallyMasked();
						}
						headerBuilder.AppendFormat("       {0} : {1}",wopiHeaderKey, wopiHeaderValue);
						headerBuilder.AppendLine();
					}
				}

				// The access token is masked in the log, and a missing token is logged as an empty
				// string.
				Helper.log
				(
					string.Format("Wopi > ProcessRequest" +
					"{1}       token = '{0}' (parsed from 'access_token' query string to WopiRequest data)" +
					"{1}       type = <<< {2} >>> {1}" +
					"{3}",
					string.IsNullOrEmpty(requestData.AccessToken) ? string.Empty : requestData.AccessToken.ToPartiallyMasked(),
					Environment.NewLine,
					Helper.WopiRequestTypeToHighlighedLogEntry(requestData.Type),
					headerBuilder.ToString()
					)
				);

				// Vault and, for desktop clients, session headers taken from the token are added
				// before the logic context is acquired.
				AddRequestHeaders(context, requestData);

				Helper.WritableHeaders(HttpContext.Current.Request).Add("X-Extensions", "IML,GARTANO");

				logicContext = LogicContext.Acquire(context);

				// With multi-server mode on, every request type, bootstrap included, ends here
				// with a 500 carrying the localized message, and no handler runs.
				if (logicContext.Settings.SystemLevel.MultiServerModeEnabled)
				{
					Helper.log("Wopi > ProcessRequest, Vault is attached with Multiple servers");
					ReturnServerError(context.Response, BriviNor.I18n.GetString("Alerts.DropFilesOnlyMessage"));
					return;
				}

				// A failed check answers 401. Bootstrap and new-token requests pass before any
				// login check; see ValidateAccess.
				if (!ValidateAccess(context.Request, requestData, false))
				{
					Helper.log("Wopi > ProcessRequest, ValidateAccess FAILED" );
					ReturnInvalidToken(context.Response);
					return;
				}

				// Each parsed type maps to one handler. GetConversionStatus shares the ancestors
				// handler, which then takes its view path from the token's ViewPath instead of
				// from the URL.
				switch (requestData.Type)
				{
					case RequestType.CheckFileInfo:
						HandleCheckFileInfoRequest(context, requestData);
						break;

					case RequestType.Lock:
						HandleLockRequest(context, requestData);
						break;
					case RequestType.Unlock:
						HandleUnlockRequest(context, requestData);
						break;
					case RequestType.RefreshLock:
						HandleRefreshLockRequest(context, requestData);
						break;
					case RequestType.UnlockAndRelock:
						HandleUnlockAndRelockRequest(context, requestData);
						break;
					case RequestType.GetFile:
						HandleGetFileRequest(context, requestData);
						break;
					case RequestType.PutFile:
						HandlePutFileRequest(context, requestData);
						break;
					case RequestType.CheckEcosystem:
						HandleCheckEcosystemRequest(context);
						break;
					case RequestType.GetRootContainer:
						HandleGetRootContainerRequest(context, requestData);
						break;
					case RequestType.CheckContainerInfo:
						HandleCheckContainerinfoRequest(context, requestData);
						break;
					case RequestType.EnumerateChildContainers:
						HandleEnumerateChildContainersRequest(context, requestData);
						break;
					case RequestType.EnumerateAncestors:
					case RequestType.GetConversionStatus:
						HandleEnumerateAncestorsRequest(context, requestData);
						break;
					case RequestType.GetEcosystem:
						HandleGetEcosystemRequest(context, requestData);
						break;
					case RequestType.CreateChildFile:
						HandleCreateChildFileRequest(context, requestData);
						break;
					case RequestType.Bootstrap:
						HandleBootstrapRequest(context, requestData);
						break;
					case RequestType.GetNewAccessToken:
						HandleGetNewAccessTokenRequest(context, requestData);
						break;
					// ParseRequest recognizes these types, but they are answered with 501.
					case RequestType.PutRelativeFile:
					case RequestType.DeleteFile:
					case RequestType.ExecuteCobaltRequest:
					case RequestType.GetLockResource:
					case RequestType.ChangeFileName:
					case RequestType.ExecuteFileConversion:
					case RequestType.ExecuteGetSharedUrl:
					case RequestType.ExecuteRestrictedLink:
						// Unsupported request
						ReturnUnsupported(context.Response);
						break;

					// Invalid, which ParseRequest keeps for any unmatched path, method or override
					// value, ends here with a 500.
					default:
						ReturnServerError(context.Response);
						break;
				}
			}
		}

		#endregion


		#region public methods

		/// <summary>
		/// Maps token fields to request headers. A non-null VaultGUID becomes the active-vault
		/// header. Desktop clients must also carry ExistingVaultSessionId, which is added together
		/// with the vault GUID header.
		/// </summary>
		public static void AddRequestHeaders(HttpContext context, WopiRequest requestData)
		{
			try
			{
				if (requestData.VaultGUID != null)
				{
					Helper.WritableHeaders(context.Request).Add(Helper.HttpHeaderActiveVaultGuid, requestData.VaultGUID);
				}

				if (requestData.IsDesktopClient)
				{
					// Throwing here skips the two desktop headers but keeps the active-vault
					// header already added. The catch only logs, so the request carries on without
					// them.
					if (string.IsNullOrEmpty(requestData.ExistingVaultSessionId))
					{
						Helper.log("Wopi > AddRequestHeaders > Invalid ExistingVaultSessionId!");
						throw new ArgumentException("ExistingVaultSessionId");
					}

					Helper.WritableHeaders(context.Request).Add(Helper.HttpHeaderExistingVaultSessionId, requestData.ExistingVaultSessionId);
					Helper.WritableHeaders(context.Request).Add(Helper.HttpHeaderVaultGuid, requestData.VaultGUID);
				}
			}
			catch (Exception e)
			{
				Helper.log("Wopi > AddRequestHeaders : Exception '" + e.Message + "'.");
			}
		}

		#endregion


		#region private methods

		/// <summary>
		/// Builds a WopiRequest from three sources in order. First, the JSON stored in application
		/// state under the access_token query value. Second, the URL path, the method and the
		/// override headers, which give the type and ID. Third, the JSON fields, copied onto typed
		/// properties. When no JSON was found, the ID itself is split into vault, object and file
		/// numbers instead.
		/// </summary>
		private WopiRequest ParseRequest(HttpRequest request)
		{
			string token = request.QueryString["access_token"];
			WopiRequest requestData = new WopiRequest
			{
				Type = RequestType.Invalid,
				AccessToken = token,
				Id = String.Empty,
				IsDesktopClient = false,
				IsCheckoutOutFileInitialized = false
			};

			// The state is looked up by the raw token string. The keys read further down
			// (VaultGUID, ServerAddress, EndpointURL, ObjVer, fileObj, ViewPath, AccessTokenExpiry
			// and others) match the ones GetTokenRequestData and the handlers put into token data.
			string objInfo = (string)HttpContext.Current.Application[token];
			try
			{
				// A missing or non-JSON value makes parsing throw. The exception is swallowed and
				// objInfo is not assigned, which sends parsing into the fallback branch near the
				// end.
				requestData.objInfo = JObject.Parse(objInfo);
			}
			catch (Exception)
			{
				// This is the case only for ping/'SimpleBootstrap'-requests (they have non-JSON access token)
			}

			// Extract the request path from URL
			string url = request.Url.AbsolutePath;
			// Everything up to and including "wopi.ashx" is dropped, then one leading slash, then
			// URL escapes are decoded. Example: "/app/wopi.ashx/files/G%2F0%3B12%3B34/contents"
			// becomes "files/G/0;12;34/contents".
			string requestPath = url.Substring(url.IndexOf(WopiPath) + WopiPath.Length);
			if (requestPath.StartsWith("/"))
			{
				requestPath = requestPath.Substring(1);
			}
			requestPath = HttpUtility.UrlDecode(requestPath);

			// Every request header is copied into requestData.headers so handlers can read it by
			// name later; values come through Helper.GetRequestHeaderValue.
			foreach (string key in request.Headers.AllKeys)
			{
				string value = Helper.GetRequestHeaderValue(request.Headers, key);
				requestData.headers.Add(key, value);
			}

			requestData.Type = RequestType.Invalid;
			// For files/ paths: a /contents suffix selects GetFile for GET or PutFile for POST.
			// Other GETs choose ancestry, ecosystem pointer or CheckFileInfo by suffix, and other
			// POSTs are typed by X-WOPI-Override.
			if (requestPath.StartsWith(FilesRequestPath))
			{
				string fileInfo = requestPath.Substring(FilesRequestPath.Length);
				if (fileInfo.EndsWith(ContentsRequestPath))
				{
					// GetFile or PutFile
					requestData.Id = fileInfo.Substring(0, fileInfo.Length - ContentsRequestPath.Length);
					if (request.HttpMethod == "GET")
					{
						requestData.Type = RequestType.GetFile;
					}
					if (request.HttpMethod == "POST")
					{
						// (PUT) POST automatically handled below.
						requestData.Type = RequestType.PutFile;
					}
				}
				else if (request.HttpMethod == "GET")
				{
					if (requestPath.EndsWith(AncestorsRequestPath))
					{
						// Here the ID is cut from requestPath after the suffix is removed:
						// "files/G/0;12;34/ancestry" gives "G/0;12;34". The type is
						// GetConversionStatus, which the dispatcher routes to the ancestors
						// handler.
						requestPath = requestPath.Remove(requestPath.Length - AncestorsRequestPath.Length);
						requestData.Id = requestPath.Substring(FilesRequestPath.Length);
						requestData.Type = RequestType.GetConversionStatus;
					}
					else if (requestPath.EndsWith(EcosystemPointerRequestPath))
					{
						// Same cut as above, for the ecosystem-pointer suffix.
						requestPath = requestPath.Remove(requestPath.Length - EcosystemPointerRequestPath.Length);
						requestData.Id = requestPath.Substring(FilesRequestPath.Length);
						requestData.Type = RequestType.GetEcosystem;
					}
					else
					{
						// CheckFileInfo
						requestData.Id = fileInfo;
						requestData.Type = RequestType.CheckFileInfo;
					}

				}
				else if (request.HttpMethod == "POST")
				{
					// Handle various POST cases
					string requestType = Helper.GetRequestHeaderValue(request.Headers, "X-WOPI-Override");
					// The override value decides the type. Only LOCK, UNLOCK and REFRESH_LOCK also
					// set Id, so the other types keep an empty Id. An unknown or missing override
					// leaves the type Invalid.
					switch (requestType)
					{
						case "PUT_RELATIVE":
							requestData.Type = RequestType.PutRelativeFile;
							break;
						case "LOCK":
							requestData.Id = fileInfo;

							// A LOCK that carries X-WOPI-OldLock is an unlock-and-relock; without
							// that header it is a plain lock.
							if ((Helper.GetRequestHeaderValue(request.Headers, "X-WOPI-OldLock")) != null)
							{
								requestData.Type = RequestType.UnlockAndRelock;
							}
							else
							{
								requestData.Type = RequestType.Lock;
							}
							break;
						case "UNLOCK":
							requestData.Id = fileInfo;
							requestData.Type = RequestType.Unlock;
							break;
						case "REFRESH_LOCK":
							requestData.Id = fileInfo;
							requestData.Type = RequestType.RefreshLock;
							break;
						case "COBALT":
							requestData.Type = RequestType.ExecuteCobaltRequest;
							break;
						case "DELETE":
							requestData.Type = RequestType.DeleteFile;
							break;
						case "READ_SECURE_STORE":
							requestData.Type = RequestType.GetLockResource;
							break;
						case "GET_RESTRICTED_LINK":
							requestData.Type = RequestType.ExecuteRestrictedLink;
							break;
						case "REVOKE_RESTRICTED_LINK":
							// REVOKE_RESTRICTED_LINK is typed ChangeFileName; the dispatcher
							// answers either type with 501.
							requestData.Type = RequestType.ChangeFileName;
							break;
						case "GET_SHARE_URL":
							requestData.Type = RequestType.ExecuteGetSharedUrl;
							break;
						default:
							break;

					}
				}
			}
			else if (requestPath.StartsWith(EcosystemRequestPath))
			{
				// Paths starting with "ecosystem" are typed only for GET; a POST leaves the type
				// Invalid.
				if (request.HttpMethod == "GET")
				{
					if (requestPath.EndsWith(RootContainerRequestPath))
					{
						requestData.Type = RequestType.GetRootContainer;
					}
					else
					{
						requestData.Type = RequestType.CheckEcosystem;
					}
				}
			}
			else if (requestPath.StartsWith(ContainersRequestPath))
			{
				// For container paths, the Id is whatever follows the first slash after
				// "containers/", so the vault GUID in front is dropped. Example:
				// "containers/G/V5/children" gives "G/V5" and Id "V5". "containers/G/children" has
				// no slash left and gives an empty Id.
				if (request.HttpMethod == "GET")
				{
					if (requestPath.EndsWith(ChildrenRequestPath))
					{
						string temp1 = requestPath.Remove(requestPath.Length - ChildrenRequestPath.Length);
						temp1 = temp1.Substring(ContainersRequestPath.Length);
						requestData.Id = temp1.IndexOf("/") != -1 ? temp1.Substring(temp1.IndexOf("/") + 1) : "";
						requestData.Type = RequestType.EnumerateChildContainers;
					}
					else if (requestPath.EndsWith(AncestorsRequestPath))
					{
						string temp1 = requestPath.Remove(requestPath.Length - AncestorsRequestPath.Length);
						temp1 = temp1.Substring(ContainersRequestPath.Length);
						requestData.Id = temp1.IndexOf("/") != -1 ? temp1.Substring(temp1.IndexOf("/") + 1) : "";
						requestData.Type = RequestType.EnumerateAncestors;
					}
					else if (requestPath.EndsWith(EcosystemPointerRequestPath))
					{
						string temp1 = requestPath.Remove(requestPath.Length - EcosystemPointerRequestPath.Length);
						temp1 = temp1.Substring(ContainersRequestPath.Length);
						requestData.Id = temp1.IndexOf("/") != -1 ? temp1.Substring(temp1.IndexOf("/") + 1) : "";
						requestData.Type = RequestType.GetEcosystem;
					}
					else if (request.HttpMethod == "GET")
					{
						string temp1 = requestPath.Substring(ContainersRequestPath.Length);
						requestData.Id = temp1.IndexOf("/") != -1 ? temp1.Substring(temp1.IndexOf("/") + 1) : "";
						requestData.Type = RequestType.CheckContainerInfo;
					}
				}
				else if (request.HttpMethod == "POST")
				{
					// Only CREATE_CHILD_FILE sets an Id, using the same after-first-slash rule as
					// the container GETs.
					string requestType = Helper.GetRequestHeaderValue(request.Headers, "X-WOPI-Override");
					switch (requestType)
					{
						case "CREATE_CHILD_FILE":
							string temp1 = requestPath.Substring(ContainersRequestPath.Length);
							requestData.Id = temp1.IndexOf("/") != -1 ? temp1.Substring(temp1.IndexOf("/") + 1) : "";
							requestData.Type = RequestType.CreateChildFile;
							break;
						case "GET_SHARE_URL":
							requestData.Type = RequestType.ExecuteGetSharedUrl;
							break;
						default:
							break;
					}
				}
			}
			else if (requestPath.StartsWith(WopiBootstrapperRequestPath))
			{
				// A GET on the bootstrapper path is Bootstrap; a POST is typed only from
				// X-WOPI-EcosystemOperation.
				if (request.HttpMethod == "GET")
				{
					requestData.Type = RequestType.Bootstrap;
				}
				else if (request.HttpMethod == "POST")
				{
					string operationType = Helper.GetRequestHeaderValue(request.Headers, "X-WOPI-EcosystemOperation");
					switch (operationType)
					{
						case "GET_NEW_ACCESS_TOKEN":
							requestData.Type = RequestType.GetNewAccessToken;
							break;
						default:
							break;
					}
				}
			}

			// RawID keeps the full path ID, including any vault prefix, and is the key the lock
			// table uses. Id may be narrowed further below.
			requestData.RawID = requestData.Id;
			// Each field is copied only when its key is present in the token JSON; a missing key
			// leaves the property as it was initialized.
			if (requestData.objInfo != null)
			{
				if (requestData.objInfo["ObjVer"] != null)
				{
					requestData.objVer = ((JObject)requestData.objInfo["ObjVer"]).ToObject<ObjVer>();
				}

				if (requestData.objInfo["fileObj"] != null)
				{
					requestData.File = ((JObject)requestData.objInfo["fileObj"]).ToObject<ObjectFile>();
				}

				if (requestData.objInfo["VaultGUID"] != null)
				{
					requestData.VaultGUID = ((string)requestData.objInfo["VaultGUID"]);
				}

				if (requestData.objInfo["Action"] != null)
				{
					requestData.Action = ((string)requestData.objInfo["Action"]);
				}

				if (requestData.objInfo["MainAppURL"] != null)
				{
					requestData.MainAppURL = ((string)requestData.objInfo["MainAppURL"]);
				}

				if (requestData.objInfo["WopiEndPoint"] != null)
				{
					requestData.WopiEndPoint = ((string)requestData.objInfo["WopiEndPoint"]);
				}

				if (requestData.objInfo["isSharedFile"] != null)
				{
					requestData.isSharedFile = ((bool)requestData.objInfo["isSharedFile"]);
				}

				if (requestData.objInfo["isCoauthor"] != null)
				{
					requestData.isCoauthor = ((bool)requestData.objInfo["isCoauthor"]);
				}

				if (requestData.objInfo["isManuallyCheckedOut"] != null)
				{
					requestData.isManuallyCheckedOut = ((bool)requestData.objInfo["isManuallyCheckedOut"]);
				}

				if (requestData.objInfo["sharedLink"] != null)
				{
					requestData.SharedLink = ((string)requestData.objInfo["sharedLink"]);
				}

				// ServerAddress falls back to WopiEndPoint with one trailing slash removed, for
				// example "host/app/" becomes "host/app". The handlers then append
				// "/wopi.ashx/..." to it.
				if (requestData.objInfo["ServerAddress"] != null)
				{
					requestData.ServerAddress = ((string)requestData.objInfo["ServerAddress"]);
				}
				else if (requestData.WopiEndPoint != null)
				{
					requestData.ServerAddress = requestData.WopiEndPoint;
					if (requestData.ServerAddress.EndsWith("/"))
					{
						requestData.ServerAddress = requestData.ServerAddress.Remove(requestData.ServerAddress.Length - 1);
					}
				}
				if (requestData.objInfo["EndpointURL"] != null)
				{
					requestData.EndpointURL = ((string)requestData.objInfo["EndpointURL"]);
				}

				if (requestData.objInfo["ViewPath"] != null)
				{
					requestData.ViewPath = (string)requestData.objInfo["ViewPath"];
				}

				if (requestData.objInfo["AccessTokenExpiry"] != null)
				{
					requestData.AccessTokenExpiry = ((long)requestData.objInfo["AccessTokenExpiry"]);
				}
				if (requestData.objInfo["isCheckoutOutFileInitialized"] != null)
				{
					requestData.IsCheckoutOutFileInitialized = ((bool)requestData.objInfo["isCheckoutOutFileInitialized"]);
				}

				if (requestData.objInfo["isDesktopClient"] != null)
				{
					requestData.IsDesktopClient = ((bool)requestData.objInfo["isDesktopClient"]);
				}

				if (requestData.objInfo["userId"] != null)
				{
					requestData.UserId = ((long)requestData.objInfo["userId"]);
				}

				if (requestData.objInfo["userName"] != null)
				{
					requestData.UserName = (string)requestData.objInfo["userName"];
				}

				if (requestData.objInfo["sessionID"] != null)
				{
					requestData.ExistingVaultSessionId = (string)requestData.objInfo["sessionID"];
				}

				if (requestData.objInfo["actionUrl"] != null)
				{
					requestData.ActionUrl = ((string)requestData.objInfo["actionUrl"]);
				}

				if (requestData.objInfo["cultureIdentifier"] != null)
				{
					requestData.ClientCulture = ((string)requestData.objInfo["cultureIdentifier"]);
				}

			}
			else if (requestData.Id.Length > 0)  // HACK: Handle non-JSON WOPI request data-object
			{
				requestData.RawID = requestData.Id;

				try
				{
					requestData.VaultGUID = requestData.Id.Split('/')[0];
					requestData.Id = requestData.Id.Split('/')[1];

					string[] objectInfo = requestData.Id.Split(';');
					requestData.objVer = new ObjVer();
					requestData.objVer.Type = Convert.ToInt32(objectInfo[0]);
					requestData.objVer.ID = Convert.ToInt32(objectInfo[1]);
					requestData.objVer.Version = -1;
					requestData.File = new ObjectFile();
					requestData.File.ID = Convert.ToInt32(objectInfo[2]);

					// The fourth part is used as the action only when the request had no headers
					// at all; otherwise Action is EDIT.
					if (requestData.headers.Count == 0)
					{
						requestData.Action = objectInfo[3];
					}
					else
					{
						// This will be provided by CheckFileInfo; default to edit.
						requestData.Action = "EDIT";
					}
				}
				catch (Exception e)
				{
					Helper.log("Wopi > Parse request : Exception : " + e.Message + Environment.NewLine + e.StackTrace);
				}

			}

			return requestData;
		}


		// CheckFileInfo
		private void HandleCheckFileInfoRequest(HttpContext context, WopiRequest requestData)
		{
			// CheckFileInfo resolves the object and file, works out the owner, whether the user
			// may write, and the close, breadcrumb and host URLs, then writes everything as JSON.
			// Unauthorized access maps to 404, and any other failure to 500 with the exception
			// message.
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			try
			{
				// rootUrl is cut to the part before "wopi.ashx", so "<base>/wopi.ashx/files/x"
				// gives "<base>/". That prefix is kept as appURL for PostMessageOrigin, and
				// rootUrl gains "?select=<token>" plus the token's returnURI.
				string rootUrl = context.Request.Url.AbsoluteUri;
				int extraUrlIndex = rootUrl.IndexOf(WopiPath);
				string appURL = "";
				rootUrl = rootUrl.Substring(0, extraUrlIndex);
				appURL = rootUrl;
				rootUrl = rootUrl + '?' + string.Format("select={0}", requestData.AccessToken);
				rootUrl += (string)requestData.objInfo["returnURI"];

				// The token's ObjVer is fetched as given. If it is the latest version visible to
				// this user, it is fetched again below with Version -1, and the ObjVer the vault
				// returns is the one used for the file lookup.
				var currentObjectVersion = objectHandler.GetObject(requestData.objVer.toMFType());
				var currentOwner = "";

				PropertyValue curOwner = null;
				// The owner is the created-by property when it can be read. A failed read or an
				// empty value falls back to the desktop token's UserId, or to the vault's
				// logged-in user ID for other clients.
				try
				{
					curOwner = objectHandler.GetSinglePropertyValue(requestData.objVer.toMFType(), MFilesAPI.MFBuiltInPropertyDef.MFBuiltInPropertyDefCreatedBy.ToString("D"));
				}
				catch (Exception)
				{
					// Owner is resolved from the request or the current user below.
				}
				if (curOwner != null && curOwner.Value != null)
				{
					currentOwner = curOwner.Value.SerializedValue;
				}
				else
				{
					// take user id from the objInfo (desktop client) or from current vault client
					if (requestData.IsDesktopClient)
					{
						currentOwner = requestData.UserId.ToString();
					}
					else
					{
						currentOwner = logicContext.Vault.CurrentLoggedInUserID.ToString();
					}
				}

				ObjVer objVerMFType = currentObjectVersion.ObjVer;

				if (currentObjectVersion.ThisVersionLatestToThisUser == true)
				{
					objVerMFType.Version = -1;
					objVerMFType = objectHandler.GetObject(objVerMFType.toMFType()).ObjVer;
				}

				string fileID = null;
				// Objects with ID 0 are addressed by "U" plus the escaped external repository file
				// ID. The GetFile, PutFile, Lock and Unlock handlers use the same rule.
				if (objVerMFType.ID != 0)
				{
					fileID = requestData.File.IdAsString();
				}
				else
				{
					// objVerMFType.repositoryID != null.
					fileID = "U" + Uri.EscapeDataString(requestData.File.ExternalRepositoryFileID);
				}
				ObjectFile file = fileHandler.GetFileInfo(objVerMFType.toMFType(), fileID);

				//CheckFileInfo
				CheckFileInfoResponse fileInfo = new CheckFileInfoResponse();
				fileInfo.BreadcrumbDocName = string.Format("{0}.{1}", file.Name, file.Extension);
				fileInfo.BaseFileName = file.EscapedName;
				fileInfo.FileExtension = "." + file.Extension;
				fileInfo.OwnerId = currentOwner;
				// Version is the file's UTC change time in milliseconds since the Unix epoch; a
				// change 1.5 seconds after the epoch gives "1500". GetFile, PutFile, Lock and
				// Unlock send the same value as X-WOPI-ItemVersion.
				fileInfo.Version = ((file.ChangeTimeUtc - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
				fileInfo.LastModifiedTime = file.LastModified.ToString("O");
				fileInfo.Size = file.Size;

				// The license-check flag is set when MainAppURL contains either of the two listed
				// domain suffixes or when a WOPISrcDomain is configured.
				if (requestData.MainAppURL.IndexOf(".cloudvault.example") != -1 || requestData.MainAppURL.IndexOf(".testcloud.example") != -1 || !String.IsNullOrEmpty(logicContext.Settings.SystemLevel.WOPISrcDomain))
				{
					fileInfo.LicenseCheckForEditIsEnabled = true;
				}
				else
				{
					fileInfo.LicenseCheckForEditIsEnabled = false;
				}

				fileInfo.IsEduUser = false;

				Helper.log("Wopi > HandleCheckFileInfoRequest, IsDesktopClient = " + requestData.IsDesktopClient);
				Helper.log("Wopi > HandleCheckFileInfoRequest, ActionUrl = " + requestData.ActionUrl);
				
				// Desktop clients get the brand name in the culture sent in the token, falling
				// back to the default culture if that lookup throws, and the user identity from
				// the token. Browser clients get a view or edit label and the identity of the
				// logged-in vault user.
				if (requestData.IsDesktopClient)
				{
					try
					{
						var localizedStrings = BriviNor.I18n.GetTranslations(requestData.ClientCulture);
						fileInfo.BreadcrumbBrandName = localizedStrings.GetString("Wopi.EndCoAuthoring");
					}
					catch
					{
						fileInfo.BreadcrumbBrandName = BriviNor.I18n.GetString("Wopi.EndCoAuthoring");
						Helper.log("Wopi > HandleCheckFileInfoRequest (exception) BreadcrumbBrandName = '" + fileInfo.BreadcrumbBrandName + "'");
					}
					
					fileInfo.UserId = requestData.UserId.ToString();
					fileInfo.UserFriendlyName = String.IsNullOrEmpty(requestData.UserName) ? "<empty>" : requestData.UserName;
				}
				else
				{
					if (requestData.Action == "VIEW")
					{
						fileInfo.BreadcrumbBrandName = BriviNor.I18n.GetString("ReturnToMFiles");
					}
					else
					{
						fileInfo.BreadcrumbBrandName = BriviNor.I18n.GetString("SaveAndReturnToMFiles");
					}

					fileInfo.UserId = logicContext.Vault.CurrentLoggedInUserID.ToString();
					fileInfo.UserFriendlyName = logicContext.CurrentAuthenticationToken.Username;
				}

				// fix rootURL
				if (rootUrl.Contains("&wopi-action"))
				{
					int wopiActionIndex = rootUrl.IndexOf("&wopi-action");
					rootUrl = rootUrl.Substring(0, wopiActionIndex);
					rootUrl += (string)requestData.objInfo["returnURI"];
				}

				string returnUrl = rootUrl;
				// Desktop clients close to WopiEnded.aspx under MainAppURL, with the token as
				// select. Browsers keep rootUrl with the WOPI endpoint replaced by MainAppURL. If
				// either of those URLs is null, rootUrl is used unchanged.
				if (requestData.IsDesktopClient)
				{
					//Windows defaultapp client 
					returnUrl = requestData.MainAppURL + "WopiEnded.aspx?select=" + requestData.AccessToken;
				}
				else if (requestData.WopiEndPoint != null && requestData.MainAppURL != null)
				{
					// browser client 
					rootUrl = rootUrl.Replace(requestData.WopiEndPoint, requestData.MainAppURL);
					returnUrl = rootUrl;
				}

				fileInfo.CloseUrl = returnUrl;
				fileInfo.BreadcrumbBrandUrl = returnUrl;

				// canUpdate starts true, and each rule below can only clear it. It is cleared when
				// the object is checked out to someone else without co-authoring or sharing, or
				// checked in yet carrying a shared link. It is also cleared by no license for
				// modifications, read-only permissions or a missing Edit capability, and by a VIEW
				// of a version that is not the latest.
				bool canUpdate = true;
				//Check if object is checked out to another user
				if (currentObjectVersion.ObjectCheckedOut == true && currentObjectVersion.ObjectCheckedOutToThisUser == false
					&& requestData.isCoauthor == false && requestData.isSharedFile == false)
				{
					canUpdate = false;
				}

				//Check empty shared link
				if (currentObjectVersion.ObjectCheckedOut == false)
				{
					if (String.IsNullOrWhiteSpace(requestData.SharedLink) == false)
					{
						canUpdate = false;
					}
				}
				
				if (canUpdate == true)
				{
					// Permissions are fetched only when no earlier rule has cleared canUpdate.
					// Read without Edit counts as read-only.
					var effectivePermissions = objectHandler.GetEffectivePermissions(objVerMFType.toMFType());
					bool isReadOnly = effectivePermissions.Read == true && effectivePermissions.Edit != true;
					bool noLicenseModifications = logicContext.Vault.WithSessionInfo(s => s.LicenseAllowsModifications) == false;
					if (noLicenseModifications || isReadOnly || (currentObjectVersion.ObjectCapabilityFlags & ObjectCapabilityFlags.Edit) != ObjectCapabilityFlags.Edit)
					{
						canUpdate = false;
					}
				}

				if (canUpdate == true && currentObjectVersion.ThisVersionLatestToThisUser == false && requestData.Action == "VIEW")
				{
					canUpdate = false;
				}

				// One decision drives the lock, update, write and read-only flags together.
				// Writing relative files is always reported as unavailable.
				fileInfo.SupportsLocks = canUpdate;
				fileInfo.SupportsUpdate = canUpdate;
				fileInfo.UserCanWrite = canUpdate;
				fileInfo.ReadOnly = !canUpdate;
				fileInfo.UserCanNotWriteRelative = true;
				fileInfo.SupportsEcosystem = true;
				// A VIEW of a shared or co-authored file is reported as not writable even when
				// canUpdate holds.
				if (requestData.Action == "VIEW")
				{
					if (requestData.isSharedFile || requestData.isCoauthor)
					{
						fileInfo.UserCanWrite = false;
					}
				}
				Helper.log($"Wopi > HandleCheckFileInfoRequest, userID = {fileInfo.UserId}, canEdit = {canUpdate} => fileInfo.UserCanWrite = {fileInfo.UserCanWrite}");

				fileInfo.PostMessageOrigin = appURL;
				Helper.log($"Wopi > HandleCheckFileInfoRequest, PostMessageOrigin = '{fileInfo.PostMessageOrigin}'");

				//Client endpoints
				if (requestData.IsDesktopClient)
				{
					rootUrl = requestData.MainAppURL + "WopiHost.aspx?access_token=" + requestData.AccessToken;
				}
				else
				{
					int detailsIndex = rootUrl.IndexOf("#");
					rootUrl = (detailsIndex != -1) ? rootUrl.Substring(0, detailsIndex) : rootUrl;
					rootUrl = rootUrl + "&wopi-action=" + requestData.Action + (string)requestData.objInfo["returnURI"];
				}
				// Only the logged copy is shortened: the regex keeps the first 10 characters after
				// "access_token=" and replaces the rest with "...".
				string editURLout = Regex.Replace(rootUrl, "(.+access_token=)(.{10}).+", "$1$2...");
				Helper.log($"WOPI > HandleCheckFileInfoRequest EditUrl : '{editURLout}'");
				// HostEditUrl and HostViewUrl get the same URL. Desktop clients point at
				// WopiHost.aspx with the access token. Browsers get rootUrl cut before any "#",
				// with "&wopi-action=<Action>" and returnURI appended.
				fileInfo.HostEditUrl = rootUrl;
				fileInfo.HostViewUrl = rootUrl;

				// Null properties are left out of the JSON instead of being sent as null; every
				// JSON response in this handler uses the same setting.
				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(fileInfo, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (System.UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}


		private void HandleGetFileRequest(HttpContext context, WopiRequest requestData)
		{
			// GetFile uses the latest version when the token's version is the latest for this
			// user, sets X-WOPI-ItemVersion from the file's change time, and sends the content
			// through FileHandler. Missing files and denied access answer 404, anything else 500.
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);

			try
			{
				var objVerMFType = requestData.objVer;
				var objVersion = objectHandler.GetObject(requestData.objVer.toMFType());
				if (objVersion.ThisVersionLatestToThisUser == true)
				{
					objVerMFType.Version = -1;
					objVerMFType = objectHandler.GetObject(objVerMFType.toMFType()).ObjVer;
				}

				string fileID = null;
				if (objVerMFType.ID != 0)
				{
					fileID = requestData.File.IdAsString();
				}
				else
				{
					// objVerMFType.repositoryID != null.
					fileID = "U" + Uri.EscapeDataString(requestData.File.ExternalRepositoryFileID);
				}
				ObjectFile file = fileHandler.GetFileInfo(objVerMFType.toMFType(), fileID);
				// The item version is set before the download starts, so it reaches the response
				// together with the content.
				context.Response.Headers["X-WOPI-ItemVersion"] = ((file.ChangeTimeUtc - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();

				// A checked-out object with a shared link in the token is read through that link;
				// otherwise the file is downloaded by object version and file ID.
				if (objVersion.ObjectCheckedOut == true && String.IsNullOrWhiteSpace(requestData.SharedLink) == false)
				{
					Helper.log($"Wopi > HandleGetFileRequest : download shared file with link: '{requestData.SharedLink.ToPartiallyMasked()}.");
					fileHandler.DownloadSharedFile(requestData.SharedLink);
				}
				else
				{
					Helper.log(string.Format("Wopi > HandleGetFileRequest :download file objID:{0}, fileID:{1}",
							objVerMFType.toMFType().ID, fileID));
					fileHandler.DownloadFile(objVerMFType.toMFType(), fileID);
				}
			}
			catch (UnauthorizedAccessException e)
			{
				Helper.log("Wopi > HandleGetFileRequest > UnauthorizedAccessException: " + e.Message + Environment.NewLine + e.StackTrace);
				ReturnFileUnknown(context.Response);
			}
			catch (FileNotFoundException e)
			{
				Helper.log("Wopi > HandleGetFileRequest > FileNotFoundException: " + e.Message + Environment.NewLine + e.StackTrace);
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				Helper.log("Wopi > HandleGetFileRequest > Exception: " + e.Message + Environment.NewLine + e.StackTrace);
				ReturnServerError(context.Response, e.Message);
			}
		}


		private void HandlePutFileRequest(HttpContext context, WopiRequest requestData)
		{
			// PutFile first checks the lock, then makes sure the object is checked out, uploads
			// the request body and sets X-WOPI-ItemVersion to the new change time. An object that
			// was checked in is checked out only for the upload and checked back in afterwards.
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);
			string lockHeader;
			requestData.headers.TryGetValue("X-WOPI-Lock", out lockHeader);
			Helper.log($"Wopi > HandlePutFileRequest : lock value in request header='{lockHeader}'");
			LogLocks();

			// Check if holding a lock on the object
			if (Locks.ContainsKey(requestData.RawID))
			{
				LockInfo tempLock;
				Locks.TryGetValue(requestData.RawID, out tempLock);

				if (tempLock != null)
				{
					if (String.IsNullOrEmpty(tempLock.Lock))
					{
						Helper.log("Wopi > HandlePutFileRequest : file unknown");
						ReturnFileUnknown(context.Response);
						return;
					}

					// The lock value being sent doesn't match the file being edited
					if (tempLock.Lock != lockHeader)
					{
						Helper.log($"Wopi > HandlePutFileRequest : lock mismatch, existing lock value:{Environment.NewLine}    '{tempLock.Lock}'");
						ReturnLockMismatch(context.Response, tempLock.Lock);
						return;
					}
				}

			}
			// Not editing this file
			else if (context.Request.InputStream.Length > 0)
			{
				
				// Without a lock entry, a non-empty body may be written only into a file that is
				// currently empty. The latest version's file is fetched, and any size above zero
				// answers 409 with an empty lock. An empty body always goes on to the upload step.
				Helper.log($"Wopi > HandlePutFileRequest : lock mismatch, content length non-zero: {context.Request.InputStream.Length}");
				ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
				var objVerMFType = requestData.objVer;

				objVerMFType.Version = -1;
				objVerMFType = objectHandler.GetObject(objVerMFType.toMFType()).ObjVer;

				ObjectFile existingFile = fileHandler.GetFileInfo(objVerMFType.toMFType(), requestData.File.IdAsString());
				if (existingFile.Size > 0)
				{
					Helper.log($"Wopi > HandlePutFileRequest : lock mismatch, target file non-zero: {existingFile.Size}");
					ReturnLockMismatch(context.Response, string.Empty);
					return;
				}
			}
			else
			{
				Helper.log($"Wopi > HandlePutFileRequest : content length zero: ");
			}

			try
			{
				// The upload always targets the latest version, whatever version the token named.
				var objVerMFType = requestData.objVer;
				objVerMFType.Version = -1;
				ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);

				ObjectVersion objVersion = objectHandler.GetObject(objVerMFType.toMFType());
				objVerMFType = objVersion.ObjVer;
				bool isCheckedOutTemporarilyForUpload = false;
				// If file not checked out manually then we need to check it out before upload and check In after upload (For example: from the browser interface).
				if (objVersion.ObjectCheckedOut == false)
				{
					Helper.log("Wopi > HandlePutFileRequest > Status: checked-in.");
					// A checked-in object reached with a shared link is refused with 401 before
					// any checkout happens.
					if (String.IsNullOrWhiteSpace(requestData.SharedLink) == false)
					{
						Helper.log("Wopi > HandlePutFileRequest >Non-empty SharedLink for checked-in object!");
						ReturnInvalidToken(context.Response);
						return;
					}
					Helper.log($"Wopi > HandlePutFileRequest : perform checkout to  objVer : {objVerMFType.IdAsString()}");
					// The checkout returns a new ObjVer, which the rest of the upload uses.
					// isCheckedOutTemporarilyForUpload records that this checkout must be undone.
					objVerMFType = objectHandler.SetCheckOutStatus(objVerMFType.toMFType(), MFCheckOutStatus.CheckedOutToCurrentUser).ObjVer;
					isCheckedOutTemporarilyForUpload = true;
					Helper.log($"Wopi > HandlePutFileRequest : checked out objVer : {objVerMFType.IdAsString()}");
				}
				else
				{
					// Without an access key, the upload is refused when the object is checked out to another user.
					if (objVersion.ObjectCheckedOut == true && objVersion.ObjectCheckedOutToThisUser == false && String.IsNullOrWhiteSpace(requestData.SharedLink) == true)
					{
						Helper.log("Wopi > HandlePutFileRequest > Object checkout out to another user (no access key)");
						ReturnLockMismatch(context.Response, objVersion.CheckedOutToUserName);
						return;
					}
				}


				string fileID = null;
				if (objVerMFType.ID != 0)
				{
					fileID = requestData.File.IdAsString();
				}
				else
				{
					// objVerMFType.repositoryID != null.
					fileID = "U" + Uri.EscapeDataString(requestData.File.ExternalRepositoryFileID);
				}
				// The file is read from the checked-out version, and its name, extension and
				// version feed the upload session below.
				ObjectFile existingFile = fileHandler.GetFileInfo(objVerMFType.toMFType(), fileID);
				// First check if items has shared link.
				if (String.IsNullOrWhiteSpace(requestData.SharedLink) == false)
				{
					Helper.log($"Wopi > HandlePutFileRequest : UploadSharedBlockAndCommit (version:{objVerMFType.VersionAsString()}) ");
					// With a shared link, the whole body is committed through that link, and the
					// file info is read again to get the fresh change time.
					fileHandler.UploadSharedBlockAndCommit(requestData.SharedLink);
					// Get objectFile again (with updated lastModified, size etc.)
					existingFile = fileHandler.GetFileInfo(objVersion.ObjVer.toMFType(), fileID);
				}
				else
				{
					Helper.log($"Wopi > HandlePutFileRequest : UploadSharedBlockAndCommit, NO access key (version:{objVerMFType.VersionAsString()}) ");

					// Without a shared link, the upload runs as a session. It starts with the
					// existing file's title and extension and the request's content length, sends
					// the body as one block, then ends against the file ID and the current file
					// version.
					UploadInfo uploadInfo = fileHandler.StartUploadSession(new UploadInfo() { Title = existingFile.Name, Extension = existingFile.Extension, Size = System.Web.HttpContext.Current.Request.ContentLength });
					UploadInfo responseInfo = fileHandler.UploadBlock(uploadInfo.UploadID.ToString());
					string checkOutVersion = null;
					// External objects get the "U" prefix on the escaped file version, matching
					// the file ID rule above.
					if (objVerMFType.ID != 0)
					{
						checkOutVersion = existingFile.VersionAsString();
					}
					else
					{
						// objVerMFType.repositoryID != null.
						checkOutVersion = "U" + Uri.EscapeDataString(existingFile.VersionAsString());
					}

					objVersion = fileHandler.EndUploadSession(uploadInfo.UploadID.ToString(),
																fileID, checkOutVersion, responseInfo.Size.ToString(),
																objVerMFType);

					// This check-in only undoes the checkout made above; an object the user had
					// already checked out stays checked out.
					if (isCheckedOutTemporarilyForUpload == true)
					{
						Helper.log($"Wopi > HandlePutFileRequest : check in file if it was checked out automatically before upload");
						//re-check in object
						objVersion = objectHandler.SetCheckOutStatus(objVerMFType.toMFType(), MFCheckOutStatus.CheckedIn);
						Helper.log($"Wopi > HandlePutFileRequest : checked-in version : {objVersion.ObjVer.VersionAsString()}");
					}

					// File info is read again after the check-in, so the reported ItemVersion
					// comes from the saved file.
					existingFile = fileHandler.GetFileInfo(objVersion.ObjVer.toMFType(), fileID);
					objVersion = objectHandler.GetObject(objVerMFType.toMFType());

					// for debug purpose
					Helper.log($"Wopi > HandlePutFileRequest : X_WOPI_ItemVersion = '{context.Response.Headers["X-WOPI-ItemVersion"]}'");
				}


				// Either branch ends here, so X-WOPI-ItemVersion is always the change time in Unix
				// milliseconds of the file just written.
				string str_changeTimeUtc = (existingFile.ChangeTimeUtc - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString();
				Helper.log($"Wopi > HandlePutFileRequest > X-WOPI-ItemVersion : {str_changeTimeUtc}");
				context.Response.Headers["X-WOPI-ItemVersion"] = str_changeTimeUtc;
			}
			catch (UnauthorizedAccessException e)
			{
				// Each failure is logged with its stack trace. Denied access answers 404; I/O and
				// other errors answer 500 with the message.
				Helper.log($"Wopi > HandlePutFileRequest : UploadSharedBlockAndCommit, UnauthorizedAccessException {e.Message}{Environment.NewLine}    {e.StackTrace}");
				ReturnFileUnknown(context.Response);
			}
			catch (IOException e)
			{
				Helper.log($"Wopi > HandlePutFileRequest : UploadSharedBlockAndCommit, IOException {e.Message}{Environment.NewLine}    {e.StackTrace}");
				ReturnServerError(context.Response, e.Message);
			}
			catch (Exception e)
			{
				Helper.log($"Wopi > HandlePutFileRequest : UploadSharedBlockAndCommit, Exception {e.Message}{Environment.NewLine}    {e.StackTrace}");
				ReturnServerError(context.Response, e.Message);
			}
		}

		private void HandleLockRequest(HttpContext context, WopiRequest requestData)
		{
			// Lock creates a lock table entry for RawID, checking the object out first when it is
			// checked in. If an entry with the same lock value exists, the request counts as a
			// refresh; any other existing entry answers 409. On success it sets X-WOPI-ItemVersion
			// and answers 200.
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);
			try
			{
				string lockHeader = requestData.headers["X-WOPI-Lock"];

				Helper.log($"Wopi > HandleLockRequest > lock from request: '{lockHeader}'");
				LogLocks();
				ObjectFile requestedFile;
				var objVerMFType = requestData.objVer;
				objVerMFType.Version = -1;
				ObjectVersion objVersion = objectHandler.GetObject(objVerMFType.toMFType());
				objVerMFType = objVersion.ObjVer;

				string fileID = null;
				if (objVerMFType.ID != 0)
				{
					fileID = requestData.File.IdAsString();
				}
				else
				{
					// objVerMFType.repositoryID != null.
					fileID = "U" + Uri.EscapeDataString(requestData.File.ExternalRepositoryFileID);
				}
				if (!Locks.ContainsKey(requestData.RawID))
				{
					// applyLockChout is stored as CheckedOutDuringLock and tells Unlock whether to
					// check the object back in.
					bool applyLockChout = false;
					Helper.log($"Wopi > HandleLockRequest > ObjectCheckedOut : {objVersion.ObjectCheckedOut}");
					if (objVersion.ObjectCheckedOut)
					{
						Helper.log($"Wopi > HandleLockRequest > ObjectCheckedOutToThisUser : {objVersion.ObjectCheckedOutToThisUser}");
					}
					Helper.log($"Wopi > HandleLockRequest > isSharedFile : {requestData.isSharedFile}");
					// A checked-in object, or any co-authoring request, takes this branch. Only a
					// checked-in object is actually checked out here. Co-authoring clears the flag
					// again, so Unlock leaves the checkout alone.
					if (objVersion.ObjectCheckedOut == false || requestData.isCoauthor == true)
					{
						applyLockChout = true;
						if (!objVersion.ObjectCheckedOut)
						{
							Helper.log($"Wopi > HandleLockRequest > Checking out object ID={objVerMFType.ID}, version={objVerMFType.Version}");
							// Check out object if it's not checked out by another user (co-auth or manual checkout)
							objVerMFType = objectHandler.SetCheckOutStatus(objVerMFType.toMFType(), MFCheckOutStatus.CheckedOutToCurrentUser).ObjVer;
						}

						requestedFile = fileHandler.GetFileInfo(objVerMFType.toMFType(), fileID);

						if (requestData.isCoauthor) applyLockChout = false;

						// Desktop clients also get a shared link and a prepared working copy
						// before the lock is recorded.
						if (requestData.IsDesktopClient)
							CreateSharedLinkAndInitializeFile(requestData, objVersion, objectHandler, requestedFile, objVerMFType);
					}
					else if (objVersion.ObjectCheckedOut == true && objVersion.ObjectCheckedOutToThisUser == false && requestData.isSharedFile == false)
					{
						// If another user holds the checkout and the file is not shared, the
						// answer is 409 with that user's name as the lock, and no entry is added.
						Helper.log($"Wopi > HandleLockRequest return lock mismatch (checked out by different user)");
						ReturnLockMismatch(context.Response, objVersion.CheckedOutToUserName);
						return;
					}
					else if (objVersion.ObjectCheckedOut == true && objVersion.ObjectCheckedOutToThisUser == true && requestData.isSharedFile == false && requestData.isCoauthor == false)
					{
						// When the checkout is this user's, Unlock checks the object in only if
						// the checkout was not made manually. Checkouts on shared files fall
						// through every branch and are locked without a check-in flag.
						if (requestData.isManuallyCheckedOut == false)
						{
							// apply lock chout only for check-out-state set not from the client itself (manual check out).
							applyLockChout = true;
						}
					}

					// Lock requested object
					Locks.Add(requestData.RawID, new LockInfo() { Lock = lockHeader, CheckedOutDuringLock = applyLockChout });

					// Each entry gets its own 30-minute timer, whose handler removes the entry.
					// Sending the same lock again below does not restart it; only RefreshLock
					// replaces the timer.
					Locks[requestData.RawID].RawID = requestData.RawID;
					Locks[requestData.RawID].timer = new System.Timers.Timer(TimeInterval);
					Locks[requestData.RawID].timer.Elapsed += new ElapsedEventHandler(Locks[requestData.RawID].Elapsed_Event);
					Locks[requestData.RawID].timer.Start();
				}
				// Refresh existing lock
				else if (Locks.ContainsKey(requestData.RawID) &&
					String.IsNullOrWhiteSpace(Locks[requestData.RawID].Lock) == false &&
					Locks[requestData.RawID].Lock.Equals(lockHeader))
				{
					// The same RawID with the same non-blank lock value counts as a refresh and
					// only logs.
					Helper.log($"Wopi > HandleLockRequest : refresh lock");
				}
				// File already locked
				else
				{
					Helper.log($"Wopi > HandleLockRequest : return lock mismatch (already locked...)");
					// Any other value, or a blank stored lock, answers 409 with the stored value
					// and a failure reason.
					LockInfo value = Locks[requestData.RawID];
					ReturnLockMismatch(context.Response, value.Lock, "Already Locked...");
					return;
				}

				// ItemVersion is taken from objVerMFType, which is the checked-out version when
				// this request made the checkout.
				ObjectFile file = fileHandler.GetFileInfo(objVerMFType.toMFType(), fileID);

				string str_changeTimeUtc = (file.ChangeTimeUtc - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString();
				Helper.log($"Wopi > HandleLockRequest > X-WOPI-ItemVersion : {str_changeTimeUtc}");
				context.Response.Headers["X-WOPI-ItemVersion"] = str_changeTimeUtc;
			}
			catch (Exception e)
			{
				Helper.log($"Wopi > HandleLockRequest : Exception" +
					$"{Environment.NewLine}    {e.Message}" +
					$"{Environment.NewLine}    STACK:" +
					$"{Environment.NewLine}{e.StackTrace}");
				ReturnServerError(context.Response, e.Message);
			}


			ReturnSuccess(context.Response);
		}

		private void CreateSharedLinkAndInitializeFile(WopiRequest requestData, ObjectVersion objVersion, ObjectHandler objectHandler, ObjectFile file, ObjVer objVer)
		{

			// when an MS Office document is opened in the MS desktop client, WOPI performs a LOCK-request for it.
			// According to current WOPI specification, we need to construct an absolute access URL for an MFiles structural item,
			// which is represented with an access token, then store the desktop-specific info 
			// into the instance&store it in preferably an in-memory storage (WOPI object storage). 
			// The access URL (with the access token) is then sent in CheckFileInfo. Finally, this access token is used to 
			// fetch binary document in GetFile, which must be engaged after CheckFileInfo.

			bool linkExists = false;
			// A base property numbered 95 is taken to mean a link exists. Otherwise a standard
			// shared link is created for this object version and file.
			foreach (PropertyValue property in objVersion.BaseProperties)
			{
				if (property.PropertyDef == 95)
				{
					Helper.log($"Wopi > CreateSharedLinkAndInitializeFile : shared link already exists.");
					linkExists = true;
				}
			}

			if (linkExists == false)
			{
				Helper.log($"Wopi > CreateSharedLinkAndInitializeFile > Creating shared link");
				MFilesAPI.SharedLinkInfo info = new MFilesAPI.SharedLinkInfoClass();
				info.LinkType = MFilesAPI.MFSharedLinkType.MFSharedLinkTypeStandard;
				info.Set(objVer.toMFType(), ((FileVer)file).toMFType());
				var res = logicContext.Vault.SharedLinkOperations.CreateSharedLink(info);
				Helper.log($"Wopi > CreateSharedLinkAndInitializeFile > Access key : '{res.AccessKey?.ToPartiallyMasked()}' for objVer : {objVer.VersionAsString()}");
			}

			Helper.log($"Wopi > CreateSharedLinkAndInitializeFile > IsCheckoutOutFileInitialized: {requestData.IsCheckoutOutFileInitialized} (if false, create 'working copy'");
			// The working copy is prepared once per token. Afterwards isCheckoutOutFileInitialized
			// is set in the token JSON, and the JSON is written back to application state under
			// the same access token, so later requests parsed with that token skip this block.
			if (requestData.IsCheckoutOutFileInitialized == false)
			{
				var objVerMFType = objVer.toMFType();
				var objInfo = logicContext.Vault.ObjectOperations.GetObjectInfo(objVerMFType, false);
				// The first file of the given version is matched against the files of the latest
				// version, and the match is passed to Helper.PrepareObjectFileForCoAuthoring.
				var targetFile = logicContext.Vault.ObjectFileOperations.GetFiles(objVerMFType).Cast<MFilesAPI.ObjectFile>().FirstOrDefault();
				var baseObjVer = logicContext.Vault.ObjectOperations.GetLatestObjVer(objVerMFType.ObjID, false);
				var baseObjectVersion = logicContext.Vault.ObjectOperations.GetObjectInfo(baseObjVer, false);

				targetFile = objectHandler.Parser.GetFileFromFiles(baseObjectVersion.Files, targetFile.FileVer, baseObjectVersion);
				targetFile = Helper.PrepareObjectFileForCoAuthoring(objectHandler, logicContext, objInfo, targetFile);

				Helper.log($"Wopi > CreateSharedLinkAndInitializeFile > Store IsCheckoutOutFileInitialized state");
				requestData.objInfo["isCheckoutOutFileInitialized"] = true;
				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};
				string objInfoJason = JsonConvert.SerializeObject(requestData.objInfo, serializerSettings);
				Helper.log(" JSON to write back: '" + objInfoJason.ToPartiallyMasked() + "'");
				HttpContext.Current.Application[requestData.AccessToken] = objInfoJason;
			}
		}

		private void HandleRefreshLockRequest(HttpContext context, WopiRequest requestData)
		{
			// RefreshLock: a missing entry gives 409 with no lock, and a different non-blank
			// stored lock gives 409 with that value. Otherwise the entry's timer is stopped and
			// replaced by a new 30-minute timer. A blank stored lock answers 200 without a new
			// timer.
			string lockHeader;
			requestData.headers.TryGetValue("X-WOPI-Lock", out lockHeader);
			Helper.log($"Wopi > HandleRefreshLockRequest > lock from request: '{lockHeader}'");
			LogLocks();
			if (!Locks.ContainsKey(requestData.RawID))
			{
				ReturnLockMismatch(context.Response);
				return;
			}
			else if (Locks.ContainsKey(requestData.RawID) &&
				String.IsNullOrWhiteSpace(Locks[requestData.RawID].Lock) == false &&
				Locks[requestData.RawID].Lock != lockHeader)
			{
				ReturnLockMismatch(context.Response, Locks[requestData.RawID].Lock);
				return;
			}
			else
			{
				// Refresh lock
				LockInfo tempLock;
				if (Locks.TryGetValue(requestData.RawID, out tempLock))
				{
					if (!String.IsNullOrEmpty(tempLock.Lock))
					{
						// A new Timer is created instead of restarting the old one, and its
						// Elapsed handler is attached to the same LockInfo.
						Locks[requestData.RawID].timer.Stop();
						Locks[requestData.RawID].timer = new System.Timers.Timer(TimeInterval);
						Locks[requestData.RawID].timer.Elapsed += new ElapsedEventHandler(Locks[requestData.RawID].Elapsed_Event);
						Locks[requestData.RawID].timer.Start();
					}
				}
			}

			ReturnSuccess(context.Response);
		}


		private void HandleUnlockRequest(HttpContext context, WopiRequest requestData)
		{
			// Unlock with a matching lock checks the object in if the lock checked it out, stops
			// the timer, removes the entry and reports X-WOPI-ItemVersion. A wrong lock gives 409
			// with the stored value, a missing entry gives 409 with none, and any exception gives
			// 500.
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);

			try
			{
				string lockHeader = requestData.headers["X-WOPI-Lock"];
				Helper.log($"Wopi > HandleUnlockRequest > X-WOPI-Lock header: '{lockHeader}'");
				LogLocks();
				if (Locks.ContainsKey(requestData.RawID))
				{
					LockInfo unlockInfo;
					Locks.TryGetValue(requestData.RawID, out unlockInfo);

					if (unlockInfo.Lock == lockHeader)
					{
						var objVerMFType = requestData.objVer;

						objVerMFType.Version = -1;
						ObjectVersion objVersion = objectHandler.GetObject(objVerMFType.toMFType());
						objVerMFType = objVersion.ObjVer;

						// If someone else now holds the checkout, the answer is 409 with their
						// name, and the local entry is dropped anyway so it cannot block later
						// locks.
						if (objVersion.ObjectCheckedOut && !objVersion.ObjectCheckedOutToThisUser)
						{
							Helper.log($"Wopi > HandleUnlockRequest : LockMismatch. Checked out to user ID={objVersion.CheckedOutTo}");
							ReturnLockMismatch(context.Response, objVersion.CheckedOutToUserName);
							Helper.log($"Wopi > HandleUnlockRequest : LockMismatch. Removing lock with key : '{requestData.RawID}', value : '{unlockInfo.Lock}'");
							Locks[requestData.RawID].timer.Stop();
							Locks.Remove(requestData.RawID);
							return;
						}

						// Only checkouts that Lock marked are checked in; manual and co-authoring
						// checkouts stay as they are.
						if (unlockInfo.CheckedOutDuringLock == true)
						{
							Helper.log($"Wopi > HandleUnlockRequest > Check in objID = {objVerMFType.ID}");
							objVerMFType = objectHandler.SetCheckOutStatus(objVerMFType.toMFType(), MFCheckOutStatus.CheckedIn).ObjVer;
						}

						Helper.log($"Wopi > HandleUnlockRequest > Removing lock key : '{requestData.RawID}', value : '{unlockInfo.Lock}'");
						Locks[requestData.RawID].timer.Stop();
						Locks.Remove(requestData.RawID);

						string fileID = null;
						if (objVerMFType.ID != 0)
						{
							fileID = requestData.File.IdAsString();
						}
						else
						{
							// objVerMFType.repositoryID != null.
							fileID = "U" + Uri.EscapeDataString(requestData.File.ExternalRepositoryFileID);
						}
						ObjectFile file = fileHandler.GetFileInfo(objVerMFType.toMFType(), fileID);
						context.Response.Headers["X-WOPI-ItemVersion"] = ((file.ChangeTimeUtc - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
					}
					else
					{
						Helper.log($"Wopi > HandleUnlockRequest > WOPI lock in header & dictionary did not match.");
						ReturnLockMismatch(context.Response, unlockInfo.Lock);
						return;
					}
				}
				else
				{
					Helper.log($"Wopi > HandleUnlockRequest > file not locked, key '{requestData.RawID}' not found in Locks.");
					ReturnLockMismatch(context.Response);
					return;
				}
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
				return;
			}
			ReturnSuccess(context.Response);
			return;
		}


		// UnlockAndRelock request handling
		private void HandleUnlockAndRelockRequest(HttpContext context, WopiRequest requestData)
		{
			// Get new lock & old lock
			string lockHeader = requestData.headers["X-WOPI-Lock"];
			// UnlockAndRelock: the entry for RawID must exist and its value must equal
			// X-WOPI-OldLock. Then only the stored value is swapped for X-WOPI-Lock, keeping the
			// timer and the check-in flag. A mismatch answers 409 with the stored lock, and a
			// missing entry answers 404.
			string oldLockHeader = requestData.headers["X-WOPI-OldLock"];
			
			string separator = Environment.NewLine + "    ";
			Helper.log(string.Format("Wopi > HandleUnlockAndRelockRequest{0}    Access token: {1}" +
				"{0}    OldLock = '{2}'{0}    NewLock = '{3}'",
				separator, requestData.AccessToken.ToPartiallyMasked(), oldLockHeader, lockHeader)); 

			LogLocks();

			LockInfo info;
			if (Locks.TryGetValue(requestData.RawID, out info))
			{
				if (info.Lock == oldLockHeader)
				{
					Helper.log($"Wopi > HandleUnlockAndRelockRequest : replace existing lock => key : '{requestData.RawID}',  new lock'{lockHeader}':");
					Locks[requestData.RawID].Lock = lockHeader;
				}
				else
				{
					ReturnLockMismatch(context.Response, info.Lock);
					return;
				}
			}
			else
			{
				Helper.log($"Wopi > HandleUnlockAndRelockRequest : file unknown");
				ReturnFileUnknown(context.Response);
				return;
			}

			ReturnSuccess(context.Response);
		}

		// CheckEcosystem
		private void HandleCheckEcosystemRequest(HttpContext context)
		{
			// CheckEcosystem answers an empty JSON object with 200.
			context.Response.Write("{}");
			context.Response.ContentType = "application/json";
			ReturnSuccess(context.Response);
		}

		// GetRootContainer request handling
		private void HandleGetRootContainerRequest(HttpContext context, WopiRequest requestData)
		{
			// Returns the vault itself as the root container. The pointer URL is ServerAddress +
			// "/wopi.ashx/containers/" + the vault GUID with a newly minted access token, and the
			// container is named after the vault.
			SessionHandler sessionHandler = RestHandler.Acquire<SessionHandler>(HttpContext.Current);

			try
			{
				string vaultGuid = requestData.VaultGUID;

				// Token data is built first so the EndpointURL stored with the token and the URL
				// returned are the same string. ValidateAccess later requires request paths to
				// start with that endpoint's path.
				var jsonRequestData = GetTokenRequestData(context.Request, requestData);
				jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + vaultGuid);

				string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
				string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

				ContainerOperationResponse response = new ContainerOperationResponse();
				response.ContainerPointer = new ContainerPointer();
				response.ContainerInfo = new ContainerInfo();
				response.ContainerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;
				response.ContainerPointer.Name = sessionHandler.GetVault().Name;
				response.ContainerInfo.Name = sessionHandler.GetVault().Name;
				response.ContainerInfo.LicenseCheckForEditIsEnabled = true;
				response.ContainerInfo.IsEduUser = false;

				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}


		// CheckContainerInfo
		private void HandleCheckContainerinfoRequest(HttpContext context, WopiRequest requestData)
		{
			// CheckContainerInfo: a container without ObjVer is a view looked up by RawID and
			// named after its last view path entry, or after the vault. A container with ObjVer is
			// an object whose title becomes the name. UserCanCreateChildFile starts from the
			// license's modification right and can be cleared by the view or object rules.
			ViewHandler viewHandler = RestHandler.Acquire<ViewHandler>(HttpContext.Current);
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			SessionHandler sessionHandler = RestHandler.Acquire<SessionHandler>(HttpContext.Current);
			StructureHandler structureHandler = RestHandler.Acquire<StructureHandler>(HttpContext.Current);

			try
			{
				ContainerInfo response = new ContainerInfo();
				bool allowCreate = logicContext.Vault.WithSessionInfo(s => s.LicenseAllowsModifications);
				if (requestData.objVer == null)
				{
					FolderContentItems viewContents = viewHandler.GetViewItems(requestData.RawID);
					response.Name = sessionHandler.GetVault().Name;
					if (viewContents.viewPathInfos != null)
					{
						// The last viewPathInfos entry supplies the container name whenever that
						// list is present.
						response.Name = viewContents.viewPathInfos[viewContents.viewPathInfos.Count - 1].ViewName;
					}
					if (logicContext.Vault.WithSessionInfo(s => s.CanCreateObjects) == false)
					{
						allowCreate = false;
					}
				}
				else
				{
					FolderContentItems mfdContentItems = objectHandler.GetMFDContents(requestData.objVer.toMFType());
					ObjectVersion objectVersion = mfdContentItems.Items[0].ObjectVersion;
					response.Name = objectVersion.Title;
					ObjType objectType = structureHandler.GetSingleObjtype(objectVersion.ObjVer.Type.ToString());

					// Creation is refused without edit permission, for object types that cannot
					// have files, when the object is checked out to another user, or when it lacks
					// the ModifyNonCheckoutProperties capability.
					if (objectHandler.GetEffectivePermissions(objectVersion.ObjVer.toMFType()).Edit != true ||
						objectType.CanHaveFiles != true ||
						(objectVersion.ObjectCheckedOut && !objectVersion.ObjectCheckedOutToThisUser ||
							(objectVersion.ObjectCapabilityFlags & ObjectCapabilityFlags.ModifyNonCheckoutProperties) != ObjectCapabilityFlags.ModifyNonCheckoutProperties))
					{
						allowCreate = false;
					}
				}

				response.LicenseCheckForEditIsEnabled = true;
				response.IsEduUser = false;
				response.UserCanCreateChildFile = allowCreate;

				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}

		// EnumerateChildren request handling
		private void HandleEnumerateChildContainersRequest(HttpContext context, WopiRequest requestData)
		{
			// EnumerateChildContainers lists a view's or object's contents and turns each item
			// into a child container or child files. Each entry gets its own EndpointURL and a
			// freshly minted access token, with ObjVer, fileObj and ViewPath added to the token
			// data as needed.
			SessionHandler sessionHandler = RestHandler.Acquire<SessionHandler>(HttpContext.Current);
			ViewHandler viewHandler = RestHandler.Acquire<ViewHandler>(HttpContext.Current);
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			StructureHandler structureHandler = RestHandler.Acquire<StructureHandler>(HttpContext.Current);

			try
			{
				FolderContentItems viewContentItems = null;
				if (requestData.objVer == null)
				{
					viewContentItems = viewHandler.GetViewItems(requestData.RawID);
					// ViewPath is the vault GUID plus the view's path, with "/" treated as empty;
					// GUID "G" and path "/V5" give "G/V5".
					requestData.ViewPath = requestData.VaultGUID + ((viewContentItems.Path != "/") ? viewContentItems.Path : "");
				}
				else
				{
					viewContentItems = objectHandler.GetMFDContents(requestData.objVer.toMFType());
				}
				ContainerOperationResponse response = new ContainerOperationResponse();
				response.ChildContainers = new List<ContainerPointer>();
				response.ChildFiles = new List<ChildFile>();

				foreach (FolderContentItem item in viewContentItems.Items)
				{
					if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeObjectVersion)
					{
						// An object becomes a sub-container only if its type can have files, it is
						// not single-file, and the listing is not itself an object's contents.
						// Otherwise its files are listed directly.
						if (structureHandler.GetSingleObjtype(item.ObjectVersion.ObjVer.Type.ToString()).CanHaveFiles && !item.ObjectVersion.SingleFile && !(viewContentItems.IsMFDContents))
						{
							ContainerPointer containerPointer = new ContainerPointer();
							containerPointer.Name = item.ObjectVersion.Title;

							string externalObjID = null;
							if (item.ObjectVersion.ObjVer.ID != 0)
							{
								externalObjID = item.ObjectVersion.ObjVer.ID.ToString();
							}
							else
							{
								// item.ObjectVersion.ObjVer.repositoryID != null.
								externalObjID = "U" + Uri.EscapeDataString(item.ObjectVersion.ObjVer.ExternalRepositoryName) + ":" + Uri.EscapeDataString(item.ObjectVersion.ObjVer.ExternalRepositoryObjectID);
							}
							// Container path example: listing path "/V5" under vault "G", with
							// object type 0 and ID 12, gives "G/V5/0;12", which is URL-encoded
							// into the endpoint. External objects use "U<repository>:<object>"
							// instead of the numeric ID.
							string viewPath = requestData.VaultGUID + ((viewContentItems.Path != "/") ? viewContentItems.Path : "");
							viewPath = viewPath + "/" + item.ObjectVersion.ObjVer.Type.ToString() + ";" + externalObjID;
							string escapedViewPath = HttpUtility.UrlEncode(viewPath);

							var jsonRequestData = GetTokenRequestData(context.Request, requestData);
							jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + escapedViewPath);
							jsonRequestData.Add("ObjVer", item.ObjectVersion.ObjVer);
							jsonRequestData.Add("ViewPath", requestData.ViewPath);
							string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
							string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

							containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

							response.ChildContainers.Add(containerPointer);
						}
						else
						{
							string fileExtensionsStr = null;
							List<string> fileExtensionFilter = null;
							// X-WOPI-FileExtensionFilterList is split on commas and compared
							// case-insensitively with "." + extension; ".docx,.xlsx" keeps a file
							// whose extension is "DOCX". Without the header, every file is listed.
							if (requestData.headers.TryGetValue("X-WOPI-FileExtensionFilterList", out fileExtensionsStr))
							{
								fileExtensionFilter = new List<string>(fileExtensionsStr.Split(','));
							}

							foreach (ObjectFile file in item.ObjectVersion.Files)
							{
								if (fileExtensionFilter == null || fileExtensionFilter.Any(s => s.Equals("." + file.Extension, StringComparison.OrdinalIgnoreCase)))
								{
									ChildFile childFile = new ChildFile();
									childFile.Name = file.EscapedName;
									childFile.Version = ((file.ChangeTimeUtc - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
									childFile.Size = file.Size;
									childFile.LastModifiedTime = file.LastModified.ToString("o");

									string externalObjID = null;
									string externalFileID = null;
									if (item.ObjectVersion.ObjVer.ID != 0)
									{
										externalObjID = item.ObjectVersion.ObjVer.ID.ToString();
										externalFileID = file.IdAsString();
									}
									else
									{
										// item.ObjectVersion.ObjVer.repositoryID != null.
										externalObjID = "U" + Uri.EscapeDataString(item.ObjectVersion.ObjVer.ExternalRepositoryName) + ":" + Uri.EscapeDataString(item.ObjectVersion.ObjVer.ExternalRepositoryObjectID);
										externalFileID = "U" + Uri.EscapeDataString(file.ExternalRepositoryFileID);
									}
									// File endpoints use "type;object;file" without the vault, for
									// example "0;12;34", URL-encoded after "files/".
									string viewPath = item.ObjectVersion.ObjVer.Type.ToString() + ";" + externalObjID + ";" + externalFileID;
									viewPath = HttpUtility.UrlEncode(viewPath);

									var jsonRequestData = GetTokenRequestData(context.Request, requestData);
									jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + FilesRequestPath + viewPath);
									// Added to support grabbing download URL.
									jsonRequestData.Add("ObjVer", item.ObjectVersion.ObjVer);
									jsonRequestData.Add("fileObj", file);
									jsonRequestData.Add("ViewPath", requestData.ViewPath);
									string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
									string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

									childFile.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

									response.ChildFiles.Add(childFile);
								}
							}
						}
					}
					else if (item.FolderContentItemType != MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeUnknown)
					{
						// Other known items are views, external views, property folders or
						// traditional folders. Each appends its own segment to the vault path:
						// "/V<id>", "/U<repository>:<id>", a data-type character plus the
						// serialized value, or "/Y<item>". Any other item type leaves viewIDstr
						// null.
						ContainerPointer containerPointer = new ContainerPointer();

						// View/Namespace
						string viewIDstr = null;
						string path = requestData.VaultGUID + ((viewContentItems.Path != "/") ? viewContentItems.Path : "");
						if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeViewFolder)
						{
							containerPointer.Name = item.View.Name;
							path += ("/V" + item.View.ID.ToString());
							viewIDstr = HttpUtility.UrlEncode(path);
						}
						else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeExternalView)
						{
							containerPointer.Name = item.ExternalView.DisplayName;
							path += "/U" + Uri.EscapeDataString(item.ExternalView.ExternalRepositoryName) + ":" + Uri.EscapeDataString(item.ExternalView.ID);
							viewIDstr = HttpUtility.UrlEncode(path);
						}
						else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypePropertyFolder)
						{
							containerPointer.Name = item.PropertyFolder.DisplayValue;
							path += ("/" + DataTypeCharMapping.GetDataType(item.PropertyFolder.DataType).ToString() + item.PropertyFolder.SerializedValue);
							viewIDstr = HttpUtility.UrlEncode(path);
						}
						else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder)
						{
							containerPointer.Name = item.TraditionalFolder.DisplayValue;
							path += "/Y" + item.TraditionalFolder.Item;
							viewIDstr = HttpUtility.UrlEncode(path);
						}

						// These pointers carry only EndpointURL and the base token data, with no
						// ObjVer or ViewPath.
						var jsonRequestData = GetTokenRequestData(context.Request, requestData);
						jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + viewIDstr);
						string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
						string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

						containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

						response.ChildContainers.Add(containerPointer);
					}
				}

				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}


		// EnumerateAncestors request handling
		private void HandleEnumerateAncestorsRequest(HttpContext context, WopiRequest requestData)
		{
			// Handles EnumerateAncestors and GetConversionStatus by building
			// AncestorsWithRootFirst, starting at the vault. With a view path, the vault and each
			// viewPathInfos entry follow, and GetConversionStatus adds a multi-file object itself.
			// Without a view path, the ancestors are derived from the object alone.
			SessionHandler sessionHandler = RestHandler.Acquire<SessionHandler>(HttpContext.Current);
			ViewHandler viewHandler = RestHandler.Acquire<ViewHandler>(HttpContext.Current);
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);

			try
			{
				String viewPath = null;
				if (requestData.Type == RequestType.EnumerateAncestors)
				{
					// For EnumerateAncestors the parent path is RawID up to its last slash:
					// "V5/V7" gives "V5", "V5" gives "/", and an empty RawID gives "", which
					// yields an empty list. GetConversionStatus uses the token's ViewPath after
					// its first slash, or null when the token has none, which selects the
					// object-based branch.
					if (requestData.RawID.Length > 0)
					{
						int index = requestData.RawID.LastIndexOf('/');
						viewPath = ((index != -1) ? requestData.RawID.Remove(index) : "/");
					}
					else
					{
						viewPath = "";
					}
				}
				else if (requestData.ViewPath != null)
				{
					viewPath = requestData.ViewPath.Substring(requestData.ViewPath.IndexOf('/') + 1);
				}

				ContainerOperationResponse response = new ContainerOperationResponse();
				response.AncestorsWithRootFirst = new List<ContainerPointer>();
				if (viewPath != null && viewPath.Length > 0)
				{
					// Non-structural-root specific view; could also be a file in a folder
					FolderContentItems viewsFound = viewHandler.GetViewItems(viewPath);

					ContainerPointer containerPointer = new ContainerPointer();
					containerPointer.Name = sessionHandler.GetVault().Name;
					string tempRequestPath = requestData.VaultGUID;
					var vaultJsonRequestData = GetTokenRequestData(context.Request, requestData);
					vaultJsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + tempRequestPath);
					string vaultJsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(vaultJsonRequestData);
					string vaultRequestToken = (string)sessionHandler.GetTempAuthenticationToken(vaultJsonRequestDataStr);
					containerPointer.Url = (string)vaultJsonRequestData["EndpointURL"] + "?access_token=" + vaultRequestToken;
					response.AncestorsWithRootFirst.Add(containerPointer);

					foreach (ViewPathInfo pathInfo in viewsFound.viewPathInfos)
					{
						containerPointer = new ContainerPointer();
						containerPointer.Name = pathInfo.ViewName;
						// Each ancestor endpoint is the vault GUID followed directly by the
						// entry's ViewID, URL-encoded.
						tempRequestPath = HttpUtility.UrlEncode(requestData.VaultGUID + pathInfo.ViewID);
						var jsonRequestData = GetTokenRequestData(context.Request, requestData);
						jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + tempRequestPath);
						string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
						string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);
						containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;
						response.AncestorsWithRootFirst.Add(containerPointer);
					}

					// Only for GetConversionStatus is the file's own object appended, and only
					// when it is not a single-file object.
					if (requestData.Type == RequestType.GetConversionStatus)
					{
						FolderContentItem mfdContentItem = objectHandler.GetMFDContents(requestData.objVer.toMFType()).Items[0];
						if (!mfdContentItem.ObjectVersion.SingleFile)
						{
							containerPointer = new ContainerPointer();
							containerPointer.Name = mfdContentItem.ObjectVersion.Title;

							string objectVersionStr = null;
							if (mfdContentItem.ObjectVersion.ObjVer.ID != 0)
							{
								objectVersionStr = mfdContentItem.ObjectVersion.ObjVer.ID.ToString();
							}
							else
							{
								// mfdContentItem.ObjectVersion.ObjVer.repositoryID != null because of the same reason above.
								objectVersionStr = "U" + Uri.EscapeDataString(mfdContentItem.ObjectVersion.ObjVer.ExternalRepositoryName) + ":" + Uri.EscapeDataString(mfdContentItem.ObjectVersion.ObjVer.ExternalRepositoryObjectID);
							}
							viewPath = requestData.ViewPath + "/" + mfdContentItem.ObjectVersion.ObjVer.Type.ToString() + ";" + objectVersionStr;

							tempRequestPath = HttpUtility.UrlEncode(viewPath);

							var jsonRequestData = GetTokenRequestData(context.Request, requestData);
							jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + tempRequestPath);
							jsonRequestData.Add("ObjVer", mfdContentItem.ObjectVersion.ObjVer);
							jsonRequestData.Add("ViewPath", requestData.ViewPath);
							string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
							string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

							containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

							response.AncestorsWithRootFirst.Add(containerPointer);
						}
					}
				}
				else if (viewPath == null)
				{
					// Root
					FolderContentItem mfdContentItem = objectHandler.GetMFDContents(requestData.objVer.toMFType()).Items[0];

					// Vault objects get a fixed eight-level chain whose paths accumulate: vault
					// GUID, "/V12", "/T<GUID>", "/I<type>", "/I<ID / 1000>", "/I<ID>", "/L1",
					// "/L1". Example: type 0 and ID 1234 give a final path
					// "G/V12/TG/I0/I1/I1234/L1/L1". Each level gets its own pointer and token.
					string localPath = "";
					if (mfdContentItem.ObjectVersion.ObjVer.ID != 0)
					{
						// Traditional mfid captured; use local tags
						// Build up all of the paths for each of the possible values
						List<string> viewNames = new List<string>();
						List<string> viewPaths = new List<string>();
						viewNames.Add(sessionHandler.GetVault().Name); // Vault
						viewPaths.Add(requestData.VaultGUID);

						viewNames.Add("ID2"); // Views
						viewPaths.Add("/V12");

						string temp = requestData.VaultGUID;
						viewNames.Add(temp); // Vault viewer
						viewPaths.Add("/T" + temp);

						// Build up object ID hierarchy
						temp = requestData.objVer.Type.ToString();
						viewNames.Add(temp); // Type
						viewPaths.Add("/I" + temp);

						// Integer division puts IDs 1000 to 1999 in bucket 1 and IDs below 1000 in
						// bucket 0.
						temp = (requestData.objVer.ID / 1000).ToString();
						viewNames.Add(temp); // Bucket of n = 1000
						viewPaths.Add("/I" + temp);

						temp = requestData.objVer.ID.ToString();
						viewNames.Add(temp); // ID
						viewPaths.Add("/I" + temp);

						viewNames.Add("L"); // "Files" specifier
						viewPaths.Add("/L1");

						viewNames.Add("L"); // "Latest version" specifier
						viewPaths.Add("/L1");

						for (int i = 0; i < viewNames.Count; i++)
						{
							ContainerPointer containerPointer = new ContainerPointer();
							containerPointer.Name = viewNames[i];
							localPath += viewPaths[i];
							string escapedLocalPath = HttpUtility.UrlEncode(localPath);

							var jsonRequestData = GetTokenRequestData(context.Request, requestData);
							jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + escapedLocalPath);
							jsonRequestData.Add("ViewPath", localPath);
							string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
							string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

							containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

							response.AncestorsWithRootFirst.Add(containerPointer);
						}
					}
					else
					{
						// It's a repository MFID
						PropertyValue vaultPropValue = null;
						// For external objects, the repository name and view ID come from the
						// lookup in property "103". If that read fails, property "102" supplies
						// the repository name, and the root view listing is scanned for an
						// external view of that repository; the last match gives the view ID.
						try
						{
							vaultPropValue = objectHandler.GetSinglePropertyValue(mfdContentItem.ObjectVersion.ObjVer.toMFType(), "103");
						}
						catch (System.Exception)
						{
							// Missing property is handled by the fall-back below.
						}

						// The first chunk is the vault
						string repositoryGUID = null;
						string externalViewID = null;
						if (vaultPropValue != null)
						{
							repositoryGUID = vaultPropValue.TypedValue.Lookup.ExternalRepositoryName;
							externalViewID = vaultPropValue.TypedValue.Lookup.ExternalRepositoryObjectID;
						}
						else
						{
							// As a fall-back we can detect the repository via the external repo owning user.
							// This property is writeable in the SDK but not through the ObjectOperations.CheckIn etc methods,
							// which silently ignore this property. As a result the first test above has to fall through to the loop below to look for the
							// correct external repo.
							PropertyValue userPropValue = objectHandler.GetSinglePropertyValue(mfdContentItem.ObjectVersion.ObjVer.toMFType(), "102");
							repositoryGUID = userPropValue.TypedValue.Lookup.ExternalRepositoryName;

							// we have to list all of the external repository views to find out which one owns this file - unlike an MFID backed file, the UUID does not encode this.
							foreach (FolderContentItem item in viewHandler.GetViewItems("").Items)
							{
								if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeExternalView)
								{
									if (item.ExternalView.ExternalRepositoryName == repositoryGUID)
									{
										repositoryGUID = item.ExternalView.ExternalRepositoryName;
										externalViewID = item.ExternalView.ID;
									}
								}
							}
						}

						// The container is the external view "U<repository>:<view>" under the
						// vault, named by that view's display name. Here ViewPath is stored
						// already URL-encoded.
						string escapedVaultPath = "U" + Uri.EscapeDataString(repositoryGUID) 
							+ ":" + Uri.EscapeDataString(externalViewID);
						object obj = ((Union)viewHandler.GetView(escapedVaultPath)).Value;
						var vaultView = (BriviNor.Structs.ExternalView)obj;

						ContainerPointer containerPointer = new ContainerPointer();
						containerPointer.Name = vaultView.DisplayName;
						string escapedLocalPath = HttpUtility.UrlEncode(requestData.VaultGUID + "/" + escapedVaultPath);

						var jsonRequestData = GetTokenRequestData(context.Request, requestData);
						jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + escapedLocalPath);
						jsonRequestData.Add("ViewPath", escapedLocalPath);
						string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
						string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

						containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

						response.AncestorsWithRootFirst.Add(containerPointer);
					}

					// A multi-file object is added last as its own container, built on localPath,
					// which is still empty for external objects.
					if (!mfdContentItem.ObjectVersion.SingleFile)
					{
						ContainerPointer containerPointer = new ContainerPointer();
						containerPointer.Name = mfdContentItem.ObjectVersion.Title;

						string objectVersionStr = null;
						if (mfdContentItem.ObjectVersion.ObjVer.ID != 0)
						{
							objectVersionStr = mfdContentItem.ObjectVersion.ObjVer.ID.ToString();
						}
						else
						{
							// mfdContentItem.ObjectVersion.ObjVer.repositoryID != null because of the same reason above.
							objectVersionStr = "U" + Uri.EscapeDataString(mfdContentItem.ObjectVersion.ObjVer.ExternalRepositoryName) + ":" + Uri.EscapeDataString(mfdContentItem.ObjectVersion.ObjVer.ExternalRepositoryObjectID);
						}
						viewPath = localPath + "/" + mfdContentItem.ObjectVersion.ObjVer.Type.ToString() + ";" + objectVersionStr;

						string tempRequestPath = HttpUtility.UrlEncode(viewPath);

						var jsonRequestData = GetTokenRequestData(context.Request, requestData);
						jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + ContainersRequestPath + tempRequestPath);
						jsonRequestData.Add("ObjVer", mfdContentItem.ObjectVersion.ObjVer);
						jsonRequestData.Add("ViewPath", localPath);
						string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
						string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

						containerPointer.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

						response.AncestorsWithRootFirst.Add(containerPointer);
					}
				}

				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}

		// GetBootstrapResponse request handling
		private void HandleBootstrapRequest(HttpContext context, WopiRequest requestData)
		{
			// Bootstrap works only when exactly one vault is available; any other count throws
			// ArgumentException, which the generic catch turns into a 500. It logs into that vault
			// and takes the server address from X-ServerAddress. It returns an ecosystem URL with
			// a new access token, plus the user's ID, sign-in name and full name (empty when
			// null).
			SessionHandler sessionHandler = RestHandler.Acquire<PRIVITOR.RestHandlers.SessionHandler>(HttpContext.Current);

			try
			{
				Vault[] vaults = sessionHandler.GetVaults();
				if (vaults.Count() == 1)
				{
					Vault vault = sessionHandler.LogIn(vaults[0]);
					SessionInfo sessionInfo = sessionHandler.GetSessionInfo();

					string serverAddress = null;
					requestData.headers.TryGetValue("X-ServerAddress", out serverAddress);
					requestData.ServerAddress = serverAddress;
					// Braces are stripped, so "{G}" becomes "G" in paths and token data.
					requestData.VaultGUID = vault.GUID.Replace("{", "").Replace("}", "");
					var jsonRequestData = GetTokenRequestData(context.Request, requestData);
					jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + EcosystemRequestPath);
					string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
					string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

					BootstrapResponse response = new BootstrapResponse();
					response.Bootstrap = new BootstrapData();
					response.Bootstrap.EcosystemUrl = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;
					response.Bootstrap.UserId = sessionInfo.UserID.ToString();
					response.Bootstrap.SignInName = sessionInfo.AccountName;
					response.Bootstrap.UserFriendlyName = sessionInfo.FullName != null ? sessionInfo.FullName : "";

					JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
					{
						NullValueHandling = NullValueHandling.Ignore
					};

					string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

					context.Response.Write(responseStr);
					context.Response.ContentType = "application/json";
					ReturnSuccess(context.Response);
				}
				else
				{
					throw new ArgumentException();
				}
			}
			catch (UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}

		// GetNewAccessToken request handling
		private void HandleGetNewAccessTokenRequest(HttpContext context, WopiRequest requestData)
		{
			// Uses the same single-vault login as Bootstrap, then mints two tokens: one for the
			// ecosystem URL and one bound to the URL in X-WOPI-WopiSrc, which is returned in
			// AccessTokenInfo with its expiry.
			SessionHandler sessionHandler = RestHandler.Acquire<PRIVITOR.RestHandlers.SessionHandler>(HttpContext.Current);
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);

			try
			{
				Vault[] vaults = sessionHandler.GetVaults();
				if (vaults.Count() == 1)
				{
					Vault vault = sessionHandler.LogIn(vaults[0]);
					SessionInfo sessionInfo = sessionHandler.GetSessionInfo();

					string serverAddress = null;
					requestData.headers.TryGetValue("X-ServerAddress", out serverAddress);
					requestData.ServerAddress = serverAddress;
					requestData.VaultGUID = vault.GUID.Replace("{", "").Replace("}", "");

					var jsonRequestData = GetTokenRequestData(context.Request, requestData);
					jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + EcosystemRequestPath);

					string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
					string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

					BootstrapResponse response = new BootstrapResponse();
					response.Bootstrap = new BootstrapData();
					response.AccessTokenInfo = new AccessTokenData();
					response.Bootstrap.EcosystemUrl = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;
					response.Bootstrap.UserId = sessionInfo.UserID.ToString();
					response.Bootstrap.SignInName = sessionInfo.AccountName;
					response.Bootstrap.UserFriendlyName = sessionInfo.FullName;

					string wopiSrc = null;
					requestData.headers.TryGetValue("X-WOPI-WopiSrc", out wopiSrc);
					// The WopiSrc path is cut after "wopi.ashx" and one leading slash, as in
					// ParseRequest. For a files path, the decoded rest "0;12;34" gives type 0,
					// object 12 and file 34 at the latest version.
					string wopiSrcPath = wopiSrc.Substring(wopiSrc.IndexOf(WopiPath) + WopiPath.Length);
					if (wopiSrcPath.StartsWith("/"))
					{
						wopiSrcPath = wopiSrcPath.Substring(1);
					}
					if (wopiSrcPath.StartsWith(FilesRequestPath))
					{
						var fileID = HttpUtility.UrlDecode(wopiSrcPath.Substring(FilesRequestPath.Length)).Split(';');

						MFilesAPI.ObjVer objver = fileHandler.Parser.GetObjVer(fileID[0], fileID[1], "latest");
						ObjectFile file = fileHandler.GetFileInfo(objver, fileID[2]);

						jsonRequestData = GetTokenRequestData(context.Request, requestData);
						jsonRequestData.Add("EndpointURL", wopiSrc);
						jsonRequestData.Add("ObjVer", new ObjVer(objver));
						jsonRequestData.Add("fileObj", file);
					}
					else
					{
						jsonRequestData = GetTokenRequestData(context.Request, requestData);
						jsonRequestData.Add("EndpointURL", wopiSrc);

						// For a container path, the last decoded segment is read as "type;object"
						// when it starts with a digit and is not the only segment. "G/V5/0;12"
						// gives ObjVer type 0 and ID 12; plain view paths get no ObjVer.
						var viewPathItems = HttpUtility.UrlDecode(wopiSrcPath.Substring(ContainersRequestPath.Length)).Split('/');
						if (viewPathItems.Count() > 1 && Regex.IsMatch(viewPathItems.Last(), @"^\d"))
						{
							var versionItems = viewPathItems.Last().Split(';');
							MFilesAPI.ObjVer objver = fileHandler.Parser.GetObjVer(versionItems[0], versionItems[1], "latest");
							jsonRequestData.Add("ObjVer", new ObjVer(objver));
						}
					}
					jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
					requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

					response.AccessTokenInfo.AccessToken = requestToken;
					// The expiry comes from the same dictionary GetTokenRequestData filled, so it
					// matches the value stored with the token.
					response.AccessTokenInfo.AccessTokenExpiry = ((long)jsonRequestData["AccessTokenExpiry"]);

					JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
					{
						NullValueHandling = NullValueHandling.Ignore
					};

					string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

					context.Response.Write(responseStr);
					context.Response.ContentType = "application/json";
					ReturnSuccess(context.Response);
				}
				else
				{
					throw new ArgumentException();
				}
			}
			catch (UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}

		// GetEcosystem request handling
		private void HandleGetEcosystemRequest(HttpContext context, WopiRequest requestData)
		{
			// Returns ServerAddress + "/wopi.ashx/ecosystem" with a new access token carrying the
			// same base token data.
			SessionHandler sessionHandler = RestHandler.Acquire<PRIVITOR.RestHandlers.SessionHandler>(HttpContext.Current);

			try
			{
				EcosystemResponse response = new EcosystemResponse();

				var jsonRequestData = GetTokenRequestData(context.Request, requestData);
				jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + EcosystemRequestPath);
				string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
				string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);
				response.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(response, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}

		// CreateChildFile request handling
		private void HandleCreateChildFileRequest(HttpContext context, WopiRequest requestData)
		{
			// CreateChildFile picks a target name, finds or creates the object that will hold it,
			// adds an empty file under a checkout scope, and returns a ChildFile with its own file
			// endpoint and token. ArgumentException answers 409, NotImplementedException 501,
			// denied access 404, and anything else 500.
			SessionHandler sessionHandler = RestHandler.Acquire<PRIVITOR.RestHandlers.SessionHandler>(HttpContext.Current);
			ViewHandler viewHandler = RestHandler.Acquire<ViewHandler>(HttpContext.Current);
			ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
			FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);
			StructureHandler structureHandler = RestHandler.Acquire<StructureHandler>(HttpContext.Current);

			try
			{
				string filename = null;
				bool suggestedFilename = false;
				string overwrite = null;
				// X-WOPI-SuggestedTarget takes priority: a bare extension such as ".docx" becomes
				// "Document.docx". Otherwise X-WOPI-RelativeTarget is used only together with
				// X-WOPI-OverwriteRelativeTarget, which is lowercased for the "true" and "false"
				// tests below.
				if (requestData.headers.TryGetValue("X-WOPI-SuggestedTarget", out filename))
				{
					if (filename.StartsWith("."))
					{
						filename = "Document" + filename;
					}
					suggestedFilename = true;
				}
				else if (requestData.headers.TryGetValue("X-WOPI-RelativeTarget", out filename) && requestData.headers.TryGetValue("X-WOPI-OverwriteRelativeTarget", out overwrite))
				{
					overwrite = overwrite.ToLower();
				}

				ObjVer insertionFolderObjVer = null;
				bool hasInsertionFolder = true;
				bool checkedOut = false;
				// With a token ObjVer, the file goes into the latest version of that object. With
				// overwrite "true" and no ObjVer, a new object of type 0 is created from the
				// view's properties. Otherwise no vault object is touched and only a name stub is
				// returned.
				if (requestData.objVer != null)
				{
					insertionFolderObjVer = requestData.objVer;
					insertionFolderObjVer.Version = -1;
					insertionFolderObjVer = objectHandler.GetObject(insertionFolderObjVer.toMFType()).ObjVer;
				}
				else if (overwrite == "true")
				{
					int typeID = 0;
					string viewID = "/" + requestData.RawID;

					List<PropertyValue> viewProperties = new List<PropertyValue>();
					try
					{
						viewProperties = new List<PropertyValue>(viewHandler.GetViewProperties(viewID, typeID.ToString()));
					}
					catch (System.Exception)
					{
						// Continue without view properties.
					}

					// Find class
					int classID = 0;
					bool classPresent = false;
					foreach (PropertyValue value in viewProperties)
					{
						// Property 100 holds the class lookup; when the view supplies one, that
						// class is used.
						if (value.PropertyDef == 100)
						{
							classPresent = true;
							classID = value.TypedValue.Lookup.Item;
							break;
						}
					}

					ObjectClass[] kindsOfClasses = structureHandler.GetObjtypeClasses(typeID.ToString());
					ObjectClass myClass = null;
					foreach (ObjectClass oClass in kindsOfClasses)
					{
						// The loop takes the first class that either matches the view's class or
						// is the default, so a default class listed earlier wins over a matching
						// one.
						if ((classPresent && oClass.ID == classID) || oClass.DefaultClass)
						{
							myClass = oClass;
							break;
						}
					}
					// Without a class from the view, the chosen class is added as property 100.
					if (!classPresent)
					{
						MFilesAPI.PropertyValue classProp = new MFilesAPI.PropertyValue();
						classProp.PropertyDef = 100;
						MFilesAPI.Lookup lokkup = new MFilesAPI.Lookup();
						lokkup.Item = myClass.ID;
						classProp.TypedValue.SetValueToLookup(lokkup);
						viewProperties.Add(new BriviNor.Structs.PropertyValue(classProp));

					}

					// The title is the name without its last extension: "report.v2.docx" gives
					// "report.v2".
					var noExtensionFilename = filename.Contains(".") ? filename.Substring(0, filename.LastIndexOf(".")) : filename;
					MFilesAPI.PropertyValue titleProp = new MFilesAPI.PropertyValue();
					titleProp.PropertyDef = myClass.NamePropertyDef;
					titleProp.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeText, noExtensionFilename);
					viewProperties.Add(new BriviNor.Structs.PropertyValue(titleProp));

					BriviNor.Structs.Input.ObjectCreationInfo createInfo = new BriviNor.Structs.Input.ObjectCreationInfo();
					createInfo.PropertyValues = viewProperties;
					// checkedOut marks the new object so that, after the file is added, it is set
					// as single-file and checked in.
					insertionFolderObjVer = objectHandler.CreateObject(typeID, createInfo, false).ObjVer;
					checkedOut = true;
				}
				else
				{
					hasInsertionFolder = false;
				}
				ObjectVersion objectVersion = null;
				ObjectFile newFile = null;

				if (hasInsertionFolder)
				{
					// Create file (which we *must* end)
					using (var checkOutScope = new PRIVITOR.Utils.CheckOutScope(logicContext, insertionFolderObjVer.toMFType()))
					{

						// Name collisions are checked inside the checkout scope. A suggested name
						// is renamed silently. A relative target without overwrite answers 409,
						// with X-WOPI-ValidRelativeTarget naming a free alternative. With
						// overwrite, the existing file of exactly that name is deleted first.
						string validFilename = ValidateFileName(checkOutScope.ObjectVersion, filename);
						if (validFilename != filename)
						{
							if (suggestedFilename)
							{
								filename = validFilename;
							}
							else
							{
								if (overwrite == null || overwrite == "false")
								{
									context.Response.Headers.Add("X-WOPI-ValidRelativeTarget", validFilename);
									throw new ArgumentException();
								}

								foreach (MFilesAPI.ObjectFile file in checkOutScope.ObjectVersion.Files)
								{
									if (file.Title + "." + file.Extension == filename)
									{
										fileHandler.DeleteFile(checkOutScope.ObjectVersion.ObjVer, file.ID.ToString());
										break;
									}
								}
							}
						}
						// Commit follows the add so the empty file is kept, and the file info
						// returned is read from the committed or checked-in version.
						FileVer newFileVer = fileHandler.AddEmptyFile(checkOutScope.ObjectVersion.ObjVer, filename);
						checkOutScope.Commit();

						MFilesAPI.ObjectVersion tempObjectVersion = checkOutScope.ObjectVersion;
						if (checkedOut)
						{
							objectHandler.SetSingleFileObject(checkOutScope.ObjectVersion.ObjVer, true);
							tempObjectVersion = logicContext.Vault.ObjectOperations.CheckIn(tempObjectVersion.ObjVer);
						}
						objectVersion = new ObjectVersion(tempObjectVersion);
						newFile = fileHandler.GetFileInfo(tempObjectVersion.ObjVer, newFileVer.IdAsString());
					}
				}
				else
				{
					// In the stub result only the name is set, so the returned endpoint uses
					// whatever IDs these new objects start with.
					objectVersion = new ObjectVersion();
					objectVersion.ObjVer = new ObjVer();
					newFile = new ObjectFile();
					newFile.EscapedName = filename;
				}


				ChildFile childFile = new ChildFile();
				childFile.Name = newFile.EscapedName;
				// ViewPath for the new file is the vault GUID plus RawID; "G" and "V5" give
				// "G/V5".
				requestData.ViewPath = requestData.VaultGUID + "/" + requestData.RawID;
				// Could use local paths here, but this should work in all situations
				string externalObjID = objectVersion.ObjVer.ID.ToString();
				string externalFileID = newFile.IdAsString();
				string viewPath = objectVersion.ObjVer.Type.ToString() + ";" + externalObjID + ";" + externalFileID;
				viewPath = HttpUtility.UrlEncode(viewPath);

				var jsonRequestData = GetTokenRequestData(context.Request, requestData);
				jsonRequestData.Add("EndpointURL", requestData.ServerAddress + "/" + WopiPath + "/" + FilesRequestPath + viewPath);
				jsonRequestData.Add("ObjVer", objectVersion.ObjVer);
				jsonRequestData.Add("fileObj", newFile);
				jsonRequestData.Add("ViewPath", requestData.ViewPath);
				string jsonRequestDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonRequestData);
				string requestToken = (string)sessionHandler.GetTempAuthenticationToken(jsonRequestDataStr);

				childFile.Url = (string)jsonRequestData["EndpointURL"] + "?access_token=" + requestToken;

				JsonSerializerSettings serializerSettings = new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				};

				string responseStr = JsonConvert.SerializeObject(childFile, serializerSettings);

				context.Response.Write(responseStr);
				context.Response.ContentType = "application/json";
				ReturnSuccess(context.Response);
			}
			catch (UnauthorizedAccessException)
			{
				ReturnFileUnknown(context.Response);
			}
			catch (ArgumentException)
			{
				ReturnConflictError(context.Response);
			}
			catch (NotImplementedException)
			{
				ReturnUnsupported(context.Response);
			}
			catch (Exception e)
			{
				ReturnServerError(context.Response, e.Message);
			}
		}

		/// <summary>
		/// Returns filename unchanged when no file in the version has that title plus extension.
		/// Otherwise it inserts "_1" before the last dot and checks again recursively. Example:
		/// with "a.docx" and "a_1.docx" already taken, the result is "a_1_1.docx".
		/// </summary>
		private static string ValidateFileName(MFilesAPI.ObjectVersion objectVersion, string filename)
		{
			foreach (MFilesAPI.ObjectFile portfolioFile in objectVersion.Files)
			{
				if (portfolioFile.Title + "." + portfolioFile.Extension == filename)
				{
					int idx = filename.LastIndexOf(".");
					if (idx == -1)
					{
						idx = filename.Length - 1;
					}
					filename = ValidateFileName(objectVersion, filename.Insert(idx, "_1"));
					break;
				}
			}
			return filename;
		}

		private static bool ValidateWopiProofKey(HttpRequest request)
		{
			return true;
		}

		/// <summary>
		/// Bootstrap and GetNewAccessToken pass unconditionally. Every other request needs an
		/// application and vault login, an unexpired token if it has an expiry, a request path
		/// inside the token's EndpointURL, and a non-blank access token.
		/// </summary>
		private bool ValidateAccess(HttpRequest request, WopiRequest requestData, bool writeAccessRequired)
		{
			//Client/GARTANO Handshake
			if (requestData.Type == RequestType.Bootstrap || requestData.Type == RequestType.GetNewAccessToken)
			{
				return true;
			}

			// Default Client/GARTANO check
			if (!logicContext.IsLoggedOnToApplication || !logicContext.IsLoggedOnToVault)
			{
				return false;
			}

			// Are we still valid?
			if (requestData.AccessTokenExpiry != 0)
			{
				// AccessTokenExpiry is milliseconds since the Unix epoch; zero skips the expiry
				// check.
				DateTime expiry = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(requestData.AccessTokenExpiry);
				if (DateTime.Now > expiry.ToUniversalTime())
				{
					return false;
				}
			}

			// Check where we're allowed to go
			if (requestData.EndpointURL != null)
			{

				// The request path must start with the endpoint's decoded path. A token minted for
				// ".../wopi.ashx/containers/G" also admits
				// ".../wopi.ashx/containers/G/V5/children", but not a files path.
				Uri uri = new Uri(requestData.EndpointURL);
				string endpointPath = HttpUtility.UrlDecode(uri.AbsolutePath);
				if (!HttpUtility.UrlDecode(request.Url.AbsolutePath).StartsWith(endpointPath))
				{
					return false;
				}

			}

			// Is this the right access token?
			return !String.IsNullOrWhiteSpace(requestData.AccessToken);
		}

		/// <summary>
		/// Base payload for every minted token: vault GUID, server address, main app URL,
		/// credentials and expiry. Callers add EndpointURL and any ObjVer, fileObj or ViewPath
		/// before serializing. Requests with an Authorization header carry that header plus
		/// X-ComputerName and X-SessionID; others carry the ASP.NET session cookie value.
		/// </summary>
		private Dictionary<String, Object> GetTokenRequestData(HttpRequest request, WopiRequest requestData)
		{
			Dictionary<String, Object> tokenData = new Dictionary<String, Object>();
			tokenData.Add("VaultGUID", requestData.VaultGUID);
			tokenData.Add("ServerAddress", requestData.ServerAddress);
			tokenData.Add("MainAppURL", requestData.MainAppURL);

			if (requestData.headers.ContainsKey("Authorization"))
			{
				// These indexer reads expect X-ComputerName and X-SessionID to arrive together
				// with Authorization.
				tokenData.Add("ComputerName", requestData.headers["X-ComputerName"]);
				tokenData.Add("SessionIdentifier", requestData.headers["X-SessionID"]);
				tokenData.Add("Authorization", requestData.headers["Authorization"]);
			}
			else
			{
				tokenData.Add("sessionID", request.Cookies.Get("ASP.NET_SessionId").Value);
			}

			// The expiry is inherited from the incoming token when it has one, so child tokens end
			// when their parent does.
			tokenData.Add("AccessTokenExpiry", GetAccessTokenExpiryDate(requestData));

			return tokenData;
		}

		/// <summary>
		/// A non-zero incoming expiry is returned unchanged. Otherwise the lifetime in minutes
		/// comes from Options.SessionTimeout unless it is -1, else from the sessionState section's
		/// timeout, else 0. The result is now plus that many minutes, in Unix milliseconds; a
		/// 20-minute timeout adds 1,200,000 ms.
		/// </summary>
		private long GetAccessTokenExpiryDate(WopiRequest requestData)
		{
			long expiryDate = requestData.AccessTokenExpiry;
			if (expiryDate == 0)
			{
				// Create a new expiry date based on the given expiry
				// The expiry is set to match the session timeout.
				int expiry = 0;

				//Timeout expirydate according to Session expiry time.
				//The values of Timeout properties are 
				//1.For ASP.NET Web site projects, the value of the timeout attribute of the sessionState element in the Web.config file.
				//2.For all other project types (M-Files API Server session timeout in minutes), the default session-timeout in minutes 20 minutes
				//3.For the Visual Studio development server, the default value is 20 minutes, regardless of the setting in the Web.config file.
				//4.For Microsoft Internet Information Services (IIS) and Internet Information Services (IIS) Express, the default value is 20 minutes.
				SessionStateSection section = (SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState");

				if (logicContext.Options != null && logicContext.Options.SessionTimeout != -1)
				{
					expiry = logicContext.Options.SessionTimeout; //minutes
				}
				else if (section != null)
				{
					expiry = (int)section.Timeout.TotalMinutes;
				}

				DateTime dt = DateTime.Now.AddMinutes(expiry);
				expiryDate = (long)(dt.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
			}

			return expiryDate;
		}

		private static void ReturnSuccess(HttpResponse response)
		{
			ReturnStatus(response, 200, "Success");
		}

		private static void ReturnInvalidToken(HttpResponse response)
		{
			ReturnStatus(response, 401, "Invalid Token");
		}

		private static void ReturnFileUnknown(HttpResponse response)
		{
			ReturnStatus(response, 404, "File Unknown/User Unauthorized");
		}

		/// <summary>
		/// Always sets X-WOPI-Lock, using an empty string when no lock is known, and adds
		/// X-WOPI-LockFailureReason only for a non-empty reason; the status is 409.
		/// </summary>
		private static void ReturnLockMismatch(HttpResponse response, string existingLock = null, string reason = null)
		{
			string outLock = existingLock ?? String.Empty;
			Helper.log($"Wopi > ReturnLockMismatch > X-WOPI-Lock: '{outLock}'");
			response.Headers["X-WOPI-Lock"] = outLock;
			if (!String.IsNullOrEmpty(reason))
			{
				response.Headers["X-WOPI-LockFailureReason"] = reason;
			}

			ReturnStatus(response, 409, "Lock mismatch/Locked by another interface");
		}

		private static void ReturnConflictError(HttpResponse response)
		{
			ReturnStatus(response, 409, "Conflict");
		}

		private static void ReturnServerError(HttpResponse response, String ErrorMessage = "")
		{
			// An empty message falls back to "Server Error".
			ErrorMessage = ErrorMessage.Length > 0 ? ErrorMessage : "Server Error";
			ReturnStatus(response, 500, ErrorMessage);
		}

		private static void ReturnUnsupported(HttpResponse response)
		{

			ReturnStatus(response, 501, "Unsupported");
		}

		/// <summary>
		/// Sets the status code and, for a non-empty description, a status description cut to its
		/// first 500 characters. Failures while setting them are only logged.
		/// </summary>
		private static void ReturnStatus(HttpResponse response, int code, String description)
		{
			Helper.log($"Wopi > ReturnStatus code : {code} {description ?? "<no description>"}");
			try
			{
				response.StatusCode = code;
				if (description.Length > 0)
				{
					if (description.Length > 500)
					{
						response.StatusDescription = description.Substring(0, 500);
					}
					else
					{
						response.StatusDescription = description;
					}
				}
			}
			catch (Exception e)
			{
				Helper.log(e);
			}
		}

		// For debugging purpose; log the existing locks in the lock hashtable
		private void LogLocks()
		{
			// Logs each lock key with its stored lock value.
			Helper.log(Helper.DictionaryForLog("    Existing Locks:", Locks.Keys, Locks.Values.Select(x => x.Lock)));			
		}

		#endregion


		#region data members

		/// <summary>
		/// One lock table entry: the lock value, its key, the expiry timer, and whether Unlock must
		/// check the object in.
		/// </summary>
		private class LockInfo
		{
			public string Lock { get; set; }
			public string RawID { get; set; }
			public Timer timer { get; set; }
			/// <summary>
			/// Runs when the 30-minute timer fires. It detaches itself and removes the entry for
			/// RawID from the static table if it is still present. It does not check the object in,
			/// so a checkout made by Lock remains after expiry.
			/// </summary>
			public void Elapsed_Event(Object sender, ElapsedEventArgs e)
			{
				timer.Elapsed -= new ElapsedEventHandler(Elapsed_Event);
				if (Locks.ContainsKey(RawID))
				{
					Helper.log($"Wopi > Removing lock after the elapsed time (30 minutes) : '{RawID}', value : '{Lock}'");
					Locks.Remove(RawID);
				}
				else
				{
					Helper.log("Wopi > Lock does not exist.");
				}

			}
			/// <summary>
			/// Set by Lock; true tells Unlock to check the object back in.
			/// </summary>
			public bool CheckedOutDuringLock { get; set; }

		}
		#endregion

	}
}
