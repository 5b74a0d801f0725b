using System;

namespace CyviRel.Extensibility.Terminologies
{
	/// <summary>
	/// The terms that a repository connection or an intelligence service knows.
	/// </summary>
	public interface ITerminology
	{
		IThesaurus Thesaurus { get; }
	}
}
