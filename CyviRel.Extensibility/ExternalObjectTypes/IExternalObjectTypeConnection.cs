using System;
using System.Collections.Generic;
using CyviRel.Server.Extensions;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// A connection to the data source of an external object type: reads its items and, where allowed, changes them.
	/// Rows and columns are the data source SDK's <see cref="ColumnDefinition"/>, <see cref="ColumnValue"/> and <see cref="DataItem"/>.
	/// </summary>
	public interface IExternalObjectTypeConnection
	{
		ExternalObjectTypeDeclaration Declaration { get; }

		/// <summary>
		/// True if the connection only stands in for a data source that is not available.
		/// </summary>
		bool PlaceholderOnly { get; }

		void PrepareForDataRetrieval(string selectStatement);

		void SetColumnsToRetrieve(int[] columnOrdinals);

		List<ColumnDefinition> GetAvailableColumns();

		List<DataItem> GetItems();

		bool CanGetOneItem();

		DataItem GetOneItem(int columnOrdinalExtId, string externalId);

		void SetMaxItemsToRetrieve(int maxItemsToRetrieve);

		void SetTimestampRangeToRetrieve(bool rangeMinSpecified, DateTime rangeMinUtc, bool rangeMaxSpecified, DateTime rangeMaxUtc);

		bool IsPartialResultSet();

		List<string> GetDeletedItems(out bool moreAvailable);

		void CompletedDataRetrieval();

		void CloseConnection();

		void Interrupt();

		bool CanUpdate();

		bool ValidateUpdateStatement(string updateStatement, List<ColumnDefinition> updatedColumns);

		void UpdateItem(string updateStatement, string extId, List<ColumnValue> values, List<ColumnValue> previousValues);

		bool CanInsert();

		bool CanReturnIdOnInsert();

		bool ValidateInsertStatement(string insertStatement, List<ColumnDefinition> insertedColumns);

		string InsertItem(string insertStatement, List<ColumnValue> values);

		bool CanDelete();

		bool ValidateDeleteStatement(string deleteStatement, ColumnDefinition extIdColumn);

		void DeleteItem(string deleteStatement, ColumnValue extId);
	}
}
