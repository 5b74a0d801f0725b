/*
 * Turns an array of vault element references in the target JSON into one comma-separated string of
 * numeric ids, resolving each one through MFIdentiferResolver against the vault and the element
 * Type given at construction. The unconverted source is stored with it under "-OriginalReferences"
 * so that CommaSeparatedIdsToMFIdentifiersConverter can restore the references.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Collections.Generic;
using System;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
  [Obsolete("Configuration UI will not be able to represent these values correctly. Use ArrayElementGuidMapper.")]
  public class MFIdentifiersToCommaSeparatedIdsConverter : IJsonValueConverter
  {
    public MFilesAPI.Vault Vault { get; private set; }
    public Type Type { get; private set; }

    public MFIdentifiersToCommaSeparatedIdsConverter(MFilesAPI.Vault vault, Type type)
    {
      if (vault == null)
        throw new ArgumentNullException(nameof(vault));
      if (type == null)
        throw new ArgumentNullException(nameof(type));

      this.Vault = vault;
      this.Type = type;
    }

    public void ConvertValue(JToken sourceValue, JToken targetValue)
    {
      if (targetValue == null ||
        targetValue.Type != JTokenType.Array)
      {
        return;
      }

      var resolver = new MFIdentiferResolver(this.Vault);
      var results = new List<string>();
      foreach (JToken v in (JArray)targetValue)
      {
        int value;
        // Integers pass through, strings are resolved, and anything else becomes -1; for example
        // [5, true] gives "5,-1", and an empty array gives an empty string.
        if (v.Type == JTokenType.Integer)
          value = v.Value<int>();
        else if (v.Type == JTokenType.String)
          value = resolver.Resolve(this.Type, (MFIdentifier)v.Value<string>());
        else
          value = -1;
        results.Add(value.ToString());
      }
      string resultingString = String.Join(",", results);

      // Envelope the original value and set it to the target value.
      var jh = new JObjectHelper();
      // Stored before the replace, under the same name the reverse converter looks up.
      jh.SetOriginalValue(
        targetValue,
        sourceValue,
        "-OriginalReferences");

      jh.ReplaceValue(targetValue, resultingString);
    }

    public IJsonValueConverter Invert()
    {
      return new CommaSeparatedIdsToMFIdentifiersConverter(this.Vault, this.Type);
    }
  }
}
