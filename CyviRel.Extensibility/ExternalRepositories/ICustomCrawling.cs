using System;
using CyviRel.Extensibility.Authentication;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A connection that crawls the repository with crawlers of its own instead of the host's folder crawler.
	/// </summary>
	public interface ICustomCrawling
	{
		bool IsCrawlingAllowed(string connectionId);

		IFullCrawler CreateFullCrawler(RepositorySessionInformation sessionInformation);

		IDeltaCrawler CreateDeltaCrawler(RepositorySessionInformation sessionInformation);
	}
}
