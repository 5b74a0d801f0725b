/*
 * Attributes and a proxy mapper that let settings schema members control whether they are
 * generated and which JSON value mapper converts them. FeatureAttribute gates a member on a static
 * boolean flag read by reflection. JsonValueMapperAttribute names a mapper type for a member or
 * type, optionally limited to one mapping target. JsonValueMapperProxy, registered as a custom
 * mapper, finds that attribute at mapping time, creates the mapper, and gives it the vault when it
 * needs one.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;

namespace CyviRel.VaultSettingsManager
{
    public class FeatureAttribute : System.Attribute, MFiles.VAF.Configuration.ISchemaMemberControlAttribute
    {
        /// <summary>
        /// The feature property name on the MFiles.Common.FlaggedFeatures.Server class
        /// </summary>
        public string Feature { get; private set; }

        public FeatureAttribute(string feature)
        {
            this.Feature = feature;
        }

        public bool CanGenerateMember(MemberInfo member, IConfigurationRequestContext configurationRequestContext)
        {
            bool flag = false;
            // Looks up a public static property named by Feature; if it is missing or not bool,
            // the member is not generated.
            PropertyInfo property = typeof(CyviRel.Common.FlaggedFeatures.Server).GetProperty(this.Feature, BindingFlags.Static | BindingFlags.Public);
            if (property != null && property.PropertyType == typeof(bool)) {
                flag = (bool)property.GetValue(null, null);
            }
            return flag;
        }
    }

    public class JsonValueMapperAttribute : System.Attribute
    {
        public Type Mapper { get; private set; }
        /// <summary>
        /// A null Target matches any mapping target; otherwise it must equal the
        /// JsonMappingAttribute's Target.
        /// </summary>
        public string Target { get; set; }
        /// <summary>
        /// Validation runs when the attribute is constructed, that is when attributes are read by
        /// reflection, so a bad mapper type fails there rather than during mapping.
        /// </summary>
        public JsonValueMapperAttribute(Type mapper, string target = null)
        {
            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }
            if (!mapper.GetInterfaces().Contains(typeof(IJsonValueMapper)))
            {
                throw new System.ArgumentException("Type must implement IJsonValueMapper.");
            }
            // A parameterless constructor is required because the proxy creates mappers with
            // Activator.CreateInstance.
            if (mapper.GetConstructor(Type.EmptyTypes) == null)
            {
                throw new System.ArgumentException("Type must implement a parameterless constructor.");
            }
            this.Mapper = mapper;
            this.Target = target;
        }
    }
    public class JsonValueMapperProxy : IJsonValueMapper
    {
        public MFilesAPI.Vault Vault { get; private set; }
        public JsonValueMapperProxy(MFilesAPI.Vault vault)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }
            this.Vault = vault;
        }

        public bool CanMap(DataMemberInfo dm, JsonMappingAttribute mapAttr)
        {
            return this.FindTargetMapperType(dm, mapAttr) != null;
        }
        public JsonValueMapping CreateMapping(DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping)
        {
            // Repeats the lookup done by CanMap; if no mapper type is found,
            // Activator.CreateInstance receives null and throws, so this only works after CanMap
            // returned true.
            var mapper = (IJsonValueMapper)Activator.CreateInstance(this.FindTargetMapperType(dm, mapAttr));
			// Vault-dependent mappers are created without arguments, so the vault is injected here
			// before the mapping is built.
			if (mapper is IVaultDependentJsonValueMapper)
			{
                ((IVaultDependentJsonValueMapper)mapper).Vault = this.Vault;
            }
            return mapper.CreateMapping(dm, mapAttr, mapping);
        }

		public Type FindTargetMapperType(DataMemberInfo dm, JsonMappingAttribute mapAttr)
        {
            // Member attributes take precedence over type attributes; within each set, the first
            // attribute whose Target matches wins.
            foreach (var mct in dm.GetAttributes<JsonValueMapperAttribute>()) {
                if (mct.Target == null || mct.Target == mapAttr.Target)
                {
                    return mct.Mapper;
                }
            }
            // Attributes declared directly on the member's underlying type are consulted next,
            // without inherited ones.
            var dtr = (JsonValueMapperAttribute[])dm.UnderlyingType.GetCustomAttributes(typeof(JsonValueMapperAttribute), false);
            if (dtr != null)
            {
                foreach (var mct in dtr)
                {
                    if (mct.Target == null || mct.Target == mapAttr.Target)
                    {
                        return mct.Mapper;
                    }
                }
            }
            return null;
        }
    }

}
