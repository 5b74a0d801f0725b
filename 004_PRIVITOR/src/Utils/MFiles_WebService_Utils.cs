/*
 * Turns request strings into M-Files object, version and file identifiers, and provides a
 * thread-safe session store. IDParser reads an object reference in one of four forms: a GUID, an
 * external ID with prefix "e", an external repository pair with prefix "u", or a plain integer. It
 * then applies a version string, which is a number, "latest", "-1", empty, or a "u"-prefixed
 * external version. Files are resolved the same way, and then matched against an object's file
 * collection. PRIVITORSession keeps values in a concurrent dictionary with a read-only switch, and
 * exposes a lock that callers must take themselves.
 */
namespace PRIVITOR.Utils
{
    using System;
    using Newtonsoft.Json;
    using BriviNor.Extension;
    using System.Collections.Concurrent;
    using System.Web;
    using System.Threading;
    using BriviNor.Exceptions;

    public static class StringExtensions
    {
        /// <summary>
        /// Strings of 20 characters or fewer keep no characters, so "abc" becomes just "***".
        /// Strings of 21–30 characters keep the first 10, and longer ones keep the first 20; a
        /// 25-character string becomes its first 10 characters plus "***".
        /// </summary>
        public static string ToPartiallyMasked(this string str)
        {
            int firstCharacters = 0;
            if (str.Length > 30)
                firstCharacters = 20;
            else if (str.Length > 20)
                firstCharacters = 10;

            return str.Substring(0, firstCharacters) + "***";
        }
        public static string ToPartiallyMasked(this string str, int takeFirst, int takeLast)
        {
            // If the kept parts would cover the whole string, a fixed marker is returned so
            // nothing unmasked leaks. For example, "ABCDEFGH" with (3, 2) gives "ABC***GH", while
            // (5, 3) gives the marker.
            if (takeFirst + takeLast >= str.Length)
                return "*** (check parameters)";

            return str.Substring(0, takeFirst) + "***" + str.Substring(str.Length - takeLast);
        }

        public static bool JsonCompare(this object firstobj, object secondobj)
        {
            // Reference equality handles the same instance and two nulls before any serialization.
            // Objects of different runtime types are never equal, even if their JSON would match.
            if (firstobj == secondobj) return true;
            if ((firstobj == null) || (secondobj == null)) return false;
            if (firstobj.GetType() != secondobj.GetType()) return false;

            // Equality is by serialized text, so two objects of the same type match when all their
            // serialized members produce identical JSON.
            string first = Newtonsoft.Json.JsonConvert.SerializeObject(firstobj);
            string second = Newtonsoft.Json.JsonConvert.SerializeObject(secondobj);

            return first == second;
        }
    }

    /// <summary>
    /// Utility class for parsing ID and version numbers from string
    /// </summary>
    public class IDParser
    {
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="logicContext">LogicContext of the API</param>
        public IDParser(ILogicContext logicContext)
        {
            LogicContext = logicContext;
        }

        /// <summary>
        /// The LogicContext of the API for use with VaultOperations.
        /// </summary>
        protected ILogicContext LogicContext { get; set; }

       

        /// <summary>
        /// Passes latestImplicit = true, so for a "latest" request no vault call is made just to
        /// fetch the ID.
        /// </summary>
        public MFilesAPI.ObjID GetObjID(string typeIDParam, string objectIDParam)
        {
            return GetObjVer(typeIDParam, objectIDParam, null, true).ObjID;
        }

        public MFilesAPI.ObjVer GetObjVer(string typeIDParam, string objectIDParam, string versionParam)
        {
            return GetObjVer(typeIDParam, objectIDParam, versionParam, false);
        }

        /// <summary>
        /// Negative type IDs are accepted as any other type ID.
        /// </summary>
        public MFilesAPI.ObjVer GetObjVer(string typeIDParam, string objectIDParam, string versionParam, bool latestImplicit = false, bool acceptNegativeTypeID = true)
        {
            // With four arguments this call binds to the four-parameter overload below, not back
            // to this one, because C# prefers a candidate that needs no default arguments.
            // acceptNegativeTypeID is therefore not used.
            return GetObjVer(typeIDParam, objectIDParam, versionParam, latestImplicit);
        }

