/*
 * Splits the input at the first occurrence of a character or a string. The text before it goes
 * into tokens under name, the delimiter is dropped, and the rest goes to the first matching child
 * through MatchNode.Parse.
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class FindNode : MatchNode
    {
        char c;
        string s;
        string name;
        bool parseOnNotFound;

        public FindNode( char c, string name, bool parseOnNotFound, params IParserNode[] parsers ) : base( parsers )
        {
            this.c = c;
            this.s = null;
            this.name = name;
            this.parseOnNotFound = parseOnNotFound;
        }

        public FindNode( string s, string name, bool parseOnNotFound, params IParserNode[] parsers ) : base( parsers )
        {
            this.s = s;
            this.c = '\0';
            this.name = name;
            this.parseOnNotFound = parseOnNotFound;
        }

        public FindNode( char c, string name, params IParserNode[] parsers ) : this( c, name, false, parsers ) { }

        public FindNode( string s, string name, params IParserNode[] parsers ) : this( s, name, false, parsers ) { }

        /// <summary>
        /// With parseOnNotFound the node always matches, so it can take the whole rest of the input
        /// when no delimiter follows.
        /// </summary>
        public override bool Match( string str )
        {
            if( this.parseOnNotFound )
            {
                return true;
            }

            if( this.s == null )
            {
                return str.IndexOf( c ) > -1;
            }

            return str.IndexOf( s ) > -1;
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            int index;
            if( this.s == null )
            {
                index = str.IndexOf( this.c );
            }
            else
            {
                index = str.IndexOf( this.s );
            }

            // Only parseOnNotFound lets index be -1 here; otherwise a true Match means the
            // delimiter is present.
            if( index == -1 && this.parseOnNotFound )
            {
                tokens[ name ] = str;
                return "";
            }

            // E.g. delimiter ", " on "a, b" stores "a" and returns "b".
            tokens[ name ] = str.Substring( 0, index );
            return str.Substring( index + ( this.s == null ? 1 : this.s.Length ) );
        }
    }
}
