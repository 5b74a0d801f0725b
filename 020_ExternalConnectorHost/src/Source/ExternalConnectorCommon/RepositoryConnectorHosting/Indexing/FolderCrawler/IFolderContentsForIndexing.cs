/*
 * Returns a folder's contents for indexing, given a CrawlerFolder.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	internal interface IFolderContentsForIndexing
	{
		FolderContents GetFolderContentsForIndexing( CrawlerFolder folder );
	}
}
