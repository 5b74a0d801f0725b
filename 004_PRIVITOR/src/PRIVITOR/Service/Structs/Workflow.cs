/*
 * Copies M-Files workflow definitions into a serializable form holding the ID, name and object
 * class. It also turns a whole workflow collection into an array sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable]
    public class Workflow
    {
        public int ID;
        public String Name;
        public Int32 ObjectClass;

        /// <summary>
        /// Only this constructor fills the fields from an API workflow.
        /// </summary>
        public Workflow(MFilesAPI.Workflow wf)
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
            foreach (MFilesAPI.Workflow wf in states)
            {
                collection.Add(new Workflow(wf));
            }
            // The result is ordered by Name with the default string comparer. The ToList calls
            // copy the sequence before it is sorted and turned into an array.
            return collection.ToList().OrderBy(workflow => workflow.Name).ToList().ToArray();
        }
    }
}
