/*
 * Gathers the tokens listed in keys into a new dictionary stored under name and removes them from
 * the top level, without consuming input. Match is always true, so a parent can always run it.
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class CombineNode : IParserNode
    {
        string name;
        List<string> keys;
        bool requireAllValues;

        public CombineNode( string name, List<string> keys, bool requireAllValues )
        {
            this.name = name;
            this.keys = keys;
            this.requireAllValues = requireAllValues;
        }

        public CombineNode( string name, List<string> keys ) : this( name, keys, false ) { }

        public bool Match( string str )
        {
            return true;
        }

        public string Parse( string str, IDictionary<string, object> tokens )
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach( string key in keys )
            {
                if( tokens.ContainsKey( key ) )
                {
                    dict.Add( key, tokens[ key ] );
                    tokens.Remove( key );
                }
                else if( requireAllValues )
                {
                    // Keys before the missing one have already been moved out of tokens when this
                    // throws.
                    throw new ArgumentException( string.Format( "Cannot combine tokens. {0} does not exist.", key ) );
                }
            }

            // Set even when no key was found, so name always holds a dictionary, possibly an empty
            // one.
            tokens[ name ] = dict;
            return str;
        }
    }
}
