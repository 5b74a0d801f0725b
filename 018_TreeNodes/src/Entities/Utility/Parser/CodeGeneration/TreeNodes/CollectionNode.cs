/*
 * Runs one child over and over while it matches, and after each run appends the child's item token
 * to a List<TItem> kept under name.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class CollectionNode<TItem> : IParserNode
    {
        IParserNode child;
        string name;
        string item;

        public CollectionNode( string name, string item, IParserNode child )
        {
            this.child = child;
            this.name = name;
            this.item = item;
        }

        public bool Match( string str )
        {
            return true;
        }

        public string Parse( string str, IDictionary<string, object> tokens )
        {
            while( child.Match( str ) )
            {
                str = child.Parse( str, tokens );
                // The child must leave a token under item on every run; the key stays in tokens
                // after it is copied.
                object itemValue = tokens[ item ];

                if( !tokens.ContainsKey( name ) )
                {
                    // The list is created on the first match only, so zero matches leave no name
                    // key at all.
                    tokens[ name ] = new List<TItem>();
                }

                ( ( List<TItem> ) tokens[ name ] ).Add( ( TItem ) itemValue );
            }

            return str;
        }
    }
}
