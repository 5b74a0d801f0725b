using System;

namespace CyviRel.Extensibility.AtomicIntelligenceProvider
{
	/// <summary>
	/// A provider that can also be addressed by a name of its own.
	/// </summary>
	public interface IAtomicIntelligenceProvider
	{
		string NameAsAtomicProvider { get; }
	}
}
