/*
 * Base for processors that collect connector results in an ordered collection and expose that same
 * collection as the read-only Results view. Converting to the host's result type and checking for
 * failures are left to subclasses. Context stays null until SetContext is called.
 */
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    internal abstract class ResultProcessorBase<TConnectorIdentity, TConnectorResult, TMFilesResult>
        : System.Collections.ObjectModel.Collection<TConnectorResult>, IResultProcessor<TConnectorIdentity, TConnectorResult, TMFilesResult>
        where TConnectorResult: class
    {    
        protected RepositoryConnectorContext Context { get; private set; }

        public IReadOnlyCollection<TConnectorResult> Results
        {
            get { return this; }
        }

        /// <summary>
        /// Adds results one at a time through Add, so any insert hooks a subclass defines on the
        /// collection also run for bulk additions.
        /// </summary>
        public virtual void AddRange(IEnumerable<TConnectorResult> results)
        {
            foreach (var result in results)
            {
                Add(result);
            }
        }

        public void SetContext(RepositoryConnectorContext context)
        {
            this.Context = context;
        }

        public abstract IEnumerable<TMFilesResult> Convert(
            Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> converter);

        public abstract void ThrowIfFailed(ErrorHelper.OnError onError);
    }
}
