using System;
using System.Collections.Generic;
using MFilesAPI;
using PRIVITOR.RestHandlers;
using Xunit;

namespace PRIVITOR.Tests
{
	/// <summary>
	/// The query-string grammar of GET /objects, as SearchHandler reads each key with 018's ParserTree nodes.
	/// </summary>
	public class SearchGrammarTests
	{
		static IDictionary<string, object> Parse( string key )
		{
			var tokens = new Dictionary<string, object> { { "negated", 0 }, { "func", MFDataFunction.MFDataFunctionNoOp } };
			SearchHandler.operatorParser.Parse( key, tokens );
			return tokens;
		}

		[Fact]
		public void PropertyKeyGivesTypeIdAndOperator()
		{
			var tokens = Parse( "pr1004>>" );
			Assert.Equal( "Property", tokens[ "search" ].ToString() );
			Assert.Equal( MFDataType.MFDatatypeFloating, tokens[ "type" ] );
			Assert.Equal( 1004, Convert.ToInt32( tokens[ "id" ] ) );
			Assert.Equal( MFConditionType.MFConditionTypeGreaterThan, tokens[ "condition" ] );

			// Without the letter, the type is left to the property definition.
			tokens = Parse( "p1004>>" );
			Assert.False( tokens.ContainsKey( "type" ) );
			Assert.Equal( 1004, Convert.ToInt32( tokens[ "id" ] ) );
		}

		[Fact]
		public void NegationsAndDataFunctionAreRead()
		{
			var tokens = Parse( "pd1005fm!!<" );
			Assert.Equal( MFConditionType.MFConditionTypeLessThanOrEqual, tokens[ "condition" ] );
			Assert.Equal( 2, tokens[ "negated" ] );
			Assert.Equal( MFDataFunction.MFDataFunctionMonth, tokens[ "func" ] );
		}

		[Fact]
		public void QuickSearchTakesScopeAndWords()
		{
			var tokens = Parse( "qma" );
			Assert.Equal( "QuickSearch", tokens[ "search" ].ToString() );
			Assert.Equal( MFFullTextSearchFlags.MFFullTextSearchFlagNameValue, tokens[ "target" ] );
			Assert.Equal( MFFullTextSearchFlags.MFFullTextSearchFlagAllWords, tokens[ "words" ] );
			Assert.Equal( MFConditionType.MFConditionTypeEqual, tokens[ "condition" ] );
		}

		[Theory]
		[InlineData( "p" )]
		[InlineData( "px1004" )]
		public void PropertyKeyWithoutAValidTypeIsNoCondition( string key )
		{
			Assert.ThrowsAny<Exception>( () => Parse( key ) );
		}
	}
}
