/*
 * Describes a crawl position as a root-first chain of folder identities plus an optional object
 * version, serialized as a data contract. Create builds it from crawl state. If the queue has
 * objects, the object at its head is used, with that object's parent chain as the folders.
 * Otherwise the folder on top of the stack is used. If both are empty, the path is empty.
 */
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	[DataContract()]
	public class Path
	{
		[DataMember(Name = "folders", IsRequired = false, Order = 0)]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Avoid breaking serialization format.")]
		public FolderIdentity[] Folders { get; set; }
		[DataMember(Name = "object", IsRequired = false, Order = 1)]
		public ObjectVersionIdentity Object { get; set; }

		public FolderIdentity Root => this.Folders.FirstOrDefault();

		internal static Path Create(Stack<CrawlerFolder> folders, Queue<CrawlerObject> objects)
		{
			CrawlerFolder currentFolder;
			// A default CrawlerObject has no data, so Object ends up null when the queue is empty.
			CrawlerObject currentObject = new CrawlerObject();

			if (objects.Count > 0)
			{
				currentObject = objects.Peek();
				currentFolder = currentObject.Parent;
			}
			else if (folders.Count > 0)
			{
				currentFolder = folders.Peek();
			}
			else
			{
				currentFolder = null;
			}

			var items = new List<FolderIdentity>();
			while (currentFolder != null)
			{
				items.Add(currentFolder.Identity);
				currentFolder = currentFolder.Parent;
			}
			// The walk collects folders from leaf to root, and reversing puts the root first, as
			// Root and GetFoldersExceptRoot expect.
			items.Reverse();
			
			return new Path()
			{
				Folders = items.ToArray(),
				Object = currentObject.Identity,
			};
		}

		public IEnumerable<FolderIdentity> GetFoldersExceptRoot()
		{
			return this.Folders.Skip(1);
		}

		/// <summary>
		/// An object takes precedence over folders, and the returned Type tells which property of
		/// the segment is set.
		/// </summary>
		public Path.LastSegment.Type GetLastSegment(out LastSegment segment)
		{
			if (this.Object != null)
			{
				segment = new LastSegment
				{
					Object = this.Object,
				};
				return LastSegment.Type.Object;
			}
			else if (this.Folders.Any())
			{
				segment = new LastSegment
				{
					Folder = this.Folders.Last()
				};
				return LastSegment.Type.Folder;
			}
			else
			{
				segment = new LastSegment();
				return LastSegment.Type.Empty;
			}
		}

		public struct LastSegment
		{
			public FolderIdentity Folder { get; set; }
			public ObjectVersionIdentity Object { get; set; }

			public enum Type
			{
				Folder,
				Object,
				Empty
			}
		}
	}
}
