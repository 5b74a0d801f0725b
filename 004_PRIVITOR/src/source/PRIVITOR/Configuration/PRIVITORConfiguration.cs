using System.Configuration;

namespace PRIVITOR.Configuration
{
    /// <summary>
    /// The section "mfiles/mfiles.privitor" of web.config: applications the site serves from its own folders.
    /// &lt;mfiles.privitor&gt;&lt;applications&gt;&lt;add applicationPath="..." vaultGuid="..." isInternal="true" /&gt;&lt;/applications&gt;&lt;/mfiles.privitor&gt;
    /// </summary>
    public class PRIVITORConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("applications")]
        [ConfigurationCollection(typeof(MFilesApplicationConfiguration), AddItemName = "add")]
        public MFilesApplicationConfigurationCollection Applications
        {
            get { return (MFilesApplicationConfigurationCollection)this["applications"]; }
        }
    }

    public class MFilesApplicationConfigurationCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new MFilesApplicationConfiguration();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((MFilesApplicationConfiguration)element).ApplicationPath;
        }
    }

    /// <summary>
    /// An application folder, for one vault (or all vaults when no vault is given).
    /// </summary>
    public class MFilesApplicationConfiguration : ConfigurationElement
    {
        [ConfigurationProperty("applicationPath", IsRequired = true, IsKey = true)]
        public string ApplicationPath
        {
            get { return (string)this["applicationPath"]; }
        }

        [ConfigurationProperty("vaultGuid")]
        public string VaultGuid
        {
            get { return (string)this["vaultGuid"]; }
        }

        [ConfigurationProperty("isInternal", DefaultValue = false)]
        public bool IsInternal
        {
            get { return (bool)this["isInternal"]; }
        }
    }
}
