using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
	/// <summary>
	/// Implements a client sponsor.
	/// </summary>
	/// <remarks>
	/// For more information, see: http://msdn2.microsoft.com/en-us/library/z7ytk0a1.aspx.
	/// </remarks>
	[Serializable]
	public class Sponsor
		: ISponsor, IDisposable
	{
		/// <summary>
		/// List of current leases being sponsored.
		/// </summary>
		public List<ILease> Leases { get; } =new List<ILease>();

		private object LeasesLock { get; } = new object();

		#region Destructors

		/// <summary>
		/// Destructor.
		/// </summary>
		~Sponsor()
		{
			this.Dispose( false );
		}

		#endregion

		#region Methods

		/// <summary>
		/// Register an object to be sponsored.
		/// </summary>
		public void Register( MarshalByRefObject reference )
		{
			if ( null == reference )
			{
				return;
			}

			// Get the lease for the object and register with it.
			ILease lease = (ILease)RemotingServices.GetLifetimeService( reference );
			if ( null == lease )
			{
				return;
			}

			lease.Register( this );
			lock ( this.LeasesLock )
			{
				this.Leases.Add( lease );
			}
		}

		/// <summary>
		/// Unregister an object as being sponsored.
		/// </summary>
		public void Unregister( MarshalByRefObject reference )
		{
			if ( null == reference )
			{
				return;
			}

			ILease lease = (ILease)RemotingServices.GetLifetimeService( reference );
			
			try
			{
				lease.Unregister( this );
			}
			catch ( AppDomainUnloadedException )
			{
				//Can happen if other appdomains already shut down.
			}
			catch ( RemotingException )
			{
				//Throws this if we can't connect - remoted appdomains down.
			}

			lock ( this.LeasesLock )
			{
				this.Leases.Remove( lease );
			}
		}

		/// <summary>
		/// Returns a TimeSpan indicating the amount of time by which the lease should be renewed.
		/// </summary>
		public TimeSpan Renewal( ILease lease )
		{
			return lease.InitialLeaseTime;
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Virtual dispose logic.
		/// </summary>
		protected virtual void Dispose( bool isDisposing )
		{
			lock ( this.LeasesLock )
			{
				foreach ( ILease lease in this.Leases )
				{
					try
					{
						lease.Unregister( this );
					}
					catch ( AppDomainUnloadedException )
					{
					}
					catch ( RemotingException )
					{
					}
				}
				this.Leases.Clear();
			}
		}

		/// <summary>
		/// IDisposable dispose implementation.
		/// </summary>
		public void Dispose()
		{
			this.Dispose( true );
			GC.SuppressFinalize( this );
		}

		#endregion
	}
}