        public MFilesAPI.ObjVer GetObjVer(string typeIDParam, string objectIDParam, string versionParam, bool latestImplicit)
        {
            // extKey and unmanaged record which ID branch was taken, so the version logic below
            // can shortcut or reject cases.
            MFilesAPI.ObjVer objVer = new MFilesAPI.ObjVerClass();
            bool extKey = false;
            bool unmanaged = false;

            // ID or GUID
            if (typeIDParam.Equals("guid", StringComparison.InvariantCultureIgnoreCase))
            {
                var guidNorm = NormalizeGUID(objectIDParam);
                // The GUID form sets ObjID directly from the vault lookup, so typeIDParam is only
                // the marker "guid" and no numeric type is parsed.
                objVer.ObjID = LogicContext.Vault.ObjectOperations.GetObjIDByGUID(guidNorm);
            }
            else
            {
                // ID & External ID & Unmanaged
                int typeID = ParseInteger(typeIDParam, "Object type");
                objVer.Type = typeID;
                // Any object ID starting with "e" or "E" is an external ID, so "e12345" searches
                // for external ID "12345" within the parsed object type.
                if (objectIDParam.StartsWith("e", StringComparison.InvariantCultureIgnoreCase))
                {
                    // External ID
                    var externalBaseID = objectIDParam.Substring(1);
                    var conditions = new MFilesAPI.SearchConditionsClass();
                    MFilesAPI.SearchCondition tc = new MFilesAPI.SearchConditionClass();
                    // The search has two conditions: the object type must equal typeID and the
                    // external ID must equal the text after the prefix.
                    tc.Expression.SetStatusValueExpression(MFilesAPI.MFStatusType.MFStatusTypeObjectTypeID, null);
                    tc.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    tc.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeLookup, typeID);
                    conditions.Add(-1, tc);
                    tc.Expression.SetStatusValueExpression(MFilesAPI.MFStatusType.MFStatusTypeExtID, null);
                    tc.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    tc.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeText, externalBaseID);
                    conditions.Add(-1, tc);
                    var searchResult = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditions(conditions, MFilesAPI.MFSearchFlags.MFSearchFlagNone, false);
                    // When several objects match, the first search result is taken.
                    if (searchResult.Count == 0)
                        throw new NotFoundException($"No object found with external ID '{objectIDParam.Substring(1)}'.");
                    objVer = searchResult[1].ObjVer;
                    extKey = true;
                }
                else if (objectIDParam.StartsWith("u", StringComparison.InvariantCultureIgnoreCase))
                {
                    // ExternalRepositoryObjectID & ExternalRepositoryName
                    var unmanagedString = objectIDParam.Substring(1).Split(':');
                    objVer.ExternalRepositoryName = HttpUtility.UrlDecode(unmanagedString[0]);
                    objVer.ExternalRepositoryObjectID = HttpUtility.UrlDecode(unmanagedString[1]);
                    unmanaged = true;
                }
                else
                {
                    // MFiles Object ID (integer)
                    var objectID = ParseInteger(objectIDParam, "Object ID");
                    objVer.ID = objectID;
                }
            }

            // Normalize leading slashes, which are standard in URLs but break the Version logic
            if (!string.IsNullOrEmpty(versionParam) && versionParam.StartsWith("/"))
                versionParam = versionParam.Substring(1);

