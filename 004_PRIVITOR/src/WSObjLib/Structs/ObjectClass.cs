/*
 * Reads an M-Files object class into a serializable class. It carries the name, IDs, workflow,
 * ACLs, associated property definitions and permissions for the current session. The constructor
 * copies the direct fields, then computes the permissions from the session info, then fills the
 * optional automatic permissions, object ACL and assignment settings. ParseCollection wraps a
 * whole collection and releases the COM objects it read.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;
namespace BriviNor.Structs
{
  [Serializable]
  public class ObjectClass
  {
    public string Name;
    public Int32 ID;
    [System.ComponentModel.DefaultValue(false)]
    public bool DefaultClass;
    public Int32 NamePropertyDef;
    public Int32 ObjType;
    public Int32 ObjectType;
    public Int32 Workflow;
    public AccessControlList ACLForObjects;
    public AutomaticPermissions AutomaticPermissions;
    public MFilesAPI.AccessControlList AccessControlList;
    public AssociatedPropertyDef[] AssociatedPropertyDefs;
    public bool CanAttachObjects;
    public bool HasIcon;
    public Permissions Permissions;
    public bool HasAutomaticPermission;
    [System.ComponentModel.DefaultValue(false)]
    public bool HasForcedWorkflow;
    public AssignmentClassInfo AssignmentClassInfo;

    public ObjectClass(MFilesAPI.ObjectClass objectClass, MFilesAPI.SessionInfo sessionInfo)
    {
      Name = objectClass.Name;
      ID = objectClass.ID;
      DefaultClass= objectClass.DefaultClass;
      // The class's object type is stored twice, as ObjType and as ObjectType.
      ObjType = objectClass.ObjectType;
      ObjectType = objectClass.ObjectType;
      Workflow = objectClass.Workflow;
      NamePropertyDef = objectClass.NamePropertyDef;
      AccessControlList = objectClass.AccessControlList;
      AssociatedPropertyDefs = AssociatedPropertyDef.ParseCollection(objectClass.AssociatedPropertyDefs);
      this.HasForcedWorkflow = objectClass.ForceWorkflow;

      // Computed against the passed session info. CanAttachObjects is then read from that result.
      Permissions = new Permissions(objectClass, sessionInfo);
      CanAttachObjects = this.Permissions.CanAttachObjects;


      // HasAutomaticPermission is set only here, so it stays false when the class has no automatic
      // permissions.
      if (objectClass.AutomaticPermissionsForObjects != null)
      {
        AutomaticPermissions = new AutomaticPermissions(objectClass.AutomaticPermissionsForObjects);
        HasAutomaticPermission = true;
      }

      if (objectClass.ACLForObjects != null)
      {
        ACLForObjects = new AccessControlList(objectClass.ACLForObjects);
      }


      MFilesAPI.AssignmentClassInfo assignmentClassInfo = null;
      // Assignment settings are read only for classes of the built-in assignment object type whose
      // extra info is of the assignment kind. In every other case AssignmentClassInfo stays null.
      if (this.ObjType == (int)MFilesAPI.MFBuiltInObjectType.MFBuiltInObjectTypeAssignment)
      {
        assignmentClassInfo = null;
        if (objectClass.AdditionalClassInfo != null 
          && objectClass.AdditionalClassInfo.InfoType == MFilesAPI.MFAdditionalClassInfoType.MFAdditionalClassInfoTypeAssignment)
        {
            assignmentClassInfo = objectClass.AdditionalClassInfo.AssignmentClassInfo;
        }
      }
      
      if(assignmentClassInfo!=null)
      {
        // A task class keeps its AnyAssigneeCompletes flag. An approval class keeps its
        // AnyAssigneeApproves flag. The flag that does not apply is passed as false.
        if (assignmentClassInfo.AssignmentType == MFilesAPI.MFAssignmentType.MFAssignmentTypeTasks)
        {
          this.AssignmentClassInfo = new AssignmentClassInfo(MFilesAPI.MFAssignmentType.MFAssignmentTypeTasks, assignmentClassInfo.TaskAssignmentClassInfo.AnyAssigneeCompletes, false);
        }
        else if (assignmentClassInfo.AssignmentType == MFilesAPI.MFAssignmentType.MFAssignmentTypeApprovalRequests)
        {
          this.AssignmentClassInfo = new AssignmentClassInfo(MFilesAPI.MFAssignmentType.MFAssignmentTypeApprovalRequests, false, assignmentClassInfo.ApprovalAssignmentClassInfo.AnyAssigneeApproves);
        }
      }

    }

    public ObjectClass() { }

    /// <summary>
    /// Reads the session info once and shares it across all classes. Each API class is released
    /// after its wrapper is built, and the session info is released at the end, so the wrappers
    /// must not keep references to those COM objects.
    /// </summary>
    public static ObjectClass[] ParseCollection(MFilesAPI.ObjectClasses collection, MFilesAPI.Vault currentVault)
    {
      List<ObjectClass> result = new List<ObjectClass>();
      var sessionInfo = currentVault.SessionInfo;
      foreach (MFilesAPI.ObjectClass objectClass in collection)
      {
        result.Add(new ObjectClass(objectClass, sessionInfo));
        if (System.Runtime.InteropServices.Marshal.IsComObject(objectClass)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objectClass);
      }
      if (System.Runtime.InteropServices.Marshal.IsComObject(sessionInfo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sessionInfo);
      return result.ToArray();
    }

    public void UpdateAutomaticPermissionFlag(MFilesAPI.Vault currentVault, MFilesAPI.PropertyDef propertyDef)
    {
    }
  }
}
