using System;
using System.Collections.Generic;
using System.Linq;
using CyviRelAPI;

namespace CyviRel.Web.Service.Structs
{
    [Serializable]
    public class Workflow
    {
        public int ID;
        public String Name;
        public Int32 ObjectClass;

        public Workflow(CyviRelAPI.Workflow wf)
        {
            this.ID = wf.ID;
            this.Name = wf.Name;
            this.ObjectClass = wf.ObjectClass;

        }

        public Workflow(int id, string name, int objectClass)
        {
        }

        public Workflow()
        {
        }

        public static Structs.Workflow[] ParseCollection(Workflows states)
        {
            List<Workflow> collection = new List<Workflow>();
            foreach (CyviRelAPI.Workflow wf in states)
            {
                collection.Add(new Workflow(wf));
            }
            return collection.ToList().OrderBy(workflow => workflow.Name).ToList().ToArray();
        }
    }
}
