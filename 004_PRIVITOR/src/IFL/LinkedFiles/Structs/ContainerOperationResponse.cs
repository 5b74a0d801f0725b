/*
 * Groups a container's pointer and info with its child containers, child files and ancestor
 * pointers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BriviNor.Structs
{
    public class ContainerOperationResponse
    {
        public ContainerPointer ContainerPointer { get; set; }
        public ContainerInfo ContainerInfo { get; set; }
        /// <summary>
        /// Child containers reuse ContainerPointer, so each holds only a URL and a name.
        /// </summary>
        public List<ContainerPointer> ChildContainers { get; set; }
        public List<ChildFile> ChildFiles { get; set; }
        public List<ContainerPointer> AncestorsWithRootFirst { get; set; }
    }
}