            // A "u" version is passed on URL-decoded as an external repository version. This
            // applies whatever ID form was used.
            if (!string.IsNullOrEmpty(versionParam) && versionParam.StartsWith("u", StringComparison.InvariantCultureIgnoreCase))
            {
                // External Repository Version
                var externalRepositoryVersion = versionParam.Substring(1);
                objVer.VersionEx.SetExternalRepositoryVersion(HttpUtility.UrlDecode(externalRepositoryVersion), 0);
            }
            else
            {
                // Version Number OK
                bool isLatestVersion = String.IsNullOrEmpty(versionParam) || versionParam == "latest" || versionParam == "-1";

                // The search result already carries a concrete ObjVer, so it is returned unchanged
                // without a further vault call.
                if (extKey && isLatestVersion)
                {
                    // External Key with Latest Version is guaranteed to be the latest.
                    return objVer;
                }
                else if (!isLatestVersion)
                {
                    // Non-Latest Version Number
                    if (unmanaged)
                        throw new ArgumentException(versionParam + " must have prefix 'u' for unmanaged object.");

                    var version = ParseInteger(versionParam, "Object version");
                    // Uses the Type and ID already set by whichever branch ran, including those
                    // copied from a GUID lookup or search result.
                    objVer.SetSpecificVersion(objVer.Type, objVer.ID, version);
                }
                else
                {
                    // Latest Version Resolution Required
                    if (latestImplicit)
                    {
                        // Branch A: Resolve implicit "latest" without an additional call to GetLatestObjVer.
                        objVer.SetLatestVersionEx(objVer.ObjID);
                        return objVer;
                    }
                    else
                    {
                        // Branch B: Replace with the actual latest version.
                        return LogicContext.Vault.ObjectOperations.GetLatestObjVer(objVer.ObjID, true, false);
                    }
                }
            }

