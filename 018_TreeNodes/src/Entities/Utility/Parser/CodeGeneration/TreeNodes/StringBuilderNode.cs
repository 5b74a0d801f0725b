/*
 * Appends text to a StringBuilder token under name and creates the builder on first use. The text
 * is either a fixed value, which consumes no input, or the next count characters of input, which
 * are consumed.
 */
using System.Collections.Generic;
using System.Text;

namespace ParserTree
{
    public class StringBuilderNode : MatchNode
    {
        string name;
        string value;
        int count;

        public StringBuilderNode( string name, string value, params IParserNode[] parsers )
            : base( parsers )
        {
            this.name = name;
            this.value = value;
            this.count = 0;
        }

        /// <summary>
        /// Chains to the value constructor, then replaces value and count to switch to copy mode.
        /// </summary>
        public StringBuilderNode( string name, int count, params IParserNode[] parsers ) : this( name, null, parsers )
        {
            this.name = name;
            this.value = null;
            this.count = count;
        }

        public StringBuilderNode( string name, params IParserNode[] parsers )
            : this( name, 1, parsers ) { }

        public override bool Match( string str )
        {
            // With a fixed value any input matches; in copy mode at least count characters must
            // remain.
            return value != null || !( str.Length < count );
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            if( !tokens.ContainsKey( name ) )
            {
                tokens.Add( name, new StringBuilder() );
            }

            StringBuilder sb = ( StringBuilder ) tokens[ name ];
            if( this.value == null )
            {
                // E.g. count 2 on "abcd" appends "ab" and returns "cd".
                sb.Append( str.Substring( 0, count ) );
                return str.Substring( count );
            }
            sb.Append( value );
            return str;
        }
    }
}
