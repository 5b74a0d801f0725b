/*
 * Yes/no style option enums; in each, the first member is zero and so is the enum's default value.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	internal enum MissingValues
	{
		Fail = 0,
		Ignore = 1
	}

	public enum LocationRequired
	{
		No,
		Yes
	}

	public enum DenyUserInteraction
	{
		No = 0,
		Yes = 1
	}

	public enum ExplicitLogin
	{
		No = 0,
		Yes = 1
	}

}
