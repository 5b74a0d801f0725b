using BriviNor.Structs;
using BriviNor.Structs.Input;
using BriviNor.Exceptions;
using MFilesAPI;
using System;
using System.Linq;
using ObjectVersion = MFilesAPI.ObjectVersion;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// This object does CheckOut of the object.
    /// On dispose it automatically undo checkout the object.
    /// </summary>
    public class CheckOutScope : IDisposable
    {
        bool didCheckOut = false;
        MivaLia.LogicContext logicContext = null;
        public MFilesAPI.ObjectVersion ObjectVersion { get; protected set; }

        public CheckOutScope(MivaLia.LogicContext context, ObjectVersion objectVersion)
        {
            logicContext = context;
            if (objectVersion.ThisVersionCheckedOut && objectVersion.ObjectCheckedOutToThisUser == true)
            {
                this.ObjectVersion = objectVersion;
                return;
            }
            //Is old version?
            if (objectVersion.LatestCheckedInVersion != objectVersion.ObjVer.Version)
                throw new WebAccessException("Cannot modify old versions");


            if (objectVersion.ObjectCheckedOut)
                throw new WebAccessException("Object is already checked out");

            //Otherwise check out the object
            didCheckOut = true;
            this.ObjectVersion = context.Vault.ObjectOperations.CheckOut(objectVersion.ObjVer.ObjID);
        }
        public CheckOutScope(MivaLia.LogicContext context, MFilesAPI.ObjVer objVer)
            : this(context, context.Vault.ObjectOperations.GetObjectInfo(objVer, false, false))
        {

        }

        /// <summary>
        /// If we previously did CheckOut then just checkin the object to commit changes
        /// </summary>
        public void Commit()
        {
            if (didCheckOut)
            {
                ObjectVersion = logicContext.Vault.ObjectOperations.CheckIn(ObjectVersion.ObjVer);
                didCheckOut = false;
            }
        }
        /// <summary>
        /// Disposing this object, it will undo checkout if you were working on an object that you checked out
        /// </summary>
        public void Dispose()
        {
            if (didCheckOut)
                logicContext.Vault.ObjectOperations.UndoCheckout(ObjectVersion.ObjVer);
        }
    }

}
namespace PRIVITOR.Utils
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    public class ErrorHelper
    {
        #region MFiles ErrorCodes / Error Message parse

        private const uint SEVERITY_ERROR = 1u;
        private const uint FACILITY_ITF = 4u;
        public const string ERRORCODE_ACCESSDENIED = "(0x800407E4)";
        public const string ERRORCODE_VAULTOFFLINE = "(0x80040061)";
        public const string ERRORCODE_NOTFOUND = "(0x8004000B)";
        public const string ERRORCODE_AUTHENTICATIONFAILED = "(0x8004001A)";
        public const string ERRORCODE_INVALIDSESSION = "(0x8004001B)";

        // Tries to extract MFiles errorcode from exceptionmessage.
        // Should be called for any fundamental exception caught and necessary for setting rerturn status code.
        public static uint ExtractMFilesErrorCode(string sErrorMessage)
        {
            // Find the first index of ".cpp, "
            var extStartIndex = sErrorMessage.IndexOf(".cpp, ", StringComparison.Ordinal);
            if (extStartIndex == -1)
                return 0;
            // Find the first index of " (0x", starting the searchpos from ".cpp, "
            var hrStartIndex = sErrorMessage.IndexOf(" (0x", extStartIndex, StringComparison.Ordinal);
            if (hrStartIndex == -1)
                return 0;
            // Move to hex code and parse
            hrStartIndex += " (0x".Length - 2;
            var hrFinishIndex = sErrorMessage.IndexOf(")", hrStartIndex, StringComparison.Ordinal);
            if (hrFinishIndex == -1)
                return 0;
            return GetMFilesErrorCode(sErrorMessage.Substring(hrStartIndex, hrFinishIndex - hrStartIndex));
        }
        public static uint GetMFilesErrorCode(uint hr)
        {
            hr = hr ^ ((SEVERITY_ERROR << 31) | (FACILITY_ITF << 16));
            return hr;
        }

        public static uint GetMFilesErrorCode(string sCode)
        {
            uint hr;
            uint.TryParse(sCode.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out hr);
            if (hr == 0)
                return 0;
            return GetMFilesErrorCode(hr);
        }

        #endregion

        #region Http StatusCode based on Exception Type

        // Specific exceptionTypes should be handled before calling GetHttpStatusCode
        public static int GetHttpStatusCode(Exception exception)
        {
            var errorcode = ExtractMFilesErrorCode(exception.Message);
            if (errorcode == 0)
                return 500;

            switch (errorcode)
            {
                case 0x1a: // AUTHENTICATIONFAILED
                case 0x1b: // INVALIDSESSION
                case 0x959:
                    return 403;
                case 0xb: // NOT_FOUND
                case 0x8A4:
                    return 404;
                default:
                    return 500;
            }
        }

        #endregion

        static Regex comRegex = new Regex(@"\((\d*)\)$", RegexOptions.Compiled);

        /// <summary>
        /// This returns the shorter version of System.ComException.
        /// because the longer version have 'detail' about every inner exception
        /// using the connectionString like CORE.mfiles.... <- Use this with caution!
        ///  </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static string GetShortMessage(Exception exception)
        {
            var match = comRegex.Match(exception.Message);
            if (exception is System.Runtime.InteropServices.COMException && match.Success)
            {
                //Remove COM Exception and return string
                int i = int.Parse(match.Groups[1].Value);
                return exception.Message.Substring(0, i);
            }
            return exception.Message;
        }



    }
}
