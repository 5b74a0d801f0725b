using BriviNor.Utils;
using PRIVITOR.Utils;
using Microsoft.Win32;
using System.Linq;

namespace BriviNor.Registry
{
    public abstract class RegistryAccessBase
    {
        /// <summary>
        /// A reference to the core-level logic context.
        /// </summary>
        public MivaLia.LogicContext LogicContext { get; private set; }

        /// <summary>
        /// Creates a new instance of <see cref="RegistryAccessBase" />.
        /// </summary>
        /// <param name="context">The logic context.</param>
        public RegistryAccessBase(MivaLia.LogicContext context)
        {
            this.LogicContext = context;
        }

        /// <summary>
        /// Tries to read/create a registry key corresponding to a the current vault.
        /// </summary>
        /// <returns>The registry key.</returns>
        protected RegKey OpenVaultUserKey(params object [] pathSegment)
		{
			var combinedKeyName = this.VaultUserKey
				+ @"\"
				+ string.Join("\\", pathSegment);

			return CreateKey(combinedKeyName);
		}

		/// <summary>
		/// Function for low level key creation.
		/// </summary>
		/// <param name="key">The key to create. Does not need to be prefixed by HKEY_LOCAL_MACHINE.</param>
		/// <returns>The created key.</returns>
		protected RegKey CreateKey(string key)
		{
			// Create the key.
			return RegistryHelper.CreateKey
			(
				// The key.
				RegistryHelper.HKEY_LOCAL_MACHINE,
				RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative,
				key,
				RegistryHelper.RegSAM.AllAccess
			);
		}

        /// <summary>
        /// The registry key for the web access data of the current M-Files version.
        /// </summary>
        protected string GartanoKey
        {
            get
            {
                return @"SOFTWARE\Motive\M-Files\" + this.LogicContext.MFilesVersion + @"\Server\GARTANO\Data";
            }
        }

		/// <summary>
		/// The registry key for a given vault. Should not start or end with "\".
		/// </summary>
		private string VaultKey
		{
			get
			{
				return this.GartanoKey
					+ @"\" + this.LogicContext.Vault.GetGUID();
			}
		}

		/// <summary>
		/// The registry key for a given vault per user. Should not start or end with "\".
		/// </summary>
		private string VaultUserKey
		{
			get
			{
				return this.VaultKey
					+ @"\Users\" + this.LogicContext.Vault.GetUserID();
			}
		}
    }
}
