namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// <para>
    /// Defines the interface that the external data source should implement. 
    /// This is the interface the extension manager will call to interact with the 
    /// external data source.
    /// </para>
    /// <para>
    /// A recommended pattern is to create and initialize an instance of this class in <see cref="IDataSource.OpenConnection"/>
    /// and to return the instance. Then to call CloseConnection() or Interrupt() to release the connection.
    /// </para>
    /// </summary>
    public interface IDataSourceConnection
    {
        /// <summary>
        /// <para>
        /// Allows for the SetColumnsToRetrieve to be called, followed by a call to GetItems that will alter the query to only
        /// retrieve the appropriate columns.
        /// </para>
        /// </summary>
        /// <param name="selectStatement">The original select statement from the configuration options.</param>
        void PrepareForDataRetrieval(string selectStatement);
        
        /// <summary>
        /// <para>
        /// Allows for certain driver optimization (namely, only retrieving certain columns from the external source) to be applied, for performance.
        /// </para>
        /// </summary>
        /// <param name="columnOrdinals">An list of column ordinals to retrieve from each call to <see cref="GetItems"/>.</param>
        void SetColumnsToRetrieve(int[] columnOrdinals);

        /// <summary>
        /// <para>
        /// Must be called to retrieve the column ordinals for the rest of the set of methods in this interface.
        /// </para>
        /// </summary>
        /// <returns>The available columns from the external source.</returns>
        System.Collections.Generic.IEnumerable<ColumnDefinition> GetAvailableColumns();

        /// <summary>
        /// Retrieve the results of the query.
        /// Note that some implementations might leave the results open for iteration, while others might pull them into memory, 
        /// so use <see cref="Interrupt"/> whenever you want to stop, and not wait to complete a second call.
        /// </summary>
        /// <returns>The item in the data source.</returns>
        System.Collections.Generic.IEnumerable<DataItem> GetItems();
        
        /// <summary>
        /// <para>
        /// Returns whether the connector can support <see cref="GetOneItem"/> calls.
        /// </para>
        /// </summary>
        /// <returns>True of GetOneItem is supported, false otherwise.</returns>
        bool CanGetOneItem();

        /// <summary>
        /// <para>
        /// Called from <see cref="IDataAlteration.DeleteItem"/> and <see cref="IDataAlteration.UpdateItem"/>
        /// to verify the existing state of the item in the external source, as part of optimistic concurrency control.
        /// </para>
        /// </summary>
        /// <param name="columnOrdinalExtID">Which column ordinal is the source PK stored in.</param>
        /// <param name="externalID">The PK to look for in the source.</param>
        /// <returns>An instance of <see cref="DataItem"/> that can be used to access column values by index.</returns>
        /// <exception cref="System.NotSupportedException">Throw <see cref="System.NotSupportedException"/> if <see cref="CanGetOneItem"/> returns false.</exception>
        DataItem GetOneItem(int columnOrdinalExtID, string externalID);

        /// <summary>
        /// Called once after the GetItems is exhausted and the results are completely consumed. 
        /// Can be used to do cleanup, or implementations can choose to call this within GetItems() at the natural end of the results.
        /// </summary>
        void CompletedDataRetrieval();
        
        /// <summary>
        /// <para>
        /// Cleanup. Closes a connection (or returns it to a pool).
        /// </para>
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Stop whatever operation is underway, if possible. 
        /// Called in cases where work is not needed anymore and no work should be done.
        /// Can call here, for example, an interrupt AFTER a call to <see cref="GetItems"/>
        /// to stop the enumerator. 
        /// </summary>
        void Interrupt();
    }
}
