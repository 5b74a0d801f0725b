using CyviRel.Common;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace CyviRel.VaultSettingsManager.JsonTargets
{
  public class RegistryJson : JsonTarget<VaultSettingsSchema>
  {
    private const string PersistentFlagNamespace = "M-Files.Settings.Client";
    private const MFNamedValueType PersistentFlagNvsType = MFNamedValueType.MFUserData;
    private const string DeployNamespace = "M-Files.Core.Client.Settings";
    private const MFNamedValueType DeployNvsType = MFNamedValueType.MFAdminConfiguration;
    private const string BackupNamespace = "M-Files.Core.Client.Settings.Backup";
    private const MFNamedValueType BackupNvsType = MFNamedValueType.MFAdminConfiguration;

    private const string EnabledKey = "Enabled";
    private const string InitializedKey = "Initialized";
    private const string ConfigurationKey = "$configuration";
    private const string ClearValuesKey = "$clear-all";
    private const string PreserveValuesKey = "Preserve-Values";

    private PersistentStorage cachedSettings;

    public override string Name => "RegistryJson";
    public override string Key => "registry";

    public RegistryJson(Vault vault, NamedValueStorage namedValueStorage)
      : base(vault, namedValueStorage)
    { }

    #region Read JSON

    public override string LoadJson()
    {
      var json = base.LoadJson();

      if (FlaggedFeatures.Server.F5494_ClientSettings && !GetPersistentStorage().Initialized)
      {
        // Read values directly from deployed configuration, if there is no in-memory cache.
        var deployedValues = ReadFromDeployed();
        if (deployedValues.HasValues)
        {
          var current = JObject.Parse(json);

          // Populate the values based on XML, which will be later
          // replaced by the deployed values (see below).
          current.Merge(deployedValues, new JsonMergeSettings()
          {
            MergeArrayHandling = MergeArrayHandling.Concat,
            MergeNullValueHandling = MergeNullValueHandling.Ignore
          });

          json = current.ToString(Newtonsoft.Json.Formatting.Indented);
          CachedJson = json;
        }
      }

      return json;
    }

    private JObject ReadFromDeployed()
    {
      var configuration = new JObject();
      var mergeSettings = new JsonMergeSettings()
      {
        MergeArrayHandling = MergeArrayHandling.Concat,
        MergeNullValueHandling = MergeNullValueHandling.Ignore
      };

      var values = NamedValueStorage.GetNamedValues(DeployNvsType, DeployNamespace);
      foreach (string name in values.Names)
      {
        if (name.StartsWith("_") || name == ClearValuesKey)
          continue;

        var json = values[name] as string;
        if (!String.IsNullOrWhiteSpace(json) && TryParseJson(json, out JObject jObj))
        {
          configuration.Merge(jObj, mergeSettings);
        }
      }

      return configuration;
    }

    #endregion Read JSON

    #region Populate values from JSON

    public override JObject PopulateSourceValues(JObject source, JObject target = null)
    {
      var newSource = base.PopulateSourceValues(source, target);

      PersistentStorage cachedSettings = GetPersistentStorage();
      if (cachedSettings.Enabled.HasValue)
      {
        // To make the UI work correctly, set the value stored in the
        // registry also in the temp configuration JSON.
        var jh = new JObjectHelper();
        jh.SetValue(newSource, "$.client.enabled", new JValue(cachedSettings.Enabled.Value));
      }

      return newSource;
    }

    #endregion
    #region Get JSON & populate values in storage

    public override string GetTargetJson(JObject source)
    {
      var populated = PopulateTargetValues(source);
      var json = populated.ToString(Newtonsoft.Json.Formatting.Indented);

      if (FlaggedFeatures.Server.F5494_ClientSettings)
      {
        // Check if the user has enabled the persistent storage.
        var sourceClient = source.ToObject<VaultSettingsSchema>();
        bool enabled = sourceClient?.Client?.Enabled == true;
        PersistentStorage storage = GetPersistentStorage();
        if (storage.Initialized || enabled)
        {
          // Write persistent storage for the mode but only if the user
          // wants to enable persistent mode or it was previously
          // enabled.

          var persistentFlags = new NamedValues();
          persistentFlags[InitializedKey] = "true";
          persistentFlags[EnabledKey] = enabled ? "true" : "false";

          NamedValueStorage.SetNamedValues(
            PersistentFlagNvsType,
            PersistentFlagNamespace,
            persistentFlags);

          // Deploy or remove DWORD values in persistent storage
          Deploy(
            deploy: enabled,
            firstTime: !storage.Initialized,
            json: json);

          // Update the cache.
          storage.Initialized = true;
          storage.Enabled = sourceClient?.Client?.Enabled;
        }
      }

      return json;
    }

    /// <summary>
    /// Deploy or remove DWORD values in persistent storage.
    /// </summary>
    /// <param name="deploy">Enables (<c>true</c> / deploy) or disables (<c>false</c>
    /// / remove) persistent storage.</param>
    /// <param name="firstTime">If <c>true</c> this is the first deploy and the
    /// application should backup existing values before overwriting them.</param>
    /// <param name="json">Configuration</param>
    private void Deploy(bool deploy, bool firstTime, string json)
    {
      if (deploy)
      {
        // Enable persistent storage.

        if (firstTime)
        {
          // First deploy; backup existing values
          NamedValues backup = NamedValueStorage.GetNamedValues(DeployNvsType, DeployNamespace);
          NamedValueStorage.SetNamedValues(BackupNvsType, BackupNamespace, backup);

          // Now remove all values
          var removeList = new Strings();
          foreach (string name in backup.Names)
          {
            if (!name.StartsWith("_"))
              removeList.Add(-1, name);
          }
          NamedValueStorage.RemoveNamedValues(DeployNvsType, DeployNamespace, removeList);
        }

        // Store the cleaning instructions in a separate value. They will
        // be read on next application startup.
        var values = new NamedValues();
        values[ClearValuesKey] = GetClearValuesConfiguration();
        values[ConfigurationKey] = json;

        // Store the configuration
        NamedValueStorage.SetNamedValues(DeployNvsType, DeployNamespace, values);
      }
      else
      {
        // Disable persistent storage.

        var removeList = new Strings();
        removeList.Add(-1, ConfigurationKey);
        removeList.Add(-1, ClearValuesKey);
        NamedValueStorage.RemoveNamedValues(DeployNvsType, DeployNamespace, removeList);
      }
    }

    #endregion Get JSON & populate values in storage

    #region Helper methods

    private bool TryParseJson(string json, out JObject obj)
    {
      try
      {
        obj = JObject.Parse(json);
        return true;
      }
      catch (Exception)
      {
        obj = null;
        return false;
      }
    }

    private PersistentStorage GetPersistentStorage()
    {
      if (cachedSettings != null)
        return cachedSettings;

      cachedSettings = new PersistentStorage();

      if (FlaggedFeatures.Server.F5494_ClientSettings)
      {
        // Check if Persistent Mode has been enabled.

        var values = NamedValueStorage.GetNamedValues(
          PersistentFlagNvsType,
          PersistentFlagNamespace);

        if (values.Contains(EnabledKey) == true)
        {
          if (Boolean.TryParse((string)values[EnabledKey], out bool v))
          {
            cachedSettings.Enabled = v;
          }
        }

        if (values.Contains(InitializedKey) == true)
        {
          if (Boolean.TryParse((string)values[InitializedKey], out bool v) && v == true)
          {
            cachedSettings.Initialized = true;
          }
        }

        if (values.Contains(PreserveValuesKey) == true)
        {
          cachedSettings.PreserveValues = (string)values[PreserveValuesKey];
        }
      }

      return cachedSettings;
    }

    /// <summary>
    /// Gets a configuration containing values that should be cleared when the
    /// service starts in handover (= persistent) mode. The values to preserve
    /// are read from the persistent flag storage.
    /// </summary>
    private string GetClearValuesConfiguration()
    {
      var jh = new JObjectHelper();

      PersistentStorage pstorage = GetPersistentStorage();

      // If the values are not available, do not attempt to preserve anything.
      JObject valuesToPreserve = null;
      if (!String.IsNullOrWhiteSpace(pstorage.PreserveValues))
      {
        try
        {
          valuesToPreserve = JObject.Parse(pstorage.PreserveValues);
        }
        catch (Exception e)
        {
          throw new Exception($"Failed to parse preserve-value configuration.\nNamespace: {PersistentFlagNamespace}\nKey: {PreserveValuesKey}", e);
        }
      }

      var configuration = new JObject();

      var map = GetSourceToTargetMap();
      foreach (JsonValueMapping vm in map)
      {
        // Resolve parameters to see if this possibly belongs to a dictionary.
        var parameters = JsonPathInfo.ResolvePlaceholders(vm.TargetPath);
        if (parameters.Count == 0)
        {
          var valuePath = vm.TargetPath;
          if (CanClear(valuesToPreserve, valuePath))
          {
            jh.SetValue(configuration, valuePath, JValue.CreateNull());
          }
          continue;
        }
        else
        {
          // If it has placeholders, only clear children if the
          // setting also allows to do that.
          // Example: $.client.account\DeletionProtected should not
          // be enough to clear parent
          //          client.account
          //          client.account.[@.client.account].configuration

          int minParameterIndex = parameters.Keys.Min();
          var ancestorPath = JsonPathInfo.GetSegments(vm.TargetPath).Take(minParameterIndex).ToArray();

          var path = String.Join(".", ancestorPath.Take(minParameterIndex));
          var valuePath = path + @"\DELETE_KEY_RECURSIVELY";

          if (CanClear(valuesToPreserve, path) && CanClear(valuesToPreserve, valuePath))
          {
            jh.SetValue(configuration, valuePath, new JObject());
          }
        }
      }

      return configuration.ToString(Newtonsoft.Json.Formatting.Indented);
    }

    private bool CanClear(JObject valuesToPreserve, string path)
    {
      if (valuesToPreserve == null)
        return true;

      var valueToken = valuesToPreserve.SelectToken(path);
      if (valueToken == null)
        return true;

      return !(
        valueToken.Type == JTokenType.Boolean &&
        valueToken.Value<bool>());
    }

    #endregion Helper methods

    /// <summary>
    /// This storage contains addtional entries in the persistent storage
    /// which cannot be saved to the JSON file.
    /// </summary>
    private class PersistentStorage
    {
      /// <summary>
      /// If set, indicates whether or not the persistent storage is enabled.
      /// </summary>
      public bool? Enabled { get; set; }

      /// <summary>
      /// If set, the persistent storage has been initialized once.
      /// </summary>
      public bool Initialized { get; set; }

      /// <summary>
      /// Contains settings which should be preserved, when switching to handover mode.
      /// </summary>
      public string PreserveValues { get; set; }
    }
  }
}
