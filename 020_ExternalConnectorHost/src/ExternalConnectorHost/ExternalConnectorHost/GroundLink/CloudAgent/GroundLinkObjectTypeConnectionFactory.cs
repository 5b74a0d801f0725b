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
        public virtual GroundLinkObjectTypeConnection Create(CyviRel.GroundLink.RemoteConnectionInfo connectionInfo, IExternalObjectTypeConnection remoteConnection = null)
        {
            return new GroundLinkObjectTypeConnection(connectionInfo, remoteConnection);
        }
    }

    public class GroundLinkObjectTypeConnection : IExternalObjectTypeConnection
    {
        public virtual IExternalObjectTypeConnection RemoteConnection { get; set; }

        public virtual CyviRel.GroundLink.RemoteConnectionInfo Info { get; protected set; }

        public GroundLinkObjectTypeConnection(CyviRel.GroundLink.RemoteConnectionInfo info, IExternalObjectTypeConnection remoteConnection = null)
        {
            this.Info = info;
            this.RemoteConnection = remoteConnection;
        }

		public bool PlaceholderOnly => this.RemoteConnection.PlaceholderOnly;
		public ExternalObjectTypeDeclaration Declaration => this.RemoteConnection.Declaration;

		public void PrepareForDataRetrieval(string selectStatement) => this.RemoteConnection.PrepareForDataRetrieval(selectStatement);

		public void SetColumnsToRetrieve(int[] columnOrdinals) => this.RemoteConnection.SetColumnsToRetrieve(columnOrdinals);

		public List<ColumnDefinition> GetAvailableColumns() => this.RemoteConnection.GetAvailableColumns();

		public List<DataItem> GetItems() => this.RemoteConnection.GetItems();

		public bool CanGetOneItem() => this.RemoteConnection.CanGetOneItem();

		public DataItem GetOneItem(int columnOrdinalExtId, string externalId) => this.RemoteConnection.GetOneItem(columnOrdinalExtId, externalId);

		public void SetMaxItemsToRetrieve(int maxItemsToRetrieve) => this.RemoteConnection.SetMaxItemsToRetrieve(maxItemsToRetrieve);

		public void SetTimestampRangeToRetrieve(bool rangeMinSpecified, DateTime rangeMinUtc, bool rangeMaxSpecified, DateTime rangeMaxUtc) => this.RemoteConnection.SetTimestampRangeToRetrieve(rangeMinSpecified, rangeMinUtc, rangeMaxSpecified, rangeMaxUtc);

		public bool IsPartialResultSet() => this.RemoteConnection.IsPartialResultSet();

		public List<string> GetDeletedItems(out bool moreAvailable) => this.RemoteConnection.GetDeletedItems(out moreAvailable);

		public void CompletedDataRetrieval() => this.RemoteConnection.CompletedDataRetrieval();

		public void CloseConnection() => this.RemoteConnection.CloseConnection();

		public void Interrupt() => this.RemoteConnection.Interrupt();

        public bool CanUpdate() => this.RemoteConnection.CanUpdate();

		public bool ValidateUpdateStatement(string updateStatement, List<ColumnDefinition> updatedColumns) => this.RemoteConnection.ValidateUpdateStatement(updateStatement, updatedColumns);

		public void UpdateItem(string updateStatement, string extId, List<ColumnValue> values, List<ColumnValue> previousValues) => this.RemoteConnection.UpdateItem(updateStatement, extId, values, previousValues);

        public bool CanInsert() => this.RemoteConnection.CanInsert();

        public bool CanReturnIdOnInsert() => this.RemoteConnection.CanReturnIdOnInsert();

        public bool ValidateInsertStatement(string insertStatement, List<ColumnDefinition> insertedColumns) => this.RemoteConnection.ValidateInsertStatement( insertStatement, insertedColumns);

        public string InsertItem(string insertStatement, List<ColumnValue> values)  => this.RemoteConnection.InsertItem(insertStatement, values);

        public bool CanDelete() => this.RemoteConnection.CanDelete();

        public bool ValidateDeleteStatement(string deleteStatement, ColumnDefinition extIdColumn) => this.RemoteConnection.ValidateDeleteStatement(deleteStatement, extIdColumn);

        public void DeleteItem(string deleteStatement, ColumnValue extId) => this.RemoteConnection.DeleteItem(deleteStatement, extId);
    }
}
