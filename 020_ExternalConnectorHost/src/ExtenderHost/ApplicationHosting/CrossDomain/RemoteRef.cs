using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
	/// <summary>
	/// Helper methods for creating instances of remote references.
	/// </summary>
	internal static class RemoteRef
	{
		/// <summary>
		/// Wraps an object to manage its lifetime in a remote app domain.
		/// </summary>
		public static RemoteRef<TType> Wrap<TType>( this TType reference )
			where TType : class
		{
			return new RemoteRef<TType>( reference );
		}
	}

	/// <summary>
	/// Manages the lifetime of objects that has been remoted between app domains.
	/// </summary>
	/// <typeparam name="T">Type of the referenced remote object.</typeparam>
	/// <remarks>
	/// The remote reference manages the lifetime of the referenced object with the use of weak references and a sponsors.
	/// Do remember to call the <see cref="Release"/> method if you no longer need the remote reference, or remote objects managed by it.
	/// </remarks>
	public class RemoteRef<T>

		where T : class
	{
		/// <summary>
		/// Provides access to the target remote object.
		/// </summary>
		public T Target { get; private set; }

		/// <summary>
		/// Indicates whether the remote object is sponsored (if it is remoted and if it a tracked reference.)
		/// </summary>
		public bool IsSponsored => this.sponsor != null && this.sponsor.IsActive;

		/// <summary>
		/// Provides access to the sponsor, for debugging purposes.
		/// </summary>
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public ISponsor TargetSponsor => this.sponsor;
		// A sponsor object used to keep the remote reference alive while the remote object is alive.
		private readonly Sponsor sponsor;

		/// <summary>
		/// Initializes a the lifetime manager for a remote reference with the given target reference.
		/// </summary>
		/// <param name="target"> The target object.</param>
		public RemoteRef( T target )
		{
			if ( ReferenceEquals( target, this ) )
			{
				throw new ArgumentException();
			}

			// We need to track this reference so we can pass it to the sponsor.
			this.Target = target;

			var remoteRef = target as MarshalByRefObject;
			var lease = remoteRef?.GetLifetimeService() as ILease;
			if ( lease != null )
			{
				this.sponsor = new Sponsor( new WeakReference( this ), lease );
			}
			else
			{
				// We don't need to track it, since it doesn't have a lease.
				GC.SuppressFinalize( this );
			}
		}

		/// <summary>
		/// Finalizer for the <see cref="RemoteRef{T}"/> that calls <see cref="Release"/> for safety - incase it hasn't been called.
		/// </summary>
		~RemoteRef()
		{
			Task.Run( () => this.Release() );
		}

		/// <summary>
		/// Releases the reference from the remoting lease.
		/// </summary>
		public void Release()
		{
			// Release sponsor (before removing reference to the remoted object.)
			this.sponsor?.Release();

			// Since we've already released, we don't want our destructor to be called.
			GC.SuppressFinalize( this );

			// Free remote reference.
			this.Target = null;
		}

		/// <summary>
		/// Implements a sponsor class that will keep a lease on an object alive. 
		/// </summary>
		public class Sponsor
				: MarshalByRefObject, ISponsor
		{
			private readonly WeakReference remoteRefHandle;
			private ILease targetLease;

			/// <summary>
			/// Indicates whether the sponsorship is still active (the actual object is still sponsored.)
			/// </summary>
			public bool IsActive => this.targetLease != null;

			/// <summary>
			/// Constructs a new instance of <see cref="Sponsor" /> class.
			/// </summary>
			/// <param name="remoteRefHandle">
			/// A <see cref="WeakReference{T}" /> for the remote reference that is being managed by this
			/// sponsor.
			/// </param>
			/// <param name="targetLease"> The lease on the remote object.</param>
			public Sponsor( WeakReference remoteRefHandle, ILease targetLease )
			{
				if ( remoteRefHandle == null )
				{
					throw new ArgumentNullException( nameof(remoteRefHandle) );
				}

				if ( !remoteRefHandle.IsAlive )
				{
					throw new ArgumentException( "WeakReference not alive." );
				}

				if ( targetLease == null )
				{
					throw new ArgumentNullException(nameof(targetLease));
				}

				this.remoteRefHandle = remoteRefHandle;
				this.targetLease = targetLease;

				// Register a reference to the system so it doesn't die.
				this.targetLease.Register( this );
			}

			/// <summary>
			/// Extends the <see cref="MarshalByRefObject.InitializeLifetimeService"/> method to also keep the object alive
			/// after the lease expires.
			/// </summary>
			public override Object InitializeLifetimeService()
			{
				var lease = (ILease)base.InitializeLifetimeService();
				lease?.Register( this );

				return lease;
			}

			/// <summary>
			/// Releases the registered lease, and itself from keeping the lease alive.
			/// </summary>
			public void Release()
			{
				this.SafeUnregister( this.targetLease );
				this.targetLease = null;
				this.SafeUnregister( this.GetLifetimeService() as ILease );
			}

			/// <summary>
			/// Unregisters this method from the lease without allowing and exception to propagate.
			/// </summary>
			/// <param name="lease"> The lease to unregister this sponsor from.</param>
			private void SafeUnregister( ILease lease )
			{
				try
				{
					lease?.Unregister( this );
				}
				catch (Exception)
				{
				}
			}

			/// <summary>
			/// Implements <see cref="ISponsor.Renewal" />.
			/// </summary>
			public TimeSpan Renewal( ILease lease )
			{
				// If the sponsorship has been released or the remote reference is gone,
				// stop renewing the lease.
				if ( this.targetLease == null ||
						 !this.remoteRefHandle.IsAlive )
				{
					// May (or may not) have been unregistered already.
					if ( ReferenceEquals( this.targetLease, lease ) )
					{
						this.targetLease = null;
					}

					this.Release();
					return TimeSpan.Zero;
				}

				return lease.InitialLeaseTime;
			}
		}
	}
}
