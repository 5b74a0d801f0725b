using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A crawler that walks all the objects of the repository.
	/// </summary>
	public interface IFullCrawler : ICrawler
	{
		void MoveToFirstPosition();
	}
}
