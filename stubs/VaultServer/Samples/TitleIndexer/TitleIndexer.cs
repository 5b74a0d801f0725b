// Sample plug-in for the server stand-in: a vault application whose object indexer keeps an index file of the vault's
// documents ("type id version<TAB>title" per line, in the application's temporary folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ObjectIndexer;

namespace TitleIndexer
{
	public class TitleIndexerApplication : ApplicationBase
	{
		TitleIndexerService service;

		public override void Initialize( IOperationContext operationContext, IApplicationContext applicationContext )
		{
			this.service = new TitleIndexerService( Path.Combine( applicationContext.TempPath, "title-index.txt" ) );
		}

		public override IEnumerable<IService> Services => new List<IService> { this.service };
	}

	public class TitleIndexerService : MarshalByRefObject, IObjectIndexerService
	{
		readonly TitleIndex index;

		public TitleIndexerService( string indexFile )
		{
			this.index = new TitleIndex( indexFile );
		}

		public Guid Guid => new Guid( "1F7A3C95-D2B6-4E08-9C41-86E5B0A7D312" );

		public string Name => "Title indexer";

		public IEnumerable<IObjectIndexer> ObjectIndexers => new List<IObjectIndexer> { this.index };

		public override object InitializeLifetimeService() => null;
	}

	public class TitleIndex : MarshalByRefObject, IObjectIndexer
	{
		readonly string file;

		public TitleIndex( string file )
		{
			this.file = file;
		}

		public string Id => "titles";

		public ObjectIndexerConfiguration Configuration => new ObjectIndexerConfiguration
		{
			IndexDocumentVault = true,
			IndexManagedObjects = true,
			ObjectTypeFilter = new List<int> { 0 },
			ReindexAfterObjectDestroyed = true,
			MaxObjectsInBatch = 100,
		};

		// The index: key "type id" -> "version<TAB>title".
		Dictionary<string, string> Load() => File.Exists( this.file )
			? File.ReadAllLines( this.file ).Select( l => l.Split( new[] { ' ' }, 3 ) ).ToDictionary( p => p[ 0 ] + " " + p[ 1 ], p => p[ 2 ] )
			: new Dictionary<string, string>();

		void Save( Dictionary<string, string> entries ) => File.WriteAllLines( this.file, entries.OrderBy( e => e.Key ).Select( e => e.Key + " " + e.Value ) );

		public void IndexObjects( IOperationContext operationContext, MFilesAPI.ObjectVersionAndPropertiesOfMultipleObjects objects )
		{
			var entries = this.Load();
			foreach( MFilesAPI.ObjectVersionAndProperties o in objects )
				entries[ o.ObjVer.Type + " " + o.ObjVer.ID ] = o.ObjVer.Version + "\t" + o.Properties.SearchForProperty( 0 ).TypedValue.DisplayValue;
			this.Save( entries );
		}

		public void IndexDestroyedObjects( IOperationContext operationContext, MFilesAPI.ObjIDs objects )
		{
			var entries = this.Load();
			foreach( MFilesAPI.ObjID id in objects )
				entries.Remove( id.Type + " " + id.ID );
			this.Save( entries );
		}

		public override object InitializeLifetimeService() => null;
	}
}
