using System;
using System.Linq;
using CyviRel.Common.Definitions;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
	/// <summary>
	/// Stores the remote application domain, assembly resolver and remote host. This class manages the local lifetime of those objects.
	/// </summary>
	/// <remarks>
	/// The <see cref="AppDomain"/> contains an app domain associated with the remote host.
	/// <para>
	/// The <see cref="AssemblyResolver"/> contains a remote reference to an assembly resolver used to load configuration assemblies into the calling domain.
	/// </para>
	/// <para>
	/// The <see cref="Host"/> contains a remote reference to the <see cref="RemoteHost"/> created in the host app domain.
	/// </para>
	/// </remarks>
	public class RemoteDomain
    	: MarshalByRefObject, IDisposable
    {
		/// <summary>
		/// Constructs a new <see cref="RemoteDomain"/> with the given parameters.
		/// </summary>
		/// <param name="domain"> The remote application domain.</param>
		/// <param name="assemblyResolver"> A remote reference to the assembly resolver created in the host app domain.</param>
		/// <param name="host"> A remote reference to the remote host created in the host app domain.</param>
	    public static RemoteDomain ConstructRemoteDomain( AppDomain domain, AssemblyResolver assemblyResolver, RemoteHost host )
	    {
		    return new RemoteDomain( domain, assemblyResolver, host, new MarshalByRefObject[0] );
	    }

		/// <summary>
		/// Constructs a new <see cref="RemoteDomain"/> with the given parameters and sponsors the given objects for testing purposes.
		/// </summary>
		/// <param name="domain"> The remote application domain.</param>
		/// <param name="assemblyResolver"> A remote reference to the assembly resolver created in the host app domain.</param>
		/// <param name="host"> A remote reference to the remote host created in the host app domain.</param>
		/// <param name="objectsToSponsorInTesting"> The objects that should be sponsored. The objects are registered with a new instance of the <see cref="Sponsor"/> class.</param>
	    public static RemoteDomain ConstructRemoteDomainForTesting( AppDomain domain, AssemblyResolver assemblyResolver, RemoteHost host, params MarshalByRefObject[] objectsToSponsorInTesting )
	    {
		    return new RemoteDomain( domain, assemblyResolver, host, objectsToSponsorInTesting );
	    }

		/// <summary>
		/// Constructs an instance of <see cref="RemoteDomain"/> with the given reference values..
		/// </summary>
		/// <param name="domain"> The remote application domain.</param>
		/// <param name="assemblyResolver"> A remote reference to the assembly resolver created in the host app domain.</param>
		/// <param name="host"> A remote reference to the remote host created in the host app domain.</param>
		/// <param name="objectsToSponsorInTesting"> The objects that should be sponsored. The objects are registered with a new instance of the <see cref="Sponsor"/> class.</param>
		private RemoteDomain( AppDomain domain, AssemblyResolver assemblyResolver, RemoteHost host, params MarshalByRefObject[] objectsToSponsorInTesting )
	    {
		    this.AppDomain = domain;
		    this.AssemblyResolver = RemoteRef.Wrap( assemblyResolver );
		    this.Host = RemoteRef.Wrap( host );

		    if( objectsToSponsorInTesting.Any())
		    {
			    // Sponsor in testing if there is need.
			    this.SponsorForTestingCbn = new Sponsor();
			    foreach(var remoteRef in objectsToSponsorInTesting )
			    {
				    this.SponsorForTestingCbn.Register( remoteRef );
			    }
		    }
	    }

		/// <summary>
		/// The remote application domain.
		/// </summary>
	    public AppDomain AppDomain { get; }

		/// <summary>
		/// A reference to the remote assembly resolver.
		/// </summary>
	    internal RemoteRef<AssemblyResolver> AssemblyResolver { get; }

		/// <summary>
		/// A reference to the remote host in the remote app domain.
		/// </summary>
		internal RemoteRef<RemoteHost> Host { get; }

		/// <summary>
		/// A sponsor used in unit testing to maintain the lifetime of the objects. 
		/// </summary>
		private Sponsor SponsorForTestingCbn { get; }

        #region IDisposable

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~RemoteDomain()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// IDisposable Dispose implementation.
        /// </summary>
        public void Dispose()
        {
	        this.Dispose( true );
	        GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Dispose logic.
        /// </summary>
        protected virtual void Dispose( bool isDisposing )
        {
	        if ( isDisposing )
	        {
		        this.SponsorForTestingCbn?.Dispose();
	        }
        }

        #endregion
    }
}
