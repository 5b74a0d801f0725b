/*
 * Holds connector responses for object data and converts them to results, optionally loading
 * locations first. Convert is an iterator, so its Context check, the location fetch and the type
 * check all run only when the caller starts enumerating. Each converted result is paired with the
 * stored connector response, and a successful response whose object type differs from the
 * requested type stops enumeration with an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    class ObjectDataResultProcessor<TConnectorIdentity, TConnectorResult, TMFilesResult>
        : ResultProcessorBase<TConnectorIdentity, TConnectorResult, TMFilesResult>
        where TConnectorResult : class, Extensibility.ExternalRepositories.IResponse
    {
        /// <summary>
        /// Set once in the constructor; decides whether Convert loads locations before calling the
        /// converter.
        /// </summary>
        protected LocationRequired LocationRequired { get; private set; }
        internal ObjectDataResultProcessor(LocationRequired locationRequired)
        {
            this.LocationRequired = locationRequired;
        }

        public override IEnumerable<TMFilesResult> Convert(Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> converter)
		{
            // Because this is an iterator, a missing Context throws on the first MoveNext rather
            // than when Convert is called.
            if (Context == null) throw new InvalidOperationException();

            // The location fetch runs before the converter is called, so the converter receives
            // the collection after EnsureLocationsAreSet has seen it.
            if (this.LocationRequired == LocationRequired.Yes)
            {
                FetchLocations();
            }

            foreach (var zipped in
                converter(this, this.Context).Zip(
                    this,
                    (cyvirelResult, connectorResult) =>
                        new
                        {
                            ConnectorResult = connectorResult,
                            CyviRelResult = cyvirelResult
                        }
                )
            )
            {
                var objectDataResponse = zipped.ConnectorResult.Result as ObjectVersionData;
                var requestedObjectDataResponseIdentity = zipped.ConnectorResult.RequestedIdentity as ObjectVersionIdentity;

                // The check is skipped when either cast fails or the response is unsuccessful; it
                // only compares type values.
                if (objectDataResponse != null
                    && requestedObjectDataResponseIdentity != null
                    && zipped.ConnectorResult.Successful
                    && objectDataResponse.Identity.Type != requestedObjectDataResponseIdentity.Type)
                {
                    throw new System.ApplicationException(
                        String.Format(
                            ErrorStrings.UnexpectedObjectTypeChange,
                            objectDataResponse.Identity.Type,
                            requestedObjectDataResponseIdentity.Type
                        )
                    );
                }

                // Results are yielded one by one, so earlier results may already have been used
                // when a later pair throws.
                yield return zipped.CyviRelResult;
            }
        }

        public override void ThrowIfFailed(ErrorHelper.OnError onError)
        {
            using (var enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ErrorHelper.ThrowIfFailed(enumerator.Current, CyviRel.Common.Types.Acl.ObjectAccess.Read, onError);
                }
            }
        }

        /// <summary>
        /// Hands the shared context and the whole stored collection to the host in one call.
        /// </summary>
        void FetchLocations()
        {
            RepositoryConnectorHost.EnsureLocationsAreSet(
                this.Context,
                this);
        }
    }
}
