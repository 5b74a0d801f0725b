using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// The base class of a vault application: the host creates it in the application's own AppDomain
	/// and calls it across the domain boundary.
	/// </summary>
	public abstract class ApplicationBase : MarshalByRefObject, IApplication
	{
		/// <summary>
		/// The services that the application offers to the host.
		/// </summary>
		public virtual IEnumerable<IService> Services => new IService[0];

		public virtual void Initialize(IOperationContext operationContext, IApplicationContext applicationContext)
		{
		}

		public virtual void Reinitialize(IOperationContext operationContext, IApplicationContext applicationContext)
		{
		}

		public virtual void Uninitialize(IOperationContext operationContext, IApplicationContext applicationContext)
		{
		}

		public virtual void PrepareToStop(IOperationContext operationContext, IApplicationContext applicationContext)
		{
		}

		/// <summary>
		/// The host controls the lifetime of the application, so its remoting lease never expires.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
