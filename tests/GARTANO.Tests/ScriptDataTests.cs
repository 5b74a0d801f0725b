using System.Net;
using Xunit;

namespace GARTANO.Tests
{
	[Collection( "Site" )]
	public class ScriptDataTests
	{
		private readonly Site site;

		public ScriptDataTests( Site site ) { this.site = site; }

		// The client script's bootstrap data: each handler writes one MFNamespace(...) block.
		[Theory]
		[InlineData( "js/nulls.ashx", "MFNamespace('GARTANO.Nulls'", "\"iNULL\": -3" )]
		[InlineData( "js/enumerations.ashx", "MFNamespace('GARTANO.Enumerations'", "\"MFDataType\"" )]
		[InlineData( "js/mappings.ashx", "DataTypesByChar", "ScopeToChar" )]
		[InlineData( "js/i18n.ashx", "MFNamespace('GARTANO.I18n'", "\"" )]
		[InlineData( "js/icons.ashx", "MFNamespace('GARTANO.Icons'", "vault: 'Icons/Standard/Listing/vault.png'" )]
		public void ScriptDataHandlersWriteTheirNamespace( string path, string start, string content )
		{
			using( var client = site.Client() )
			{
				var response = client.GetAsync( path ).Result;
				string text = response.Content.ReadAsStringAsync().Result;
				Assert.Equal( HttpStatusCode.OK, response.StatusCode );
				Assert.Contains( start, text );
				Assert.Contains( content, text );
			}
		}
	}
}
