/*
 * Serializable snapshot of an M-Files object type. The main constructor copies the scalar settings
 * from the COM object, asks the session whether the user may add objects of this type, copies the
 * read-only property lists for external types, and wraps each browsing target. ParseCollection
 * applies that constructor to a whole ObjTypes collection with one shared session. Instances sort
 * by name and then by ID. Permission and the access-control fields are not filled by the
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ComTypes = System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using MFilesAPI;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	[Serializable]
    public class ObjType : IComparable
	{
		public ObjType(MFilesAPI.ObjType objType, MFilesAPI.SessionInfo sessionInfo)
		{
			// Null names become empty text, so types built from the API always carry non-null
			// names.
			Name = objType.NameSingular ?? string.Empty;
			NamePlural = objType.NamePlural ?? string.Empty;
			ID = objType.ID;
			CanHaveFiles = objType.CanHaveFiles;
			HasOwner = objType.HasOwnerType;
			Hierarchial = objType.Hierarchical;
			Owner = objType.OwnerType;
			RealObjectType = objType.RealObjectType;
			ShowInTaskPane = objType.ShowCreationCommandInTaskPane;
			AllowAdding = objType.AllowAdding;
			DefaultPropertyDef = objType.DefaultPropertyDef;
			OwnerPropertyDef = objType.OwnerPropertyDef;
			External = objType.External;
			
			// Without a session the property keeps its default of false, so a null session reports
			// no right to add.
			if (sessionInfo != null)
			{
				IsAddingAllowedForUser = objType.IsAddingAllowedForUser(sessionInfo);
			}

			// For non-external types both read-only lists stay null rather than empty, so callers
			// must check for null.
			if (External)
			{
				IEnumerator enumerator = objType.ReadOnlyPropertiesDuringUpdate.GetEnumerator();
				this.ReadOnlyPropertiesDuringUpdate = new List<int>();
				while (enumerator.MoveNext())
				{
					this.ReadOnlyPropertiesDuringUpdate.Add(Convert.ToInt32(enumerator.Current));
				}

				IEnumerator curEnum = objType.ReadOnlyPropertiesDuringInsert.GetEnumerator();
				this.ReadOnlyPropertiesDuringInsert = new List<int>();
				while (curEnum.MoveNext())
				{
					this.ReadOnlyPropertiesDuringInsert.Add(Convert.ToInt32(curEnum.Current));
				}
			}

			// Browsing targets are built for every type, external or not, and an empty target
			// collection yields an empty array.
			var targets = new List<ObjectTypeTargetForBrowsing>();

			foreach (MFilesAPI.ObjectTypeTargetForBrowsing target in objType.ObjectTypeTargetsForBrowsing)
			{
				ObjectTypeTargetForBrowsing tgt = new ObjectTypeTargetForBrowsing(target);
				targets.Add(tgt);
			}

			objectTypeTargetsForBrowsing = targets.ToArray();
		}
		public ObjType() { }

		public string Name;
		public string NamePlural;
		public int ID;
		[DefaultValue(false)]
		public Boolean CanHaveFiles;
		[DefaultValue(false)]
		public Boolean HasOwner;
		public int Owner;
		[DefaultValue(false)]
		public Boolean Hierarchial;
		[DefaultValue(false)]
		public Boolean RealObjectType;
		[DefaultValue(false)]
		public Boolean ShowInTaskPane;
		public ObjectTypeTargetForBrowsing[] objectTypeTargetsForBrowsing;
		[DefaultValue(false)]
		public Boolean AllowAdding;
		public Permissions Permission;
		public int DefaultPropertyDef;
		public int OwnerPropertyDef;
		[DefaultValue(false)]
		public Boolean External;
		public List<int> ReadOnlyPropertiesDuringUpdate;
		public List<int> ReadOnlyPropertiesDuringInsert;
		public List<AccessControlEntry> AccessControlList;
		public AccessControlList DefaultAccessControlList;
		public AccessControlList AccessControlList1;
		public NamedACL DefaultNameACL;

		public static List<ObjType> ParseCollection(ObjTypes objTypes, MFilesAPI.SessionInfo sessionInfo)
		{
			var theList = new List<ObjType>();

			foreach (MFilesAPI.ObjType objType in objTypes)
			{
				theList.Add(new ObjType(objType, sessionInfo));
			}

			return theList;
		}

		/// <summary>
		/// Orders by culture-sensitive String.Compare on Name, then by ID, so two types named
		/// "Document" with IDs 0 and 5 sort ID 0 first. A null argument or a non-ObjType compares
		/// as equal (0).
		/// </summary>
		int IComparable.CompareTo(Object obj)
		{
			ObjType objType = obj as ObjType;
			if (objType != null)
			{
				int nameDif = String.Compare(this.Name, objType.Name);
				if (nameDif != 0)
					return nameDif;

				if (this.ID < objType.ID)
					return -1;
				if (this.ID > objType.ID)
					return 1;

				return 0;
			}
			return 0;
		}

		/// <summary>
		/// Set only by the constructor when a session is given, and false otherwise.
		/// </summary>
		public bool IsAddingAllowedForUser { get; set; }
	}
}
