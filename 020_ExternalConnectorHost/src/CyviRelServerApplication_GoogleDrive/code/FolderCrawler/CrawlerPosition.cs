/*
 * Stores a folder crawler's resume position in data contract form and rebuilds the crawler's
 * folder stack and object queue from it. Two layouts exist: structure version 1 and above keep
 * only a Path built from the current stacks, while version 0 stores every pending folder identity
 * and queued object identity. GetPositionForCrawler takes the path-based rebuild whenever Path is
 * set, re-listing folder contents through IFolderContentsForIndexing to recover siblings, and
 * otherwise restores the stored lists directly. Failure counters, the structure version and a
 * creation time travel with the position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
    [DataContract]
    public class CrawlerPosition
    {
        public const int CurrentStructureVersion = 2;

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Avoid breaking serialization format.")]
        [DataMember(IsRequired = false, Name = "folders")]
        public FolderIdentity[] Folders { get; set; }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Avoid breaking serialization format.")]
        [DataMember(IsRequired = false, Name = "objects")]
        public ObjectVersionIdentity[] Objects { get; set; }

        [DataMember(IsRequired = false, Name = "path")]
        public Path Path { get; set; }

        [DataMember(IsRequired = false, Name = "failedObjects")]
        public int FailedObjects { get; set; }

        [DataMember(IsRequired = false, Name = "reportedFailedObjects")]
        public int ReportedFailedObjects { get; set; }

        [DataMember(IsRequired = false, Name = "structureVersion")]
        public int StructureVersion { get; set; }

        /// <summary>
        /// Starts at Constants.ZeroFileTimeUtc so positions saved without a time keep that value;
        /// the internal constructor replaces it with the current UTC time.
        /// </summary>
        [DataMember(IsRequired = false, Name = "createdAtUtc")]
        public DateTime CreatedAtUtc { get; set; } = Constants.ZeroFileTimeUtc;

        public CrawlerPosition()
        { }

        internal CrawlerPosition
        (
            int structureVersion,
            Stack<CrawlerFolder> folders,
            Queue<CrawlerObject> objects,
            int failedObjects,
            int reportedFailedObjects
        )
        {
            this.StructureVersion = structureVersion;
            this.CreatedAtUtc = DateTime.UtcNow;

            if (structureVersion >= 1)
                this.Path = Path.Create(folders, objects);
            else
            {
                // Stack enumeration runs top to bottom, so Reverse stores the bottom first, and
                // rebuilding with new Stack from this array puts the original top back on top;
                // folders already marked processed are left out.
                this.Folders = folders.Reverse().Where(f => !f.Processed).Select(f => f.Identity).ToArray();
                this.Objects = objects.Select(o => o.Identity).ToArray();
            }
        }

        /// <summary>
        /// Converts this position into queue for crawler.
        /// </summary>
        /// <param name="folderContentSource">Source of folder contents, used for path-based positions.</param>
        internal ProcessingQueue GetPositionForCrawler(IFolderContentsForIndexing folderContentSource)
        {
            if (Path != null)
                return ParsePathForCrawler(this.Path, folderContentSource);
            else
                return ParseFullDataForCrawler(this.Folders, this.Objects);
        }

        public override bool Equals(object obj)
        {
            // Equality compares only the Folders and Objects arrays element by element in order;
            // Path, counters, structure version and creation time are not considered.
            var other = obj as CrawlerPosition;
            if (other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;

            if (this.Folders.Length != other.Folders.Length)
                return false;
            if (!this.Folders.SequenceEqual(other.Folders))
                return false;

            // A null Objects array counts as empty, so null and zero-length object lists compare
            // equal.
            var t = this.Objects ?? new ObjectVersionIdentity[0];
            var o = other.Objects ?? new ObjectVersionIdentity[0];
            if (t.Length != o.Length)
                return false;
            if (!t.SequenceEqual(o))
                return false;

            return true;
        }

        [OnDeserialized]
        protected void OnDeserialized(StreamingContext context)
        {
            if (CreatedAtUtc < Constants.ZeroFileTimeUtc)
            {
                // Deserialization clobbered the value; use default.
                CreatedAtUtc = Constants.ZeroFileTimeUtc;
            }
        }

        public override int GetHashCode()
        {
            // Only array lengths feed the hash, e.g. 3 folders and 5 objects give 3*127+5 = 386,
            // so positions that are Equal get equal hashes.
            return (Folders.Length * 127) + (Objects?.Length ?? 0);
        }

        /// <summary>
        /// Parses queue from the legacy version, where we saved all folders and objects that are in the queue.
        /// </summary>
        private static CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler.ProcessingQueue ParseFullDataForCrawler(FolderIdentity[] foldersFromPosition, ObjectVersionIdentity[] objectsFromPosition)
        {
            // The Stack constructor pushes the stored folders in order, so the last one becomes
            // the top and is popped first.
            Stack<CrawlerFolder> folderStack = new Stack<CrawlerFolder>(foldersFromPosition.Select(f => CrawlerFolder.Legacy(f)).ToList());
            Queue<CrawlerObject> objectQueue;
            if (objectsFromPosition != null)
            {
                objectQueue = new Queue<CrawlerObject>(objectsFromPosition.Length);
                foreach (var o in objectsFromPosition)
                    objectQueue.Enqueue(CrawlerObject.Legacy(o));
            }
            else
                objectQueue = new Queue<CrawlerObject>();

            return new ProcessingQueue(0, folderStack, objectQueue);
        }

        /// <summary>
        /// Process new, lighter position data to crawler.
        /// </summary>
        private static ProcessingQueue ParsePathForCrawler(Path path, IFolderContentsForIndexing folderContentsSource)
        {
            var folderStack = new Stack<CrawlerFolder>();
            var objectQueue = new Queue<CrawlerObject>();

            // Create the root.
            CrawlerFolder currentFolder = CrawlerFolder.Root(path.Root);

            // For each path segment below the root, the parent goes on the stack as processed, its
            // listing is fetched again, and siblings listed before the path folder are pushed as
            // pending.
            foreach (var pathFolder in path.GetFoldersExceptRoot())
            {
                // Previous must be pushed since we already completed it.
                folderStack.Push(currentFolder.AsProcessed());

                var folderContents = folderContentsSource.GetFolderContentsForIndexing(currentFolder);
                // Find index instead of splitting to preserve structure.
                CrawlerFolder tmp = CrawlerFolder.Temporary(pathFolder, currentFolder);
                // Matching uses CrawlerFolder equality against a temporary folder built from the
                // segment and its parent; e.g. with listing [A, B, C] and path naming B, idx is 1,
                // A is pushed and B becomes the current folder.
                int idx = folderContents.Folders.LastIndexOf(tmp);
                // When the folder is not found, idx is -1 and every listed sibling is pushed
                // before the early return.
                for (int i = 0; i < (idx >= 0 ? idx : folderContents.Folders.Count); i++)
                    folderStack.Push(folderContents.Folders[i]);

                // If the target was not found, this is stale position, so just end it here.
                if (idx == -1 || idx == folderContents.Folders.Count)
                    return new ProcessingQueue(2, folderStack, objectQueue);

                currentFolder = folderContents.Folders[idx];
            }

            // Handle the last element.
            Path.LastSegment lastData;
            var last = path.GetLastSegment(out lastData);

            // When the position ends at an object, its objects from the matching one onward are
            // queued, so that object is queued again; if it is no longer listed, all objects are
            // queued, and every subfolder is pushed afterwards.
            if (last == Path.LastSegment.Type.Object)
            {
                // Folder is already processed.
                folderStack.Push(currentFolder.AsProcessed());

                var folderContents = folderContentsSource.GetFolderContentsForIndexing(currentFolder);
                int idx = folderContents.Objects.FindIndex(child => child.Identity.Equals(path.Object));

                for (int i = (idx >= 0 ? idx : 0); i != folderContents.Objects.Count; ++i)
                    objectQueue.Enqueue(folderContents.Objects[i]);
                foreach (var folder in folderContents.Folders)
                    folderStack.Push(folder);
            }
            else if (last == Path.LastSegment.Type.Folder)
            {
                // If position points to the middle of folders, the last folder is never completed, but specifially points to state before processing was started.
                folderStack.Push(currentFolder);
            }

            return new ProcessingQueue(2, folderStack, objectQueue);
        }
    }
}
