/*
 * Exposes a vault's shared links over REST in two handler classes. SharedLinksHandlers lists,
 * creates and deletes links through the caller's logged-in vault. It reads a single link by
 * opening a separate connection that authenticates with the link's access key, then logs out and
 * disconnects. SharedLinksPublicHandlers needs no method security: each request opens an anonymous
 * server connection, disposed at the end, and passes the client IP as authentication data.
 * GetSharedFileInfo caches the link's file info in the session under the access key, and the
 * content download reuses that entry when present before streaming the file to the response in
 * blocks.
 */
using BriviNor;
using BriviNor.Context;
using BriviNor.Context.Connection;
using BriviNor.Structs;
using BriviNor.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using PRIVITOR.Utils;

namespace PRIVITOR.RestHandlers
{
    public class SharedLinksHandlers : RestHandler
    {
        #region Create plugin connection with AccessKey
        /// <summary>
        /// Shared by GetConnecttionWithAccessKey, which connects it, and GetShareLinks, which
        /// disconnects it once the plugin connection exists. Each handler instance has its own.
        /// </summary>
        MFilesAPI.MFilesServerApplication app = new MFilesAPI.MFilesServerApplicationClass();
        /// <summary>
        /// Connects app using the access key and vault GUID as authentication data, and keeps the
        /// resulting plugin connection in pluginConnection. Returns the vault it logs into.
        /// </summary>
        private MFilesAPI.Vault GetConnecttionWithAccessKey(string VaultGUID, string accessKey)
        {
            // Adds missing braces to the GUID, so the same braced form goes into both the
            // authentication data and the vault login.
            if (!VaultGUID.StartsWith("{")) VaultGUID = "{" + VaultGUID;
            if (!VaultGUID.EndsWith("}")) VaultGUID += "}";
            
            MFilesAPI.PluginInfo pluginInfo = new MFilesAPI.PluginInfoClass()
            {
                Name = "M-Files AccessKey",
                Configuration = new MFilesAPI.NamedValuesClass(),
                ConfigurationSource = new MFilesAPI.NamedValuesClass()
            };
            
            BriviNor.Context.PluginInstance pluginInstance = new BriviNor.Context.PluginInstance( pluginInfo, (MFiles.AuthenticationProviders.IWebAuthentication) null, MivaLia.Options.Default.Endpoint );
            
            MFilesAPI.NamedValues authenticationData = new MFilesAPI.NamedValuesClass();
            
            authenticationData.set_Value("VaultGUID", VaultGUID);
            
            authenticationData.set_Value("AccessKey", accessKey);
            
            MFilesAPI.ConnectionData connectionData = PRIVITOR.Utils.Helper.CreateConnectionData(
                                    null,
                                    MivaLia.Options.Default.ProtocolSequence,
                                    MivaLia.Options.Default.Server,
                                    MivaLia.Options.Default.Endpoint,
                                    false,
                                    "",
                                    false,
                                    true,
                                    PRIVITOR.Utils.Helper.GetCurrentAuthority(),
                                    System.Globalization.CultureInfo.CurrentUICulture.Name
                                );

            // The server connection has to be made here, before the PluginConnection is built
            // around app and used to log in.
            app.ConnectWithAuthenticationDataEx6(connectionData, pluginInstance.PluginInfo, (MFilesAPI.NamedValues) authenticationData, "");

            // Stored in the field so GetShareLinks can tell that app was connected before it calls
            // Disconnect.
            pluginConnection = new BriviNor.Context.Connection.PluginConnection(app, MivaLia.Options.Default, pluginInstance.PluginInfo, "", authenticationData);

            return pluginConnection.LogInToVault(VaultGUID);
        }

        PluginConnection pluginConnection; 
        #endregion

        [RestMethod("/sharedlinks")]
        public List<SharedLinkInfo> GetAllShareLinks()
        {
            List<SharedLinkInfo> shareLinkInfos = new List<SharedLinkInfo>();

            // Each returned link gets the name of the user who created it, looked up by ID in a
            // value list, with one lookup per link.
            MFilesAPI.SharedLinkInfos sharedLinkInfos = LogicContext.Vault.SharedLinkOperations.GetSharedLinks(-1);
            // The collection is read by index from 1 through Count.
            for (int i = 1; i <= sharedLinkInfos.Count; i++)
            {
                MFilesAPI.SharedLinkInfo sharedLinkInfo = sharedLinkInfos[i];
                MFilesAPI.ValueListItem createdByUser = LogicContext.Vault.ValueListItemOperations.GetValueListItemByID(6, sharedLinkInfo.CreatedByUser);
                SharedLinkInfo info = new SharedLinkInfo(sharedLinkInfo);
                info.CreatedByUserName = createdByUser.Name;
                shareLinkInfos.Add(info);
            }
            return shareLinkInfos;
        }

