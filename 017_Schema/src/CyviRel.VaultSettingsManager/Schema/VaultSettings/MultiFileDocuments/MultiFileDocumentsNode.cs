/*
 * Holds the Multi-File Documents list of primary-file definitions and checks it. Validate walks
 * that list and returns error findings for items that have a class but no file name filters. It
 * also returns a single error when class IDs are not distinct across the list.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.MultiFileDocuments.PrimaryFiles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.MultiFileDocuments
{
	/// <summary>
	/// Top-level node for "MultiFileDocuments" settings.
	/// </summary>
	[DataContract]
	public class MultiFileDocumentsNode
	{
		/// <summary>
		/// Validates the settings
		/// </summary>
		public IEnumerable<ValidationFinding> Validate()
		{
			// Findings collect here and are returned even when empty, so a caller always gets a
			// sequence.
			var findings = new List<ValidationFinding>();

			// Distinct class IDs of the items that have a class; the duplicate check compares this
			// set's size with the item count.
			var classIds = new HashSet<int>();
			// A 1-based item number used in messages: the first item is reported as (1).
			uint i = 0;
			foreach (var node in this.PrimaryFiles)
			{
				++i;
				// Items without a class skip both the filter check and the ID set.
				if (node.Class != null) 
				{
					classIds.Add(node.Class.ID);

					// A classed item with no filters gets its own error, so three such items yield
					// three findings.
					if (node.Filters.Count == 0)
					{
						var m = string.Format("Item {0} in the {1} collection does not have any file name filters specified. Primary file can not be resolved for the class {2}.", i, nameof(PrimaryFiles), node.Class.Alias);

						ValidationFinding finding = new ValidationFinding(
							ValidationFindingType.Error,
							$"Multi-File Documents / {nameof(PrimaryFiles)} ({i})",
							m
						);

						findings.Add(finding);
					}
				}
			}

			// Example: classes 5, 5, 7 give the set {5, 7}, so 2 ≠ 3 and one error is added. An
			// item with no class also leaves the set smaller than the list, so it triggers this
			// finding too. An empty list gives 0 = 0 and no finding.
			if (classIds.Count != this.PrimaryFiles.Count)
			{
				var m = string.Format("Document class may exist only once in the {0} collection of Multi-File Documents settings.", nameof(PrimaryFiles));

				ValidationFinding finding = new ValidationFinding(
					ValidationFindingType.Error,
					$"Multi-File Documents / {nameof(PrimaryFiles)}",
					m
				);

				findings.Add(finding);
			}

			return findings;
		}

		/// <summary>
		/// Collection of primary files definitions.
		/// </summary>
		[DataMember(Name = "primaryFiles", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			ChildName = "$$$__ChildLabel",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "MultiFileDocuments_PrimaryFiles"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.AdminPluginRead)]
		public List<PrimaryFilesNode> PrimaryFiles { get; private set; } = new List<PrimaryFilesNode>();
	}
}
