using CyviRel.Web.Service.Structs.Input;
using CyviRelAPI;

namespace CyviRel.Web.Service.Extension
{
	public interface ILogicContext
	{
		Authentication CurrentAuthenticationToken { get; }

		Authentication AuthenticationToken { get; }

		CyviRelServerApplication CyviRelApplication { get; }

		Vault Vault { get; }
	}
}
