using System;
using System.Linq;
using System.Reflection;

namespace CyviRel.Common.Definitions
{
	/// <summary>
	/// Created in an application's AppDomain: resolves an assembly that the domain asks for by name with the one that
	/// the domain has already loaded (e.g. from the application's folder), so that types from it can be used by name.
	/// </summary>
	public class AssemblyResolver : MarshalByRefObject
	{
		public AssemblyResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve += ResolveLoadedAssembly;
		}

		/// <summary>
		/// The host controls the lifetime of the resolver.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		private static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
		{
			var name = new AssemblyName(args.Name).Name;
			return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
		}
	}
}
