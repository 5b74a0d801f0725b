/*
 * REST handlers get their logic context and HTTP context assigned through settable properties.
 */
using System.Web;

namespace BriviNor.Extension
{
	public interface IRestHandler
	{
		ILogicContext LogicContext { get; set; }

		HttpContext HttpContext { get; set; }


	}
}
