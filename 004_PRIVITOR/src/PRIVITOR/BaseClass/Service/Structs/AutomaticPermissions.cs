/*
 * Copies an M-Files automatic-permissions object into a plain class and wraps its named ACL in the
 * local NamedACL; CanDeactivate is not copied and stays false.
 */
namespace BriviNor.Structs
{
	public class AutomaticPermissions
	{
		public AutomaticPermissions(MFilesAPI.AutomaticPermissions mfAutomaticPermissions)
		{
			IsBasedOnObjectACL = mfAutomaticPermissions.IsBasedOnObjectACL;
			IsDefault = mfAutomaticPermissions.IsDefault;
			NamedACL = new NamedACL(mfAutomaticPermissions.NamedACL);
		}

		public bool CanDeactivate;
		public bool IsBasedOnObjectACL;
		public bool IsDefault;
		public NamedACL NamedACL;
	}
}
