// Sample plug-in for the server stand-in: a vault application whose intelligence service reads the text of the files
// and suggests a value for each line "Term: value" whose term is declared; its thesaurus lists the declared terms.
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.IntelligenceServices;
using CyviRel.Extensibility.Terminologies;

namespace KeywordIntelligence
{
	public class KeywordIntelligenceApplication : ApplicationBase
	{
		readonly KeywordIntelligenceService service = new KeywordIntelligenceService();

		public override IEnumerable<IService> Services => new List<IService> { this.service };
	}

	public class KeywordIntelligenceService : MarshalByRefObject, IIntelligenceService
	{
		// The one provider instance and the terms it understands, with the property each one fills (0 = name or title).
		public const string InstanceId = "keywords";
		internal static readonly Dictionary<string, int> Terms = new Dictionary<string, int> { { "Title", 0 } };

		public Guid Guid => new Guid( "5B2E8F61-0C3D-4A97-B1E4-7D6A2C9F0E38" );

		public string Name => "Keyword intelligence";

		public IEnumerable<string> GetConfiguredInstances() => new List<string> { InstanceId };

		public bool IsProviderEnabled( IOperationContext operationContext, string providerId ) => providerId == InstanceId;

		public IIntelligenceProvider CreateProvider( IOperationContext operationContext, string providerId ) => new KeywordProvider();

		public ITerminology GetTerminology( IOperationContext operationContext, string providerId ) => new KeywordTerminology();

		public override object InitializeLifetimeService() => null;
	}

	public class KeywordProvider : MarshalByRefObject, IIntelligenceProvider
	{
		public string Name => "Keywords";

		public IntelligenceServiceDeclaration Declaration => new IntelligenceServiceDeclaration
		{
			Enabled = true,
			Suggestions = KeywordIntelligenceService.Terms.Select( t => new MetadataSuggestionDeclaration { Term = t.Key, Mode = TermMode.PropertyValue, PropertyDefId = t.Value } ).ToList(),
		};

		public MetadataResult ExtractMetadata( IOperationContext operationContext, MetadataRequest request )
		{
			var result = new MetadataResult { Cacheable = true };
			foreach( var file in request.FileSources )
			{
				foreach( var line in file.GetAsText().Split( '\n' ) )
				{
					int colon = line.IndexOf( ':' );
					if( colon <= 0 )
						continue;
					string term = line.Substring( 0, colon ).Trim();
					if( KeywordIntelligenceService.Terms.ContainsKey( term ) )
						result.Suggestions.Add( new TextValueMetadataSuggestion { Type = term, DisplayValue = line.Substring( colon + 1 ).Trim(), Confidence = 0.9 } );
				}
			}
			return result;
		}

		public override object InitializeLifetimeService() => null;
	}

	public class KeywordTerminology : MarshalByRefObject, ITerminology, IThesaurus
	{
		public IThesaurus Thesaurus => this;

		public IEnumerable<Term> RootTerms => KeywordIntelligenceService.Terms.Keys.Select( t => new Term { Name = t } ).ToList();

		public IEnumerable<Term> GetSubTerms( string term ) => new List<Term>();
		public IEnumerable<Term> GetSuperTerms( string term ) => new List<Term>();
		public IEnumerable<Term> GetInstanceTerms( string term ) => new List<Term>();
		public IEnumerable<Term> GetTypeTerms( string term ) => new List<Term>();
		public IEnumerable<Term> GetAttributeTerms( string term ) => new List<Term>();
		public IEnumerable<Term> GetSynonymTerms( string term ) => new List<Term>();

		public override object InitializeLifetimeService() => null;
	}
}
