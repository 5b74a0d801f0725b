/*
 * Turns a comma-separated id string in the target JSON back into an array of trimmed string
 * entries, the reverse of MFIdentifiersToCommaSeparatedIdsConverter. If the source carries an
 * original value stored under "-OriginalReferences", that value replaces the target instead, so
 * the references survive a round trip.
 */
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;
using System;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
  [Obsolete("Configuration UI will not be able to represent these values correctly. Use ArrayElementGuidMapper.")]
  public class CommaSeparatedIdsToMFIdentifiersConverter : IJsonValueConverter
  {
    public MFilesAPI.Vault Vault { get; private set; }
    public Type Type { get; private set; }

    public CommaSeparatedIdsToMFIdentifiersConverter(MFilesAPI.Vault vault, Type type)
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
      var helper = new JObjectHelper();

      // If original value was saved make sure to use that instead.
      JToken backup = null;
      // Uses the same name that MFIdentifiersToCommaSeparatedIdsConverter passes to
      // SetOriginalValue; a stored null falls through to the string split below.
      if (helper.TryFindOriginalValue(
        sourceValue, 
        out backup,
        "-OriginalReferences"))
      {
        if (backup.Type != JTokenType.Null)
        {
          helper.ReplaceValue(targetValue, backup);
          return;
        }
      }

      // Just to be sure, also test target value.
      if (targetValue == null || 
        targetValue.Type != JTokenType.String)
      {
        return;
      }

      // Convert to a typed array.
      string ids = targetValue.Value<string>();
      if (String.IsNullOrWhiteSpace(ids))
      { 
        // Leave target value empty.
        return;
      }

      var jArray = new JArray();
      // Entries stay strings and empty pieces are kept: " 12, 7,,x" becomes ["12","7","","x"].
      var splitted = ids.Split(',');
      foreach (var id in splitted)
      {
        var trimmedId = id.Trim();
        jArray.Add(trimmedId);
      }
      helper.ReplaceValue(targetValue, jArray);
    }

    public IJsonValueConverter Invert()
    {
      return new MFIdentifiersToCommaSeparatedIdsConverter(this.Vault, this.Type);
    }
  }
}