        [RestMethod("/sharedlinks", Method="POST")]
        public SharedLinkInfo CreateShareLinks(SharedLinkInfo shareLinkInfo)
        {
            // Converts the posted link to the API type, creates it in the vault and returns the
            // created link.
            return new SharedLinkInfo(LogicContext.Vault.SharedLinkOperations.CreateSharedLink(shareLinkInfo.toMFType()));
        }

        /// <summary>
        /// The order matters: validate the key, connect and log in with it, read the link, log out
        /// of the vault, then disconnect the application.
        /// </summary>
        public SharedLinkInfo GetShareLinks(string VaultGUID, string accessKey)
        {
            // Null, empty or whitespace-only keys are rejected before any connection is opened.
            if (String.IsNullOrEmpty(accessKey) || String.IsNullOrWhiteSpace(accessKey)) { throw new Exception("Invalida accessKey"); }
            MFilesAPI.Vault vault = GetConnecttionWithAccessKey(VaultGUID, accessKey);
            SharedLinkInfo shareLinkInfos = getShareLinks(VaultGUID, accessKey, vault);
            vault.LogOutSilent();

            if (this.pluginConnection != null && this.pluginConnection.Application != null)
            {
                app.Disconnect();
            }
            return shareLinkInfos;
        }

        private SharedLinkInfo getShareLinks(string VaultGUID, string accessKey, MFilesAPI.Vault vault)
        {
            // Looks the link up by access key in the vault opened with that key, then attaches the
            // version information of the object it points to.
            MFilesAPI.SharedLinkInfo sharedLink = vault.SharedLinkOperations.GetSharedLink(accessKey);
            MFilesAPI.ObjVer objVer = sharedLink.ObjVer;
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest(), false);
            return new SharedLinkInfo(sharedLink)
            {
                objectVersion = new BriviNor.Structs.ObjectVersion(objectVersion)
            };
        }

