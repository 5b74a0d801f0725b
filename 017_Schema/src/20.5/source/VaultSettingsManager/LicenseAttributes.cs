using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using System.Reflection;

namespace CyviRel.VaultSettingsManager
{
    /// <summary>
    /// An attribute that generates a schema member only if a related product feature is licensed.
    /// </summary>
    public class LicenseAttribute : System.Attribute, MFiles.VAF.Configuration.ISchemaMemberControlAttribute
    {
        /// <summary>
        /// The product feature required to show the schema member
        /// </summary>
        private ProductFeature ProductFeature { get; set; }

        public LicenseAttribute(ProductFeature productFeature)
        {
            this.ProductFeature = productFeature;
        }

        public bool CanGenerateMember(MemberInfo member, IConfigurationRequestContext configurationRequestContext)
        {
            return ((VaultSettingRequestContext)configurationRequestContext).IsLicenseValid(this.ProductFeature);
        }
    }

    /// <summary>
    /// An attribute that generates a schema member only if a product feature is not licensed.
    /// </summary>
    public class NoLicenseAttribute : System.Attribute, MFiles.VAF.Configuration.ISchemaMemberControlAttribute
    {
        /// <summary>
        /// The product feature that must not be licensed to generate the schema member
        /// </summary>
        private ProductFeature ProductFeature { get; set; }

        public NoLicenseAttribute(ProductFeature productFeature)
        {
            this.ProductFeature = productFeature;
        }

        public bool CanGenerateMember(MemberInfo member, IConfigurationRequestContext configurationRequestContext)
        {
            return !((VaultSettingRequestContext)configurationRequestContext).IsLicenseValid(this.ProductFeature);
        }
    }
}
