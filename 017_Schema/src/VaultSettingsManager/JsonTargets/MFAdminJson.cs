/*
 * Passes the admin UI JSON through unchanged in both directions. When source values are populated,
 * it also compares the incoming source with the stored target and records the result in
 * SourcesMatch and the stripped stored target in OriginalSource.
 */
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.VaultSettingsManager.JsonTargets
{
  public class MFAdminJson : 
    JsonTarget<VaultSettingsSchema>
  {
    public override string Name => "MFAdminJson";
    public override string Key => "ui";
    /// <summary>
    /// Stays null until PopulateSourceValues has run.
    /// </summary>
    public bool? SourcesMatch { get; private set; }
    public JObject OriginalSource { get; private set; }


    public MFAdminJson(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage)
      : base(vault, namedValueStorage)
    { }

    public override string LoadJson()
    {
      return base.LoadJsonWithBackwardCompatibility();
    }

    public override JObject PopulateTargetValues(JObject source, JObject target = null)
    {
      if (source == null)
        throw new ArgumentNullException(nameof(source));
      // A target passed here would be discarded, since the source itself is returned as the
      // target.
      if (target != null)
        throw new ArgumentException(@"target should be null.");

      return source;
    }

    public override JObject PopulateSourceValues(JObject source, JObject target = null)
    {
      if (source == null)
        throw new ArgumentNullException(nameof(source));

      OriginalSource = StripEmptyObjectsRecurse(LoadTarget()); 
      // Empty objects are stripped first so that {} placeholders in the stored JSON do not make
      // otherwise equal documents differ.
      SourcesMatch = JToken.DeepEquals(OriginalSource, source);
      return source;
    }

    protected override JsonMapGenerator GetMapGenerator() => throw new NotSupportedException();
    protected override JsonMap GetSourceToTargetMap() => throw new NotSupportedException();
    protected override JsonMap GetTargetToSourceMap() => throw new NotSupportedException();

    /// <summary>
    /// While constructing the target JSON "on the fly" the admin tool adds empty
    /// node where null values would be. This function removes them.
    ///
    /// "signInMethods": {}
    /// </summary>
    protected JObject StripEmptyObjectsRecurse(JObject jObj)
    {
      jObj = (JObject)jObj.DeepClone();

      // Repeats because removing an empty object can empty its parent: {"a":{"b":{}}} loses "b" on
      // the first pass, "a" on the second, and the third pass finds nothing and stops.
      while (true)
      {
        var empties = new List<JProperty>();
        
        foreach (JToken descendant in jObj.SelectTokens(@"..*"))
        {
          // Only objects that are a property's value qualify, so empty objects inside arrays and
          // the root itself are kept.
          if (descendant.Type == JTokenType.Object &&
            !((JObject)descendant).Properties().Any() &&
            descendant.Parent != null &&
            descendant.Parent.Type == JTokenType.Property)
          {
            empties.Add((JProperty)descendant.Parent);
          }
        }

        if (empties.Count < 1)
          break;

        // Removal waits until the scan is done, so the tree is not changed while SelectTokens is
        // still walking it.
        foreach (var e in empties)
          e.Remove();
      }

      return jObj;
    }
  }
}
