/*
 * Base class for mapping between a settings object described by TSource and a JSON document stored
 * as a named value under Namespace and a subclass-specific Key. Loading reads through
 * NamedValueStorage and keeps the text in CachedJson, which later calls return without rereading.
 * Maps are generated from TSource and Name by a JsonMapGenerator whose custom mappers include the
 * attribute-driven proxy. The source-to-target map converts source JSON into the stored layout,
 * and its reverse fills source JSON from stored values. PopulateTargetValues copies _Sections from
 * CachedJson, so a load must happen before it.
 */
using System;
using System.Linq;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.JsonMapping.Mappers;
using MFilesAPI;
namespace CyviRel.VaultSettingsManager
{
    public abstract class JsonTarget<TSource>
    {
        public MFilesAPI.Vault Vault { get; private set; }
        public NamedValueStorage NamedValueStorage { get; private set; }
        /// <summary>
        /// Once set to a non-blank value, every load returns it without reading storage again; this
        /// class never resets it.
        /// </summary>
        public string CachedJson { get; protected set; }
        public JsonTarget(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }
            this.Vault = vault;
            this.NamedValueStorage = namedValueStorage;
        }
        public abstract string Name { get; }
        public abstract string Key { get; }
        /// <summary>
        /// All targets use this storage type and Namespace; only Key differs between them.
        /// </summary>
        public const MFilesAPI.MFNamedValueType Type = (MFilesAPI.MFNamedValueType)8;
        public const string Namespace = "M-Files.Settings";

        public virtual string LoadJson()
        {
            return LoadJsonInternal();            
        }
		private string LoadJsonInternal()
		{
			// A cached "{}" also counts as loaded, so a missing value is not looked up again.
			if (!string.IsNullOrWhiteSpace(this.CachedJson)) {
				return this.CachedJson;
			}
			string sourceJson = null;
			MFilesAPI.NamedValues nvar = this.NamedValueStorage.GetNamedValues(JsonTarget<TSource>.Type, JsonTarget<TSource>.Namespace);
			if (nvar.Contains(this.Key))
			{
				sourceJson = (nvar[this.Key] as string);
			}
			if (string.IsNullOrWhiteSpace(sourceJson))
			{
				// A missing, non-string or blank value becomes an empty object, so JObject.Parse
				// always gets valid input.
				sourceJson = "{}";
			}
			CachedJson = sourceJson;
			return sourceJson;
        }

        protected virtual string LoadJsonWithBackwardCompatibility()
        {
            string json = this.CachedJson;
			if (!string.IsNullOrWhiteSpace(json)) {
				return json;
			}
			// This call also caches its result, so when nothing is found under MFServerSettings
			// the method returns "{}".
			var legacyJson = this.LoadJsonInternal();
			// The legacy namespace is only consulted when the current one gave nothing, and the
			// early return above means this happens only if no load has run before on this
			// instance.
			if (legacyJson == "{}") {
				MFilesAPI.NamedValues nvar = this.NamedValueStorage.GetNamedValues(JsonTarget<TSource>.Type, "MFServerSettings");
				if (nvar.Contains(this.Key))
				{
					string sourceJson = nvar[this.Key] as string;
					if (!string.IsNullOrWhiteSpace(sourceJson))
                    {
                        CachedJson = sourceJson;
					}
				}
			}

            return CachedJson;
		}

        public virtual Newtonsoft.Json.Linq.JObject LoadTarget(string json = null)
        {
            if (json == null)
            {
                json = this.LoadJson();
            }
            return JObject.Parse(json);
        }

