using System;
using System.Reflection;

namespace BriviNor
{
	/// <summary>
	/// Information about a REST action method invocation and its context.
	/// </summary>
	public class RestActionInfo
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="method">The method invoked.</param>
		/// <param name="constructor">The constructor of the object instance in which to call the method.</param>
		/// <param name="vault">If this was a vault-specific request, the vault on which the request was made.  Otherwise, <c>null</c>.</param>
		public RestActionInfo(MethodInfo method, ConstructorInfo constructor, Guid? vault)
		{
			this.Method = method;
			this.TypeConstructor = constructor;
			this.Vault = vault;
		}

		/// <summary>
		/// The constructor of the object instance in which to call the method.
		/// </summary>
		public ConstructorInfo TypeConstructor
		{
			get;
			protected set;
		}

		/// <summary>
		/// The method invoked.
		/// </summary>
		public MethodInfo Method
		{
			get;
			protected set;
		}

		/// <summary>
		/// If this was a vault-specific request, the vault on which the request was made.  Otherwise, <c>null</c>.
		/// </summary>
		public Guid? Vault
		{
			get;
			protected set;
		}
	}
}
