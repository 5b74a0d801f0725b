/*
 * Wraps a list of found items for return to callers; CreateEmpty gives a result holding a fresh
 * empty list rather than null.
 */
namespace CyviRel.ExternalConnectorHost
{
	using System.Collections.Generic;
	using MFCommon = CyviRel.Common.Types;

	/// <summary>
	/// A container class for the returned collection.
	/// </summary>
	public class ItemSearchResult
    {
        public static ItemSearchResult CreateEmpty()
        {
            return new ItemSearchResult(new List<MFCommon.ItemInfo>());
        }

        public ItemSearchResult(List<CyviRel.Common.Types.ItemInfo> foundItems)
        {
            // The list reference is stored as passed, not copied.
            this.FoundItems = foundItems;
        }

        public List<CyviRel.Common.Types.ItemInfo> FoundItems { get; }
    }
}
