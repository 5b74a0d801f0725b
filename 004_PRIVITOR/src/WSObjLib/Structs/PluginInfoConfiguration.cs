/*
 * Copies a plugin's settings into plain properties and two dictionaries, one for the configuration
 * values and one for where those values came from. The configuration's "protocol" value is also
 * copied to Protocol.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MFilesAPI;

namespace BriviNor.Structs
{
  public class PluginInfoConfiguration
  {

    public PluginInfoConfiguration(PluginInfo pluginInfo)
    {
      this.Name = pluginInfo.Name;
      this.IsDefault=pluginInfo.IsDefault;
      this.AssemblyName = pluginInfo.AssemblyName;
      this.BridgeClassName = pluginInfo.BridgeClassName;
      this.IsScopeIndependent = pluginInfo.IsScopeIndependent;

      // Keys ignore case, so two configuration names that differ only in case make Add throw.
      this.Configuration = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      foreach (string item in pluginInfo.Configuration.Names)
      {
        this.Configuration.Add(item.ToString(), pluginInfo.Configuration.get_Value(item).ToString());
      }

      this.ConfigurationSource = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      foreach (string item in pluginInfo.ConfigurationSource.Names)
      {
        this.ConfigurationSource.Add(item.ToString(), pluginInfo.ConfigurationSource.get_Value(item).ToString());
      }

      // Protocol stays null when the configuration has no "protocol" entry.
      if(pluginInfo.Configuration.Contains("protocol"))
      {
        this.Protocol = pluginInfo.Configuration.get_Value("protocol").ToString();
      }

    }

    public string Name { get; set; }
    public bool IsDefault { get; set; }
    public string AssemblyName { get; set; }
    public string BridgeClassName { get; set; }
    public bool IsScopeIndependent { get; set; }
    public string Protocol { get; set; }
    public Dictionary<string, string> Configuration { get; set; }
    public Dictionary<string, string> ConfigurationSource { get; set; }


  }
}
