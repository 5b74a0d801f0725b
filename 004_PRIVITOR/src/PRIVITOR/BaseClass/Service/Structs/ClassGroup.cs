using System;
using System.Linq;
using System.Collections.Generic;

namespace BriviNor.Structs
{
	[Serializable]
	public class ClassGroup
	{
		public string Name;
		public ObjectClass[] Classes;

		public ClassGroup(MFilesAPI.ClassGroup group, ObjectClass[] classes)
		{
			var classDict = new System.Collections.Generic.Dictionary<int, ObjectClass>();
			foreach (var cls in classes)
			{
				classDict[cls.ID] = cls;
			}
			Construct(group, classDict);
		}

		public ClassGroup(MFilesAPI.ClassGroup group, Dictionary<int, ObjectClass> classes)
		{
			this.Construct(group, classes);
		}

		protected void Construct(MFilesAPI.ClassGroup group, Dictionary<int, ObjectClass> classes)
		{
			// Find all object classes of the group.
			var classesInGroup = new List<ObjectClass>(group.Members.Count);
			foreach (int addedPropertyDefID in group.Members)
			{
				ObjectClass objectClass = null;
				if (classes.TryGetValue(addedPropertyDefID, out objectClass))
				{
					classesInGroup.Add(objectClass);
				}
			}
			this.Classes = classesInGroup.ToArray();
			this.Name = group.Name;
		}

		/// <summary>
		/// Used for the serialization of the struct into XML output.
		/// </summary>
		protected ClassGroup()
		{
		}

		public static ClassGroup[] ParseCollection(MFilesAPI.ClassGroups collection, ObjectClass[] classes)
		{
			// Create the dictionaries
			var dictionaryValue = new System.Collections.Generic.Dictionary<int, ObjectClass>(classes.Length);
			// Create a local Copy of dictionary
			var dictionaryLocal = new System.Collections.Generic.Dictionary<int, ObjectClass>(classes.Length);
			// Fill both dictionaries with the object classes
			foreach (var cls in classes)
			{
				dictionaryValue[cls.ID] = cls;
				dictionaryLocal[cls.ID] = cls;
			}

			// Create a list to hold our groups.
			List<ClassGroup> classGroupList = new List<ClassGroup>();
			foreach (MFilesAPI.ClassGroup cg in collection)
			{
				// Remove all item from the local list
				foreach (int valueKey in cg.Members)
				{
					dictionaryLocal[valueKey] = null;
				}

				// Create an instance of ClassGroup
				classGroupList.Add(new ClassGroup(cg, dictionaryValue));
			}

			// Create Class Group of left over items
			var finalGroup = new ClassGroup();
			var classesLeft = new List<ObjectClass>(dictionaryLocal.Count);
			foreach (var item in dictionaryLocal.Values)
			{
				if (item != null)
				{
					classesLeft.Add(item);
				}
			}
			finalGroup.Classes = classesLeft.ToArray();
			finalGroup.Name = "";
			classGroupList.Add(finalGroup);
			return classGroupList.ToArray();
		}
	}

}
