/*
 * Rebuilds the editor-side BeforeReturnViewTriggeringNode object from the server's value.
 * ConvertValue climbs from both tokens to their parent properties and objects, uses a saved
 * "-Original" object when the source's sibling holds one, and otherwise decodes the target's
 * integer or array form and writes the result back as a JObject under the target's own property
 * name. Invert returns the forward BeforeReturnViewConverter bound to the same vault.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MFiles.VAF.Configuration;
	using MFiles.VAF.Configuration.JsonEditor;
	using MFilesAPI;
	using MFiles.VAF.Configuration.JsonMapping;
	using Newtonsoft.Json.Linq;
	
	/// <summary>
	/// Reverse-converter for BeforeReturnViewTriggeringNode class.
	/// </summary>
	/// <remarks>Converter from server JSON structure into AFTER JSON structure.</remarks>
	public class BeforeReturnViewReverseConverter : MFiles.VAF.Configuration.JsonMapping.IJsonValueConverter
	{
		/// <summary>
		/// Kept only so that Invert can build the forward converter with the same vault.
		/// </summary>
		public MFilesAPI.Vault Vault { get; private set; }
		
		public BeforeReturnViewReverseConverter(MFilesAPI.Vault vault)
		{
			if (null == vault)
				throw new ArgumentNullException("vault");
			
			this.Vault = vault;
		}
		
		public void ConvertValue(Newtonsoft.Json.Linq.JToken sourceValue, Newtonsoft.Json.Linq.JToken targetValue)
		{			
			// Get source and target tokens.
			// sourceValue: value of the type property holding serialized BeforeReturnViewTriggeringNode.
			// targetValue: "After" property that this converter is attached into.
			// Get parent objects too.
			JProperty beforeProperty = (JProperty)targetValue.Parent;
			JObject afterObject = (JObject)beforeProperty.Parent;
			JProperty afterProperty = (JProperty)sourceValue.Parent;
			JObject afterProperties = (JObject)afterProperty.Parent;

			// Check input.
			JToken originalValue = afterProperties[(afterProperty.Name + "-Original")];
			// A stored original is used only when it is a JSON object; any other token type falls
			// through to decoding.
			if (null != originalValue && originalValue.Type == JTokenType.Object)
			{
				// Set original value if available.
				afterObject[beforeProperty.Name] = originalValue;
				return;
			}
			else
			{
				BeforeReturnViewTriggeringNode aoep = new BeforeReturnViewTriggeringNode();
				if (targetValue.Type == JTokenType.Integer)
				{
					aoep = new BeforeReturnViewTriggeringNode();
					int id = targetValue.Value<int>();
					// -1 means Never; any other integer, for example 12, gives SpecificViews with
					// the single view 12.
					if (id == -1)
					{
						aoep.Mode = BeforeReturnViewTriggerMode.Never;
					}
					else
					{
						aoep.Mode = BeforeReturnViewTriggerMode.SpecificViews;
						aoep.SpecificViews.Clear();
						aoep.SpecificViews.Add((MFIdentifier)id);
					}
				}
				else if (targetValue.Type == JTokenType.Array)
				{
					var jsonArray = (JArray)targetValue;
					// An empty array means Always.
					if (jsonArray.Count < 1)
					{
						aoep.Mode = BeforeReturnViewTriggerMode.Always;
					}
					else
					{
						// Non-integer elements are dropped. A leading -1 switches the mode to
						// Never and is removed, so [-1, 5, 7] gives Never with views 5 and 7,
						// while [5, 7] gives SpecificViews with views 5 and 7.
						var specificViews = (jsonArray)?.Values()?.Where(t => t.Type == JTokenType.Integer)?.Select(t => (MFIdentifier)(int)t)?.ToList();
						aoep.Mode = BeforeReturnViewTriggerMode.SpecificViews;
						if (specificViews.Count > 0 && specificViews[0].ID == -1)
						{
							aoep.Mode = BeforeReturnViewTriggerMode.Never;
							specificViews.RemoveAt(0);
						}
						aoep.SpecificViews.Clear();
						aoep.SpecificViews.AddRange(specificViews);
					}
				}
				// A target that is neither an integer nor an array leaves Mode null and the view
				// list empty in the written object.
				afterObject[beforeProperty.Name] = JObject.FromObject(aoep);
			}
		}
		
		public IJsonValueConverter Invert()
		{
			return new CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering.BeforeReturnViewConverter(this.Vault);
		}
	}
}
