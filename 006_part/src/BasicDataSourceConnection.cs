namespace CyviRel.Server.Extensions
{
    public abstract class BasicDataSourceConnection : IDataSource, IDataSourceConnection, IDataAlteration
    {
        /// <summary>
        /// <para>
        /// Manage pooling the connection and connecting it to the actual source.
        /// </para>
        /// <para>
        /// Note that this method will not execute if the auth type is specified as needing a password, but that 
        /// none was provided.
        /// </para>
        /// </summary>
        /// <param name="connectionString">The connection string for the connection. Empty if none was provided on configuration.</param>
        /// <param name="configurationId">A unique identifier for a connection as configured on the server.</param>
        /// <returns>An instance of IDataSourceConnection to retrieve data from the source</returns>
        IDataSourceConnection IDataSource.OpenConnection(string connectionString, System.Guid configurationId)
        {
            this.OpenConnection(connectionString: connectionString, configurationId: configurationId);
            return this;
        }

        bool IDataSource.CanAlterData()
        {
            return true;
        }

        /// <summary>
        /// <para>
        /// Provide a list of columns that can be retrieved from the source. 
        /// Note that this might not be called for every instance of the connection if pooling is implemented.
        /// </para>
        /// </summary>
        /// <returns>Enumerable of column definitions.</returns>
        public abstract System.Collections.Generic.IEnumerable<ColumnDefinition> GetAvailableColumns();

        /// <summary>
        /// <para>
        /// Retrieve the results of the query.
        /// Return each row as an instance of <see cref="DataItem"/>
        /// <see cref="DataItem.GetValue"/> will be called on each object later to get column values.
        /// </para>
        /// </summary>
        /// <returns>The set of data rows that match the query.</returns>
        public abstract System.Collections.Generic.IEnumerable<DataItem> GetItems();

        // Methods related to interface IDataSourceConnection

        /// <summary>
        /// <para>
        /// Optional override. Manage pooling of connectiosn and connect to underlying connection.
        /// Otherwise, uses the input parameters to connect when needed.
        /// </para>
        /// <para>
        /// Note that this method will not execute if the auth type is specified as needing a password, but that 
        /// none was provided.
        /// </para>
        /// </summary>
        /// <param name="connectionString">The connection string for the connection. Empty if none was provided on configuration.</param>
        /// <param name="configurationId">A unique identifier for a connection as configured on the server.</param>
        public virtual void OpenConnection(string connectionString, System.Guid configurationId)
        {

        }

        /// <summary>
        /// <para>
        /// Optional override. Close the underlying connection, or returns it to a pool.
        /// </para>
        /// </summary>
        public virtual void CloseConnection()
        {

        }

        /// <summary>
        /// <para>
        /// Optional override. Allows for code that will be executed before retrieval of data
        /// of the select statement.
        /// Use wisely, as query modifications from plugin options will not be applied here.
        /// </para>
        /// </summary>
        /// <param name="selectStatement">The original select statement.</param>
        public virtual void PrepareForDataRetrieval(string selectStatement)
        {

        }

        /// <summary>
        /// Optional override.
        /// <para>
        /// Allows the caller to notify the plugin of which columns will be retrieved from the data source.
        /// Note that an empty value for <paramref name="columnOrdinals"/> means that all available columns will be 
        /// returned from the call to <see cref="GetItems"/>
        /// </para>
        /// </summary>
        /// <param name="columnOrdinals">The list of column ordinals to retrieve.</param>
        public virtual void SetColumnsToRetrieve(int[] columnOrdinals)
        {
            // nop by default
        }

        /// <summary>
        /// <para>
        /// Returns whether the connector can support <see cref="GetOneItem"/> calls.
        /// </para>
        /// </summary>
        /// <returns>True of GetOneItem is supported, false otherwise.</returns>
        public virtual bool CanGetOneItem()
        {
            return false;
        }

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
        public virtual DataItem GetOneItem(int columnOrdinalExtID, string externalID)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Called once retrieval of data was done, for cleanup. 
        /// </para>
        /// </summary>
        public virtual void CompletedDataRetrieval()
        {

        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Will be called whenever the source needs to stop work.
        /// Can call here, for example, an interrupt AFTER a call to <see cref="GetItems"/>
        /// to stop the enumerator. 
        /// </para>
        /// </summary>
        public virtual void Interrupt()
        {
        }

        // Methods related to IDataAlteration

        /// <summary>
        /// <para>
        /// Optional override.
        /// Return true if the plugin has capabilities (CanInsert, CanUpate, CanDelete all false, or not overriden) 
        /// to receive calls for some or all of the data alteration methods.
        /// </para>
        /// </summary>
        /// <returns>Whether IDataAlteration methods will ever be called.</returns>
        public virtual bool CanUpdate()
        {
            return false;
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Validate the update statement that was set on the plugin, before actual calls to Update are performed.
        /// </para>
        /// </summary>
        /// <param name="updateStatement">The update statement to verify</param>
        /// <param name="updatedColumns">The columns that might be updated by this statement.</param>
        /// <returns>True if the statement is valid, false if it is not.</returns>
        public virtual bool ValidateUpdateStatemet(string updateStatement, System.Collections.Generic.IList<ColumnDefinition> updatedColumns)
        {
            return true;
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Called whenever an update to the source should be made.
        /// It is preferable to call <see cref="GetOneItem"/> to verify the existing state of the item in the external source, as part of optimistic concurrency control.
        /// </para>
        /// </summary>
        /// <param name="updateStatement">The statement to update. See the config file for syntax needed.</param>
        /// <param name="extid">The ID for the item in the external source being altered.</param>
        /// <param name="values">The new value for that item</param>
        /// <param name="previousValues">The last known value from a getItems call.</param>
        /// <exception cref="System.NotSupportedException">Throw if <see cref="CanUpdate"/> returns false.</exception>
        public virtual void UpdateItem(string updateStatement, string extid, System.Collections.Generic.IList<ColumnValue> values, System.Collections.Generic.IList<ColumnValue> previousValues)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Return true if the plugin has capabilities 
        /// to receive calls for some or all of the data alteration methods.
        /// </para>
        /// </summary>
        /// <returns>Whether InsertItem was implemented.</returns>
        public virtual bool CanInsert()
        {
            return false;
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Return true if the plugin is returning ID column(s) as a result of <see cref="InsertItem"/> operations.
        /// </para>
        /// </summary>
        /// <returns>Whether InsertItem returns a new ID.</returns>
        public virtual bool CanReturnIdOnInsert()
        {
            return false;
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Validate the update statement that was set on the plugin, before actual calls to Update are performed.
        /// </para>
        /// </summary>
        /// <param name="insertStatement">The update statement to verify</param>
        /// <param name="insertedColumns">The columns that might be updated by this statement.</param>
        /// <returns>True if the statement is valid, false if it is not.</returns>
        public virtual bool ValidateInsertStatemet(string insertStatement, System.Collections.Generic.IList<ColumnDefinition> insertedColumns)
        {
            return true;
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Called whenever an insert to the source should be made.
        /// </para>
        /// </summary>
        /// <param name="insertStatement">The insert statement to use. See the config file for syntax for insertion</param>
        /// <param name="values">The values for the item being inserted.</param>
        /// <returns>If the primary key to the external row is auto-generated, return the value generated. Can be null otherwise.</returns>
        /// <exception cref="System.NotSupportedException">Throw if <see cref="CanInsert"/> returns false.</exception>
        public virtual string InsertItem(string insertStatement, System.Collections.Generic.IList<ColumnValue> values)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Return true if the plugin has capabilities 
        /// to receive calls for some or all of the data alteration methods.
        /// </para>
        /// </summary>
        /// <returns>Whether DeleteItem was implemented.</returns>
        public virtual bool CanDelete()
        {
            return false;
        }

        /// <summary>
        /// <para>
        /// Optional override.
        /// Validate the update statement that was set on the plugin, before actual calls to Update are performed.
        /// </para>
        /// </summary>
        /// <param name="deleteStatement">The update statement to verify</param>
        /// <param name="extidColumn">The RDBDataRowId ColumnDefinition.</param>
        /// <returns>True if the statement is valid, false if it is not.</returns>
        public virtual bool ValidateDeleteStatemet(string deleteStatement, ColumnDefinition extidColumn)
        {
            return true;
        }
        
        /// <summary>
        /// <para>
        /// Optional override.
        /// Called whenever an Delete to the source should be made.
        /// It is preferable to call <see cref="GetOneItem"/> to verify the existing state of the item in the external source, as part of optimistic concurrency control.
        /// </para>
        /// </summary>
        /// <param name="deleteStatement">The delete statement to use. See the config file for syntax for deletion</param>
        /// <param name="extid">An instance of <see cref="ColumnValue"/> that has the ID of the item to delete.</param>
        /// <exception cref="System.NotSupportedException">Throw if <see cref="CanDelete"/> returns false.</exception>
        public virtual void DeleteItem(string deleteStatement, ColumnValue extid)
        {
            throw new System.NotSupportedException();
        }
    }
}
