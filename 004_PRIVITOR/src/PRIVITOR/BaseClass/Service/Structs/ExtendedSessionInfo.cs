using System.Linq;

namespace BriviNor.Structs
{
	/// <summary>
	/// Extended SessionInfo, provides all of the extra information originating from
	/// vault sessions
	/// </summary>
	public class ExtendedSessionInfo : SessionInfo
	{
		public ExtendedSessionInfo(MFilesAPI.SessionInfo sessionInfo)
			: this(sessionInfo, null)
		{

		}

		public ExtendedSessionInfo(MFilesAPI.SessionInfo sessionInfo, Vault[] vaults)
			: base(sessionInfo)
		{
			this.Vaults = vaults;
		}

		public Vault[] Vaults { get; protected set; }
	}
}
