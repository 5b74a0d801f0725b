/*
 * Serializable bundle of an object version's property values and icon clues. The constructor
 * stores the given arrays by reference without copying them.
 */
using System;
using MFilesAPI;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	[Serializable]
	public class PropertiesWithIconClues
	{
		public PropertiesWithIconClues(PropertyValue[] properties, IconClue[] iconClues, ObjVer objVer)
		{
			this.PropertyValues = properties;
            this.IconClues = iconClues;
			this.ObjVer = objVer;
		}
		public PropertiesWithIconClues() { }

		public PropertyValue[] PropertyValues;
        public IconClue[] IconClues;
		public ObjVer ObjVer;
	}
}
