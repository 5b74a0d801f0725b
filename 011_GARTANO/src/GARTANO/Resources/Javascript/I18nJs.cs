using System;
using System.Configuration;
using System.Web;
using System.Web.Services;
using System.Xml;
using Newtonsoft.Json;
using BriviNor;

namespace GARTANO.js
{
    [WebService(Namespace = "http://webservices.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class I18nJs : IHttpHandler
    {
        /// <summary>
        /// You will need to configure this handler in the web.config file of your 
        /// web and register it with IIS before being able to use it. For more information
        /// see the following link: http://go.microsoft.com/?linkid=8101007
        /// </summary>
        /// The file must return a translation JSON object
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/javascript";
            context.Response.Output.Write("MFNamespace('GARTANO.I18n', ");
   
            JsonSerializer serializer = new JsonSerializer();
            var writer = new JsonTextWriter(context.Response.Output);

            if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Minified"]))
            {
                writer.Formatting = Newtonsoft.Json.Formatting.Indented;
            }

            serializer.Serialize(
                writer, 
                BriviNor.I18n.GetTranslations().TranslatedResources);

            context.Response.Output.Write(");");

        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
