/*
 * Holds one page of results with a flag saying whether more exist, and can reorder ObjectVersion
 * results by one property fetched from the vault in a single batch call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVITOR.Comparers;
using MivaLia;
using MFilesAPI;

namespace BriviNor.Structs
{
    public class Results<TType>
    {
        public TType[] Items;
        public bool MoreResults;
        
        public Results(IEnumerable<TType> items, bool moreResults)
        {
            Items = items.ToArray();
            MoreResults = moreResults;
        }

        /// <summary>
        /// Throws unless TType is ObjectVersion or derives from it. It builds an ObjVers list in
        /// Items order, fetches every object's properties in one call, and sorts the pairs with
        /// PropertyValuesComparer keyed on sortBy.
        /// </summary>
        public void SortByProperty(int sortBy, LogicContext logicContext)
        {
            if (!typeof (ObjectVersion).IsAssignableFrom(typeof (TType)))
            {
                throw new InvalidOperationException("Sorting can only be done for ObjectVersion results");
            }

            var oovs = Items.Cast<ObjectVersion>().Select(ov => ov.ObjVer);

            var objVers = new ObjVersClass();

            foreach (var oov in oovs)           
            {
                objVers.Add(-1, oov.toMFType());
            }

            var gpopertiesOfMultipleObjects = logicContext.Vault.ObjectPropertyOperations.GetPropertiesOfMultipleObjects(objVers);

            var itemsWithProperties = Items.
                Select((t, i) => new Tuple<ObjectVersion, PropertyValues>((ObjectVersion)((object)t), gpopertiesOfMultipleObjects[i + 1]));

            var sorted =
                itemsWithProperties.OrderBy(t => t.Item2, new PropertyValuesComparer(sortBy));

            Items = sorted.Select(t => t.Item1).Cast<TType>().ToArray();
        }
    }
}
