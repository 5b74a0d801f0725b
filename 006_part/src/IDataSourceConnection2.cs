using System;
using System.Collections.Generic;

namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// Second version of IDataSourceConnection interface including additional functions
    /// for event driven content retrieval.
    /// </summary>
    public interface IDataSourceConnection2 : IDataSourceConnection
    {
        /// <summary>
        /// Set the maximum number of rows that can be retrieved from the external 
        /// system in GetItems().
        /// </summary>
        /// <param name="maxItemsToRetrieve"></param>
        void SetMaxItemsToRetrieve(int maxItemsToRetrieve);

        /// <summary>
        /// Set the timesteamp range to use when retrieving data items.
        /// </summary>
        /// <param name="rangeMinSpecified"></param>
        /// <param name="rangeMinUTC"></param>
        /// <param name="rangeMaxSpecified"></param>
        /// <param name="rangeMaxUTC"></param>
        void SetTimestampRangeToRetrieve(bool rangeMinSpecified, System.DateTime rangeMinUTC, bool rangeMaxSpecified, System.DateTime rangeMaxUTC);

        /// <summary>
        /// Returns true if GetItems() returned a partial result set (i.e. more available)
        /// </summary>
        /// <returns></returns>
        bool IsPartialResultSet();

        /// <summary>
        /// After data retrieved, this method returns the list of Data Row IDs
        /// that were deleted from the source repository, since the last call to this function.
        /// This should return all deleted item IDs on the first call after PrepareForDataRetrieval.
        /// </summary>
        /// <param name="moreAvailable">Returns true if there are more deleted items available, false if this
        /// is the full list.</param>
        /// <returns></returns>
        IEnumerable<string> GetDeletedItems(out bool moreAvailable);
    }
}
