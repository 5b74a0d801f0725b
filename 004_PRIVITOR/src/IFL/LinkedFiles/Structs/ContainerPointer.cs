/*
 * Refers to a container by a URL and a name.
 */
using Newtonsoft.Json;

namespace BriviNor.Structs
{
    public class ContainerPointer
    {
        public string Url { get; set; }
        public string Name { get; set; }
    }
}
