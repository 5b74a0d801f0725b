using System;

using VEPI = CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// The user to pass to the external service.
    /// </summary>
    public class EffectiveUser
    {
        /// <summary>
        /// Construct an effective user.
        /// </summary>
        /// <param name="userType">The type of user.</param>
        /// <param name="userId">The user id, if this is a normal user.</param>
        /// <param name="reason">The reason for requiring authentication.</param>
        public EffectiveUser(CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType userType, int userId, VEPI.AuthenticationReason reason)
        {
            this.UserType = userType;
            this.UserId = userId;
            this.AuthenticationReason = reason;
        }

        /// <summary>
        /// The type of user.
        /// </summary>
        public CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType UserType { get; set; }

        /// <summary>
        /// The user identifier, if this is a normal user.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// The reason for authentication.
        /// </summary>
        public VEPI.AuthenticationReason AuthenticationReason { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var other = obj as EffectiveUser;
            if (null == other)
                return false;
            if (object.ReferenceEquals(this, obj))
                return true;

            if (this.UserType != other.UserType)
                return false;
            if (this.UserId != other.UserId)
                return false;

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return this.UserType.GetHashCode() * 23 + this.UserId.GetHashCode();
        }

        /// <inheritdoc cref="CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType" />
        public static VEPI.AuthenticationReason ToAuthenticationReason(CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType userType)
        {
            switch (userType)
            {
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.User:
                    return VEPI.AuthenticationReason.Default;
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.CurrentLoggedOnWindowsUser:
                    return VEPI.AuthenticationReason.CurrentLoggedOnWindowsUser;
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.AutomaticRecovery:
                    return VEPI.AuthenticationReason.AutomaticRecovery;
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.ManuallyStartedRecoveryInUnknownContext:
                    return VEPI.AuthenticationReason.ManuallyStartedRecoveryInUnknownContext;
                default:
                    throw new NotImplementedException(string.Format(ErrorStrings.AuthenticationForUserTypeNotImplemented, userType.ToString()));
            }
        }
    }
}
