/*
 * Holds a search expression as plain values and converts it to an M-Files Expression. The property
 * definition and the indirection levels are copied only when they are set; otherwise the new
 * M-Files object keeps its own defaults.
 */
using System.Collections.Generic;

namespace BriviNor.Structs
{
	public class Expression
	{
		public int DataStatusValueType { get; set; }
		public int? DataPropertyValuePropertyDef { get; set; }
		public IEnumerable<PropertyDefOrObjectType> IndirectionLevels { get; set; }

		public MFilesAPI.Expression ToMFType()
		{
			MFilesAPI.Expression exp = new MFilesAPI.Expression();
			// The int is cast directly, so it must match an MFStatusType value.
			exp.DataStatusValueType = (MFilesAPI.MFStatusType)(DataStatusValueType);
			if (DataPropertyValuePropertyDef.HasValue)
			{
				exp.DataPropertyValuePropertyDef = DataPropertyValuePropertyDef.Value;
			}
			if (IndirectionLevels != null)
			{
				exp.IndirectionLevels = PropertyDefOrObjectType.ParseCollection(this.IndirectionLevels);
			}
			return exp;
		}
	}
}
