/*
 * Bundles one object's search result, property values, access control list, repository path and
 * indexing timestamp with the ObjectVersionDataResponse it came from, so the bundle can serve as
 * an IResponse. The status members forward to that response, while the object members read the
 * stored parts. A failed instance is built from an unsuccessful response and carries no object
 * data. The GetAs methods reshape a successful instance into a property tuple, an
 * object-with-properties value or per-file index entries.
 */
using CyviRel.Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    using CyviRel.Extensibility.ExternalRepositories;
    using PropertyValueCollection = CyviRel.Common.Types.PropertyValueCollection;

    // Class to match searching results and property values
    // for access control and search indexing.
    public class MappedObjectInfoAndProperties : IResponse
    {
        /// <summary>Object type id meaning "not known yet".</summary>
        public const int Unset = -1;

        public ObjectVersionDataResponse Response { get; private set; }

        public int ObjectType { get; set; }

        public Identity OriginalIdentity { get; set; }
        public Identity CurrentIdentity { get; set; }

        public SearchResultsItem ObjectInfo { get; set; }

        public PropertyValueCollection Properties { get; set; }

        /// <summary>
        /// Reads through ObjectInfo, so on an instance from CreateFailed, where ObjectInfo is null,
        /// this throws NullReferenceException; the same holds for ExternalRepositoryId and the file
        /// iterator.
        /// </summary>
        public ObjID ObjId => this.ObjectInfo.ObjID;

        public ExternalRepositoryID ExternalRepositoryId => this.ObjectInfo.ExternalRepositoryID;

        public AccessControlList Acl { get; set; }

        public DateTime LastModifiedDateForIndexing { get; set; }

        public FolderCollection RepositoryPath { get; set; }

        /// <summary>
        /// These four members forward to Response, so a null response makes each of them throw.
        /// </summary>
        public Identity RequestedIdentity => this.Response.RequestedIdentity;

        public ErrorInfo Error => this.Response.Error;

        public object Result => this.Response.Result;

        public bool Successful => this.Response.Successful;

        public static MappedObjectInfoAndProperties CreateFailed(ObjectVersionDataResponse response)
        {
            // Only unsuccessful responses are accepted, so instances from this factory never
            // report Successful as true.
            if (response.Successful)
                throw new ArgumentException();
            // Object type is 0 rather than Unset, the current identity, object info, properties,
            // ACL and path are null, and the timestamp is the zero file time; only the requested
            // identity comes from the response.
            return new MappedObjectInfoAndProperties(
                0,
                response.RequestedIdentity,
                null,
                null,
                null,
                null,
                Constants.ZeroFileTimeUtc,
                null,
                response);
        }

        /// <summary>
        /// Stores each argument as given, without checks; requestedIdentity becomes
        /// OriginalIdentity and latestResultIdentity becomes CurrentIdentity.
        /// </summary>
        public MappedObjectInfoAndProperties(
            int objectType,
            Identity requestedIdentity,
            Identity latestResultIdentity,
            SearchResultsItem objectInfo,
            PropertyValueCollection properties,
            AccessControlList acl,
            DateTime lastSetOrUpdatedInRepository,
            FolderCollection location,
            ObjectVersionDataResponse response)
        {
            this.ObjectType = objectType;
            this.OriginalIdentity = requestedIdentity;
            this.CurrentIdentity = latestResultIdentity;
            this.ObjectInfo = objectInfo;
            this.Properties = properties;
            this.Acl = acl;
            this.LastModifiedDateForIndexing = lastSetOrUpdatedInRepository;
            this.RepositoryPath = location;
            this.Response = response;
        }

        /// <summary>
        /// Pairs the type and properties with the originally requested identity, not
        /// CurrentIdentity.
        /// </summary>
        public Tuple<int, Identity, PropertyValueCollection> GetAsPropertyValueTuple()
        {
            return new Tuple<int, Identity, PropertyValueCollection>
            (
                ObjectType,
                OriginalIdentity,
                Properties
            );
        }

        /// <summary>
        /// Builds a new value from ObjectInfo, Properties and Acl on each call, and the file
        /// iterator calls it once per file.
        /// </summary>
        public ObjectVersionExWithProperties GetAsObjectVersionExWp()
        {
            return new ObjectVersionExWithProperties
            (
                this.ObjectInfo,
                this.Properties,
                this.Acl
            );
        }

        /// <summary>
        /// As an iterator, nothing runs until enumeration, and fields are then read as they stand,
        /// so changes made after the call but before enumeration show up; it yields one entry per
        /// file in ObjectInfo.Files, in order.
        /// </summary>
        public IEnumerable<FileInfoForFIX> GetAsFileInfoForFix(bool destroyed, LogicalTimestamp timestamp, bool includeAllFileIds)
        {
            // With includeAllFileIds, every entry shares one collection holding the ids of all the
            // object's files, so three files give each entry the same three ids; otherwise every
            // entry shares one empty collection.
            var allFileIds = includeAllFileIds ? new FileIdCollection(this.ObjectInfo.Files.Select(f => f.FileVersion.FileId).ToList()) : new FileIdCollection();
            foreach (ObjectFile file in this.ObjectInfo.Files)
            {
                // Each entry gets its own ObjectData value, a relevance score fixed at 0, and the
                // caller's destroyed flag and timestamp.
                var fileInfo = new FileInfoForFIX
                {
                    ObjFileVersion = new ObjFileVer(this.ObjId, file.FileVersion),
                    Destroyed = destroyed,
                    OldestExtension = file.Extension,
                    RelativeRelevanceScore = 0.0f,
                    LogicalSize = file.Size,
                    AllFiles = allFileIds,
                    LogicalVersion = timestamp,
                    ObjectData = GetAsObjectVersionExWp(),
                    LastModifiedForIndexing = this.LastModifiedDateForIndexing,
                    RepositoryPath = this.RepositoryPath
                };
                yield return fileInfo;
            }
        }
    }
}
