/*
 * Reads an assembly file's public key through a reflection-only load, callable across application
 * domains.
 */
using System;
using System.Reflection;

namespace AssemblyLoader
{
	public class Tester : MarshalByRefObject
	{
		public Tester()
		{
		}

		public byte[] LoadPublicKey(string filename)
		{
			return Assembly.ReflectionOnlyLoadFrom(filename).GetName().GetPublicKey();
		}
	}
}
