/*
 * Matches a fixed character or a fixed string at the start of the input, optionally ignoring case,
 * and drops it from the input. It can record a name/value token, then hands the rest to the first
 * matching child through MatchNode.Parse. Only one of c and s is in use: the char constructors
 * leave s null and the string constructors set it. Match and Process both test s for null to pick
 * the mode.
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class CharNode : MatchNode
    {
        string s;
        char c;
        string name;
        object value;
        bool insensitive;

        public CharNode( char c, string name, object value, bool insensitive, params IParserNode[] parsers ) : base( parsers )
        {
            // Init runs first because it clears both c and s; the assignments after it then set
            // the one mode this node uses.
            this.Init( insensitive, name, value );
            this.c = c;

            if( insensitive )
            {
                this.c = char.ToLower( c );
            }
        }

        public CharNode( string s, string name, object value, bool insensitive, params IParserNode[] parsers ) : base( parsers )
        {
            this.Init( insensitive, name, value );
            this.s = s;

            if( insensitive )
            {
                this.s = s.ToLower();
            }
        }

        public CharNode( char m, string name, object value, params IParserNode[] parsers ) : this( m, name, value, false, parsers ) { }

        public CharNode( char m, bool insensitive, params IParserNode[] parsers ) : this( m, null, null, insensitive, parsers ) { }

        public CharNode( char m, params IParserNode[] parsers ) : this( m, null, null, parsers ) { }

        public CharNode( string m, string name, object value, params IParserNode[] parsers ) : this( m, name, value, false, parsers ) { }

        public CharNode( string m, bool insensitive, params IParserNode[] parsers ) : this( m, null, null, insensitive, parsers ) { }

        public CharNode( string m, params IParserNode[] parsers ) : this( m, null, null, parsers ) { }

        private void Init( bool insensitive, string name, object value )
        {
            this.c = '\0';
            this.s = null;
            this.name = name;
            this.value = value;
            this.insensitive = insensitive;
        }

        /// <summary>
        /// In case-insensitive mode the input is lowered here, while the pattern was lowered once
        /// in the constructor, so "AbC" matches a node built from "abc". Empty input never matches.
        /// </summary>
        public override bool Match( string str )
        {
            if( insensitive )
            {
                str = str.ToLower();
            }

            if( str.Length > 0 )
            {
                if( this.s != null )
                {
                    return str.StartsWith( s );
                }
                return str[ 0 ] == c;
            }

            return false;
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            if( this.value != null )
            {
                // Add rather than the indexer, so a name already present in tokens makes this fail
                // instead of overwriting it.
                tokens.Add( this.name, this.value );
            }

            // Consumes 1 character in char mode or the pattern length in string mode, e.g. pattern
            // "->" turns "->x" into "x".
            int length = 1;
            if( this.s != null )
            {
                length = s.Length;
            }

            return str.Substring( length );
        }
    }
}
