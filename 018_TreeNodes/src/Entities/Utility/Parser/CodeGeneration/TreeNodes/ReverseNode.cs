/*
 * Runs its children on the reversed input and reverses the remainder back, so children parse from
 * the end. Tokens stay reversed: a FindNode('.') child on "abc.def" stores "fed" and returns
 * "abc".
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class ReverseNode : MatchNode
    {
        public ReverseNode( params IParserNode[] parsers )
            : base( parsers ) { }

        public override string Parse( string str, IDictionary<string, object> tokens )
        {
            str = ReverseString( str );
            str = base.Parse( str, tokens );
            return ReverseString( str );
        }

        protected string ReverseString( string str )
        {
            char[] chars = str.ToCharArray();
            Array.Reverse( chars );
            return new string( chars );
        }
    }
}
