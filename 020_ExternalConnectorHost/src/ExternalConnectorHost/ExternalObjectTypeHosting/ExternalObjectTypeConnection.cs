using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Server.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting
{
    public class ExternalObjectTypeConnection : MarshalByRefObject
    {
        /// <summary>
        /// The connection that is hosted.
        /// </summary>
        public IExternalObjectTypeConnection Connection => ConnectionHandle.Target;

        /// <summary>
        /// The <see cref="ConnectionHandle"/> of the <see cref="Connection"/>.
        /// </summary>
        RemoteRef<IExternalObjectTypeConnection> ConnectionHandle { get; }

        /// <summary>
        /// The enumerator that is used to iterate the items.
        /// Used within the current appdomain.
        /// </summary>
        private IEnumerator<DataItem> enumerator;

        /// <summary>
        /// Parameters for the single object retrieval.
        /// </summary>
        private bool fetchOne = false;
        
        private int columnOrdinalExtId;
        private string externalId;


        /// <summary>
        /// Create a new connection that proxies calls to the plugin.
        /// </summary>
        /// <param name="connection">The connection implementation that is used in the plugin.</param>
        public ExternalObjectTypeConnection(IExternalObjectTypeConnection connection)
        {
            this.ConnectionHandle = RemoteRef.Wrap(connection);
        }

        /// <summary>
        /// Releases the connection handle.
        /// </summary>
        public void Dispose()
            => this.ConnectionHandle?.Release();

        /// <summary>
        /// Prepares for data retrieval using the given SELECT statement.
        /// </summary>
        /// <param name="selectStatement">The SQL SELECT statement to use.</param>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public void PrepareForDataRetrieval(string selectStatement)
        {
            try
            {
                this.ClearEnumerator();
                this.Connection.PrepareForDataRetrieval(selectStatement);
            }
            catch (Exception e)
            {
                throw new ApplicationException("PrepareForDataRetrieval failed.", e);
            }
        }

        /// <summary>
        /// Returns a list of columns available from this data source.
        /// </summary>
        /// <returns>A list of columns.</returns>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public List<ColumnDefinition> GetAvailableColumnsList()
        {
            try
            {
                return this.Connection.GetAvailableColumns()?.ToList();
            }
            catch (Exception e)
            {
                throw new ApplicationException("GetAvailableColumns failed.", e);
            }
        }

        /// <summary>
        /// Sets the columns the enclosing application wants to retrieve.  The method
        /// must call <see cref="ExternalObjectTypeConnection.CompletedDataRetrieval"/> to clear the selected columns, when the
        /// retrieval is finished.
        /// </summary>
        /// <param name="columnOrdinals">An array of column zero-based ordinals.</param>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public void SetColumnsToRetrieve(int[] columnOrdinals)
        {
            try
            {
                Connection.SetColumnsToRetrieve(columnOrdinals);
            }
            catch (Exception e)
            {
                throw new ApplicationException("SetColumnsToRetrieve failed.", e);
            }
        }

        /// <summary>
        /// Sets the single object to be retrieved.  Call this method to get more information on
        /// an object the vault references already.  If this is called, then the enumeration
        /// of items should only return exactly one item.  The single item is only fetched when
        /// <see cref="IExternalObjectTypeConnection.CanGetOneItem"/> returns <b>true</b>.
        /// </summary>
        /// <param name="columnOrdinalExtId">The zero based column ordinal index of the external ID column.</param>
        /// <param name="externalId">The external ID of the object to retrieve.</param>
        public void SetItemToRetrieve(int columnOrdinalExtId, string externalId)
        {
            this.fetchOne = true;
            this.columnOrdinalExtId = columnOrdinalExtId;
            this.externalId = externalId;
        }

        /// <summary>
        /// Sets the maximum number of items to retrieve when at all possible.
        /// </summary>
        /// <param name="maxItemsToRetrieve">The maximum number of items to retrieve.</param>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public void SetMaxItemsToRetrieve(int maxItemsToRetrieve)
        {
            try
            {
                this.Connection.SetMaxItemsToRetrieve(maxItemsToRetrieve);
            }
            catch (Exception e)
            {
                throw new ApplicationException("SetMaxItemsToRetrieve failed.", e);
            }
        }

        /// <summary>
        /// Sets the timestamp range that should be retrieved.
        /// </summary>
        /// <param name="rangeMinSpecified"><b>true</b> if the minimum value of the range should be used.</param>
        /// <param name="rangeMinUtc">The minimum timestamp to return (in UTC time).</param>
        /// <param name="rangeMaxSpecified"><b>true</b> if the maximum value of the range should be used.</param>
        /// <param name="rangeMaxUtc">The maximum timestamp to return (in UTC time).</param>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public void SetTimestampRangeToRetrieve(bool rangeMinSpecified, DateTime rangeMinUtc,
                                                bool rangeMaxSpecified, DateTime rangeMaxUtc)
        {
            try
            {
                this.Connection.SetTimestampRangeToRetrieve(rangeMinSpecified, rangeMinUtc, rangeMaxSpecified, rangeMaxUtc);
            }
            catch (Exception e)
            {
                throw new ApplicationException("SetTimestampRangeToRetrieve failed.", e);
            }
        }

        /// <summary>
        /// Retrieves the first chunk of items. This method must be called before <see cref="ExternalObjectTypeConnection.MoveNext"/>.
        /// </summary>
        /// <returns><b>true</b> if there are any items to iterate, <b>false</b> otherwise.</returns>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public bool MoveFirst()
        {
            try
            {
                // Retrieve the items.
                IEnumerable<DataItem> items = null;
                if (this.fetchOne && this.Connection.CanGetOneItem())
                {
                    var list = new List<DataItem>();
                    var item = this.Connection.GetOneItem(this.columnOrdinalExtId, this.externalId);
                    if (item != null)
                    {
                        list.Add(item);
                    }
                    items = list;
                }
                else
                {
                    items = this.Connection.GetItems();
                }

                // Get the enumerator.
                this.enumerator = items.GetEnumerator();

                // Read the first row into the enumerator.
                return this.enumerator.MoveNext();
            }
            catch (Exception e)
            {
                throw new ApplicationException("MoveFirst failed.", e);
            }
        }

        /// <summary>
        /// Moves to the next record.  <see cref="ExternalObjectTypeConnection.MoveFirst"/> must first be called.
        /// </summary>
        /// <returns><b>true</b>, if another item could be read, <b>false</b>, if the file is finished.</returns>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public bool MoveNext()
        {
            try
            {
                return this.enumerator.MoveNext();
            }
            catch (Exception e)
            {
                throw new ApplicationException("MoveNext failed.", e);
            }
        }

        /// <summary>
        /// Retrieves the external identifier and name of the current object.
        /// </summary>
        /// <param name="columnOrdinalExtId">The zero-based column ordinal for the column that stores the external identifier of the object.</param>
        /// <param name="columnOrdinalName">The zero-based column ordinal for the column that holds the external name of the object.</param>
        /// <param name="externalId">The external identifier of the object.</param>
        /// <param name="externalName">The external name of the object.</param>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public void GetCurrentItemExtIdAndName(int columnOrdinalExtId, int columnOrdinalName,
                                               out string externalId, out string externalName)
        {
            externalId = string.Empty;
            externalName = string.Empty;
            try
            {
                var value = this.enumerator.Current.GetValue(columnOrdinalExtId);
                if (value != null)
                {
                    externalId = value.ToString();
                }
                value = this.enumerator.Current.GetValue(columnOrdinalName);
                if (value != null)
                {
                    externalName = value.ToString();
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException("GetCurrentItemExtIdAndName failed.", e);
            }
        }

        /// <summary>
        /// Retrieves the specific column values of the current object.  Only the values
        /// of the columns indicated in <paramref name="columnOrdinals"/> are retrieved.
        /// </summary>
        /// <param name="columnOrdinals">The zero-based column ordinals whose values are to be retrieved.</param>
        /// <returns>The values for the columns indicated in <paramref name="columnOrdinals"/> only.</returns>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public object[] GetCurrentItemValues(int[] columnOrdinals)
        {
            try
            {
                return this.enumerator.Current.GetValues(columnOrdinals);
            }
            catch (Exception e)
            {
                throw new ApplicationException("GetCurrentItemValues failed.", e);
            }
        }

        /// <summary>
        /// Indicates whether the call to <see cref="ExternalObjectTypeConnection.MoveFirst"/> returned the complete result set,
        /// or if only a chunk (see <see cref="ExternalObjectTypeConnection.SetMaxItemsToRetrieve"/>), and additional
        /// rows are to be retrieved.
        /// </summary>
        /// <returns><b>true</b> if additional rows should be retrieved using <see cref="ExternalObjectTypeConnection.MoveFirst"/>,
        /// <b>false</b> if all available results are already contained in the current enumeration.</returns>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public bool IsPartialResultSet()
        {
            try
            {
                return this.Connection.IsPartialResultSet();
            }
            catch (Exception e)
            {
                throw new ApplicationException("IsPartialResultSet failed.", e);
            }
        }

        /// <summary>
        /// Gets the list of items that have been deleted since they were last retrieved.
        /// </summary>
        /// <param name="moreAvailable">Indicates if there are more items available that should be retrieved.</param>
        /// <returns>The items that are no longer available in the data source.  If no items
        /// have been deleted, then this should return an empty list.</returns>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public List<string> GetDeletedItems(out bool moreAvailable)
        {
            try
            {
                moreAvailable = false;
                return this.Connection.GetDeletedItems(out moreAvailable)?.ToList();
            }
            catch (Exception e)
            {
                throw new ApplicationException("GetDeletedItems failed.", e);
            }
        }

        /// <summary>
        /// Indicates that no more data will be retrieved from the current connection.  Clear
        /// any resources from the current iteration. Any connection or session information must
        /// remain intact to allow another retrieval (<see cref="ExternalObjectTypeConnection.PrepareForDataRetrieval"/>),
        /// to be called.
        /// </summary>
        /// <exception cref="ApplicationException">Wraps <see cref="Exception"/> to allow exceptions to pass AppDomains.</exception>
        public void CompletedDataRetrieval()
        {
            try
            {
                this.ClearEnumerator();
                Connection.CompletedDataRetrieval();
                this.fetchOne = false;
                this.columnOrdinalExtId = -1;
                this.externalId = string.Empty;
            }
            catch (Exception e)
            {
                throw new ApplicationException("CompletedDataRetrieval failed.", e);
            }
        }

        /// <summary>
        /// Called if an interrupt operation should be performed to cancel a long running operation.
        /// The method may be called even if nothing is being executed.  Perform any necessary
        /// steps to terminate the active operation.
        /// </summary>
        public void Interrupt()
        {
            // Call the Interrut-method with a timeout.
            // Some providers may hang on the Interrupt-method.
            Action interruptAction = Connection.Interrupt;
            var syncRoot = new object();
            lock (syncRoot)
            {
                interruptAction.BeginInvoke((r) =>
                {
                    lock (syncRoot)
                    {
                        Monitor.PulseAll(syncRoot);
                    }
                }, null);
                Monitor.Wait(syncRoot, 5000);
            }
        }

        /// <summary>
        /// Updates an item.  The vault will call this for edits, as well as testing various
        /// updates prior to submission.  When being tested, <paramref name="test"/> will be <b>true</b>, and you
        /// should perform the necessary checks to validate the update operation, rather than
        /// actually performing the update.
        /// </summary>
        /// <param name="updateStatement">The text a user has entered for the SQL UPDATE statement.</param>
        /// <param name="extid">The external ID of the item to update.</param>
        /// <param name="updatedColumns">The columns that are being updated.</param>
        /// <param name="values">The values of each column.</param>
        /// <param name="previousValues">The previous values of the updated columns.</param>
        /// <param name="test">Indicates whether the update statement must only be tested.</param>
        public void UpdateItem(string updateStatement, string extid,
                               List<ColumnDefinition> updatedColumns, List<ColumnValue> values,
                               List<ColumnValue> previousValues, bool test)
        {
            if (!this.Connection.CanUpdate())
            {
                throw new NotSupportedException("The data source does not support updates.");
            }

            if (!test)
            {
                try
                {
                    Connection.UpdateItem(updateStatement, extid, values, previousValues);
                }
                catch (Exception e)
                {
                    throw new ApplicationException("UpdateItem failed.", e);
                }
            }
            else
            {
                // No need to wrap the exception once again.
                var valid = false;
                try
                {
                    valid = Connection.ValidateUpdateStatemet(updateStatement, updatedColumns);
                }
                catch (Exception e)
                {
                    throw new ApplicationException("UpdateItem failed.", e);
                }
                if (!valid)
                {
                    throw new ArgumentException("The update statement for the data source is not valid.");
                }
            }
        }

        /// <summary>
        /// Indicates whether <see cref="ExternalObjectTypeConnection.InsertItem"/> returns the ID of the inserted record(s).
        /// </summary>
        /// <returns><b>true</b> if <see cref="ExternalObjectTypeConnection.InsertItem"/> must return the ID of inserted records
        /// , <b>false</b> if the return value will not be used.</returns>
        public bool CanReturnIdOnInsert()
        {
            if (!this.Connection.CanInsert())
            {
                throw new NotSupportedException("The data source does not support inserts.");
            }
            try
            {
                return Connection.CanReturnIdOnInsert();
            }
            catch (Exception e)
            {
                throw new ApplicationException("CanReturnIdOnInsert failed.", e);
            }
        }

        /// <summary>
        /// Inserts an item.  The vault will call this for inserts, as well as testing various
        /// inserts prior to submission.  When being tested, <paramref name="test"/> will be <b>true</b>, and you
        /// should perform the necessary checks to validate the insert operation, rather than
        /// actually performing the insert.
        /// </summary>
        /// <param name="insertStatement">The text a user has entered for the SQL INSERT statement.</param>
        /// <param name="insertedColumns">Any columns that are inserted.</param>
        /// <param name="values">The values to be inserted.</param>
        /// <param name="test">Indicates whether the insert statement must only be tested.</param>
        /// <returns>The external identifier of the inserted item. If the test parameter is <b>true</b>, the return value is not used.</returns>
        public string InsertItem(string insertStatement, List<ColumnDefinition> insertedColumns, List<ColumnValue> values, bool test)
        {
            if (!this.Connection.CanInsert())
            {
                throw new NotSupportedException("The data source does not support inserts.");
            }

            string externalId = null;
            if (!test)
            {
                try
                {
                    externalId = Connection.InsertItem(insertStatement, values);
                }
                catch (Exception e)
                {
                    throw new ApplicationException("InsertItem failed.", e);
                }
                if (String.IsNullOrEmpty(externalId) && this.CanReturnIdOnInsert())
                {
                    throw new InvalidOperationException("The data source did not return the ID of the inserted record.");
                }
            }
            else
            {
                // No need to wrap the exception once again.
                var valid = false;
                try
                {
                    valid = Connection.ValidateInsertStatemet(insertStatement, insertedColumns);
                }
                catch (Exception e)
                {
                    throw new ApplicationException("InsertItem failed.", e);
                }
                if (!valid)
                {
                    throw new ArgumentException("The insert statement for the data source is not valid.");
                }
            }
            return externalId;
        }

        /// <summary>
        /// Deletes an item.  The vault will call this when items are manually deleted by the
        /// user, or are removed by a cleanup operation. When being tested, <paramref name="testOnly"/> will be <b>true</b>,
        /// and you should perform the necessary checks to validate the delete operation, rather
        /// than actually performing the delete.
        /// </summary>
        /// <param name="deleteStatement">The text a user has entered for the SQL DELETE statement.</param>
        /// <param name="extid">The external ID of the item to be deleted.</param>
        /// <param name="testOnly">Indicates whether the delete statement must only be tested.</param>
        public void DeleteItem(string deleteStatement, ColumnValue extid, bool testOnly)
        {
            if (!this.Connection.CanDelete())
            {
                throw new NotSupportedException("The data source does not support deletion.");
            }

            if (!testOnly)
            {
                try
                {
                    Connection.DeleteItem(deleteStatement, extid);
                }
                catch (Exception e)
                {
                    throw new ApplicationException("DeleteItem failed.", e);
                }
            }
            else
            {
                // No need to wrap the exception once again.
                var valid = false;
                try
                {
                    valid = Connection.ValidateDeleteStatemet(deleteStatement, extid.Definition);
                }
                catch (Exception e)
                {
                    throw new ApplicationException("DeleteItem failed.", e);
                }
                if (!valid)
                {
                    throw new ArgumentException("The delete statement for the data source is not valid.");
                }
            }
        }

        /// <summary>
        /// Clears the <see cref="enumerator"/> if it is initialized.
        /// </summary>
        private void ClearEnumerator()
        {
            this.enumerator?.Dispose();
            this.enumerator = null;
        }

        /// <summary>
        /// Returns a list of columns available from this data source.
        /// </summary>
        /// <returns>A list of columns.</returns>
        private ICollection<ColumnDefinition> GetAvailableColumns()
        {
            return this.GetAvailableColumnsList();
        }

        #region Interface methods to host the original methods.

        /// <summary>
        /// Closes the external connection.
        /// </summary>
        public void CloseExternalConnection()
        {
            try
            {
                this.ClearEnumerator();
                Connection.CloseConnection();
                this.ConnectionHandle.Release();
            }
            catch (Exception e)
            {
                throw new ApplicationException("CloseExternalConnection failed.", e);
            }
        }

        #endregion
    }
}
