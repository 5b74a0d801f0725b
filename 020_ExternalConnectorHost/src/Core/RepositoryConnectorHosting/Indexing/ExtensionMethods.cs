/*
 * Removes duplicates by object identity from an indexed list, keeping one element per identity,
 * for both crawler results and crawler identity lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	[DataContract()]
	internal static class ExtensionMethods
	{
		internal static IEnumerable<TResultObject> GetUniqueResults<TResultObject>(this IReadOnlyList<TResultObject> results)
			where TResultObject : IndexingResult
		{
			return results
				.GetUniqueObjectsStable(result => result.ObjectIdentity);
		}

		/// <summary>
		/// Later indices overwrite earlier ones in the map, so for input [A1, B, A2] where A1 and
		/// A2 share identity A, the yielded elements are A2 and B. The method is a lazy iterator,
		/// so the map is rebuilt on each enumeration.
		/// </summary>
		internal static IEnumerable<TObject> GetUniqueObjectsStable<TObject>(this IReadOnlyList<TObject> objects, Func<TObject, CyviRel.Extensibility.ExternalRepositories.ObjectVersionIdentity> getIdentity)
		{
			var uniques = new Dictionary<CyviRel.Extensibility.ExternalRepositories.ObjectIdentity, int>(CyviRel.Extensibility.ExternalRepositories.ObjectIdentity.EqualityComparer);
			for (int i = 0; i < objects.Count; ++i)
				uniques[getIdentity(objects[i])] = i;

			foreach (var index in uniques.Values)
				yield return objects[index];
		}
	}
}
