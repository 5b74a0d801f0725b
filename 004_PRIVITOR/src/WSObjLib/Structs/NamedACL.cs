/*
 * Wraps an M-Files access control list, either a named ACL from the vault or a bare list, in a
 * serializable class. IsNamedACL and ID tell the two kinds apart.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using MFilesAPI;

namespace BriviNor.Structs
{
  [Serializable]
  public class NamedACL
  {
    public int ID;
    public string Name;
    [DefaultValue(false)]
    public bool IsNamedACL;
    public AccessControlList AccessControlList;


    [DefaultValue(false)]
    public bool HasAutomaticComponent;

    [DefaultValue(false)]
    public bool IsUnSpecified;

    /// <summary>
    /// A named ACL takes its ID and name from the vault. It never reports an automatic component.
    /// </summary>
    public NamedACL(MFilesAPI.NamedACL namedACL)
    {
      ID = namedACL.ID;
      Name = namedACL.Name;
      IsNamedACL = true;
      this.AccessControlList = new AccessControlList(namedACL.AccessControlList);
      HasAutomaticComponent = false;
    }

    /// <summary>
    /// A bare list has no vault ID, so -999 is used and Name stays null.
    /// </summary>
    public NamedACL(MFilesAPI.AccessControlList list)
    {
      this.ID=-999;
      IsNamedACL=false;
      this.AccessControlList = new AccessControlList(list);
      // True when the list has at least one automatic component.
      HasAutomaticComponent = list.AutomaticComponents.Count == 0 ? false : true;
    }


    public NamedACL() { }

    /// <summary>
    /// Builds one wrapper for each named ACL, in the order of the collection.
    /// </summary>
    public static NamedACL[] ParseCollection(MFilesAPI.NamedACLs list)
    {
      List<NamedACL> result = new List<NamedACL>();
      foreach (MFilesAPI.NamedACL item in list)
      {
        result.Add(new NamedACL(item));
      }
      return result.ToArray();
    }

  }
}
