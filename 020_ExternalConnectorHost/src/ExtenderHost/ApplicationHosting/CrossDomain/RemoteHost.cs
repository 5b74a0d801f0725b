using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Net;
using CyviRel.Common;
using CyviRel.Common.Types;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.Hosting.Common;
using CyviRel.Extensibility.Hosting.Common.Exceptions;
using CyviRel.ExternalConnectorHost.GroundLink.GroundAgent;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
	/// <summary>
	/// A remotely accessible class that manages the host app domain.
	/// </summary>
	public class RemoteHost
			: MarshalByRefObject
	{
		/// <summary>
		/// Reference to the exception storage in a remote app domain.
		/// </summary>
		public RemoteRef<CrossDomainExceptionStorage> ExceptionStorage { get; protected set; }

        /// <summary>
        /// Indicates whether this host is local (non-remote).
        /// </summary>
        public bool IsLocal { get; protected set; }

        /// <summary>
        /// Tracks whether the handler for serializing exceptions is already running.
        /// </summary>
        public ThreadLocal<bool> SerializingLastException { get; set; } = new ThreadLocal<bool>(() => false);

		/// <summary>
		/// Registeres events during the initialization of the remote domain.
		/// </summary>
		public void RegisterEvents()
		{
			AppDomain.CurrentDomain.FirstChanceException += this.SerializeLastException;
		}

		private void SerializeLastException( object sender, FirstChanceExceptionEventArgs eventArgs )
		{
			try
			{
				// Reentrancy check: We know that this method will trigger exceptions, at least when logging,
				// so we want to make sure that we're not recursively trying to serialize exceptions.
				if ( this.SerializingLastException.Value )
				{
					// We're already serializing an exception - return immediately.
					return;
				}

				// Reentrancy check: We know that this method will trigger exceptions, at least when logging,
				// so we want to make sure that we're not recursively trying to serialize exceptions.
				this.SerializingLastException.Value = true;

				try
				{
					var stackTrace = new HostSerializableStackTrace( 1, true );

					if( eventArgs.Exception.Data[ "__stacktrace" ] == null )
					{
						eventArgs.Exception.Data[ "__stacktrace" ] = stackTrace.GetStackTrace();
					}

					var formatter = new BinaryFormatter( new ExceptionSurrogateSelector(), new StreamingContext(StreamingContextStates.CrossAppDomain) );
					formatter.Binder = new ExceptionBinder();
					var attrs = Attribute.GetCustomAttributes( eventArgs.Exception.GetType() );
					Exception exceptionToSerialize;
					if ( HostExceptionHelper.HasNonSerializableException( eventArgs.Exception ) )
					{
						exceptionToSerialize = HostExceptionHelper.ConvertToAppDomainSafeException( eventArgs.Exception );
					}
					else
					{
						exceptionToSerialize = eventArgs.Exception;
					}

					var ms = new MemoryStream();
					formatter.Serialize( ms, exceptionToSerialize );
					ms.Position = 0;
					var data = ms.ToArray();

					// We need to serialize our own object to be sure we don't see
					// exceptions both on the client and the server when
					// actually these exceptions can't be serialized.
					this.ExceptionStorage.Target.Set( new ExceptionFrame( data, stackTrace ) );
				}
				catch
				{
					// The exception could not be serialized; clear the stored frame.
					this.ExceptionStorage.Target.Set( null );
				}
				finally
				{
					this.SerializingLastException.Value = false;
				}
			} 
			catch
			{
			}
		}

        /// <summary>
        /// A factory function that allows us to create correctly wrapped applications (e.g. ground application wrapper).
        /// </summary>
        internal ApplicationBase CreateAndInitializeApplication(string appInfoAssemblyPath, string appInfoApplicationClassName,
            IApplicationContext applicationContext, OperationContext operationContext )
        {
            var rawApplication =
                Assembly.LoadFrom( appInfoAssemblyPath ).CreateInstance( appInfoApplicationClassName );
            var application = ApplicationBaseProxy.WrapAsNeeded( rawApplication );
            application.Initialize( operationContext, applicationContext );
            return application;
        }

        /// <summary>
        /// A factory function that allows us to create a correctly wrapped (e.g. ground application wrapper)
        /// version of the CyviRel.GroundLink.GroundApplication
        /// </summary>
        internal ApplicationBase CreateAndInitializeGroundLinkApplication( string appInfoAssemblyPath, string appInfoApplicationClassName, IApplicationContext applicationContext, OperationContext operationContext, ProviderErrorReporting errorReporter )
        {
            var rawApplication = new GroundApplicationFactory( appInfoAssemblyPath, appInfoApplicationClassName );
			ApplicationBase application;
			if( FlaggedFeatures.Server.F25539_GroundLinkForServiceFabricAndMultiServer )
			{
				application = new GroundApplicationWrapperMultiServer(rawApplication, null);
			}
			else
			{
				application = new GroundApplicationWrapper( rawApplication, errorReporter, null, null, null, true );
			}


            application.Initialize( operationContext, applicationContext );
            return application;
        }

        /// <summary>
        /// Initializes a newly created remote domain.
        /// </summary>
        /// <param name="systemUsers">The system users.</param>
		/// <param name="serverVaultDataAccess">The <see cref="IServerVaultDataAccess"/> for the host application domain, used to open server application vaults across appdomains</param>
		/// <param name="exceptionStorage"> The exception storage object (in the calling host.)</param>
        internal void Initialize( CallInformation[] systemUsers, IServerVaultDataAccess serverVaultDataAccess, CrossDomainExceptionStorage exceptionStorage )
		{
            CallContext.InitializeSystemContexts( systemUsers, serverVaultDataAccess );
			this.ExceptionStorage = RemoteRef.Wrap( exceptionStorage );
			ServicePointManager.DefaultConnectionLimit = 100;
		    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
		}

        /// <summary>
        /// If the remote domain is running locally, we need to initialize a few things only.
        /// </summary>
        internal void InitializeLocal()
		{
			// Set local flag.
			this.IsLocal = true;
		}
	}
}
