namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MFiles.VAF.Configuration;
	using MFiles.VAF.Configuration.JsonEditor;
	using MFilesAPI;
	using MFiles.VAF.Configuration.JsonMapping;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	
	/// <summary>
	/// Converter for BeforeReturnViewTriggeringNode class.
	/// </summary>
	public class BeforeReturnViewConverter : MFiles.VAF.Configuration.JsonMapping.IJsonValueConverter
	{
		public MFilesAPI.Vault Vault { get; private set; }
		
		public BeforeReturnViewConverter(MFilesAPI.Vault vault)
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
			var beforeProperty = (JProperty)targetValue.Parent;
			JObject afterObject = (JObject)beforeProperty.Parent;
			
			// Check input.
			if(targetValue.Type != JTokenType.Object ||
				((JObject)targetValue).Count < 1)
			{
				// No "before" property, remove empty overrides structure.
				beforeProperty.Remove();
				return;
			}
			
			afterObject[(beforeProperty.Name + "-Original")] = targetValue;

			var aoep = JsonConvert.DeserializeObject<BeforeReturnViewTriggeringNode>(sourceValue.ToString());
			if (!aoep.Mode.HasValue || aoep.Mode == BeforeReturnViewTriggerMode.Always)
			{
				afterObject[beforeProperty.Name] = new JArray();
				return;
			}
			else if (aoep.Mode == BeforeReturnViewTriggerMode.Never)
			{
				afterObject[beforeProperty.Name] = new JArray(-1);
				return;
			}
			else
			{
				// Get target array.
				var specificTargetValues = new JArray();
				if (null != aoep.SpecificViews)
					foreach (MFIdentifier mfi in aoep.SpecificViews)
						if (mfi.Resolve(this.Vault, typeof(View), false).IsResolved)
							specificTargetValues.Add(mfi.ID);

				if (specificTargetValues.Count > 0)
					afterObject[beforeProperty.Name] = specificTargetValues;
				else
					// In case all unresolved, return Never.
					afterObject[beforeProperty.Name] = new JArray(-1);
			}
		}
		
		public IJsonValueConverter Invert()
		{
			return new CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering.BeforeReturnViewReverseConverter(this.Vault);
		}
	}
}
