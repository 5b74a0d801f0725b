/*
 * Reads a run of decimal digits at the start of the input as an int stored under name, then
 * continues with a matching child.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class IntegerNode : MatchNode
    {
        string name;

        public IntegerNode( string name, params IParserNode[] parsers ) : base( true, parsers )
        {
            this.name = name;
        }

        public override bool Match( string str )
        {
            // Looks only at the first character, so empty input makes the index throw.
            return char.IsDigit( str[ 0 ] );
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            int count = 0;
            while( count < str.Length && char.IsDigit( str[ count ] ) )
            {
                ++count;
            }

            string s = str.Substring( 0, count );
            // E.g. "42abc" stores 42 and leaves "abc"; a run too long for int makes int.Parse
            // throw OverflowException.
            tokens[ this.name ] = int.Parse( s );

            return str.Substring( count );
        }
    }
}
