/*
 * Builds the URL of a document comparison view from posted form fields. Page_Load checks vault
 * logon and comparison permission and parses the posted IDs into fields. It then calls
 * GetDocumentComparisonURL, which turns them into vault object and file versions. That method asks
 * the vault to compare either two vault files or one vault file against an uploaded temporary
 * file. Failures are logged and their message is exposed through ExceptionMessage; users without
 * access are sent to the login page.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Data;
using System.Globalization;
using System.Web.UI;
using PRIVITOR;
using PRIVITOR.RestHandlers;
using PRIVITOR.Utils;
using BriviNor.Structs;
using BriviNor;
using System.Web.Configuration;
using MivaLia;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using MFilesAPI;

namespace GARTANO
{
    public partial class DocumentComparison : Page
    {
        /// <summary>
        /// HTML-encoded localized page caption, set only once the posted fields have been parsed.
        /// </summary>
        public string Title { get; set; }
        public string DocumentComparisonURL { get; set; }
        public string ExceptionMessage { get; set; }
        private string originalObjectID;
        private string modifiedObjectID;
        private string originalFileID;
        private string modifiedFileID;
        private string originalFileVersion;
        private string modifiedFileVersion;
        private string uploadID;
        private string uploadFileName;
        /// <summary>
        /// True only when the form asked for download and the task pane OpenFile option also allows
        /// it.
        /// </summary>
        private bool can_Download;
        private LogicContext logicContext;
        protected void Page_Load(object sender, EventArgs e)
        {
            logicContext = LogicContext.Acquire(Context);
            if (logicContext.IsLoggedOnToVault && logicContext.Vault.DocumentComparisonOperations.AllowDocumentComparison())
            {
                try
                {
                    var objectIDs = Request.Form["obj_ids"];
                    var fileDetails = Request.Form["file_details"];
                    var uploadedFileDetails = Request.Form["uploadFile_details"];
                    var downloadPermission = Request.Form["canDownload"];
                    var delimiter = new char[]
                    {
                    ','
                    };
                    // Empty items are dropped, so positions shift when a value is blank: "11,,2"
                    // yields ["11","2"]. A missing form field throws here and is reported through
                    // the general catch below.
                    var objectIDArray = objectIDs.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    var fileDetailArray = fileDetails.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

                    this.originalObjectID = objectIDArray[0];
                    this.originalFileID = fileDetailArray[0];
                    // file_details holds ID/version pairs: for "11,2,15,4" the original is file 11
                    // version 2, and the modified file is 15 version 4.
                    this.originalFileVersion = fileDetailArray[1];

                    // Without upload details, both sides are vault objects, taken from the second
                    // obj_ids entry and the second file pair. With upload details, the modified
                    // side is an upload given as "name,uploadID".
                    if (string.IsNullOrEmpty(uploadedFileDetails))
                    {
                        this.modifiedObjectID = objectIDArray[1];
                        this.modifiedFileID = fileDetailArray[2];
                        this.modifiedFileVersion = fileDetailArray[3];
                    }
                    else
                    {
                        var uploadedFileArray = uploadedFileDetails.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        this.uploadFileName = uploadedFileArray[0];
                        this.uploadID = uploadedFileArray[1];
                    }
                    // A missing or non-boolean canDownload leaves can_Download false.
                    bool.TryParse(downloadPermission, out can_Download);
                    Title = Helper.HtmlEncode(I18n.GetString("DocumentCompare"));
                    GetDocumentComparisonURL();
                }
                catch (COMException comexception)
                {
                    // A trailing parenthesized number is used as the count of leading characters
                    // to keep: for "Access denied (13)" the 13 keeps "Access denied". Without such
                    // a suffix the full message is shown.
                    var regexObj = new Regex(@"\((\d*)\)$", RegexOptions.Compiled);
                    var match = regexObj.Match(comexception.Message);
                    var message = string.Empty;
                    if (match.Success)
                    {
                        var dParse = int.Parse(match.Groups[1].Value);
                        message = comexception.Message.Substring(0, dParse);
                    }
                    else
                    {
                        message = comexception.Message;
                    }
                    ExceptionMessage = message;
                    Helper.WriteToApplicationLog("Exception in CyviRel Web:\n\n" + comexception, EventLogEntryType.Information, true);
                }
                catch (Exception ex)
                {
                    ExceptionMessage = ex.Message;
                    Helper.WriteToApplicationLog("Exception in CyviRel Web:\n\n" + ex, EventLogEntryType.Information, true);
                }
            }
            else
            {
                // Passing false and then completing the request ends processing without aborting
                // the thread.
                Response.Redirect("~/login.aspx", false);
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
        }
        /// <summary>
        /// Relies on Page_Load having filled the ID fields and logicContext first.
        /// </summary>
        private void GetDocumentComparisonURL()
        {
            ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext.Current);
            FileHandler fileHandler = RestHandler.Acquire<FileHandler>(HttpContext.Current);
            if (can_Download)
            {
                // Download can only be narrowed here: a requested download still needs the
                // OpenFile view option.
                can_Download = logicContext.Settings.TaskPane.ViewAndModifyOptions["OpenFile"];
            }
            // Both object IDs are parsed as the built-in document type.
            var originalObjID = objectHandler.Parser.GetObjID(((int)MFBuiltInObjectType.MFBuiltInObjectTypeDocument).ToString(), originalObjectID);
            var originalFileVer = fileHandler.Parser.GetFileVer(originalFileID, originalFileVersion);
            if (string.IsNullOrEmpty(uploadFileName))
            {
                var modifiedObjID = objectHandler.Parser.GetObjID(((int)MFBuiltInObjectType.MFBuiltInObjectTypeDocument).ToString(), modifiedObjectID);
                var modifiedFileVer = fileHandler.Parser.GetFileVer(modifiedFileID, modifiedFileVersion);
                // The comparison language is the current UI culture's three-letter ISO name, such
                // as "eng".
                DocumentComparisonURL = logicContext.Vault.DocumentComparisonOperations.Compare(originalObjID, originalFileVer, modifiedObjID, modifiedFileVer, CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName, can_Download);
            }
            else
            {
               
                DocumentComparisonURL = logicContext.Vault.DocumentComparisonOperations.CompareWithTemporaryFile(originalObjID, originalFileVer, int.Parse(uploadID), uploadFileName, CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName, can_Download);
                // The upload session is closed only after the comparison call has used its ID.
                logicContext.Vault.ObjectFileOperations.CloseUploadSession(int.Parse(uploadID));
            }
        }
        
    }
}
