/*
 * Match tests the input; Parse consumes some of it, records tokens and returns the rest.
 */
using System.Collections.Generic;

namespace ParserTree
{
    public interface IParserNode
    {
        bool Match( string str );
        string Parse( string str, IDictionary<string, object> tokens );
    }
}
