/*
 * Holds icon clues, each pairing a property definition with a value list item, and converts an
 * M-Files clue collection into an array of them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BriviNor.Structs
{
    public class IconClue
    {
        public int PropertyDef;
        public int ValueListItem;

        public IconClue(int propertyDef, int valueListItem)
        {
            this.PropertyDef = propertyDef;
            this.ValueListItem = valueListItem;
        }

        public IconClue()
        {
        }

        /// <summary>
        /// Keeps the source order and returns an empty array for an empty collection.
        /// </summary>
        public static IconClue[] ParseClues(MFilesAPI.PropertyValueIconClues clues)
        {
            List<IconClue> items = new List<IconClue>();
            foreach (MFilesAPI.PropertyValueIconClue clue in clues)
            {
                items.Add(new IconClue(clue.PropertyDef, clue.ValueListItem));
            }
            return items.ToArray();
        }
    }
}
