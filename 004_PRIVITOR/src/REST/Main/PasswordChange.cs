/*
 * Input for a password change, holding the old and new password in two string properties.
 */
using System;

namespace BriviNor.Structs.Input {
	public class PasswordChange {
    #region Member variables
    protected string _oldPassword;
    protected string _newPassword;
    #endregion
    #region Construction
    /// <summary>
    /// Constructor.
    /// </summary>
    public PasswordChange() {
    }
    #endregion
    #region Serializable MAGIC!
    /// <summary>
    /// Old password
    /// </summary>
    public string OldPassword {
      // Both properties pass values straight through to the protected fields with no checks, so
      // empty or null passwords are stored as given and both stay null by default.
      get { return _oldPassword; }
      set { _oldPassword = value; }
    }
    /// <summary>
    /// New password
    /// </summary>
    public string NewPassword {
      get { return _newPassword; }
      set { _newPassword = value; }
    }
    #endregion
  }
}
