/*
 * A factory builds GroundLinkObjectTypeConnection objects. Each pairs a remote connection's info
 * with an IExternalObjectTypeConnection and forwards every interface member to it unchanged. The
 * wrapper adds no logic: each property read and method call goes straight to RemoteConnection.
 * RemoteConnection must therefore be set before any member is used, or a NullReferenceException
 * follows. RemoteConnection has a public setter, so it can be supplied after construction or
 * swapped later. Info can be set only by this class or a subclass.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Grpc.Core;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using MFiles.VAF.Configuration;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Server.Extensions;
using CyviRel.Extensibility.GroundLink;
using CyviRel.Extensibility.Applications;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	public class GroundLinkObjectTypeConnectionFactory
    {
        /// <summary>
        /// Virtual so a subclass can produce another connection type; remoteConnection may be left
        /// null and assigned later.
        /// </summary>
        public virtual GroundLinkObjectTypeConnection Create(CyviRel.GroundLink.RemoteConnectionInfo connectionInfo, IExternalObjectTypeConnection remoteConnection = null)
        {
            return new GroundLinkObjectTypeConnection(connectionInfo, remoteConnection);
        }
    }

    public class GroundLinkObjectTypeConnection : IExternalObjectTypeConnection
    {
        /// <summary>
        /// Public setter lets the wrapped connection be attached or replaced after the wrapper
        /// exists; every forwarding member reads it at call time.
        /// </summary>
        public virtual IExternalObjectTypeConnection RemoteConnection { get; set; }

        public virtual CyviRel.GroundLink.RemoteConnectionInfo Info { get; protected set; }

        public GroundLinkObjectTypeConnection(CyviRel.GroundLink.RemoteConnectionInfo info, IExternalObjectTypeConnection remoteConnection = null)
        {
            this.Info = info;
            this.RemoteConnection = remoteConnection;
        }

		/// <summary>
		/// Forwarded on each read rather than cached, so the value follows whichever connection is
		/// currently attached.
		/// </summary>
		public bool PlaceholderOnly => this.RemoteConnection.PlaceholderOnly;
		public ExternalObjectTypeDeclaration Declaration => this.RemoteConnection.Declaration;

		public void PrepareForDataRetrieval(string selectStatement) => this.RemoteConnection.PrepareForDataRetrieval(selectStatement);

		public void SetColumnsToRetrieve(int[] columnOrdinals) => this.RemoteConnection.SetColumnsToRetrieve(columnOrdinals);

		public IEnumerable<ColumnDefinition> GetAvailableColumns() => this.RemoteConnection.GetAvailableColumns();

		public IEnumerable<DataItem> GetItems() => this.RemoteConnection.GetItems();

		public bool CanGetOneItem() => this.RemoteConnection.CanGetOneItem();

		public DataItem GetOneItem(int columnOrdinalExtId, string externalId) => this.RemoteConnection.GetOneItem(columnOrdinalExtId, externalId);

		public void SetMaxItemsToRetrieve(int maxItemsToRetrieve) => this.RemoteConnection.SetMaxItemsToRetrieve(maxItemsToRetrieve);

		public void SetTimestampRangeToRetrieve(bool rangeMinSpecified, DateTime rangeMinUtc, bool rangeMaxSpecified, DateTime rangeMaxUtc) => this.RemoteConnection.SetTimestampRangeToRetrieve(rangeMinSpecified, rangeMinUtc, rangeMaxSpecified, rangeMaxUtc);

		public bool IsPartialResultSet() => this.RemoteConnection.IsPartialResultSet();

		/// <summary>
		/// The out flag is filled by the remote connection and passed back as is.
		/// </summary>
		public IEnumerable<string> GetDeletedItems(out bool moreAvailable) => this.RemoteConnection.GetDeletedItems(out moreAvailable);

		public void CompletedDataRetrieval() => this.RemoteConnection.CompletedDataRetrieval();

		/// <summary>
		/// Forwards the close but keeps the RemoteConnection reference, so later calls still reach
		/// the closed connection.
		/// </summary>
		public void CloseConnection() => this.RemoteConnection.CloseConnection();

		public void Interrupt() => this.RemoteConnection.Interrupt();

        public bool CanUpdate() => this.RemoteConnection.CanUpdate();

		public bool ValidateUpdateStatemet(string updateStatement, IList<ColumnDefinition> updatedColumns) => this.RemoteConnection.ValidateUpdateStatemet(updateStatement, updatedColumns);

		public void UpdateItem(string updateStatement, string extId, IList<ColumnValue> values, IList<ColumnValue> previousValues) => this.RemoteConnection.UpdateItem(updateStatement, extId, values, previousValues);

        public bool CanInsert() => this.RemoteConnection.CanInsert();

        public bool CanReturnIdOnInsert() => this.RemoteConnection.CanReturnIdOnInsert();

        public bool ValidateInsertStatemet(string insertStatement, IList<ColumnDefinition> insertedColumns) => this.RemoteConnection.ValidateInsertStatemet( insertStatement, insertedColumns);

        /// <summary>
        /// The returned id string comes straight from the remote connection.
        /// </summary>
        public string InsertItem(string insertStatement, IList<ColumnValue> values)  => this.RemoteConnection.InsertItem(insertStatement, values);

        public bool CanDelete() => this.RemoteConnection.CanDelete();

        public bool ValidateDeleteStatemet(string deleteStatement, ColumnDefinition extIdColumn) => this.RemoteConnection.ValidateDeleteStatemet(deleteStatement, extIdColumn);

        public void DeleteItem(string deleteStatement, ColumnValue extId) => this.RemoteConnection.DeleteItem(deleteStatement, extId);
    }
}
