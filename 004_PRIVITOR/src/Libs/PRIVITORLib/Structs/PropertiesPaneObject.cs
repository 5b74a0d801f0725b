/*
 * Serializable bundle for a properties pane: an extended object version, its property values and
 * its version comments.
 */
using System;
using System.Collections.Generic;

namespace BriviNor.Structs
{
    [Serializable]
	public class PropertiesPaneObject
	{
        public PropertiesPaneObject() { }

        public ExtendedObjectVersion ExtendedObjectVersion { get; set; }

        public PropertyValue[] PropertyValues { get; set; }

		public List<VersionComment> VersionComments { get; set; }
	}
}
