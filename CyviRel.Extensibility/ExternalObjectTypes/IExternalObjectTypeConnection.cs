using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	public interface IExternalObjectTypeConnection
	{
		bool CanDelete();

		bool CanGetOneItem();

		bool CanInsert();

		bool CanReturnIdOnInsert();

		bool CanUpdate();

		void CloseConnection();

		void CompletedDataRetrieval();

		CyviRel.Extensibility.ExternalObjectTypes.ExternalObjectTypeDeclaration Declaration { get; }

		void DeleteItem(string arg0, CyviRel.Extensibility.ExternalObjectTypes.ColumnValue arg1);

		System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnDefinition> GetAvailableColumns();

		System.Collections.Generic.List<string> GetDeletedItems(out bool arg0);

		System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.DataItem> GetItems();

		CyviRel.Extensibility.ExternalObjectTypes.DataItem GetOneItem(int arg0, string arg1);

		string InsertItem(string arg0, System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnValue> arg1);

		void Interrupt();

		bool IsPartialResultSet();

		bool PlaceholderOnly { get; }

		void PrepareForDataRetrieval(string arg0);

		void SetColumnsToRetrieve(int[] arg0);

		void SetMaxItemsToRetrieve(int arg0);

		void SetTimestampRangeToRetrieve(bool arg0, System.DateTime arg1, bool arg2, System.DateTime arg3);

		void UpdateItem(string arg0, string arg1, System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnValue> arg2, System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnValue> arg3);

		bool ValidateDeleteStatement(string arg0, CyviRel.Extensibility.ExternalObjectTypes.ColumnDefinition arg1);

		bool ValidateInsertStatement(string arg0, System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnDefinition> arg1);

		bool ValidateUpdateStatement(string arg0, System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnDefinition> arg1);

	}
}