        [RestMethod("/sharedlinks/(:path)", Method = "DELETE")]
        public void DeleteShareLinks(string accessKey)
        {
            if (String.IsNullOrEmpty(accessKey) || String.IsNullOrWhiteSpace(accessKey)) { throw new Exception("Invalida accessKey"); }
            // Deletes through the caller's own vault session, not through an access-key
            // connection.
            LogicContext.Vault.SharedLinkOperations.DeleteSharedLink(accessKey);
        }
    }

    public class SharedLinksPublicHandlers : RestHandler
    {
        /// <summary>
        /// Read once from the localized strings and reused for every validation failure.
        /// </summary>
        static private string InvalidSharedLinkErrorMsg = I18n.GetString("SharedLinkInvalid");
        
        #region Get the SharedFileInfo

        /// <summary>
        /// Open to unauthenticated callers. The first route segment is the vault GUID and the
        /// second is the access key.
        /// </summary>
        [RestMethod("/sharedlinks/(guid)/(:path)/sharedfileinfo", RawOutput = true, Method = "GET")]
        [RestFilters.MethodSecurity(RestFilters.MethodSecurity.None)]
        public SharedFileInfo GetSharedFileInfo(string vaultGUID, string accessKey)
        {
            ValidateVaultGUIDAndAccessKey( vaultGUID, accessKey );

            using (MFilesAnonymousConnection conn = new MFilesAnonymousConnection(LogicContext.Options))
            {
                MFilesAPI.NamedValues authenticationData = new MFilesAPI.NamedValuesClass();

                MFilesAPI.TypedValue typedVal = new MFilesAPI.TypedValueClass();

                // Sent to the server as CLIENT_IP in the authentication data of the lookup.
                string clientIP = GetClientIP();

                typedVal.SetValue(MFilesAPI.MFDataType.MFDatatypeText, clientIP);

                authenticationData.set_Value("CLIENT_IP", clientIP);

                // new Guid throws FormatException when vaultGUID is not in a GUID format. The
                // anonymous connection is already open by then, and the using block disposes it.
                SharedFileInfo sharedFileInfo = new SharedFileInfo(conn.Application.SharedLinkPublicOperations.GetSharedLinkInfo(new Guid(vaultGUID), accessKey, authenticationData));

                // Cached under the access key so a later content request in the same session can
                // skip the link lookup.
                System.Web.HttpContext.Current.Session[accessKey] = sharedFileInfo;

                return sharedFileInfo;
            }
        }
        #endregion

        #region Download the Shared File 

        [RestMethod("/sharedlinks/(guid)/(:path)/content", RawOutput = true, Method = "GET")]
        [RestFilters.MethodSecurity(RestFilters.MethodSecurity.None)]
        public void GetSharedFileContent(string vaultGUID, string accessKey)
        {
            DownloadPublicFile(vaultGUID, accessKey);
        }

        /// <summary>
        /// Streams the shared file. It resolves the file info and answers conditional requests with
        /// 304; otherwise it sets the headers and copies the file in blocks from a download
        /// session.
        /// </summary>
        private void DownloadPublicFile( string vaultGUID, string accessKey)
        {
            using (MFilesAnonymousConnection conn = new MFilesAnonymousConnection(LogicContext.Options))
            {
                MFilesAPI.NamedValues authenticationData = new MFilesAPI.NamedValuesClass();

                MFilesAPI.TypedValue typedVal = new MFilesAPI.TypedValueClass();

                string clientIP = GetClientIP();

                typedVal.SetValue(MFilesAPI.MFDataType.MFDatatypeText, clientIP);

                authenticationData.set_Value("CLIENT_IP", clientIP);

                System.Guid guid = new System.Guid( vaultGUID );

                MFilesAPI.SharedLinkPublicOperations ops = conn.Application.SharedLinkPublicOperations;

                // Uses the info cached by GetSharedFileInfo. Without it, for example when the
                // content is requested first, the info is fetched from the server.
                SharedFileInfo sharedFile = (SharedFileInfo)System.Web.HttpContext.Current.Session[accessKey];

                if( sharedFile == null)
                {
                    sharedFile = new SharedFileInfo( ops.GetSharedLinkInfo( guid, accessKey, authenticationData) );
                }

                // Buffering is turned off so each flushed block goes to the client as it is read,
                // instead of the whole file being collected first.
                HttpContext.Response.BufferOutput = false;

                HttpContext.Response.Buffer = false;

                // The escaped title becomes the download name, with the extension added when there
                // is one: title Report with extension pdf gives Report.pdf.
                string fileType = Helper.EscapeDocumentFileName(sharedFile.Title, LogicContext);

                if (!string.IsNullOrEmpty(sharedFile.Extension))
                {
                    fileType = string.Format("{0}.{1}", fileType, sharedFile.Extension);
                }

                string ifModifiedSince = Helper.GetRequestHeaderValue(HttpContext.Request.Headers, "If-Modified-Since");
                
                string ifNoneMatch = Helper.GetRequestHeaderValue(HttpContext.Request.Headers, "If-None-Match");

                // The conditional check runs only if at least one of the two headers is present.
                if (!string.IsNullOrEmpty(ifModifiedSince) || !string.IsNullOrEmpty(ifNoneMatch))
                {
                    bool notModified = true;

                    DateTime modifiedDate;

                    // The full file is sent only when If-Modified-Since parses to a date that
                    // differs from ChangeTimeUtc. Otherwise the response ends here as 304 with no
                    // body.
                    if (DateTime.TryParse(ifModifiedSince, out modifiedDate) && modifiedDate != sharedFile.ChangeTimeUtc)
                    {
                        notModified = false;
                    }

                    if (notModified)
                    {
                        HttpContext.Response.StatusCode = 304;
                        
                        HttpContext.Response.SuppressContent = true;
                        return;
                    }
                }

                GetParameter("format", "native");
                
                string disposition = "attachment";

                // Falls back to application/octet-stream when no MIME type is mapped for the
                // extension.
                HttpContext.Response.ContentType = BriviNor.Utils.MimeMapping.GetMimeMapping(sharedFile.Extension, true) ?? "application/octet-stream";

                string contentDispositionData = Helper.GetDispositionHeaderData(disposition, fileType, LogicContext);

                HttpContext.Response.AppendHeader("Content-Disposition",contentDispositionData);

                // The session supplies the file size and the download ID that every block read
                // below refers to.
                MFilesAPI.FileDownloadSession session = ops.DownloadSharedFileInBlocks_Begin(guid, accessKey, authenticationData);

                long curoffset = 0L;

                long fileSize = session.FileSize;

                // Content-Length is set from the session size before any body bytes are written.
                HttpContext.Response.AppendHeader("Content-Length", fileSize.ToString());

                HttpContext.Response.Cache.SetLastModified(sharedFile.ChangeTimeUtc);

                HttpContext.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");

                HttpContext.Response.AppendHeader("Pragma", "no-cache");

                HttpContext.Response.AppendHeader("Expires", "0");
                

                // Reads until the offset reaches the file size. The offset grows by the bytes
                // actually returned, not by the requested length.
                while (session.FileSize - curoffset > 0L)
                {
                    long transferBlock = session.FileSize - curoffset;

                    int readLength = 512000;

                    // Blocks are at most 512000 bytes. With 1,300,000 bytes left the read length
                    // is 512000, and with 100,000 left it is 100,000. A remainder of int.MaxValue
                    // or more skips the cast and keeps 512000.
                    if (transferBlock < 2147483647L && transferBlock > 0L)
                    {
                        readLength = Math.Min(512000, (int)transferBlock);
                    }

                    byte[] forTransfer = (byte[])ops.DownloadSharedFileInBlocks_ReadBlock(guid, accessKey, session.DownloadID, readLength, curoffset);

                    HttpContext.Response.OutputStream.Write(forTransfer, 0, forTransfer.Length);
                    
                    // Flushing after each block sends it to the client at once, since output
                    // buffering was turned off above.
                    HttpContext.Response.Flush();

                    curoffset += (long)forTransfer.Length;
                }
                
                ops.DownloadSharedFileInBlocks_ReadBlock(guid, accessKey, session.DownloadID, 1, curoffset);

            }
        }

        /// <summary>
        /// Takes the first entry of X-Forwarded-For when that header is set, otherwise REMOTE_ADDR,
        /// and an empty string when neither is available.
        /// </summary>
        private string GetClientIP()
        {
            string clientIP = HttpContext.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (!String.IsNullOrEmpty(clientIP))
            {
                // Client IP address may contain a comma-separated list of IP addresses in the case where a request is forwarded through 
                // various proxies. In such cases take the client IP address to be the first one in the list.
                string[] addresses = clientIP.Split(',');

                if (addresses.Length != 0)
                {
                    clientIP = addresses[0];
                }
            }
            else
            {
                clientIP = HttpContext.Request.ServerVariables["REMOTE_ADDR"];
                if (clientIP == null)
                    clientIP = String.Empty;
            }
            return clientIP;
        }

        private void ValidateVaultGUIDAndAccessKey(string vaultGUID, string accessKey)
        {
            // Both values must be non-blank; otherwise the localized invalid-link message is
            // thrown.
            if (String.IsNullOrWhiteSpace(vaultGUID) || String.IsNullOrWhiteSpace(accessKey))
                throw new Exception(InvalidSharedLinkErrorMsg);
        }

        /// <summary>
        /// Wraps a server application that is connected without login: the constructor connects,
        /// and disposing disconnects.
        /// </summary>
        private class MFilesAnonymousConnection : IDisposable
        {
            public MFilesAnonymousConnection(MivaLia.Options options)
            {
                this.Application = new MFilesAPI.MFilesServerApplicationClass();

                MFilesAPI.ConnectionData connectionData = Utils.Helper.CreateConnectionData
                (
                    null,
                    options.ProtocolSequence,
                    options.Server,
                    options.Endpoint,
                    false,
                    "",
                    true,
                    false,
                    "",
                    ""
                );

                this.Application.ConnectWithoutLoginEx3(connectionData);
            }

            public MFilesAPI.MFilesServerApplication Application { get; set; }

            public void Dispose()
            {
                this.Dispose(true);
            }

            protected virtual void Dispose(bool disposing)
            {
                // The closed flag makes repeated Dispose calls do nothing, so Disconnect runs at
                // most once.
                if (this.closed) { return; }

                if (disposing) this.DisconnectAnonymous();

                this.closed = true;
            }

            private void DisconnectAnonymous()
            { 
                this.Application.Disconnect(); 
            }

            private bool closed;
        }
        #endregion
    }

}