        public virtual JObject PopulateSourceValues(Newtonsoft.Json.Linq.JObject source, Newtonsoft.Json.Linq.JObject target = null)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (target == null)
            {
                target = LoadTarget();
            }
            var reverseMap = this.GetTargetToSourceMap();
            // Works on a clone, so the caller's source object is left unchanged and only the copy
            // receives the values mapped from target.
            var sourceClone = (JObject)source.DeepClone();
            reverseMap.MapAllValues(target, sourceClone);
            return sourceClone;
        }

        public virtual string GetTargetJson(Newtonsoft.Json.Linq.JObject source)
        {
            return PopulateTargetValues(source).ToString();
        }

        public virtual Newtonsoft.Json.Linq.JObject PopulateTargetValues(Newtonsoft.Json.Linq.JObject source, Newtonsoft.Json.Linq.JObject target = null)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // The target is cloned as well, so neither input is modified.
            var json = (target == null) ? new JObject() : (JObject)target.DeepClone();
            var map = this.GetSourceToTargetMap();
            map.MapAllValues(source, json);

            // Requires CachedJson to have been loaded; JObject.Add throws if the result already
            // has a _Sections property.
            var sections = JObject.Parse(CachedJson).GetValue("_Sections");
            json.Add("_Sections", sections);
            return json;
        }

        /// <summary>
        /// Generates Guids for array elements that are mapped into different fields.
        /// </summary>
        /// <returns>Returns whether modifications were done or not.</returns>
        public virtual bool GenerateMissingArrayElementGuids(JObject configurationJson)
        {
            bool modified = false;
            var map = this.GetSourceToTargetMap();
            foreach (var elm in map)
            {
                // Only converters of exactly ArrayElementGuidMapper count; subclasses are skipped.
                if (elm.Converter == null || elm.Converter.GetType() != typeof(ArrayElementGuidMapper))
                {
                    continue;
                }
                // Splits the source path into parent and last segment, e.g. segments A, B and Id
                // give parent "A.B" and value name "Id".
                var pathParts = JsonPathInfo.GetSegments(elm.SourcePath);
                var parentPath = string.Join(".", pathParts.Take(pathParts.Length - 1));
                var valueName = pathParts.Last();

                var pathInfo = new JsonPathInfo(parentPath);
                var tokens = pathInfo.SelectMatchingTokens(configurationJson);

                foreach (var token in tokens)
                {
                    if (token.Type != JTokenType.Object)
                    {
                        continue;
                    }
                    var obj = (JObject)token;
                    var val = obj.Property(valueName);
                    // Missing, non-string and empty values get a fresh Guid written into
                    // configurationJson in place; any non-empty string, even whitespace, is kept.
                    if (val == null || val.Value.Type != JTokenType.String || val.Value.Value<string>() == string.Empty)
                    {
                        obj[valueName] = new JValue(Guid.NewGuid().ToString());
                        modified = true;
                    }
                }
            }

            return modified;
        }

        /// <summary>
        /// The map generator that should be used by this mapping.
        /// </summary>
        /// <returns></returns>
        protected virtual JsonMapGenerator GetMapGenerator()
        {
            // A new generator and new mapper instances are built on every call, and the vault is
            // passed to the mappers that take it.
            return new JsonMapGenerator
            {
                CustomMappers =
                {
					new JsonValueMapperProxy(this.Vault),
                    new MFIdentifierToIDMapper(this.Vault),
                    new FlagsObjectMapper(),
                    new EnumMapper(),
                    new ObjectToArrayMapper()
                }
            };
        }

        /// <summary>
        /// The source-to-target map to use by this mapping.
        /// </summary>
        /// <returns>
        /// The source-to-target map.
        /// </returns>
        protected virtual JsonMap GetSourceToTargetMap()
        {
            // The map is regenerated on every call rather than cached.
            return this.GetMapGenerator().Generate(typeof(TSource), this.Name);
        }

		/// <summary>
		/// The target-to-source map to use by this mapping.
		/// </summary>
		/// <returns>
		/// The target-to-source map.
		/// </returns>
		protected virtual JsonMap GetTargetToSourceMap()
        {
            // Built by reversing the source-to-target map, so an override of GetSourceToTargetMap
            // changes both directions.
            return this.GetSourceToTargetMap().CreateReverseMap();
        }

    }
}
