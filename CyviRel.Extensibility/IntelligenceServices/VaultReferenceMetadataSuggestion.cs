using System;
using CyviRel.Common.Types;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class VaultReferenceMetadataSuggestion : MetadataSuggestion
	{
		/// <summary>
		/// The suggested object by its type and ID in the vault.
		/// </summary>
		public ObjID ObjId { get; set; }

		protected override object SuggestedValue => this.ObjId == null ? null : Tuple.Create(this.ObjId.Type, this.ObjId.ID);
	}
}
