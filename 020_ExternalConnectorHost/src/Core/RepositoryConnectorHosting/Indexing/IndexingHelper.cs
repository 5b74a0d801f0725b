/*
 * Deduplicates crawler results by object identity, keeping the first result for each identity.
 * Every duplicate is reported both as a warning through the host's error reporter and in the trace
 * log. Trace output is nested with Indent and Unindent calls that must balance: two levels are
 * opened at the first duplicate, and all of them are closed before the trace is flushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Provides static utility methods for indexing.
	/// </summary>
	public static class IndexingHelper
	{
		/// <summary>
		/// Makes sure that the list contains only unique results.
		/// </summary>
		/// <typeparam name="TResultObject">Type of the result objects.</typeparam>
		/// <param name="results"></param>
		/// <param name="connectionId"></param>
		/// <param name="loggingOptions"></param>
		/// <param name="host"></param>
		/// <returns></returns>
		public static IReadOnlyList<TResultObject> EnsureUniqueResults<TResultObject>(
			IReadOnlyList<TResultObject> results,
			string connectionId,
			CyviRel.Extensibility.ExternalRepositories.LoggingOptions loggingOptions,
			RepositoryConnectorHost host)
			where TResultObject : IndexingResult
		{
			var uniques = new Dictionary<CyviRel.Extensibility.ExternalRepositories.ObjectIdentity, TResultObject>(CyviRel.Extensibility.ExternalRepositories.ObjectIdentity.EqualityComparer);
			var originalCount = results.Count;
			// Set after the first duplicate so that the trace headers and the final summary are
			// written only once.
			var tracedDuplicates = false;
			foreach (var result in results)
			{
				var exists = uniques.ContainsKey(result.ObjectIdentity);
				if (exists)
				{
					// One warning is written per duplicate. Its last count is the number of unique
					// results collected so far, not the final total.
					host.ApplicationHost.ErrorReporter.ReportWarning(connectionId,
						string.Format(ErrorStrings.CrawlerReturnedDuplicate,
						host.GetVaultGuid(),
						result.ObjectIdentity,
						originalCount,
						uniques.Count));

					if (!tracedDuplicates)
					{
						var vaultGuid = host.GetVaultGuid().Replace("{", "").Replace("}", "");
						CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.TraceError(loggingOptions, connectionId, $"Crawler of the vault \"{vaultGuid}\" returned a duplicate.");
						CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Indent();
						CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.TraceError(loggingOptions, connectionId, "Duplicates from the crawler:");
						CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Indent();
					}
					CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.TraceError(loggingOptions, connectionId, result.ObjectIdentity);
					tracedDuplicates = true;
				}
				else
				{
					// Only the first result for an identity is stored; later duplicates are
					// reported and discarded.
					uniques[result.ObjectIdentity] = result;
				}
			}
			if (tracedDuplicates)
			{
				// Closes the inner duplicates level and writes the unique list one level in. The
				// two Unindent calls below then close the remaining levels, leaving the trace
				// indentation where it started.
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Unindent();
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.TraceError(loggingOptions, connectionId, "Unique objects from the crawler:");
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Indent();
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.TraceErrors(loggingOptions, connectionId, uniques.Keys);
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Unindent();
				host.ApplicationHost.ErrorReporter.ReportWarning(connectionId,
					string.Format(ErrorStrings.CrawlerReturnedDuplicatesSummary,
					host.GetVaultGuid(),
					originalCount,
					results.Count));

				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Unindent();
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.Unindent();
				CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.TraceHelper.TryFlush(connectionId, host.ApplicationHost.ErrorReporter);
			}
			// A different count means duplicates were removed, so a new list is returned;
			// otherwise the caller gets the same instance back. For [A, B, A] the new list has 2
			// items.
			if (uniques.Count != results.Count)
				return uniques.Values.ToList();
			return results;
		}

	}
}
