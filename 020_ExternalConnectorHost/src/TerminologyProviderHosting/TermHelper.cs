/*
 * Gathers terms from a thesaurus relative to a base term into one list: an empty base term gives
 * the root terms, otherwise each set relation flag appends that relation's terms.
 */
using System.Collections.Generic;
using System.Linq;

using CyviRel.Extensibility.Terminologies;

namespace CyviRel.ExternalConnectorHost.TerminologyProviderHosting
{
	/// <summary>
	/// Simple helper for retrieving terms.
	/// </summary>
	public class TermHelper
	{
		/// <summary>
		/// Get a list of terms from the thesaurus based on the refernce term / flags.
		/// </summary>
		public static List<Term> GetTerms(string baseTerm, TermRelationFlags flags, IThesaurus thesaurus)
		{
			// A fresh list is returned on every path, so callers never receive null.
			List<Term> retval = new List<Term>();

			// A null base term returns the empty list before the thesaurus or flags are touched.
			if (baseTerm == null)
			{
				return retval;
			}

			// Flags are not consulted here, so an empty base term with null flags still yields the
			// root terms.
			if (baseTerm.Length == 0)
			{
				retval.AddRange(thesaurus.RootTerms);
			}
			else if (flags != null)
			{
				// Terms are appended in sub, super, instance, type, attribute, synonym order, and
				// AddRange keeps any term that appears under several relations; null flags leave
				// the list empty.
				if (flags.HasSubTerms)
				{
					retval.AddRange(thesaurus.GetSubTerms(baseTerm));
				}
				if (flags.HasSuperTerms)
				{
					retval.AddRange(thesaurus.GetSuperTerms(baseTerm));
				}
				if (flags.HasInstanceTerms)
				{
					retval.AddRange(thesaurus.GetInstanceTerms(baseTerm));
				}
				if (flags.HasTypeTerms)
				{
					retval.AddRange(thesaurus.GetTypeTerms(baseTerm));
				}
				if (flags.HasAttributeTerms)
				{
					retval.AddRange(thesaurus.GetAttributeTerms(baseTerm));
				}
				if (flags.HasSynonymTerms)
				{
					retval.AddRange(thesaurus.GetSynonymTerms(baseTerm));
				}
			}

			return retval;
		}
	}
}
