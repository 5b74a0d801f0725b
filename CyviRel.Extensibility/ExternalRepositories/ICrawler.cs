using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Walks the repository in batches from a position that can be saved as a string and restored.
	/// </summary>
	public interface ICrawler : IDisposable
	{
		bool HasMoreObjects { get; }

		bool CanReturnRemovedObjects { get; }

		CrawlerResponse GetNextBatch(int preferredBatchSize);

		/// <summary>
		/// Moves to a saved position; false if the position is not valid any more.
		/// </summary>
		bool MoveToPosition(string position);

		string GetCurrentPositionAsString();
	}
}
