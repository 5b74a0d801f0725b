/*
 * Looks up the start of the input in a table, stores the mapped value under name, consumes the
 * matched text, and continues with the first matching child through MatchNode.Parse. The
 * constructor fixes one of two modes: cDict maps single characters, sDict groups string keys by
 * length, and the unused one is null. Process repeats Match's lookup, so it expects Match to have
 * succeeded on the same input. With mustMatch set, a failed lookup throws instead of returning
 * false.
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class DictionaryNode : MatchNode
    {
        /// <summary>
        /// Keys grouped by length, so each length needs one Substring and one hash lookup; e.g. "k"
        /// and "kg" land in groups 1 and 2.
        /// </summary>
        Dictionary<int, Dictionary<string, object>> sDict;
        Dictionary<char, object> cDict;
        bool insensitive;
        /// <summary>
        /// Only the four-argument char constructor changes this; false makes empty input throw.
        /// </summary>
        bool optional = true;
        string name;

        public DictionaryNode( Dictionary<string, object> dictionary, string name, bool insensitive, bool mustMatch, params IParserNode[] parsers ) : base( mustMatch, parsers )
        {
            this.sDict = new Dictionary<int, Dictionary<string, object>>();

            foreach( KeyValuePair<string, object> pair in dictionary )
            {
                if( !sDict.ContainsKey( pair.Key.Length ) )
                {
                    sDict.Add( pair.Key.Length, new Dictionary<string, object>() );
                }

                string key = pair.Key;
                if( insensitive )
                {
                    key = key.ToLower();
                }

                // The group is chosen by the original key length, and the stored key is lowered
                // when insensitive; two keys equal after lowering make Add throw.
                this.sDict[ pair.Key.Length ].Add( key, pair.Value );
            }

            this.cDict = null;
            this.name = name;
            this.insensitive = insensitive;
        }

        public DictionaryNode( Dictionary<char, object> dictionary, string name, bool insensitive, bool mustMatch, params IParserNode[] parsers ) : base( mustMatch, parsers )
        {
            this.cDict = dictionary;

            if( insensitive )
            {
                // Iterates over a copy of the keys because the loop writes to the dictionary. The
                // dictionary is the caller's own object; it gains a lowercase entry for each key
                // while the original keys stay, e.g. 'K' adds 'k' with the same value.
                foreach( char key in new List<char>( this.cDict.Keys ) )
                {
                    this.cDict[ char.ToLowerInvariant( key ) ] = cDict[ key ];
                }
            }

            this.sDict = null;
            this.name = name;
            this.insensitive = insensitive;
        }

        public DictionaryNode( Dictionary<char, object> dictionary, string name, bool insensitive, params IParserNode[] parsers )
            : this( dictionary, name, insensitive, true, parsers ) { }

        /// <summary>
        /// A required entry must be one of the dictionary when there is input; an entry that is not optional must be there,
        /// or else a number in its place, which the next node reads.
        /// </summary>
        public DictionaryNode( Dictionary<char, object> dictionary, string name, bool required, bool optional )
            : this( dictionary, name, false, required, new IParserNode[ 0 ] )
        {
            this.optional = optional;
        }

        public DictionaryNode( Dictionary<char, object> dictionary, string name, params IParserNode[] parsers )
            : this( dictionary, name, false, parsers ) { }

        public DictionaryNode( Dictionary<string, object> dictionary, string name, bool insensitive, params IParserNode[] parsers )
            : this( dictionary, name, insensitive, true, parsers ) { }

        public DictionaryNode( Dictionary<string, object> dictionary, string name, params IParserNode[] parsers )
            : this( dictionary, name, false, parsers ) { }

        public override bool Match( string str )
        {
            bool match = false;

            if( this.cDict != null )
            {
                if( str.Length == 0 )
                {
                    if( !this.optional )
                    {
                        throw new ArgumentException( string.Format( "Missing {0}", this.name ) );
                    }
                    return false;
                }
                char c = str[ 0 ];
                if( this.insensitive )
                {
                    c = char.ToLowerInvariant( c );
                }
                match = this.cDict.ContainsKey( c );
                // A digit that is not a key returns false before the mustMatch check below. With
                // keys 'a' and 'b', required and not optional, "5x" gives false while "zx" throws.
                if( !match && !this.optional && char.IsDigit( c ) )
                {
                    return false;
                }
            }
            else
            {
                // Tries each length group in the dictionary's enumeration order and stops at the
                // first hit. An input shorter than a group's length makes Substring throw, which a
                // parent MatchNode.Parse logs and treats as no match.
                foreach( KeyValuePair<int, Dictionary<string, object>> pair in this.sDict )
                {
                    string s = str.Substring( 0, pair.Key );
                    if( this.insensitive )
                    {
                        s = s.ToLower();
                    }

                    if( pair.Value.ContainsKey( s ) )
                    {
                        match = true;
                        break;
                    }
                }
            }

            if( this.mustMatch && !match )
            {
                throw new ArgumentException( string.Format( "Cannot parse '{0}'", str ) );
            }

            return match;
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            // Same lookup as Match; the indexer throws if this character is not a key.
            if( this.cDict != null )
            {
                char c = str[ 0 ];
                if( this.insensitive )
                {
                    c = char.ToLowerInvariant( c );
                }
                tokens[ name ] = this.cDict[ c ];
                return str.Substring( 1 );
            }
            else
            {
                foreach( KeyValuePair<int, Dictionary<string, object>> pair in this.sDict )
                {
                    string s = str.Substring( 0, pair.Key );
                    if( this.insensitive )
                    {
                        s = s.ToLower();
                    }

                    if( pair.Value.ContainsKey( s ) )
                    {
                        tokens[ this.name ] = pair.Value[ s ];
                        return str.Substring( pair.Key );
                    }
                }

                // Only reached when Process runs on input for which Match was not true.
                throw new ArgumentException( string.Format( "Could not find dictionary entry for {0} even if we reported match!", str ) );
            }
        }
    }
}
