/*
 * Moves the token under item onto a List<T> kept under stack, so repeated runs collect values in
 * order. It consumes no input and then continues with a matching child.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class StackNode<T> : MatchNode
    {
        string stack;
        string item;

        public StackNode( string stack, string item, params IParserNode[] parsers ) : base( parsers )
        {
            this.stack = stack;
            this.item = item;
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            if( !tokens.ContainsKey( stack ) )
            {
                tokens[ stack ] = new List<T>();
            }

            ( ( List<T> ) tokens[ stack ] ).Add( ( T ) tokens[ item ] );
            // Removed after the push, so item holds a value only between the node that sets it and
            // this one.
            tokens.Remove( item );

            return str;
        }
    }
}
