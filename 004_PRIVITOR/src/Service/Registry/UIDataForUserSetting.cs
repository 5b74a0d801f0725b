using BriviNor.Utils;
using PRIVITOR.Utils;
using Microsoft.Win32;

namespace BriviNor.Registry
{
	/// <summary>
	/// Provides a facility for storing and reading user setting UI data in the windows registry.
	/// </summary>
	public class UIDataForUserSetting : RegistryAccessBase
	{
        /// <summary>
		/// The registry key for a given user. Should not start or end with "\".
		/// </summary>
		private string SiteUserKey
		{
			get
			{
				return this.GartanoKey
					+ @"\Users\" + this.LogicContext.Vault.GetUserID();
			}
		}

		/// <summary>
		/// Creates a new instance of <see cref="UIDataForUserSetting" />.
		/// </summary>
		/// <param name="context">The M-Files core-level logic context.</param>
		public UIDataForUserSetting(MivaLia.LogicContext context)
			: base(context)
		{              
        }

		/// <summary>
		/// Writes the UI data state for the user setting.
		/// </summary>
		/// <param name="key">The key name of the data.</param>
		/// <param name="state">The value to be recorded.</param>
		public void WriteUIData(string key, bool state)
        {
			using (RegKey k = CreateKey(this.SiteUserKey))
			{
				k.SetValue(key, state, RegistryValueKind.DWord);
            }
        }

		/// <summary>
		/// Reads the UI data state for the user setting.
		/// </summary>
		/// <param name="key">The key name of the data.</param>
		/// <returns>The state of the category. If there is no value recorded to the user for the key, false would be returned.</returns>
		public object GetUIData(string key)
		{
            using (RegKey k = CreateKey(this.SiteUserKey))
			{
				var value = k.GetValue(key);

				if(value != null)
				{
					return value;
				}
				else
				{
                    return k.GetValue(key, false);
				}
			}
		}
	}
}
