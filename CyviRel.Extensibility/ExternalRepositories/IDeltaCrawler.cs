using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A crawler that returns the changes of the repository since a position.
	/// </summary>
	public interface IDeltaCrawler : IFullCrawler
	{
		/// <summary>
		/// Moves to the present, so that the next batches hold only later changes.
		/// </summary>
		void MoveToLatestPosition();
	}
}
