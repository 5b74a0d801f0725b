using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Terminologies
{
	/// <summary>
	/// A thesaurus: terms and their relations.
	/// </summary>
	public interface IThesaurus
	{
		IEnumerable<Term> RootTerms { get; }

		IEnumerable<Term> GetSubTerms(string term);

		IEnumerable<Term> GetSuperTerms(string term);

		IEnumerable<Term> GetInstanceTerms(string term);

		IEnumerable<Term> GetTypeTerms(string term);

		IEnumerable<Term> GetAttributeTerms(string term);

		IEnumerable<Term> GetSynonymTerms(string term);
	}
}
