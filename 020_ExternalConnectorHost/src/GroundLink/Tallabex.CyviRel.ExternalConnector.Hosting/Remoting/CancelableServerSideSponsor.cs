using System;

using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	/// <summary>
	/// Ever-renewing implementation of Lifetime Sponsor for server side object proxies.
	/// </summary>
	public class CancelableServerSideSponsor
		: ISponsor
	{
		/// <summary>Flag if sponsoring is canceled.</summary>
		private bool canceled = false;

		/// <summary>Synchronized hash set of sponsored objects.</summary>
		private readonly HashSet<MarshalByRefObject> sponsoredObjs = new HashSet<MarshalByRefObject>();

		/// <summary>Tells if the object is canceled or running.</summary>
		public bool IsCanceled => canceled;

		/// <summary>
		/// Cancels lease renewment and unregisters from object leases.
		/// </summary>
		public void Cancel()
		{
			lock(sponsoredObjs)
			{
				if(canceled)
					return;

				canceled = true;

				foreach(var marshalByRef in sponsoredObjs)
				{
					ILease lease2 = marshalByRef.GetLifetimeService() as ILease;

					// Lease was initialized
					lease2?.Unregister(this);
				}

				sponsoredObjs.Clear();
			}
		}

		/// <summary>
		/// Registers a local object to sponsor
		/// </summary>
		/// <param name="obj"></param>
		public void Register(object obj)
		{
			if(RemotingServices.IsTransparentProxy(obj))
				throw new ArgumentException("Object must be local.");

			var marshalByRef = obj as MarshalByRefObject;

			if(marshalByRef == null)
				return;

			lock(sponsoredObjs)
			{
				if(canceled)
					throw new InvalidOperationException("Sponsor is canceled.");

				RemotingServices.Marshal(marshalByRef);

				ILease lease = marshalByRef.GetLifetimeService() as ILease;

				if(lease != null)
				{
					// Register for the first time:
					lease.Register(this);
					sponsoredObjs.Add(marshalByRef);
				}
			}
		}

		/// <summary>
		/// Unregisters a sponsored object from lease.
		/// </summary>
		/// <param name="obj"></param>
		public void Unregister(object obj)
		{
			var marshalByRef = obj as MarshalByRefObject;

			if(marshalByRef == null)
				return;

			var lease = marshalByRef.GetLifetimeService() as ILease;

			// Lease was initialized
			lease?.Unregister(this);

            lock (sponsoredObjs)
            {
                sponsoredObjs.Remove(marshalByRef);
            }
        }

		/// <summary>
		/// Renewal of specified lease.
		/// </summary>
		public TimeSpan Renewal( ILease lease )
		{
			if( lease == null )
				throw new ArgumentNullException("lease");

			if( lease.CurrentState != LeaseState.Active )
				throw new InvalidOperationException();

			lock(sponsoredObjs)
			{
				if(canceled)
				{
					lease.Unregister(this);
					return TimeSpan.Zero;
				}

				return lease.InitialLeaseTime;
			}
		}
	}
}
