/*
 * Entry point of the parser: it runs the first top-level node that matches the input and returns
 * the collected tokens. It implements IParserNode and always matches, so it can also sit inside
 * another tree.
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class Tree : IParserNode
    {
        List<IParserNode> parsers;

        public Tree( params IParserNode[] parsers )
        {
            this.parsers = new List<IParserNode>( parsers );
        }

        public IDictionary<string, object> Parse( string str )
        {
            try
            {
                IDictionary<string, object> tokens = new Dictionary<string, object>();
                string remainder = this.Parse( str, tokens );
                // Leftover input is only traced as a warning; the tokens are still returned.
                if( remainder.Length > 0 )
                {
                    System.Diagnostics.Trace.TraceWarning( "The string wasn't completely parsed. The remainder is: '{0}'", remainder );
                }
                return tokens;
            }
            catch( ArgumentException e )
            {
                // Each ArgumentException from the nodes is rethrown with the whole input in its
                // message and the original as inner exception; other exception types pass through
                // unchanged.
                throw new ArgumentException( string.Format( "Could not parse '{0}'", str ), e );
            }
        }

        public string Parse( string str, IDictionary<string, object> tokens )
        {
            foreach( IParserNode p in parsers )
            {
                if( p.Match( str ) )
                {
                    return p.Parse( str, tokens );
                }
            }

            throw new ArgumentException( string.Format( "Could not parse '{0}'", str ) );
        }

        public bool Match( string str )
        {
            return true;
        }
    }
}
