/*
 * Records a fixed name/value token and then lets its optional single child parse the input. It has
 * no base children, so MatchNode.Parse returns right after Process.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public class ValueNode : MatchNode
    {
        string name;
        object value;
        IParserNode child;

        public ValueNode( string name, object value, IParserNode child )
            : base()
        {
            this.name = name;
            this.value = value;
            this.child = child;
        }

        public ValueNode( string name, object value ) : this( name, value, null ) { }

        public override bool Match( string str )
        {
            return child == null || child.Match( str );
        }

        public override string Process( string str, IDictionary<string, object> tokens )
        {
            // Add fails on a name already in tokens; the value is recorded before the child's
            // tokens.
            tokens.Add( name, value );
            if( child != null )
            {
                return child.Parse( str, tokens );
            }

            return str;
        }
    }
}
