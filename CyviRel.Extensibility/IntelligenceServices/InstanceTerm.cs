using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// A term that stands for one value list item.
	/// </summary>
	[Serializable]
	public class InstanceTerm
	{
		public string Term { get; set; }

		public int ItemId { get; set; }

		/// <summary>
		/// The value list item as a lookup value.
		/// </summary>
		public MFilesAPI.TypedValue GetValue(MFilesAPI.Vault vault)
		{
			var value = new MFilesAPI.TypedValue();
			value.SetValue(MFilesAPI.MFDataType.MFDatatypeLookup, this.ItemId);
			return value;
		}
	}
}
