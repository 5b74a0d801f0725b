/*
 * Runs its children one after another on the shrinking input, skips any child that does not match
 * at its turn, and returns what is left.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class SequentialNode : IParserNode
    {
        bool allMustMatch;
        IParserNode[] parsers;

        public SequentialNode( bool allMustMatch, params IParserNode[] parsers )
        {
            this.allMustMatch = allMustMatch;
            this.parsers = parsers;
        }

        public SequentialNode( params IParserNode[] parsers ) : this( false, parsers ) { }

        public bool Match( string str )
        {
            // With allMustMatch, every child must match the same unconsumed input, not what the
            // earlier children would leave; otherwise the node always matches.
            if( allMustMatch )
            {
                foreach( IParserNode p in parsers )
                {
                    if( !p.Match( str ) )
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public string Parse( string str, IDictionary<string, object> tokens )
        {
            foreach( IParserNode p in parsers )
            {
                if( p.Match( str ) )
                {
                    str = p.Parse( str, tokens );
                }
            }

            return str;
        }
    }
}
