/*
 * Matches only the empty string, so it marks the end of the input. It can record a fixed
 * name/value token and consumes nothing.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class Leaf : IParserNode
    {
        string name;
        object value;

        public Leaf( string name, object value )
        {
            this.name = name;
            this.value = value;
        }

        public Leaf() : this( null, null ) { }

        public bool Match( string str )
        {
            if( str.Length == 0 )
            {
                return true;
            }
            return false;
        }

        public string Parse( string str, IDictionary<string, object> tokens )
        {
            if( value != null )
            {
                // Add fails if name is already in tokens; a null value records nothing.
                tokens.Add( this.name, this.value );
            }

            return str;
        }
    }
}
