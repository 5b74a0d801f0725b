/*
 * Repeats a set of alternatives until none matches: each round, the first child that matches the
 * current input parses it. The number of rounds can be stored under name.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class WhileNode : IParserNode
    {
        IParserNode[] children;
        string name;

        public WhileNode( string name, params IParserNode[] children )
        {
            this.children = children;
            this.name = name;
        }

        public WhileNode( params IParserNode[] children ) : this( null, children ) { }

        public bool Match( string str )
        {
            foreach( IParserNode child in children )
            {
                if( child.Match( str ) )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// E.g. a single CharNode('a') child on "aab" runs two rounds, returns "b" and stores 2
        /// under name.
        /// </summary>
        public string Parse( string str, IDictionary<string, object> tokens )
        {
            int count = 0;
            bool matched;
            do
            {
                matched = false;
                foreach( IParserNode child in children )
                {
                    if( child.Match( str ) )
                    {
                        str = child.Parse( str, tokens );
                        ++count;
                        matched = true;
                        break;
                    }
                }
            } while( matched );

            if( this.name != null )
            {
                // Written even when no round ran, so name then holds 0.
                tokens[ this.name ] = count;
            }

            return str;
        }
    }
}
