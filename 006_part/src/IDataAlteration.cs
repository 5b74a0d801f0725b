namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// <para>
    /// Provides capabilities for altering data in external sources.
    /// </para>
    /// <para>
    /// For security requirements for metadata elements, individual commands can be disabled by not implementing the relevant 
    /// dataalteration methods and setting the relevant values in the manifest to false.
    /// </para>
    /// </summary>
    public interface IDataAlteration
    {
        /// <summary>
        /// <para>
        /// Return true if the plugin has capabilities (CanInsert, CanUpate, CanDelete all false, or not overriden) 
        /// to receive calls for some or all of the data alteration methods.
        /// </para>
        /// </summary>
        /// <returns>Whether IDataAlteration methods will ever be called.</returns>
        bool CanUpdate();

        /// <summary>
        /// <para>
        /// Validate the update statement that was set on the plugin, before actual calls to Update are performed.
        /// </para>
        /// </summary>
        /// <param name="updateStatement">The update statement to verify</param>
        /// <param name="updatedColumns">The columns that might be updated by this statement.</param>
        /// <returns>True if the statement is valid, false if it is not.</returns>
        bool ValidateUpdateStatemet(string updateStatement, System.Collections.Generic.IList<ColumnDefinition> updatedColumns);

        /// <summary>
        /// <para>
        /// Called whenever an update to the source should be made.
        /// It is preferable to call <see cref="IDataSourceConnection.GetOneItem"/> to verify the existing state of the item in the external source, as part of optimistic concurrency control.
        /// </para>
        /// </summary>
        /// <param name="updateStatement">The statement to update. See the config file for syntax needed.</param>
        /// <param name="extid">The ID for the item in the external source being altered.</param>
        /// <param name="values">The new value for that item</param>
        /// <param name="previousValues">The last known value from a getItems call.</param>
        /// <exception cref="System.NotSupportedException">Throw if <see cref="CanUpdate"/> returns false.</exception>
        void UpdateItem(string updateStatement, string extid, System.Collections.Generic.IList<ColumnValue> values, System.Collections.Generic.IList<ColumnValue> previousValues);

        /// <summary>
        /// <para>
        /// Return true if the plugin has capabilities 
        /// to receive calls for some or all of the data alteration methods.
        /// </para>
        /// </summary>
        /// <returns>Whether InsertItem was implemented.</returns>
        bool CanInsert();

        /// <summary>
        /// <para>
        /// Return true if the plugin is returning ID column(s) as a result of InsertItem operations.
        /// </para>
        /// </summary>
        /// <returns>Whether InsertItem returns a new ID.</returns>
        bool CanReturnIdOnInsert();

        /// <summary>
        /// <para>
        /// Validate the update statement that was set on the plugin, before actual calls to Update are performed.
        /// </para>
        /// </summary>
        /// <param name="insertStatement">The update statement to verify</param>
        /// <param name="insertedColumns">The columns that might be updated by this statement.</param>
        /// <returns>True if the statement is valid, false if it is not.</returns>
        bool ValidateInsertStatemet(string insertStatement, System.Collections.Generic.IList<ColumnDefinition> insertedColumns);
        
        /// <summary>
        /// <para>
        /// Called whenever an insert to the source should be made.
        /// </para>
        /// </summary>
        /// <param name="insertStatement">The insert statement to use. See the config file for syntax for insertion</param>
        /// <param name="values">The values for the item being inserted.</param>
        /// <exception cref="System.NotSupportedException">Throw if <see cref="CanInsert"/> returns false.</exception>
        /// <returns>If the primary key to the external row is auto-generated, return the value generated. Can be null otherwise.</returns>
        string InsertItem(string insertStatement, System.Collections.Generic.IList<ColumnValue> values);
       
        /// <summary>
        /// <para>
        /// Return true if the plugin has capabilities 
        /// to receive calls for some or all of the data alteration methods.
        /// </para>
        /// </summary>
        /// <returns>Whether DeleteItem was implemented.</returns>
        bool CanDelete();

        /// <summary>
        /// <para>
        /// Validate the update statement that was set on the plugin, before actual calls to Update are performed.
        /// </para>
        /// </summary>
        /// <param name="deleteStatement">The update statement to verify</param>
        /// <param name="extidColumn">The RDBDataRowId ColumnDefinition.</param>
        /// <returns>True if the statement is valid, false if it is not.</returns>
        bool ValidateDeleteStatemet(string deleteStatement, ColumnDefinition extidColumn);
       
        /// <summary>
        /// <para>
        /// Called whenever an Delete to the source should be made.
        /// It is preferable to call <see cref="IDataSourceConnection.GetOneItem"/> to verify the existing state of the item in the external source, as part of optimistic concurrency control.
        /// </para>
        /// </summary>
        /// <param name="deleteStatement">The delete statement to use. See the config file for syntax for deletion</param>
        /// <param name="extid">An instance of <see cref="ColumnValue"/> that has the ID of the item to delete.</param>
        /// <exception cref="System.NotSupportedException">Throw if <see cref="CanDelete"/> returns false.</exception>
        void DeleteItem(string deleteStatement, ColumnValue extid);
    }
}
