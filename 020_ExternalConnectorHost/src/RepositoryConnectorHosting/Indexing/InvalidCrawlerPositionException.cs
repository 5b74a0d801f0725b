/*
 * Raised when a crawler cannot move to a position. Both constructors format the same
 * FailedMoveToPosition message, one from a StatefulCrawler.Position and one from a string.
 */
using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    [Serializable]
    public class InvalidCrawlerPositionException
        : Exception
    {
        public InvalidCrawlerPositionException(StatefulCrawler.Position invalidPosition)
            : base(string.Format(ErrorStrings.FailedMoveToPosition, invalidPosition))
        {
        }
        public InvalidCrawlerPositionException(string invalidPosition)
            : base(string.Format(ErrorStrings.FailedMoveToPosition, invalidPosition))
        {
        }
    }
}
