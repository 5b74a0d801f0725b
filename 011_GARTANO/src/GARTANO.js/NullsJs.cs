/*
 * Writes a JavaScript call that passes MFNamespace the name 'GARTANO.Nulls' and the object from
 * GetStruct, serialized as JSON straight into the response between a hand-written prefix and the
 * closing ");".
 */
using System;
using System.Configuration;

using System.Web;


namespace GARTANO.js
{
	public class NullsJs : IHttpHandler
	{


        public object GetStruct()
		{
			return new { iNULL = -3 };
		}

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/javascript";
			context.Response.Output.Write("MFNamespace('GARTANO.Nulls', ");
			Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
			Newtonsoft.Json.JsonWriter writer = new Newtonsoft.Json.JsonTextWriter(context.Response.Output);
			// A missing "Minified" setting converts to false, so output is indented unless the
			// setting reads as true.
			if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Minified"]))
			{
				writer.Formatting = Newtonsoft.Json.Formatting.Indented;
			}
			serializer.Serialize(writer, this.GetStruct());
			context.Response.Output.Write(");");
		}
		public bool IsReusable
		{
			get
			{
				return false;
			}
		}
	}


}
