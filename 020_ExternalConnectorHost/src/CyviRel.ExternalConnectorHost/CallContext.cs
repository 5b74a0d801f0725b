using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MFCommon = CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost
{
    /// <summary>
    /// Structure holding the context for every method call.
    /// </summary>
	public class CallContext : MarshalByRefObject
	{
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="This element is very static in nature and array is a reasonable format for it.")]
        public static MFCommon.CallInformation[] SystemUsers { get; set; }

        /// <summary>
        /// Public constructor: initializes the context
        /// </summary>
        /// <param name="callInformation">Call information for the call.</param>
        public CallContext( MFCommon.CallInformation callInformation, IServerVaultDataAccess dataAccess )
		{
            this.CallInformation = callInformation;
            this.ServerAccess = dataAccess;
        }

        /// <summary>
        /// Call information for the call.
        /// </summary>
        public MFCommon.CallInformation CallInformation { get; }

        /// <summary>
        /// An interface providing access to the functionality of the M-Files Server repository service.
        /// </summary>
        public IServerVaultDataAccess ServerAccess { get; }

        /// <summary>
        /// The M-Files user ID for the call.
        /// </summary>
		public int UserId { get { return this.CallInformation.UserID; } }

        /// <summary>
        /// The M-Files special user type for the call, if any.
        /// </summary>
		public MFCommon.ExtensionAuthenticationSpecialUserType SpecialUserType
		{
			get { return CallInformation.SpecialUserType; }
		}

        /// <summary>
        /// Whether the call is for a user for whom they are making an automatic login tio an external repository.
        /// </summary>
        /// <returns>True: This is a background user whom the automatic login simulates. False: Not a background user.</returns>
        public bool IsBackgroundUser()
        {
            bool retVal = false;
            if ( this.SpecialUserType == Background.SpecialUserType ||
                 ( this.SpecialUserType == CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.Normal && 
                    ( this.UserId == 0 || this.UserId == -101 || this.UserId == -102 ) ) )
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Whether the call is for a user for whom they are creating authentication informatin, not a real user.
        /// </summary>
        /// <returns>True: Not a real user, just a hack to build authentication. False: A real user.</returns>
        public bool IsPermissionRetrievalUser() => this.SpecialUserType == Permissions.SpecialUserType;

        /// <summary>
        /// References the system users: usually you will not need to touch these.
        /// </summary>
        public static CallContext Background { get; private set; }

        /// <summary>
        /// References the system users: usually you will not need to touch these.
        /// </summary>
        public static CallContext Permissions { get; private set; }

        /// <summary>
        /// Initializes the static properties for background and permission retrieval users.
        /// </summary>
        /// <param name="systemUsers">The system users to use.</param>
        /// <param name="dataAccess">The data access.</param>
        internal static void InitializeSystemContexts( IEnumerable<MFCommon.CallInformation> systemUsers, IServerVaultDataAccess dataAccess )
        {
			SystemUsers = systemUsers.ToArray();
            foreach ( var systemUser in SystemUsers )
            {
                switch ( systemUser.SpecialUserType )
                {
                    case MFCommon.ExtensionAuthenticationSpecialUserType.Background:
                        Background = new CallContext( systemUser, dataAccess );
                        break;
                    case MFCommon.ExtensionAuthenticationSpecialUserType.Permissions:
                        Permissions = new CallContext( systemUser, dataAccess );
                        break;
                    default:
                        throw new ArgumentException( string.Format( ErrorStrings.UnexpectedSystemUser, systemUser.SpecialUserType ), "systemUsers" );
                }
            }
        }

        /// <summary>
        /// Overrides the Background context currently in use; used for spoofing the real user.
        /// </summary>
        /// <param name="backgroundContext">New background context.</param>
        internal static void SetBackgroundContext(CallContext backgroundContext)
        {
            Background = backgroundContext;
        }

        /// <summary>
        /// Gets the external user authentication from either cache or the extension UI.
        /// </summary>
        /// <param name="repositoryId">ID of the repository</param>
        /// <param name="extensionDisplayName">Display name of the extension</param>
        /// <param name="pluginInfos">Information of the plugins being used</param>
        /// <param name="explicitLogin">If true, the authentication failed previously on the same session and needs to be re-done.</param>
        /// <param name="denyUserInteraction">Returns True, if the user has explicitly denied the current login for the extension.</param>
        public MFCommon.ExtensionAuthenticationResponse GetAuthenticationData(string repositoryId, string extensionDisplayName, CyviRel.Common.Types.PluginInfoCollection pluginInfos, RepositoryConnectorHosting.ExplicitLogin explicitLogin, 
            out RepositoryConnectorHosting.DenyUserInteraction denyUserInteraction)
        {
            bool intDenyUserInteraction;
            var retVal = this.ServerAccess.GetExtensionAuthenticationFromUser( CallInformation, repositoryId, extensionDisplayName, pluginInfos, explicitLogin == RepositoryConnectorHosting.ExplicitLogin.Yes, out intDenyUserInteraction );
            denyUserInteraction = intDenyUserInteraction ? RepositoryConnectorHosting.DenyUserInteraction.Yes : RepositoryConnectorHosting.DenyUserInteraction.No;

            return retVal;
        }

        /// <summary>
        /// Adds an M-Files user's group memberships to the system or updates them if they already exist
        /// </summary>
        /// <param name="userId">The M-Files user ID</param>
        /// <param name="easut">The type of special user whom the memberships are a part of</param>
        /// <param name="system">The stored user's ID or protected user security information</param>
        /// <param name="response">Defining M-Files user's memberships</param>
        /// <returns>Whether there was a change in the stored user's groups.</returns>
        public bool AddOrUpdateExtensionAuthentication(int userId,
            MFCommon.ExtensionAuthenticationSpecialUserType easut, string system, string userLoginAccount, MFCommon.ExtensionAuthenticationResponse response)
        {
            return this.ServerAccess.AddOrUpdateExtensionAuthentication(userId, easut, system, userLoginAccount, response);
        }
	}
}
