using CyviRel.Extensibility.ExternalRepositories;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	internal class ProcessingQueue
	{
		public int StructureVersion { get; }
		private Stack<CrawlerFolder> Folders { get; }
		private Queue<CrawlerObject> KnownObjects { get; }

		public bool ItemsInQueue
		{
			get
			{
				return this.Folders.Count > 0 || this.KnownObjects.Count > 0;
			}
		}
		public bool ObjectsInQueue
		{
			get
			{
				return this.KnownObjects.Count > 0;
			}
		}

		public ProcessingQueue(
			int currentStructureVersion)
			: this(
				  currentStructureVersion, 
				  new Stack<CrawlerFolder>(),
				  new Queue<CrawlerObject>())
		{
		}

		private HashSet<CrawlerFolder> foldersInStack = new HashSet<CrawlerFolder>();

		public ProcessingQueue(
			int currentStructureVersion,
			Stack<CrawlerFolder> folders,
			Queue<CrawlerObject> knownObjects)
		{
			this.StructureVersion = currentStructureVersion;
			this.Folders = folders;
			foreach (var folder in this.Folders)
			{
				this.TryTrackFolder(folder);
			}
			this.KnownObjects = knownObjects;
		}

		public bool TryPopFolder(out CrawlerFolder folder)
		{
			CrawlerFolder currentFolder = null;
			// If we have folders in the stack.
			if (this.Folders.Count > 0)
			{
				// Peek at the folder on top of stack.
				currentFolder = this.Folders.Peek();
			}

			// If this folder already processed, just check next.
			while (currentFolder != null && currentFolder.Processed)
			{
				// Pop this folder off from stack.
				this.Folders.Pop();
				this.UntrackFolder(currentFolder);

				// And peek at the next item on top of stack.
				if (this.Folders.Count > 0)
					currentFolder = this.Folders.Peek();
				else
					currentFolder = null;
			}
			if (currentFolder != null)
			{
				// Pop this freaking beauty off from stack.
				folder = this.Folders.Pop();
				folder = folder.AsProcessed();
				// Remember to push it back to stack in order to keep it there for processing children. 
				this.Folders.Push(folder);

				return true;
			}
			else
			{
				folder = null;
				return false;
			}
		}

		// This one operates not on a stack basis, but on queue basis – meaning that FIFO rule applies.
		public CrawlerObject PopObject()
		{
			return this.KnownObjects.Dequeue();
		}

		public void PushFolder(CrawlerFolder folder, CrawlerFolder parent)
		{
			if (this.TryTrackFolder(folder))
				this.Folders.Push(folder);
		}

		public void PushObject(CrawlerObject objectToAdd)
		{
			this.KnownObjects.Enqueue(objectToAdd);
		}

		public Stack<CrawlerFolder> GetFoldersForPosition()
		{
			return this.Folders;
		}

		public Queue<CrawlerObject> GetObjectsForPosition()
		{
			return this.KnownObjects;
		}

		public double GetUnprocessedWeight()
		{
			var knownWeights = new Dictionary<FolderIdentity, double>();

			double result = 0.0;
			foreach (var folder in Folders)
			{
				if (false == folder.Processed)
					result += folder.GetWeigth(knownWeights);
			}
			return result;
		}

		private bool TryTrackFolder(CrawlerFolder folder)
		{
			if (this.foldersInStack.Contains(folder))
				return false;
			else
			{
				this.foldersInStack.Add(folder);
				return true;
			}
		}

		private void UntrackFolder(CrawlerFolder folder)
		{
			this.foldersInStack.Remove(folder);
		}
	}
}
