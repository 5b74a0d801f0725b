using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CyviRel.Common.Definitions;
using CyviRel.Common.Types;
using CyviRel.Extensibility.Applications;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting
{
	/// <summary>
	/// Hosts the vault applications of one vault: each application runs in its own app domain with a
	/// <see cref="RemoteHost"/>, and its services are handed to the service hosts as remote references.
	/// </summary>
	public class ApplicationHost
		: MarshalByRefObject, IRemoteDomainMap, IDisposable
	{
		/// <summary>
		/// Reports the errors of the applications and the hosts.
		/// </summary>
		public ProviderErrorReporting ErrorReporter { get; }

		/// <summary>
		/// Access to the vault data of the server.
		/// </summary>
		public IServerVaultDataAccess ServerVaultDataAccess { get; }

		/// <summary>
		/// Held for reading while applications are used and for writing while they are loaded or unloaded.
		/// </summary>
		public ReaderWriterLockSlim ApplicationLock { get; } = new ReaderWriterLockSlim( LockRecursionPolicy.SupportsRecursion );

		// The system users handed to each remote domain.
		private readonly CallInformation[] systemUsers;

		// The loaded applications with their domains, by application guid.
		private readonly Dictionary<Guid, Tuple<RemoteDomain, ApplicationBase, VaultApplicationInfo>> applications =
			new Dictionary<Guid, Tuple<RemoteDomain, ApplicationBase, VaultApplicationInfo>>();

		public ApplicationHost( IServerVaultDataAccess serverVaultDataAccess, ProviderErrorReporting errorReporter, CallInformation[] systemUsers )
		{
			this.ServerVaultDataAccess = serverVaultDataAccess;
			this.ErrorReporter = errorReporter;
			this.systemUsers = systemUsers;
			CallContext.InitializeSystemContexts( systemUsers, serverVaultDataAccess );
		}

		/// <summary>
		/// Loads an application into a new app domain and initializes it.
		/// </summary>
		/// <param name="applicationInfo">The application and its context.</param>
		/// <param name="permanentVault">The server-side vault of the application's permanent session.</param>
		/// <param name="serverAccess">The server operations offered to the application.</param>
		/// <param name="operationContext">The operation that loads the application.</param>
		/// <param name="groundLink">True for a GroundLink application that is wrapped by the ground agent.</param>
		/// <returns>The services of the application.</returns>
		public IEnumerable<Tuple<VaultApplicationInfo, RemoteRef<IService>>> LoadApplication(
			VaultApplicationInfo applicationInfo, MFilesAPI.Vault permanentVault, IServerAccess serverAccess,
			OperationContext operationContext, bool groundLink = false )
		{
			using( this.ApplicationLock.Write() )
			{
				applicationInfo.PermanentVault = permanentVault;
				applicationInfo.ServerAccess = serverAccess;
				// The application domain resolves the host assemblies from the host's folder.
				var setup = new AppDomainSetup { ApplicationBase = System.IO.Path.GetDirectoryName( typeof( RemoteHost ).Assembly.Location ) };
				var domain = AppDomain.CreateDomain( applicationInfo.Name, null, setup );
				var resolver = (AssemblyResolver) domain.CreateInstanceFromAndUnwrap(
					typeof( AssemblyResolver ).Assembly.Location, typeof( AssemblyResolver ).FullName );
				var host = (RemoteHost) domain.CreateInstanceFromAndUnwrap(
					typeof( RemoteHost ).Assembly.Location, typeof( RemoteHost ).FullName );
				host.RegisterEvents();
				host.Initialize( this.systemUsers, this.ServerVaultDataAccess, CrossDomainExceptionStorage.Local );

				ApplicationBase application = groundLink
					? host.CreateAndInitializeGroundLinkApplication( applicationInfo.AssemblyPath,
						applicationInfo.ApplicationClassName, applicationInfo, operationContext, this.ErrorReporter )
					: host.CreateAndInitializeApplication( applicationInfo.AssemblyPath,
						applicationInfo.ApplicationClassName, applicationInfo, operationContext );
				this.applications[ applicationInfo.Guid ] = Tuple.Create(
					RemoteDomain.ConstructRemoteDomain( domain, resolver, host ), application, applicationInfo );

				return application.Services.Select( s => Tuple.Create( applicationInfo, s.Wrap() ) ).ToList();
			}
		}

		/// <summary>
		/// Loads an application into the host's own domain (a remote host in local mode), for an application that must
		/// share the server's domain, and initializes it.
		/// </summary>
		/// <returns>The application.</returns>
		public ApplicationBase LoadLocalApplication(
			VaultApplicationInfo applicationInfo, MFilesAPI.Vault permanentVault, IServerAccess serverAccess, OperationContext operationContext )
		{
			using( this.ApplicationLock.Write() )
			{
				applicationInfo.PermanentVault = permanentVault;
				applicationInfo.ServerAccess = serverAccess;
				var host = new RemoteHost();
				host.InitializeLocal();
				var application = host.CreateAndInitializeApplication( applicationInfo.AssemblyPath, applicationInfo.ApplicationClassName,
					applicationInfo, operationContext );
				this.applications[ applicationInfo.Guid ] = Tuple.Create(
					RemoteDomain.ConstructRemoteDomain( AppDomain.CurrentDomain, new AssemblyResolver(), host ), application, applicationInfo );
				return application;
			}
		}

		/// <summary>
		/// Gets the remote domain of a loaded application, or null.
		/// </summary>
		public RemoteDomain GetRemoteDomainByApplicationGuid( Guid applicationGuid )
		{
			using( this.ApplicationLock.Read() )
			{
				return this.applications.TryGetValue( applicationGuid, out var entry ) ? entry.Item1 : null;
			}
		}

		/// <summary>
		/// Uninitializes the applications and unloads their domains.
		/// </summary>
		public void Dispose()
		{
			using( this.ApplicationLock.Write() )
			{
				foreach( var entry in this.applications.Values )
				{
					try
					{
						entry.Item2.Uninitialize( new OperationContext(), entry.Item3 );
					}
					catch( Exception e )
					{
						this.ErrorReporter.ReportError( entry.Item3.Name, e );
					}
					entry.Item1.Dispose();
					// Mono crashes (SIGSEGV) when the process goes on after unloading such a domain,
					// so there the domains stay until the process ends.
					if( entry.Item1.AppDomain != AppDomain.CurrentDomain && ! RunsOnMono )
						AppDomain.Unload( entry.Item1.AppDomain );
				}
				this.applications.Clear();
			}
		}

		/// <summary>
		/// True when the process runs on Mono.
		/// </summary>
		private static readonly bool RunsOnMono = Type.GetType( "Mono.Runtime" ) != null;

		/// <summary>
		/// The host lives as long as the server keeps it.
		/// </summary>
		public override object InitializeLifetimeService() => null;
	}
}
