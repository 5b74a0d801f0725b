using System.Web;

namespace CyviRel.Web.Service.Extension
{
	public interface IRestHandler
	{
		ILogicContext LogicContext { get; set; }

		HttpContext HttpContext { get; set; }


	}
}
