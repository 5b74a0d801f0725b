using System;
using System.Diagnostics;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
    public static class DebugHelper
    {
        public static void WriteLine(string message)
        {
#if DEBUG
            if (Debugger.IsAttached)
            {
                Console.WriteLine(message);
            }
#endif
        }
    }
}
