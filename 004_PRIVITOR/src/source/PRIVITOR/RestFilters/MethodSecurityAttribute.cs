using System;

namespace PRIVITOR.RestFilters
{
    /// <summary>
    /// Sets the level of security control over a RESTful API call; without it a call needs a vault session.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class MethodSecurityAttribute : Attribute
    {
        public MethodSecurityAttribute(MethodSecurity security)
        {
            Security = security;
        }

        public MethodSecurity Security { get; private set; }
    }
}