            return objVer;
        }

        /// <summary>
        /// Lookups with Item 0 are treated as external repository objects. They are rewritten into
        /// the "u" string form and escaped, so that GetObjVer's URL-decoding restores them.
        /// </summary>
        public MFilesAPI.ObjVer GetObjVerByLookup(string typeIDParam, BriviNor.Structs.Lookup lookupParam)
        {
            string id = lookupParam.IdAsString();
            string version = lookupParam.VersionAsString();

            // External Repository Object
            if (lookupParam.Item == 0)
            {
                id = "u" + Uri.EscapeDataString(id);
                // The version gets the "u" prefix only when an external version ID exists;
                // otherwise the plain version string goes through the numeric or latest path.
                if (lookupParam.ExternalRepositoryObjectVersionID != null)
                    version = "u" + Uri.EscapeDataString(version);
            }

            return GetObjVer(typeIDParam, id, version);
        }

        public MFilesAPI.FileVer GetFileVer(string fileParam, string fileVersionParam = null)
        {
            MFilesAPI.FileVer fileVer = new MFilesAPI.FileVerClass();
            bool extKeyFile = false;

            // Normalize leading slashes, which are standard in URLs but break the Version logic
            if (!string.IsNullOrEmpty(fileVersionParam) && fileVersionParam.StartsWith("/"))
                fileVersionParam = fileVersionParam.Substring(1);

            // The "u" check comes before the length check, so a long external file ID is not
            // rejected as a GUID.
            if (fileParam.StartsWith("u", StringComparison.InvariantCultureIgnoreCase))
            {
                // External Repository ID
                var externalRepositoryFileId = fileParam.Substring(1);
                fileVer.ExternalRepositoryFileID = HttpUtility.UrlDecode(externalRepositoryFileId);
                extKeyFile = true;
            }
            else
            {
                // Numeric ID
                if (fileParam.Length >= 36)
                    throw new ArgumentException("GUID not supported");
                var fileId = ParseInteger(fileParam, "File ID");
                fileVer.ID = fileId;
            }

            if (!string.IsNullOrEmpty(fileVersionParam) && fileVersionParam.StartsWith("u", StringComparison.InvariantCultureIgnoreCase))
            {
                // External Repository Version
                var externalRepositoryFileVersion = fileVersionParam.Substring(1);
                // An external file version is applied to the external file ID set above.
                fileVer.SetSpecificExternalRepositoryFileVersion(fileVer.ExternalRepositoryFileID, HttpUtility.UrlDecode(externalRepositoryFileVersion), 0);
            }
            else if(!string.IsNullOrEmpty(fileVersionParam) && fileVersionParam != "latest" && fileVersionParam != "-1")
            {
                // Non-Latest Version Number
                if (extKeyFile)
                    throw new ArgumentException(fileVersionParam + " must have prefix 'u' for unmanaged object.");
                var version = ParseInteger(fileVersionParam, "File version");
                fileVer.SetSpecificVersion(fileVer.ID, version);
            }
            else
            {
                // Latest Version Number
                if (extKeyFile)
                    fileVer.SetLatestExternalRepositoryFileVersion(fileVer.ExternalRepositoryFileID);
                else
                    fileVer.SetLatestVersion(fileVer.ID);
            }

            return fileVer;
        }

        /// <summary>
        /// Dispatch order matters: "u" first, then length 36 or more as a GUID, else integer.
        /// Version "-1" is passed only to build a FileVer, because matching below compares IDs, not
        /// versions.
        /// </summary>
        public MFilesAPI.ObjectFile GetFileByIDOrGUID(MFilesAPI.ObjectFiles files, string fileParam, MFilesAPI.ObjectVersion ovCanBeNull = null)
        {
            MFilesAPI.ObjectFile file = null;

            if (fileParam.StartsWith("u", StringComparison.InvariantCultureIgnoreCase))
            {
                // External Repository ID
                file = GetFileFromFiles(files, GetFileVer(fileParam, "-1"), ovCanBeNull);
            }
            else if(fileParam.Length >= 36)
            {
                // GUID
                var fileGUIDNorm = NormalizeGUID(fileParam);
                file = GetFileByGUID(files, fileGUIDNorm, ovCanBeNull);
            }
            else
            {
                // Integer ID
                file = GetFileFromFiles(files, GetFileVer(fileParam, "-1"), ovCanBeNull);
            }

            return file;
        }

        public MFilesAPI.ObjectFile GetFileFromFiles(MFilesAPI.ObjectFiles files, MFilesAPI.FileVer fileVer, MFilesAPI.ObjectVersion ovCanBeNull)
        {
            foreach (MFilesAPI.ObjectFile file in files)
            {
                // Matches on both numeric ID and external repository file ID, so a managed file
                // and an external file cannot be confused. The first match wins.
                if (file.FileVer.ID == fileVer.ID && file.FileVer.ExternalRepositoryFileID == fileVer.ExternalRepositoryFileID)
                {
                    return file;
                }
            }

            // When the owning object version is supplied, the error names its title, ID and
            // version to locate the missing file.
            if (ovCanBeNull != null) { 
                MFilesAPI.ObjectVersion ov = ovCanBeNull;
                throw new NotFoundException($"File ID {new BriviNor.Structs.FileVer(fileVer).IdAsString()} does not exist on the object '{ov.Title}' (ID: {new BriviNor.Structs.ObjVer(ov.ObjVer).IdAsString()}, Version: {new BriviNor.Structs.ObjVer(ov.ObjVer).VersionAsString()}).");
            }
            else
            {
                throw new NotFoundException($"File ID {new BriviNor.Structs.FileVer(fileVer).IdAsString()} does not exist.");
            }
        }

        private MFilesAPI.ObjectFile GetFileByGUID(MFilesAPI.ObjectFiles files, string fileGUID, MFilesAPI.ObjectVersion ovCanBeNull)
        {
            foreach (MFilesAPI.ObjectFile file in files)
            {
                // Compared case-insensitively, so the braced uppercase form from NormalizeGUID
                // still matches stored GUIDs in either case.
                if (file.FileGUID.Equals(fileGUID, StringComparison.InvariantCultureIgnoreCase ))
                {
                    return file;
                }
            }

            if (ovCanBeNull != null) { 
                MFilesAPI.ObjectVersion ov = ovCanBeNull;
                throw new NotFoundException($"File with the GUID {fileGUID} does not exist on the object '{ov.Title}' (ID: {new BriviNor.Structs.ObjVer(ov.ObjVer).IdAsString()}, Version: {new BriviNor.Structs.ObjVer(ov.ObjVer).VersionAsString()}).");
            }
            else
            {
                throw new NotFoundException($"File with the GUID {fileGUID} does not exist.");
            }
        }

        public MFilesAPI.ObjectVersionAndProperties GetObjectVersionAndProperties(string typeIDParam, string objectIDParam, string versionParam)
        {
            MFilesAPI.ObjectVersionAndProperties ovap = null;

            // The three-argument overload does not use implicit latest, so a "latest" request is
            // resolved through the vault before this check.
            MFilesAPI.ObjVer objVer = GetObjVer(typeIDParam, objectIDParam, versionParam);
            // Picks the latest-version API or the specific-version API according to what the
            // resolved ObjVer reports.
            if (objVer.IsLatest())
                ovap = LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objVer.ObjID, true, false);
            else
                ovap = LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVer, false);

            return ovap;
        }

        public int ParseInteger(string integer, string name)
        {
            // Int32.TryParse accepts surrounding whitespace and a sign, so " -1 " parses. Values
            // outside the int range fail and throw the same ArgumentException.
            if (Int32.TryParse(integer, out int value))
            {
                return value;
            }
            else
            {
                throw new ArgumentException(name + " must be an integer.");
            }
        }

        public long ParseLong(string integer, string name)
        {
            if (Int64.TryParse(integer, out long value))
            {
                return value;
            }
            else
            {
                throw new ArgumentException(name + " must be an integer.");
            }
        }

        public bool ParseBoolean(string boolean, string name)
        {
            // Only "true" or "false", in any letter case, are accepted; "1" and "yes" throw.
            if (Boolean.TryParse(boolean, out bool value))
            {
                return value;
            }
            else
            {
                throw new ArgumentException(name + " must be a boolean.");
            }
        }

        private static string NormalizeGUID(string guidParam)
        {
            // Upper-casing runs first, so both "%7b" and "%7B" become "%7B" and are replaced by
            // braces. For example, "%7babc%7d" becomes "{ABC}".
            var guidNorm = guidParam.ToUpperInvariant()
                .Replace("%7B", "{").Replace("%7D", "}"); // URL braces
            // Braces are added only if missing, so "ABC" becomes "{ABC}". The content is not
            // checked to be a valid GUID.
            if (!guidNorm.StartsWith("{"))
                guidNorm = "{" + guidNorm;
            if (!guidNorm.EndsWith("}"))
                guidNorm = guidNorm + "}";
            return guidNorm;
        }
    }

    public class PRIVITORSession
    {
        /// <summary>
        /// A single lock object shared by all sessions for callers that need process-wide
        /// coordination; this class does not take it itself.
        /// </summary>
        public static readonly object GlobalSessionLock = new object();

        private ConcurrentDictionary<string, object> dictionary = new ConcurrentDictionary<string, object>();
        public ReaderWriterLockSlim Lock { get { return sessionLock; } }
        /// <summary>
        /// NoRecursion means a thread that takes this lock again while holding it gets a
        /// LockRecursionException. The session's own methods never take the lock, so callers must.
        /// </summary>
        private ReaderWriterLockSlim sessionLock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);

        public PRIVITORSession() { }

        public object Remove(string key)
        {
            object removedValue;
            // Removing an absent key returns null. Remove is allowed even when IsReadOnly is set.
            dictionary.TryRemove(key, out removedValue);
            return removedValue;
        }

        public object this[string key]
        {
            get
            {
                // Missing keys return null, so callers cannot tell a missing key from one stored
                // as null.
                if (dictionary.TryGetValue(key, out object value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Only this setter and Clear honour IsReadOnly. SaveCalculatedValue,
                // StoreConstant, GetOrAdd and Remove still change the store.
                if (IsReadOnly)
                    throw new System.NotSupportedException("The collection is read-only.");
                dictionary[key] = value;
            }
        }

        public void SaveCalculatedValue(string key, object value)
        {
            // This gets saved regardless of ReadOnly mode
            dictionary[key] = value;
        }

        public void StoreConstant(string key, object value)
        {
            // This gets saved regardless of ReadOnly mode
            dictionary[key] = value;
        }

        /// <summary>
        /// Gets a single value (a proposed new value can be generated when not found for adding)
        /// </summary>
        /// <param name="key">The key of the element to get or add.</param>
        /// <param name="factory">Function used to generate a value for an absent key</param>
        /// <returns>The value of the key parameter.</returns>
        public object GetOrAdd(string key, Func<string, object> factory)
        {
            // Under contention ConcurrentDictionary may run the factory more than once for the
            // same key, but only one result is stored and returned to all callers.
            return dictionary.GetOrAdd(key, factory);
        }

        public void Clear()
        {
            if (IsReadOnly)
                throw new System.NotSupportedException("The collection is read-only.");
            dictionary.Clear();
        }

        /// <summary>
        /// Defaults to false, so a new session is writable until a caller sets this.
        /// </summary>
        public bool IsReadOnly { get; set; }
    }
}
