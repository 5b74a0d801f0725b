/*
 * Base for nodes that consume a piece of input in Process and then pass the remainder to one
 * child. Parse runs Process and then the first child whose Match succeeds on the remainder.
 * Subclasses override Process and may override Match.
 */
using System;
using System.Collections.Generic;

namespace ParserTree
{
    public class MatchNode : IParserNode
    {
        /// <summary>
        /// When true, the base Match accepts any input without asking the children.
        /// </summary>
        protected bool mustMatch;
        IParserNode[] parsers;

        public MatchNode( bool mustMatch, params IParserNode[] parsers )
        {
            this.mustMatch = mustMatch;
            this.parsers = parsers;
        }

        public MatchNode( params IParserNode[] parsers ) : this( false, parsers ) { }

        public virtual bool Match( string str )
        {
            if( mustMatch )
            {
                return true;
            }

            // Without mustMatch the node matches when any child would match the unconsumed input;
            // with no children it never matches.
            foreach( IParserNode p in parsers )
            {
                if( p.Match( str ) )
                {
                    return true;
                }
            }

            return false;
        }

        public virtual string Process( string str, IDictionary<string, object> tokens )
        {
            return str;
        }

        public virtual string Parse( string str, IDictionary<string, object> tokens )
        {
            str = this.Process( str, tokens );

            // A node with no children ends its branch and returns whatever input is left.
            if( parsers.Length == 0 )
            {
                return str;
            }

            bool match;
            foreach( IParserNode p in parsers )
            {
                try
                {
                    match = p.Match( str );
                }
                catch
                {
                    System.Diagnostics.Trace.TraceError( "Parser {0} threw exception when trying to match {1}", p.GetType(), str );
                    match = false;
                }

                if( match )
                {
                    return p.Parse( str, tokens );
                }
            }

            throw new ArgumentException( string.Format( "Could not parse '{0}'", str ) );
        }
    }
}
