// Sample plug-in for the server stand-in: a vault application whose external object type reads and alters the rows
// of a CSV file (first line: column names; first column: the external id).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Server.Extensions;

namespace CsvObjectType
{
	public class CsvObjectTypeApplication : ApplicationBase
	{
		readonly CsvObjectTypeService service = new CsvObjectTypeService();

		public override IEnumerable<IService> Services => new List<IService> { this.service };
	}

	public class CsvObjectTypeService : MarshalByRefObject, IExternalObjectTypeService
	{
		public static readonly Guid ServiceGuid = new Guid( "3E5D0C7A-9B14-4F2E-8A61-2C7D9E0B4F13" );

		public Guid Guid => ServiceGuid;

		public string Name => "CSV table";

		public ConfigurationMode Configurability => default( ConfigurationMode );

		// The connection string is the path of the CSV file.
		public IEnumerable<string> GetConnectionIds( IOperationContext operationContext, bool refresh ) => new string[ 0 ];

		public IExternalObjectTypeConnection OpenConnection( IOperationContext operationContext, string connectionString, bool placeholderOnly = false ) =>
			new CsvConnection( connectionString, placeholderOnly );

		public override object InitializeLifetimeService() => null;
	}

	public class CsvConnection : MarshalByRefObject, IExternalObjectTypeConnection
	{
		readonly string path;
		List<ColumnDefinition> columns;
		List<string[]> rows;
		int[] columnsToRetrieve;
		int maxItems = int.MaxValue;

		public CsvConnection( string path, bool placeholderOnly )
		{
			this.path = path;
			this.PlaceholderOnly = placeholderOnly;
			this.Load();
		}

		public override object InitializeLifetimeService() => null;

		public bool PlaceholderOnly { get; }

		public ExternalObjectTypeDeclaration Declaration => new ExternalObjectTypeDeclaration();

		void Load()
		{
			var lines = File.ReadAllLines( this.path ).Where( l => l.Length > 0 ).ToList();
			this.columns = lines[ 0 ].Split( ',' ).Select( ( name, i ) => new ColumnDefinition { Ordinal = i, Name = name, Type = typeof( string ) } ).ToList();
			this.rows = lines.Skip( 1 ).Select( l => l.Split( ',' ) ).ToList();
		}

		void Save() => File.WriteAllLines( this.path,
			new[] { string.Join( ",", this.columns.Select( c => c.Name ) ) }.Concat( this.rows.Select( r => string.Join( ",", r ) ) ) );

		static DataItem ToItem( string[] row ) => new DataItemSimple( row.Select( ( v, i ) => new { v, i } ).ToDictionary( x => x.i, x => (object) x.v ) );

		int IndexOf( string extId ) => this.rows.FindIndex( r => r[ 0 ] == extId );

		#region Reading

		public void PrepareForDataRetrieval( string selectStatement ) => this.Load();
		public IEnumerable<ColumnDefinition> GetAvailableColumns() => this.columns;
		public void SetColumnsToRetrieve( int[] columnOrdinals ) => this.columnsToRetrieve = columnOrdinals;
		public void SetMaxItemsToRetrieve( int maxItemsToRetrieve ) => this.maxItems = maxItemsToRetrieve;
		public void SetTimestampRangeToRetrieve( bool rangeMinSpecified, DateTime rangeMinUtc, bool rangeMaxSpecified, DateTime rangeMaxUtc ) { }
		// A list, not a lazy sequence: the items cross to the host's application domain by value.
		public IEnumerable<DataItem> GetItems() => this.rows.Take( this.maxItems ).Select( ToItem ).ToList();
		public bool CanGetOneItem() => true;
		public DataItem GetOneItem( int columnOrdinalExtId, string externalId )
		{
			var row = this.rows.FirstOrDefault( r => r[ columnOrdinalExtId ] == externalId );
			return row == null ? null : ToItem( row );
		}
		public bool IsPartialResultSet() => this.rows.Count > this.maxItems;
		public IEnumerable<string> GetDeletedItems( out bool moreAvailable )
		{
			moreAvailable = false;
			return new List<string>();
		}
		public void CompletedDataRetrieval() { }
		public void CloseConnection() { }
		public void Interrupt() { }

		#endregion

		#region Altering

		public bool CanUpdate() => true;
		public bool CanInsert() => true;
		public bool CanReturnIdOnInsert() => true;
		public bool CanDelete() => true;

		public bool ValidateUpdateStatemet( string updateStatement, IList<ColumnDefinition> updatedColumns ) => true;
		public bool ValidateInsertStatemet( string insertStatement, IList<ColumnDefinition> insertedColumns ) => true;
		public bool ValidateDeleteStatemet( string deleteStatement, ColumnDefinition extIdColumn ) => extIdColumn.Ordinal == 0;

		public void UpdateItem( string updateStatement, string extId, IList<ColumnValue> values, IList<ColumnValue> previousValues )
		{
			int index = this.IndexOf( extId );
			if( index < 0 )
				throw new UpdateConflictException();
			foreach( var value in values )
				this.rows[ index ][ value.Definition.Ordinal ] = Convert.ToString( value.Value );
			this.Save();
		}

		public string InsertItem( string insertStatement, IList<ColumnValue> values )
		{
			var row = new string[ this.columns.Count ];
			foreach( var value in values )
				row[ value.Definition.Ordinal ] = Convert.ToString( value.Value );
			if( string.IsNullOrEmpty( row[ 0 ] ) )
				row[ 0 ] = ( this.rows.Select( r => int.TryParse( r[ 0 ], out int n ) ? n : 0 ).DefaultIfEmpty( 0 ).Max() + 1 ).ToString();
			this.rows.Add( row );
			this.Save();
			return row[ 0 ];
		}

		public void DeleteItem( string deleteStatement, ColumnValue extId )
		{
			int index = this.IndexOf( Convert.ToString( extId.Value ) );
			if( index >= 0 )
			{
				this.rows.RemoveAt( index );
				this.Save();
			}
		}

		#endregion
	}
}
