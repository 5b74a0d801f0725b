using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PRIVITOR.RestFilters;

namespace PRIVITOR.RestMethods
{
    /// <summary>
    /// One REST route: the handler method, its attribute, its security and the compiled route.
    /// </summary>
    public class RestMethodInfo
    {
        // Placeholder formats implied by the names the routes use.
        private static readonly Regex placeholder = new Regex(@"\(([a-z]*:|\*)?([A-Za-z_][A-Za-z0-9_]*)\)", RegexOptions.Compiled);

        public RestMethodInfo(MethodInfo method, RestMethodAttribute attribute)
        {
            Method = method;
            Attribute = attribute;
            var security = (MethodSecurityAttribute)method.GetCustomAttributes(typeof(MethodSecurityAttribute), true).FirstOrDefault() ??
                (MethodSecurityAttribute)method.DeclaringType.GetCustomAttributes(typeof(MethodSecurityAttribute), true).FirstOrDefault();
            Security = security != null ? security.Security : MethodSecurity.Vault;
            Verb = attribute.Method.ToUpperInvariant();
            string route = attribute.Route.StartsWith("/") ? attribute.Route : "/" + attribute.Route;
            Route = new Regex("^" + Compile(route, out int literals) + "/?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Literals = literals;
        }

        public MethodInfo Method { get; private set; }

        public RestMethodAttribute Attribute { get; private set; }

        public MethodSecurity Security { get; private set; }

        public string Verb { get; private set; }

        public Regex Route { get; private set; }

        /// <summary>
        /// Number of literal characters of the route: the route with more of them wins when several match.
        /// </summary>
        public int Literals { get; private set; }

        /// <summary>
        /// Matches the path and returns the values of the placeholders in order, or null.
        /// </summary>
        public string[] Match(string path)
        {
            var match = Route.Match(path);
            if (!match.Success)
                return null;
            return match.Groups.Cast<Group>().Skip(1).Select(g => g.Value).ToArray();
        }

        private static string Compile(string route, out int literals)
        {
            var pattern = new StringBuilder();
            literals = 0;
            int pos = 0;
            while (pos < route.Length)
            {
                char c = route[pos];
                if (c != '(')
                {
                    pattern.Append(Regex.Escape(c.ToString()));
                    literals++;
                    pos++;
                    continue;
                }
                int depth = 0, end = pos;
                for (; end < route.Length; end++)
                {
                    if (route[end] == '(') depth++;
                    else if (route[end] == ')' && --depth == 0) break;
                }
                string group = route.Substring(pos, end - pos + 1);
                var named = placeholder.Match(group);
                if (named.Success && named.Length == group.Length && IsPath(named.Groups[1].Value, named.Groups[2].Value) && pattern.ToString().EndsWith("/"))
                {
                    // A path may be empty, and takes its leading slash with it: "/views/(path)/items" is also "/views/items".
                    pattern.Length--;
                    literals--;
                    pattern.Append("(?:/(" + Format(named.Groups[1].Value, named.Groups[2].Value) + "))?");
                }
                else if (named.Success && named.Length == group.Length)
                    pattern.Append("(" + Format(named.Groups[1].Value, named.Groups[2].Value) + ")");
                else
                    pattern.Append(group);
                pos = end + 1;
            }
            return pattern.ToString();
        }

        private static bool IsPath(string prefix, string name)
        {
            return prefix == "*" || (prefix.Length == 0 && name.Equals("path", StringComparison.OrdinalIgnoreCase));
        }

        private static string Format(string prefix, string name)
        {
            switch (prefix.TrimEnd(':'))
            {
                case "*":
                    return ".*?";
                case "int":
                    return @"-?\d+";
                case "bool":
                    return "true|false";
                case "ver":
                    return @"latest|-?\d+|u[^/]*";
            }
            if (prefix.Length > 0)
                return "[^/]+";
            switch (name.ToLowerInvariant())
            {
                case "path":
                    return ".*?";
                case "type":
                    return @"-?\d+|guid";
                case "objectid":
                    return @"\d+|[eu][^/]*|\{?[0-9A-Fa-f]{8}-[0-9A-Fa-f-]{27}\}?";
                case "version":
                    return @"latest|-?\d+|u[^/]*";
                default:
                    return "[^/]+";
            }
        }
    }
}
