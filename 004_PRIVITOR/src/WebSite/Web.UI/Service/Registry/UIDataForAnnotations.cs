using BriviNor.Utils;
using PRIVITOR.Utils;
using Microsoft.Win32;

namespace BriviNor.Registry
{
    public class UIDataForAnnotations
    {
		private string vaultKey
		{
			get
			{
				return @"SOFTWARE\Motive\M-Files\" + LogicContext.MFilesVersion
				+ @"\Server\GARTANO\Sites\"
				+ PRIVITOR.Utils.Helper.GetSiteIdentification()
				+ @"\Vaults\" + LogicContext.Vault.GetGUID()
				+ @"\Configurations";
			}
		}

        /// <summary>
        /// A reference to the core-level logic context.
        /// </summary>
        public MivaLia.LogicContext LogicContext { get; private set; }

        /// <summary>
        /// Creates a new instance of <see cref="UIDataForAnnotations" />.
        /// </summary>
        /// <param name="context">The M-Files core-level logic context.</param>
        public UIDataForAnnotations(MivaLia.LogicContext context)
        {
            // Store the reference to the logic context.
            LogicContext = context;
        }

        /// <summary>
        /// Will create a registry key for the annotation viewer.
        /// The key will contain the state of automatic start.
        /// </summary>
        /// <param name="key">Will determine which JS settings that needs to be loaded.
        /// For example: PDFAnnotationViewerQueue</param>
        /// <param name="value">State: start, minimize or hide</param>
        public void CreateKeyForAnnotationState(string key, string value)
        {
            lock (PRIVITORSession.GlobalSessionLock)
            {
                using (var annotationKey = this.OpenVaultKey(@"PDFViewer\AnnotationState"))
                {
                    var guid = LogicContext.Connection.Vault.CurrentLoggedInUserID.ToString();

                    // Create key for Annotation Viewer to start and state (start, minimize, hide)
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(annotationKey.KeyName + "\\" + LogicContext.Connection.Vault.CurrentLoggedInUserID)
                        .SetValue(key, value, RegistryValueKind.String);

                    annotationKey.Close();
                }
            }
        }

        /// <summary>
        /// Get the Annotation state
        /// </summary>
        /// <returns></returns>
        public object GetAnnotationState()
        {
            var guid = LogicContext.Connection.Vault.CurrentLoggedInUserID.ToString();
            var annotationKey = this.OpenVaultKey(@"PDFViewer\AnnotationState\" + guid );

            var state = annotationKey.GetValue("State", "Show");
            annotationKey.Close();
            return state;
        }

        /// <summary>
        /// Fetches data of other kind
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetValue(string key)
        {
            var regKey = this.OpenVaultKey("PDFViewer");

            var value = regKey.GetValue(key, "None");
            regKey.Close();
            return value;
        }

		/// <summary>
		/// Tries to read/create a registry key corresponding to a the current vault.
		/// </summary>
		/// <returns>The registry key.</returns>
		protected RegKey OpenVaultKey(params object [] pathSegment)
		{
			var combinedKeyName = vaultKey
				+ @"\"
				+ string.Join("\\", pathSegment);

			return RegistryHelper.CreateKey
			(
				RegistryHelper.HKEY_LOCAL_MACHINE,
				RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative,
				combinedKeyName,
				RegistryHelper.RegSAM.AllAccess
			);
		}
    }
}
