using BriviNor.Utils;
using PRIVITOR.Utils;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace BriviNor.Registry
{
	/// <summary>
	/// Provides a facility for storing and reading metadatacard UI data in the windows registry. 
	/// </summary>
    public class UIDataForMetadatacard : RegistryAccessBase
	{
        /// <summary>
        /// Creates a new instance of <see cref="UIDataForMetadatacard" />.
        /// </summary>
        /// <param name="context">The M-Files core-level logic context.</param>
        public UIDataForMetadatacard(MivaLia.LogicContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Writes the UI data state for the client certificate group.
        /// </summary>
        /// <param name="key">The key name of the data.</param>
        /// <param name="state">The value to be recorded.</param>
        public void WriteUIData(string key, bool state)
		{
			lock (this.LogicContext.VaultUserRegistryLock)
			{
				using (RegKey regKey = this.OpenVaultUserKey("Metadatacard"))
				{
					regKey.SetValue(key , state, RegistryValueKind.DWord);
				}
			}
		}

        /// <summary>
        /// Reads the UI data state for the client certificate group.
        /// </summary>
        /// <param name="key">The key name of the data.</param>
        /// <returns>The state of the category. If there is no value recorded to the user for the key, true would be returned.</returns>
        public object GetUIData(string key)
		{
			var regKey = this.OpenVaultUserKey("Metadatacard");
			var value = regKey.GetValue(key);

			if (value != null)
			{
				return value;
			}
			else
			{
				return regKey.GetValue(key, true);
			}
		}
	}
}
