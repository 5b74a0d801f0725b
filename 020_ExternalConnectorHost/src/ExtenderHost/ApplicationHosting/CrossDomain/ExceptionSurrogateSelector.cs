/*
 * Supplies an ExceptionSurrogate for exception types and no surrogate for other types. The chained
 * next selector is only stored and handed back.
 */
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    public class ExceptionSurrogateSelector : ISurrogateSelector
    {
        private ISurrogateSelector NextSelector { get; set; }

        public void ChainSelector( ISurrogateSelector selector )
        {
            this.NextSelector = selector;
        }

        public ISurrogateSelector GetNextSelector()
        {
            return this.NextSelector;
        }

        public ISerializationSurrogate GetSurrogate( Type type, StreamingContext context, out ISurrogateSelector selector )
        {
            // IsSubclassOf is false for the type itself, so an instance of plain System.Exception
            // gets no surrogate; only derived types do.
            if ( type.IsSubclassOf( typeof( Exception ) ) )
            {
                selector = this;
                return new ExceptionSurrogate();
            }

            selector = null;
            return null;
        }
    }
}
