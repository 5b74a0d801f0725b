using MFilesAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace BriviNor.Structs
{
	/// <summary>
	/// Serializable struct for Associated Property Defs
	/// </summary>
	[Serializable]
	public class AssociatedPropertyDef
	{
		/// <summary>
		/// The propertydef for thit struct
		/// </summary>
		public int PropertyDef;
		/// <summary>
		/// Whether the property is required or not.
		/// Defaults to false.
		/// </summary>
		[DefaultValue(false)]
		public bool Required;

		/// <summary>
		/// Creates an AssociatedPropertyDef from ann MFiles.AssociatedPropertyDef
		/// </summary>
		/// <param name="def"></param>
		public AssociatedPropertyDef(MFilesAPI.AssociatedPropertyDef def)
		{
			PropertyDef = def.PropertyDef;
			Required = def.Required;
		}

		public AssociatedPropertyDef()
		{
		}
		
		/// <summary>
		/// Static Method to parse an MFiles.AssociatedPropertyDefs into an array of structs.
		/// </summary>
		/// <param name="collection">MFiles.AssociatedPropertyDefs</param>
		/// <returns>AssociatedPropertyDef[] array</returns>
		public static AssociatedPropertyDef[] ParseCollection(AssociatedPropertyDefs collection)
		{
			List<AssociatedPropertyDef> propDefs = new List<AssociatedPropertyDef>();
			foreach (MFilesAPI.AssociatedPropertyDef def in collection)
			{
				propDefs.Add(new AssociatedPropertyDef(def));
				if (Marshal.IsComObject(def)) Marshal.ReleaseComObject(def);
			}
			return propDefs.ToArray();
		}
	}
}
