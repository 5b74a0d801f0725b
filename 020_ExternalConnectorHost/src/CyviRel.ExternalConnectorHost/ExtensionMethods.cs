/*
 * Expands one search result item into one indexing record per file, copying the item's score,
 * object id, destroyed flag and timestamp into each record.
 */
using System.Collections.Generic;
using System.Linq;
using MFCommon = CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost
{
	internal static class ExtensionMethods
	{
		internal static IEnumerable<MFCommon.FileInfoForFIX> GetAsFileInfoForFix(this MFCommon.SearchResultsItem item, bool destroyed, MFCommon.LogicalTimestamp timestamp, bool includeAllFileIds)
		{
			MFCommon.FileIdCollection allFileIds;
			// Built once and shared by every yielded record: either all of the item's file ids or
			// an empty collection.
			if (includeAllFileIds)
				allFileIds = new MFCommon.FileIdCollection(item.Files.Select(f => f.FileVersion.FileId).ToList());
			else
				allFileIds = new MFCommon.FileIdCollection();

			foreach (var file in item.Files)
			{
				// Records are yielded lazily, so none is built until the caller enumerates, and
				// the score is narrowed to float.
				yield return new MFCommon.FileInfoForFIX()
				{
					ObjFileVersion = new MFCommon.ObjFileVer(item.ObjectLevelInfo.ObjID, file.FileVersion),
					Destroyed = destroyed,
					OldestExtension = file.Extension,
					RelativeRelevanceScore = (float)item.Score,
					LogicalSize = file.Size,
					AllFiles = allFileIds,
					LogicalVersion = timestamp,
					ObjectData = new MFCommon.ObjectVersionExWithProperties(item, new MFCommon.PropertyValueCollection(), null),
					LastModifiedForIndexing = MFCommon.Constants.ZeroFileTimeUtc,
					RepositoryPath = null
				};
			}
		}
	}
}
