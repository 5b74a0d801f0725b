using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Web;
using System.Web.SessionState;
using BriviNor.Exceptions;
using BriviNor.Structs;
using MivaLia;
using Newtonsoft.Json;
using PRIVITOR.HttpHandlers;
using PRIVITOR.RestFilters;
using PRIVITOR.RestMethods;

namespace PRIVITOR
{

    /// <summary>
    /// Routes the REST requests onto the [RestMethod] methods of the <see cref="RestHandler"/> classes.
    /// Registered for the "REST*" paths of the site.
    /// </summary>
    public class RestHandlerFactory : IHttpHandlerFactory
    {
        private static readonly List<IRestFilter> filters = new List<IRestFilter>();
        private static List<RestMethodInfo> restMethods;

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            return GetRestHandlerInfo(GetRestPath(context.Request), requestType, context);
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }

        /// <summary>
        /// Invokes the method of the route and returns its result without serializing it.
        /// </summary>
        public object GetObject(string path, string verb, HttpContext context)
        {
            return GetRestHandlerInfo(path, verb, context).GetObject(context);
        }

        /// <summary>
        /// Finds the method of the route; the route with the most literal characters wins.
        /// </summary>
        public static HttpHandler GetRestHandlerInfo(string path, string verb, HttpContext context)
        {
            RestMethodInfo found = null;
            string[] values = null;
            foreach (var method in RestMethods)
            {
                if (!method.Verb.Equals(verb, StringComparison.OrdinalIgnoreCase))
                    continue;
                var match = method.Match(path);
                if (match != null && (found == null || method.Literals > found.Literals))
                {
                    found = method;
                    values = match;
                }
            }
            return new HttpHandler(path, verb, found, values);
        }

        /// <summary>
        /// Adds a filter that runs before the others.
        /// </summary>
        public static void PrependFilter(IRestFilter filter)
        {
            lock (filters)
                filters.Insert(0, filter);
        }

        internal static IRestFilter[] Filters
        {
            get { lock (filters) return filters.ToArray(); }
        }

        public static JsonSerializer GetJsonSerializer()
        {
            return JsonSerializer.Create(new JsonSerializerSettings());
        }

        private static List<RestMethodInfo> RestMethods
        {
            get
            {
                if (restMethods == null)
                {
                    restMethods = (from type in typeof(RestHandler).Assembly.GetTypes()
                                   where typeof(RestHandler).IsAssignableFrom(type) && !type.IsAbstract
                                   from method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                                   from RestMethodAttribute attribute in method.GetCustomAttributes(typeof(RestMethodAttribute), false)
                                   select new RestMethodInfo(method, attribute)).ToList();
                }
                return restMethods;
            }
        }

        /// <summary>
        /// The route of a request: the path info of REST.aspx/..., or else the path after "/REST".
        /// </summary>
        private static string GetRestPath(HttpRequest request)
        {
            if (!string.IsNullOrEmpty(request.PathInfo))
                return request.PathInfo;
            string path = request.Path;
            int rest = path.IndexOf("/REST", StringComparison.OrdinalIgnoreCase);
            if (rest >= 0)
                path = path.Substring(rest + "/REST".Length);
            if (path.StartsWith(".aspx", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(".aspx".Length);
            return path;
        }
    }
}

namespace PRIVITOR.HttpHandlers
{
    /// <summary>
    /// A REST request bound to its method: runs the filters, checks the security, binds and invokes the method
    /// and writes its result or error as JSON.
    /// </summary>
    public class HttpHandler : IHttpHandler, IHandlerDelegate, IRequiresSessionState
    {
        private readonly string path;
        private readonly string verb;
        private readonly string[] values;

        public HttpHandler(string path, string verb, RestMethodInfo method, string[] values)
        {
            this.path = path;
            this.verb = verb;
            this.values = values;
            Method = method;
        }

        public RestMethodInfo Method { get; private set; }

        public bool IsReusable
        {
            get { return false; }
        }

        public object GetObject(HttpContext context)
        {
            if (Method == null)
                throw new NotFoundException(string.Format("The REST method {0} {1} does not exist.", verb, path));

            var logicContext = LogicContext.Acquire(context);
            Stream input = context.Request.InputStream;
            foreach (var filter in RestHandlerFactory.Filters)
                filter.Filter(Method, context, logicContext, ref input);
            CheckSecurity(logicContext);

            var release = Method.Attribute.RequiresWriteLock ? logicContext.AcquireWriterLock() : logicContext.AcquireReaderLock();
            try
            {
                var handler = (RestHandler)Activator.CreateInstance(Method.Method.DeclaringType);
                handler.HttpContext = context;
                handler.LogicContext = logicContext;
                return Method.Method.Invoke(handler, Bind(input));
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                release();
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;
            try
            {
                object result = GetObject(context);
                if (Method.Method.ReturnType == typeof(void))
                    return;
                if (result is Union union)
                    result = union.Value;
                if (result is HttpStatus status)
                {
                    response.StatusCode = status.Status;
                    return;
                }
                if (Method.Attribute.Cache)
                {
                    response.Cache.SetCacheability(HttpCacheability.Private);
                    response.Cache.SetMaxAge(TimeSpan.FromDays(1));
                }
                else
                {
                    response.Cache.SetCacheability(HttpCacheability.NoCache);
                }
                WriteJson(response, result);
            }
            catch (Exception e)
            {
                var error = new RESTError(context.Request.RawUrl, verb, e);
                try
                {
                    response.Clear();
                    response.StatusCode = error.Status;
                }
                catch (HttpException)
                {
                    // A method that writes the response itself has already sent it.
                    return;
                }
                response.TrySkipIisCustomErrors = true;
                WriteJson(response, error);
            }
        }

        private static void WriteJson(HttpResponse response, object value)
        {
            response.ContentType = "application/json";
            response.ContentEncoding = Encoding.UTF8;
            var text = new StringWriter();
            RestHandlerFactory.GetJsonSerializer().Serialize(text, value);
            response.Write(text.ToString());
        }

        private void CheckSecurity(LogicContext logicContext)
        {
            switch (Method.Security)
            {
                case MethodSecurity.None:
                case MethodSecurity.Anonymous:
                    return;
                case MethodSecurity.Application:
                case MethodSecurity.ApplicationAdmin:
                case MethodSecurity.AutoLogin:
                    if (!logicContext.IsLoggedOnToApplication)
                        throw new AuthenticationFailedException();
                    return;
                default:
                    if (!logicContext.IsLoggedOnToVault)
                        throw new AuthenticationFailedException();
                    return;
            }
        }

        /// <summary>
        /// The placeholders of the route bind in order onto the first parameters, the body onto the next one.
        /// </summary>
        private object[] Bind(Stream input)
        {
            var parameters = Method.Method.GetParameters();
            var args = new object[parameters.Length];
            int i = 0;
            for (; i < parameters.Length && i < values.Length; i++)
                args[i] = ConvertValue(values[i], parameters[i].ParameterType);
            if (i < parameters.Length)
            {
                string body = new StreamReader(input, Encoding.UTF8).ReadToEnd();
                var type = parameters[i].ParameterType;
                if (Method.Attribute.RawInput)
                    args[i] = body;
                else if (body.Trim().Length > 0)
                    args[i] = RestHandlerFactory.GetJsonSerializer().Deserialize(new JsonTextReader(new StringReader(body)), type);
                else if (type.IsValueType)
                    args[i] = Activator.CreateInstance(type);
                for (i++; i < parameters.Length; i++)
                    args[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
            }
            return args;
        }

        private static object ConvertValue(string value, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
                return value;
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
