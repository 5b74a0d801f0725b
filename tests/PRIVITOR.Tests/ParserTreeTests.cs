using System.Collections.Generic;
using ParserTree;
using Xunit;

namespace PRIVITOR.Tests
{
	public class ParserTreeTests
	{
		// The operator part of the search grammar, read backwards from the end of a query key such as "p100!>>".
		static readonly Tree operators = new Tree( new SequentialNode(
			new ReverseNode( new SequentialNode(
				new MatchNode(
					new CharNode( '<', new CharNode( '<', "condition", "LessThan" ), new ValueNode( "condition", "LessThanOrEqual" ) ),
					new CharNode( '^', "condition", "StartsWith" ),
					new ValueNode( "condition", "Equal" ) ),
				new WhileNode( "negated", new CharNode( '!' ) ) ) ) ) );

		[Theory]
		[InlineData( "p100<<", "LessThan", 0, "p100" )]
		[InlineData( "p100!!<", "LessThanOrEqual", 2, "p100" )]
		[InlineData( "p100^", "StartsWith", 0, "p100" )]
		[InlineData( "p100", "Equal", 0, "p100" )]
		public void OperatorIsReadFromTheEndOfTheKey( string key, string condition, int negated, string rest )
		{
			var tokens = new Dictionary<string, object>();
			string remainder = operators.Parse( key, tokens );
			Assert.Equal( condition, tokens[ "condition" ] );
			Assert.Equal( negated, tokens.TryGetValue( "negated", out object count ) ? count : 0 );
			Assert.Equal( rest, remainder );
		}
	}
}
