/*
 * An ASP.NET page handles a file upload. It reads an upload mode from the "type" request value
 * and, on POST, passes the request context to a RestHandlerFactory under a REST-style virtual
 * path. Store mode posts to "/filesws" and keeps the returned upload info as an array. Add and
 * replace mode build an object-files path from required request values, HTML-encode the returned
 * object version's title and file names, and serialize it to JSON; add mode also serializes any
 * rejected duplicate file names. Handler failures are shown through errorText, while a bad type or
 * a missing required parameter throws out of Page_Load.
 */
using System;
using System.Web;
using BriviNor.Structs;
using BriviNor;
using PRIVITOR.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using PRIVITOR;
using PRIVITOR.RestHandlers;
using System.Collections.Generic;
using System.Linq;

namespace GARTANO
{
    public class UploadFrame : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl errorText;
        protected System.Web.UI.HtmlControls.HtmlInputFile file;

        /// <summary>
        /// Set only in store mode; a single returned item is wrapped in a one-element array, so a
        /// reader can always treat it as an array. It stays null on GET, in the other modes, or
        /// after a failure.
        /// </summary>
        public UploadInfo[] FileUpload { get; protected set; }

        //DEPRECATED. Should not be used.
        public string SerializedObjectVersion { get; protected set; }
        public string UploadTypeParameter { get; protected set; }

        public int Index { get; protected set; }
        /// <summary>
        /// Convert.ToBoolean returns false when the value is absent, but throws FormatException on
        /// text other than "true" or "false".
        /// </summary>
        public bool IsSingleFile { get; set; }

        /// <summary>
        /// JSON array of the file names rejected as duplicates, set only in add mode when an object
        /// version came back.
        /// </summary>
        public string SerializedduplicateFiles { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {   
            this.UploadTypeParameter = Request["type"];
            this.IsSingleFile = Convert.ToBoolean(Request["isSingleFile"]);
            // A missing or empty type means store, and lowering the case makes matching
            // case-insensitive, so "Replace" selects replace.
            if(string.IsNullOrEmpty(UploadTypeParameter))
                this.UploadTypeParameter = "store";
            this.UploadTypeParameter = this.UploadTypeParameter.ToLower();
            
            UploadType parsedType;
            switch(this.UploadTypeParameter)
            {
                case "store":
                    parsedType = UploadType.Store;
                    break;
                case "add":
                    parsedType = UploadType.Add;
                    break;
                case "replace":
                    parsedType = UploadType.Replace;
                    break;
                default:
                    // An unknown type throws before the request method is checked, so it fails on
                    // GET as well.
                    throw new ArgumentException("Bad upload type argument");
            }
            
            // Only POST does any work; other methods just record the parameters above.
            if(this.Request.HttpMethod.ToUpper() == "POST")
            {

                var factory = new RestHandlerFactory();
                
                if (parsedType == UploadType.Store)
                {
                    try{
                        Union union = (Union)factory.GetObject("/filesws", "POST", this.Context);

                        // The handler may return either an array or a single UploadInfo inside the
                        // union.
                        if (union.ValueType.IsArray)
                        {
                            this.FileUpload = (UploadInfo[])union.Value;
                        }
                        else
                        {
                            this.FileUpload = new UploadInfo[1];
                            this.FileUpload[0] = (UploadInfo)union.Value;
                        }

                    }catch(Exception ex){
                        // The inner exception's message is preferred when the factory wraps the
                        // handler's error.
                        errorText.InnerText = (ex.InnerException ?? ex).Message; 
                    }
                    
                    
                }
                else
                {
                    // These lookups sit outside the try below, so a missing value throws
                    // ArgumentException instead of filling errorText.
                    string objectType = this.GetQueryString("objectType");
                    string objectID = this.GetQueryString("objectID");
                    string objectVersion = this.GetQueryString("objectVersion");

                    string virtualPath;
                    string method;
                    if (parsedType == UploadType.Add)
                    {
                        // For example, objectType "0", objectID "12" and objectVersion "3" give
                        // "/objects/0/12/3/files".
                        virtualPath = string.Format("/objects/{0}/{1}/{2}/files", objectType, objectID, objectVersion);
                        method = "POST";
                    }
                    else
                    {
                        string fileID = this.GetQueryString("fileID");
                        virtualPath = string.Format("/objects/{0}/{1}/{2}/files/{3}", objectType, objectID, objectVersion, fileID);
                        method = "PUT";
                    }

                    ObjectVersion objectversion = null;
                    List<string> duplicateFiles = null;
                    try
                    {
                        if (parsedType == UploadType.Add)
                        {
                            virtualPath = string.Format("/objects/{0}/{1}/{2}/files", objectType, objectID, objectVersion);
                            method = "POST";
                            duplicateFiles = new List<string>();
                            // Add returns an ExtendedObjectVersion that lists files rejected as
                            // duplicates; a failed cast lands in the catch below.
                            ExtendedObjectVersion objectVersion_dupefiles = (ExtendedObjectVersion)factory.GetObject(virtualPath, method, this.Context);
                            duplicateFiles = objectVersion_dupefiles.DuplicateFilesUploadFailed.ToList();
                            objectversion = objectVersion_dupefiles;
                        }
                        else
                        {
                            string fileID = this.GetQueryString("fileID");
                            virtualPath = string.Format("/objects/{0}/{1}/{2}/files/{3}", objectType, objectID, objectVersion, fileID);
                            method = "PUT";
                            objectversion = (ObjectVersion)factory.GetObject(virtualPath, method, this.Context);
                        }

                    }
                    catch(Exception)
                    {
                        // Every failure shows the same localized message, decoded first because
                        // InnerText encodes its text. Hiding the file input keeps the user from
                        // retrying in this frame.
                        errorText.InnerText = HttpUtility.HtmlDecode(I18n.GetString("Alerts.OperationFailed"));
                        file.Visible = false;
                    }

                    
                    
                    
                    if(objectversion != null)
                    {
                        // Title and file names are encoded before serialization, so the JSON
                        // carries them already HTML-encoded.
                        objectversion.Title = Helper.HtmlEncode(objectversion.Title);
                        foreach (ObjectFile of in objectversion.Files)
                        {
                            of.Name = Helper.HtmlEncode(of.Name);
                        }
                    
                        var stream = new StringWriter();
                        var serializer = RestHandlerFactory.GetJsonSerializer();
                        var writer = new JsonTextWriter(stream);
                        // A missing "Minified" setting converts to false, which gives indented
                        // output.
                        if (!Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["Minified"]))
                            writer.Formatting = Newtonsoft.Json.Formatting.Indented;

                        serializer.Serialize(writer, objectversion);
                        // DEPRECATED. Should not be used.
                        this.SerializedObjectVersion = stream.ToString();

                        // Only add mode creates this list; the new writer keeps its default
                        // formatting, so this JSON is never indented.
                        if (duplicateFiles != null)
                        {
                            stream = new StringWriter();
                            writer = new JsonTextWriter(stream);
                            serializer.Serialize(writer, duplicateFiles);
                            this.SerializedduplicateFiles = stream.ToString();
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Request[key] looks through the query string, form, cookies and server variables, so a
        /// form field with the same name also counts. A null or empty value throws, naming the key.
        /// </summary>
        protected string GetQueryString(string key)
        {
            string value = Request[key];
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException(string.Format("The parameter '{0}' must be set.", key));
            }

            return value;
        }

        /// <summary>
        /// Only selects the branch taken in Page_Load.
        /// </summary>
        private enum UploadType
        {
            Store,
            Add,
            Replace
        }
    }
}
