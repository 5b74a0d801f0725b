using System;
using System.Linq;
using MFilesAPI;
using MFiles.AuthenticationProviders;
using System.Web;
using BriviNor.Context.Connection;
using System.Runtime.InteropServices;
using BriviNor.Utils;
using AuthenticationResult = MFiles.AuthenticationProviders.AuthenticationResult;

namespace BriviNor
{
	public class ServerCommunicationProxy : IServerCommunication
	{
		public ServerCommunicationProxy(PluginInfo pluginInfo)
		{
			PluginInfo = pluginInfo;
		}

		public ServerCommunicationProxy(PluginInfo pluginInfo, string GUID)
		{
			PluginInfo = pluginInfo;
			LoginToGuid = GUID;
		}

		public PluginInfo PluginInfo
		{
			get;
			private set;
		}

		public string Guid
		{
			get;
			private set;
		}

		/// <summary>
		/// Vault GUID to log in to, if any
		/// </summary>
		public string LoginToGuid { get; set; }

		/// <summary>
		/// Authenticates to the server and stores the connection in the logic context.
		/// </summary>
		/// <param name="httpContext">ASP.Net HttpContext object</param>
		/// <param name="authdata">Authentication data</param>
		/// <param name="attempt">Attempt identifier or NULL for first call</param>
		/// <returns>Authentication result or NULL if successful</returns>
		public AuthenticationResult Authenticate(HttpContext httpContext, IStringDictionary authdata, string attempt)
		{
			MFilesServerApplication serverApplication;
			MivaLia.LogicContext logicContext;
			NamedValues namedValues;

			try
			{
				serverApplication = new MFilesServerApplication();
				logicContext = MivaLia.LogicContext.Acquire(httpContext);

				// Collect namedValues from input
				namedValues = new NamedValues();
				for (int i = 0; i < authdata.Keys.Count; i++)
				{
					var key = authdata.Keys[i];
					namedValues[key] = authdata[key];
				}

				// Retrieve client computer name
				String clientIdentification = "M-FILES WWW";
				String clientComputerName = PRIVITOR.Utils.Helper.GetRequestParameter(httpContext, "X-ComputerName", "computername");
				
				// Append to settings of the connection
				if (!string.IsNullOrEmpty(clientComputerName))
				{
					clientIdentification += "(" + clientComputerName + ")";
				}

				ConnectionData connectionData = PRIVITOR.Utils.Helper.CreateConnectionData(null, logicContext.Options.ProtocolSequence, logicContext.Options.Server, logicContext.Options.Endpoint, false, clientIdentification, false, true, PRIVITOR.Utils.Helper.GetCurrentAuthority(httpContext.Request), System.Globalization.CultureInfo.CurrentUICulture.Name);


				MFilesAPI.AuthenticationResult authenticationResult = serverApplication.ConnectWithAuthenticationDataEx6(connectionData, PluginInfo, namedValues, attempt);

				if (authenticationResult.Intermediate != null)
				{
					// Copy namedValues to normal string table containing Authentication Intermediate Data
					StringDictionary responseParameters = new StringDictionary();
					foreach (string key in authenticationResult.Intermediate.AuthenticationData.Names)
					{
						responseParameters[key] = (string)authenticationResult.Intermediate.AuthenticationData[key];
					}

					// Return AuthenticationResult that contains data required for authentication
					// Then authentication must be continued async
					return new AuthenticationResult(authenticationResult.Intermediate.AttemptIdentifier, responseParameters);
				}

				// Authentication successful!

				// Store session tokens on client machine
				PRIVITOR.Utils.Helper.SetApplicationSessionTokens();

				PluginConnection connection = new PluginConnection(serverApplication, logicContext.Options, PluginInfo, attempt, namedValues);
				logicContext.SetConnection(connection);

				// Login to some vault, if asked by the authenticator.
				if (this.LoginToGuid != null && this.LoginToGuid.Length > 0)
				{
					logicContext.LogInToVault(LoginToGuid);
				}

			}
			catch (COMException ex)
			{
				uint code = PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(ex.Message);
				if (code == (uint)MFilesErrorCodes.MFErrorServerAlreadyRunning || code == (uint)MFilesErrorCodes.MFErrorAnotherLoginAlreadyInProgress)
				{
					PRIVITOR.WebAccessException.ThrowFromCOMException(ex);
				}
				else
				{
					throw ex;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return null;
		}

		public AuthenticationResult Authenticate(HttpContext httpContext, IStringDictionary authdata, string attempt, string redirectUrl)
		{
			AuthenticationResult authenticationResult = Authenticate(httpContext, authdata, attempt);

			if (authenticationResult == null)
			{
				HttpRequest request = httpContext.Request;
				string scheme = PRIVITOR.Utils.Helper.GetCurrentScheme(request);
				redirectUrl = scheme + "://" + PRIVITOR.Utils.Helper.GetCurrentAuthority(request) + request.ApplicationPath.TrimEnd('/') + "/" + redirectUrl;
				httpContext.Response.Redirect(redirectUrl);
			}
			
			return authenticationResult;
		}
	}
}
