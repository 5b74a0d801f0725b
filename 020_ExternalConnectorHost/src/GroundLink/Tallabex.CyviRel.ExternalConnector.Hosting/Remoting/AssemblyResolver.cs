/*
 * Lets the runtime reuse an already loaded copy of three named assemblies when a bind for them
 * fails. Enable and Disable attach and detach the AssemblyResolve handler, and the Enabled flag
 * keeps it from being added twice. The handler searches the current AppDomain's loaded assemblies
 * by simple name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
    internal static class GroundLinkAssemblyResolver
    {
		public static bool Enabled { get; private set; } = false;

        // Assemblies to load from memory
        static readonly string[] assembliesToLoad =
        {
            "CyviRel.ExternalConnectorHost",
            "CyviRel.Extensibility",
            "MFiles.VAF.Configuration",
        };

		public static void Enable()
		{
			if( Enabled )
				return;

			AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;
			Enabled = true;
		}

		public static void Disable()
		{
			if( !Enabled )
				return;

			AppDomain.CurrentDomain.AssemblyResolve -= AssemblyResolve;
			Enabled = false;
		}

		/// <summary>
		/// AssemblyResolve event handler.
		/// </summary>
		private static Assembly AssemblyResolve(object sender, ResolveEventArgs eventArgs)
        {
            Assembly result = null;

            var assemblyName = new AssemblyName(eventArgs.Name);

            if (!assembliesToLoad.Contains(assemblyName.Name))
                return result;

            var allAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in allAssemblies)
            {
                // Compares simple names only, so a loaded copy with a different version, culture
                // or public key token still satisfies the request. Returning null for anything
                // else lets the normal bind failure stand.
                if (string.Compare(assembly.GetName().Name, assemblyName.Name) == 0)
                {
                    result = assembly;
                    break;
                }
            }

            return result;
        }
    }
}
