/*
 * Wraps the outcome of a connector call in one object that pairs the identity that was asked for
 * with the identity the connector reports afterwards. Each is held both as the connector's
 * identity and as a host ObjVer, alongside any error. The static ConstructFrom overloads build
 * instances from connector responses or from two identities, using the RepositoryConnectorContext
 * to turn each identity into an ObjVer. A call counts as successful only when no error is set, and
 * HasIdentityChanged compares the ids of the original and current identities. Through IResponse
 * the original identity is reported as the requested one, and the result is always null.
 */
using System;
using System.Linq;
using CyviRel.Common.Types;

using VEPI = CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Contains the result of a call to the connector.
    /// </summary>
    public class ConnectorCallResult
        :
            VEPI.IResponse
    {
        /// <summary>
        /// The requested/loaded/actual object version.
        /// </summary>
        public ObjVer OriginalObjVer { get; private set; }

        /// <summary>
        /// The requested/loaded/actual object version.
        /// </summary>
        public VEPI.ObjectVersionIdentity OriginalObjectVersionIdentity { get; private set; }

        /// <summary>
        /// The current object version, based on the new identity.
        /// </summary>
        public ObjVer CurrentObjVer { get; private set; }

        /// <summary>
        /// The current object version, based on the new identity.
        /// </summary>
        public VEPI.ObjectVersionIdentity CurrentObjectVersionIdentity { get; private set; }

        /// <summary>
        /// Error information.
        /// </summary>
        public VEPI.ErrorInfo Error { get; private set; }

        /// <summary>
        /// Stores every argument as given, without checks, so the current values may be null when a
        /// response carried no result identity.
        /// </summary>
        public ConnectorCallResult(
            ObjVer originalObjVer,
            VEPI.ObjectVersionIdentity originalObjectVersionIdentity,
            ObjVer currentObjVer,
            VEPI.ObjectVersionIdentity currentObjectVersionIdentity,
            VEPI.ErrorInfo errorInfo
        )
        {
            this.OriginalObjVer = originalObjVer;
            this.OriginalObjectVersionIdentity = originalObjectVersionIdentity;
            this.CurrentObjVer = currentObjVer;
            this.CurrentObjectVersionIdentity = currentObjectVersionIdentity;
            this.Error = errorInfo;
        }

        /// <summary>
        /// Did the call succeed.
        /// </summary>
        public bool Successful => this.Error == null;

        /// <summary>
        /// Object version data; always <b>null</b>.
        /// </summary>
        public VEPI.ObjectVersionData ObjectVersionData { get => null; }

        /// <summary>
        /// Whether the current identity differs from the original identity.
        /// </summary>
        internal bool HasIdentityChanged =>
            this.OriginalObjectVersionIdentity.Id != this.CurrentObjectVersionIdentity?.Id;

        /// <summary>
        /// Callers that go through IResponse see the identity that was asked for, not the identity
        /// reported after the call.
        /// </summary>
        VEPI.Identity VEPI.IResponse.RequestedIdentity => this.OriginalObjectVersionIdentity;

        /// <summary>
        /// Always null, because ObjectVersionData returns null and the data itself is never kept
        /// here.
        /// </summary>
        object VEPI.IResponse.Result => this.ObjectVersionData;

        /// <summary>
        /// A visibility check reports no new identity, so the requested identity fills both the
        /// original and current slots and HasIdentityChanged compares it with itself.
        /// </summary>
        internal static ConnectorCallResult ConstructFrom(RepositoryConnectorContext context, VEPI.VersionVisibilityCheckResponse response)
        {
            var identity = response.RequestedIdentity;
            return new ConnectorCallResult(
                identity.ToObjVer(context),
                identity,
                identity.ToObjVer(context),
                identity,
                response.Error
            );
        }

        /// <summary>
        /// The current values come from the result's identity; if Result or its Identity is null
        /// they stay null, and HasIdentityChanged then compares the original id against null.
        /// </summary>
        internal static ConnectorCallResult ConstructFrom(RepositoryConnectorContext context, VEPI.UpdatedObjectVersionDataResponse result)
        {
            return new ConnectorCallResult
            (
                result.RequestedIdentity.ToObjVer(context),
                result.RequestedIdentity,
                result.Result?.Identity?.ToObjVer(context),
                result.Result?.Identity,
                result.Error
            );
        }

        /// <summary>
        /// Uses the same mapping as the updated-data overload, with the current identity read from
        /// the response's result.
        /// </summary>
        internal static ConnectorCallResult ConstructFrom(RepositoryConnectorContext context, VEPI.ObjectVersionDataResponse result)
        {
            return new ConnectorCallResult
            (
                result.RequestedIdentity.ToObjVer(context),
                result.RequestedIdentity,
                result.Result?.Identity?.ToObjVer(context),
                result.Result?.Identity,
                result.Error
            );
        }

        /// <summary>
        /// Passes a null error, so results built this way always count as successful; a null result
        /// identity leaves the current values null.
        /// </summary>
        internal static ConnectorCallResult ConstructFrom(RepositoryConnectorContext context, VEPI.ObjectVersionIdentity original, VEPI.ObjectVersionIdentity result)
        {
            return new ConnectorCallResult
            (
                original.ToObjVer(context),
                original,
                result?.ToObjVer(context),
                result,
                null
            );
        }
    }
}
