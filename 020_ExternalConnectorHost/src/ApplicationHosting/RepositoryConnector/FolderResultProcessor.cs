/*
 * Gathers folder responses from a connector and, alongside them, object version responses for
 * folder entries that carry object data. AddRange needs Context to be set, puts every folder
 * response into the base collection, and fills Objects from the successful ones. Convert pairs the
 * converter's output with the stored responses. ThrowIfFailed checks each stored response against
 * read access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    class FolderResultProcessor<TMFilesResult> : ResultProcessorBase<FolderIdentity, FolderDataResponse, TMFilesResult>
    {
        public List<ObjectVersionDataResponse> Objects { get; private set; } = new List<ObjectVersionDataResponse>();

        public override void AddRange(IEnumerable<FolderDataResponse> results)
        {
            // Context must be assigned before results are added, even though this method itself
            // never reads it.
            if (Context == null) throw new InvalidOperationException();

            foreach(var result in results)
            {
                // Only successful results with object data add to Objects; failed ones are still
                // stored by base.Add.
                if (result.Successful && result.Result.ObjectData != null)
                {
                    var objectData = result.Result.ObjectData;
                    // The object version identity is derived from the requested folder identity
                    // combined with the identity of the returned object.
                    this.Objects.Add(
                        new ObjectVersionDataResponse(
                            result.RequestedIdentity.ToObjectVersionIdentity(objectData.Identity),
                            objectData));
                }
                base.Add(result);
            }
        }

        public override IEnumerable<TMFilesResult> Convert(Func<IEnumerable<FolderDataResponse>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> converter)
        {
            // Zip stops at the shorter sequence, so if the converter returns more or fewer items
            // than were stored, the extra items are dropped; the paired connector result is not
            // otherwise used.
            foreach (var zipped in
                converter(this, this.Context)
                .Zip(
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
                yield return zipped.CyviRelResult;
            }
        }

        public override void ThrowIfFailed(ErrorHelper.OnError onError)
        {
            foreach(var result in this)
            {
                ErrorHelper.ThrowIfFailed(result, CyviRel.Common.Types.Acl.ObjectAccess.Read, onError);
            }
        }
    }
}
