/*
 * Loads, deserializes and validates one VAF configuration object of type TSettings, stored in the
 * vault under a namespace and key. LoadText feeds both Load and the JSON overload of
 * ValidateSettings. That overload passes the deserialized object to the object overload, and
 * IsValid builds on the result. CreateExceptionFinding turns any exception into a single Error
 * finding labeled with Name.
 */
using MFiles.VAF.Configuration;

using MFilesAPI;

using System;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	public class SettingsHelper<TSettings>
		: SecureConfigurationManager<TSettings> where TSettings : class, new()
	{
		/// <summary>
		/// Default user level required to access the settings.
		/// </summary>
		private const SecurityAttribute.UserLevel DefaultSecurityLevel = (SecurityAttribute.UserLevel)4;

		public string Name { get; private set; }

		/// <summary>
		/// Leaves Name null, so findings from an instance built here carry no item name.
		/// </summary>
		protected SettingsHelper()
			: base("FAKE.NAMESPACE", "configuration", DefaultSecurityLevel, null)
		{
		}

		public SettingsHelper(string ns, string key, string name, SecurityAttribute.UserLevel defaultLevel = DefaultSecurityLevel)
			: base(ns, key, defaultLevel, null)
		{
			this.Name = name;
		}

		public override string LoadText(Vault vault)
		{
			var json = Storage.ReadConfigurationData(vault, Namespace, Key);

			// VAF expects some data
			if (string.IsNullOrEmpty(json))
				json = "{}";

			return json;
		}

		public override TSettings Load(Vault vault)
		{
			return Load(vault, true);
		}

		public virtual TSettings Load(Vault vault, bool fallbackToDefault)
		{
			try
			{
				return Deserialize(LoadText(vault));
			}
			catch (Exception)
			{
				// Any failure, whether reading or deserializing, yields a fresh default TSettings
				// when fallback is on. Otherwise the original exception is rethrown with its stack
				// intact.
				if (fallbackToDefault)
					return new TSettings();

				throw;
			}
		}

        public virtual System.Collections.Generic.IEnumerable<ValidationFinding> ValidateSettings(Vault vault, string json = null)
        {
            // The null check sits outside the try, so a missing vault throws instead of becoming a
            // finding.
            if (vault == null)
                throw new ArgumentNullException(nameof(vault));

            try
            {
                // Load the JSON if not provided
                if (json == null)
                    json = LoadText(vault);

                var settings = Deserialize(json);

                return ValidateSettings(vault, settings);
            }
            catch(Exception ex)
            {
                // Unreadable or invalid JSON is reported as one Error finding instead of
                // propagating.
                return new[] { CreateExceptionFinding(ex) };
            }
        }

        /// <summary>
        /// Validates settings and return finding.
        /// </summary>
        /// <param name="vault"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public virtual System.Collections.Generic.IEnumerable<ValidationFinding> ValidateSettings(Vault vault, TSettings settings)
        {
            if (vault == null)
                throw new ArgumentNullException(nameof(vault));

            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            try
            {
                var validator = new MetadataStructureValidator();
                var result = new ValidationResultForValidation();
                validator.ValidateItem(vault, Name, settings, result);

                return result.GetAsValidationFindings(false);
            }
            catch (Exception ex)
            {
                return new[] { CreateExceptionFinding(ex) };
            }
        }

        public virtual bool IsValid(Vault vault, TSettings settings)
        {
            // Warnings count as failures just like errors, and only findings of other types leave
            // the settings valid. Exceptions during validation become Error findings, so they also
            // make this false.
            return !ValidateSettings(vault, settings)
                .Any(f => f.Type == ValidationFindingType.Error || f.Type == ValidationFindingType.Warning);
        }

        public ValidationFinding CreateExceptionFinding(Exception ex)
        {
            return new ValidationFinding(ValidationFindingType.Error, Name, ex.Message + Environment.NewLine + ex.StackTrace);
        }
    }
}
