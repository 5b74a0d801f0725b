/*
 * Maps SCIM user resources to the two M-Files objects behind a user: a vault UserAccount and a
 * Windows-type LoginAccount, linked by the "domain\name" login name. SCIM userNames of the form
 * name@domain are split into that form here, and ScimUser turns them back. GetUser and GetUsers
 * keep only enabled users with Windows logins, while the constructor and SaveUser create users or
 * re-enable them. UpdateUser and RemoveField change the held objects in memory, and
 * SaveLoginInformation or the vault calls in DisableUser and EnableUser write them. The license
 * type of a new login comes from a JSON value stored in vault named-value configuration.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;
using System.Linq;
using ParserTree;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

namespace BriviNor.Structs.Scim
{
    public class MfUser
    {
        // Named value namespace for configurations of this gateway.
        private string NAMEDVALUE_NAMESPACE_AUTHENTICATION = "M-Files.AuthenticationConfiguration";
        /// <summary>
        /// This key is matched case-insensitively among the named values of the namespace above,
        /// and its value is read as a JSON object.
        /// </summary>
        private string AUTOMATIC_AZURE_SCIM_CONF_SCOPE = "Windows:<provisioning>:scim";
        /// <summary>
        /// The property of that JSON object whose value becomes the license type of new logins.
        /// </summary>
        private string SCIM_CONF_SCOPE_LICENSE_ATTRIBUTE = "licenseType";

        /// <summary>
        /// Saves new user.
        /// </summary>
        /// <param name="vault">MFilesVault API vault object</param>
        /// <param name="newUser">SCIM user to create</param>
        public MfUser(MFilesAPI.Vault vault, ScimUser newUser)
        {
            var names = newUser?.userName?.Split('@');

            string username = names[0];
            string domain = (names != null && names.Length == 2) ? names[1] : "";
            string login = domain + "\\" + names?[0];

            // The account is internal, enabled and has default vault roles. Its LoginName must
            // equal the login's AccountName for GetUsers to pair the two.
            this.user = new UserAccount()
            {
                LoginName = login,
                InternalUser = true,
                Enabled = true,
                VaultRoles = MFUserAccountVaultRole.MFUserAccountVaultRoleDefaultRoles,
            };

            this.login = new LoginAccount()
            {
                UserName = username,
                DomainName = domain,
                AccountType = MFLoginAccountType.MFLoginAccountTypeWindows,
                ServerRoles = MFLoginServerRole.MFLoginServerRoleLogIn,
                LicenseType = this.GetLicenseType(vault),
                Enabled = true,
                FullName = newUser?.name?.formatted,
                EmailAddress = newUser?.GetEmail()
            };

            this.vault = vault;
        }

        /// <summary>
        /// A missing key or property leads to MFLicenseTypeNone, and so does any failure in reading
        /// the named values, parsing the JSON or converting the value.
        /// </summary>
        private MFLicenseType GetLicenseType(MFilesAPI.Vault vault)
        {
            try
            {
                var NamedValues = vault.NamedValueStorageOperations.GetNamedValues(MFNamedValueType.MFSystemAdminConfiguration, NAMEDVALUE_NAMESPACE_AUTHENTICATION);

                foreach (string key in NamedValues.Names)
                {
                    if (key.Equals(AUTOMATIC_AZURE_SCIM_CONF_SCOPE, StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            // The stored value is parsed as a JSON object, and ToObject maps its
                            // licenseType entry onto the MFLicenseType enum.
                            var namedValues = JObject.Parse(NamedValues[key].ToString());

                            if (namedValues.TryGetValue(SCIM_CONF_SCOPE_LICENSE_ATTRIBUTE, out var jsonLicenseType)
                            && jsonLicenseType != null)
                            {
                                return jsonLicenseType.ToObject<MFLicenseType>();
                            }
                        }
                        catch { }
                    }
                }
            }
            catch
            {

            }

            return MFLicenseType.MFLicenseTypeNone;
        }
        /// <summary>
        /// Wraps accounts already loaded from the vault and is used by the lookups.
        /// </summary>
        private MfUser(MFilesAPI.Vault vault, UserAccount user, LoginAccount login)
        {
            this.user = user;
            this.login = login;
            this.vault = vault;
        }

        public static MfUser GetUser(MFilesAPI.Vault vault, string userID)
        {
            // int.Parse throws FormatException on non-numeric ids before any vault call.
            return GetUser(vault, int.Parse(userID));
        }
        public static MfUser GetUser(MFilesAPI.Vault vault, int userID)
        {
            var user = vault.UserOperations.GetUserAccount(userID);
            //login may throw COM-Exception if no login account exists for the user (Internal logins etc.)
            var login = vault.LoginAccountOperations.GetLoginAccount(user.LoginName);
            // Disabled users and non-Windows logins raise the same COMException as a missing
            // login, so callers treat them as not found.
            if (!user.Enabled || login.AccountType != MFLoginAccountType.MFLoginAccountTypeWindows)
                throw new COMException();
            return new MfUser(vault, user, login);
        }

        /// <summary>
        /// Get MFilesLogins
        /// </summary>
        /// <returns></returns>
        public static List<ScimUser> GetUsers(MFilesAPI.Vault vault, string host, Attributes fields, ScimFilter filter)
        {
            UserAccounts userAccounts = null;
            var windowsLogins = new Dictionary<string, LoginAccount>();

            // Only a filter that narrows to one user with a string value takes the search path;
            // any other filter, or none, loads all accounts and logins.
            var canBeSingleUser = filter?.GetOnlySingleUser();
            var valueStr = (canBeSingleUser == true) ? filter.value as string : null;

            if (valueStr == null)
            {
                userAccounts = vault.UserOperations.GetUserAccounts();
                var allLogins = vault.UserOperations.GetLoginAccounts();

                foreach (LoginAccount login in allLogins)
                {
                    // Logins are indexed by AccountName so that each user can be paired through
                    // its LoginName. Dictionary.Add throws ArgumentException if two Windows logins
                    // share an AccountName.
                    if (login.AccountType == MFLoginAccountType.MFLoginAccountTypeWindows)
                        windowsLogins.Add(login.AccountName, login);
                }
            }
            else
            {
                var names = valueStr.Split('@');
                string domain = (names.Length == 2) ? names[1] : "";
                string loginName = domain + "\\" + names[0];

                userAccounts = vault.UserOperationsEx.SearchForUserAccount(loginName);
                if (userAccounts.Count > 0) {
                    // If the login lookup fails, no entry is added, and the accounts found are
                    // dropped in the loop below.
                    try {
                        var login = vault.LoginAccountOperations.GetLoginAccount(loginName);
                        if (login.AccountType == MFLoginAccountType.MFLoginAccountTypeWindows) {
                            windowsLogins.Add(login.AccountName, login);
                        }
                    } catch (COMException) {
                        // skip
                    }
                }
            }
            var users = new List<ScimUser>();
            foreach (UserAccount user in userAccounts)
            {
                LoginAccount login;
                // Users that are disabled or have no Windows login are left out.
                if (user.Enabled && windowsLogins.TryGetValue(user.LoginName, out login))
                {
                    // Built without schemas or meta. The filter runs on the full object before
                    // SelectFields trims it.
                    var userSource = new ScimUser(new MfUser(vault, user, login), host, false);

                    if (filter == null || filter.TestItem(userSource))
                    {
                        users.Add(userSource.SelectFields(fields));
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// Disables user
        /// </summary>
        /// <param name="vault">MFilesVault API vault object</param>
        /// <param name="userID">ID of the user account</param>
        public static void DisableUser(MFilesAPI.Vault vault, string userID)
        {
            // GetUser throws for users that are already disabled or have no Windows login, so
            // those are never disabled a second time.
            MfUser u = MfUser.GetUser(vault, userID);
            u.user.Enabled = false;
            vault.UserOperations.ModifyUserAccount(u.user);
            // The license change is sent through SaveLoginInformation with no current name, so the
            // login is not renamed.
            u.login.LicenseType = MFLicenseType.MFLicenseTypeNone; //Disable License
            u.SaveLoginInformation();
        }

        /// <summary>
        /// Creates the login when it is absent, then adds the user account. If adding the account
        /// fails, it tries to re-enable an existing disabled account instead.
        /// </summary>
        public ScimUser SaveUser(string host)
        {
            // Becomes true only when the login did not exist and is added in this call; false
            // means an existing login is reused.
            bool connectionExistsAlready = false;

            // For an existing login, its Enabled state is copied onto the held login, so the
            // ModifyLoginAccount call below keeps that state.
            try
            {
                //Check if login with this name does not exist already
                var dbLogin = vault.LoginAccountOperations.GetLoginAccount(login.AccountName);

                //there might be an account mapping for this login name
                login.Enabled = dbLogin.Enabled;
            }
            catch (COMException)
            {
                // Reached when the lookup throws COMException, which is taken to mean the login
                // does not exist; it is then created with an empty password.
                vault.LoginAccountOperations.AddLoginAccount(login, ""); //password doesn't matter due to SSO
                connectionExistsAlready = true;
            }

            // A reused login whose account type is not Windows is rejected before any user account
            // is added.
            if (!connectionExistsAlready && login.AccountType != MFLoginAccountType.MFLoginAccountTypeWindows)
            {
                throw new ArgumentException("Login " + login.AccountName + " exists already as another login type.");
            }

            try
            {
                // The returned account replaces the held one, so ID reflects the value the vault
                // assigned.
                this.user = vault.UserOperations.AddUserAccount(this.user);
                if (!connectionExistsAlready)
                {
                    //Username or email address appears to be defined in the existing login account and it is disabled.
                    //To allow logging in with this login account, the details are updated and the account is enabled.
                    vault.LoginAccountOperations.ModifyLoginAccount(login);
                }
            }
            catch (COMException)
            {
                if (!EnableUser() && !connectionExistsAlready)
                {
                    var names = login.AccountName.Split('\\');
                    string name = (names != null && names.Length == 2) ? (names[1] + "@" + names.First()) : (names.First());

                    throw new ArgumentException("User " + name + " exists already.");
                }
            }


            // Includes schemas and meta, unlike the ScimUser objects that GetUsers builds.
            return new ScimUser(this, host);
        }

        /// <summary>
        /// Updates MFilesLogin. Updates also fields with empty values if emptyAlso == true
        /// </summary>
        /// <param name="newUser"></param>
        /// <param name="emptyAlso"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public bool UpdateUser(ScimUser newUser, bool emptyAlso, out string errorMsg)
        {
            // Uses the same name@domain split as the constructor. It runs before the id check but
            // is applied only when userName is given or emptyAlso is set.
            var names = newUser?.userName?.Split('@');

            string username = names?[0];
            string domain = (names != null && names.Length == 2) ? names[1] : "";
            string login = domain + "\\" + names?[0];

            // ID is the vault user ID, and a request carrying a different id is rejected before
            // any change.
            if (newUser.id.HasValue && this.ID != newUser.id)
            {
                errorMsg = "Attribute 'id' is readOnly.";
                return false;
            }

            // With emptyAlso, a missing userName still rewrites LoginName to "\", sets UserName to
            // null and sets DomainName to empty. Otherwise these change only when userName is
            // non-empty.
            if (emptyAlso || !string.IsNullOrEmpty(newUser?.userName))
            {
                // LoginName changes on the held user object while the name parts change on the
                // login; nothing is written to the vault here.
                this.user.LoginName = login;
                this.UserName = username;
                this.DomainName = domain;
            }

            if (emptyAlso || !string.IsNullOrEmpty(newUser?.name?.formatted))
            {
                this.FullName = newUser?.name?.formatted;
            }

            // GetEmail prefers a work address, so a request that lists only other types still sets
            // its first address.
            var email = newUser.GetEmail();
            if (emptyAlso || !string.IsNullOrEmpty(email))
            {
                this.EmailAddress = email;
            }

            errorMsg = string.Empty;
            return true;
        }
        /// <summary>
        /// Only these exact paths are accepted, and removal clears the value in memory only; any
        /// other path returns false.
        /// </summary>
        public bool RemoveField(string fieldname)
        {
            switch (fieldname)
            {
                case "name":
                case "name.formatted":
                    FullName = null; break;
                case "emails":
                case "emails[type eq \"work\"].value":
                    EmailAddress = null; break;
                default:
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Searches for accounts with the held LoginName. Each disabled match is enabled and
        /// written back together with the held login, and the method returns true if at least one
        /// was. Any exception makes it return false.
        /// </summary>
        public bool EnableUser()
        {
            bool enableUserWorked = false;

            try
            {
                UserAccounts userAcc = vault.UserOperationsEx.SearchForUserAccount(user.LoginName);

                foreach (UserAccount userAccount in userAcc)
                {
                    //Enable existing accounts
                    if (userAccount.Enabled == false)
                    {
                        // The enabled account becomes the held user, so when several matches are
                        // disabled, the last one ends up held.
                        userAccount.Enabled = true;
                        //Update record in user table
                        this.user = userAccount;
                        vault.UserOperations.ModifyUserAccount(this.user);

                        //Update record in LoginAccount table
                        //account type is always MFLoginAccountTypeWindows
                        vault.LoginAccountOperations.ModifyLoginAccount(this.login);
                        enableUserWorked = true;
                    }
                    else {
                        //We make api call just to get one of user with given LoginName. There can be more, but we dont want to deal with it. 
                        // Also only one of them can be enabled at time. 
                        user.ID = userAccount.ID;
                    }
                }
            }
            catch (Exception)
            {
                // Work done before the exception, such as an account already enabled, is not
                // undone.
                enableUserWorked = false;
            }

            return enableUserWorked;
        }


        public void SaveLoginInformation(string currentUsername = null)
        {
            bool renamingNeeded = currentUsername != null && !currentUsername.Equals(login.AccountName, StringComparison.InvariantCultureIgnoreCase);

            vault.LoginAccountOperations.ModifyLoginAccountEx
                (currentUsername,
                renamingNeeded,
                this.login);
        }

        ///*------ PROPERTY BINDINGS --------*/
        public string LoginName
        {
            // Taken from the user account, while the name, domain, full name and email properties
            // below read the login account.
            get { return user.LoginName; }
        }
        public int ID
        {
            get
            {
                return user.ID;
            }
        }
        public string UserName
        {
            get
            {
                return login.UserName;
            }
            set
            {
                login.UserName = value;
            }
        }
        public string DomainName
        {
            get
            {
                return login.DomainName;
            }
            set
            {
                login.DomainName = value;
            }
        }
        public string FullName
        {
            get
            {
                return login.FullName;
            }
            set
            {
                login.FullName = value;
            }
        }
        public string EmailAddress
        {
            get
            {
                return login.EmailAddress;
            }
            set
            {
                login.EmailAddress = value;
            }
        }
        /// <summary>
        /// Set by the constructors and replaced by SaveUser and EnableUser with accounts returned
        /// from or found in the vault.
        /// </summary>
        internal UserAccount user { get; private set; }
        internal LoginAccount login { get; private set; }
        ///*--------------------------------------*/

        private MFilesAPI.Vault vault { get; set; }
    }
}
