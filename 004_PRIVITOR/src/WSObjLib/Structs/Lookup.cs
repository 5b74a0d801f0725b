/*
 * Copies M-Files lookup values (a reference to a vault object or an external repository object)
 * into a plain class and builds them back into API objects. The constructor and the first
 * ParseCollection read API lookups into this class. ToMFType and the second ParseCollection go the
 * other way. GetVersionType fills in a version type when none was stored, and ToMFType uses it.
 * IdAsString and VersionAsString give the text forms of the ID and version, and they fall back to
 * external repository identifiers when Item is 0.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

namespace BriviNor.Structs
{
  public class Lookup
  {
    public Int32 Item;
    public Int32? Version;
    public string ExternalRepositoryName;
    public string ExternalRepositoryObjectID;
    public string ExternalRepositoryObjectVersionID;
    [DefaultValue(false)]
    public Boolean Deleted;
    public string DisplayValue;
    [DefaultValue(false)]
    public Boolean Hidden;
    public MFilesAPI.MFObjVerVersionType VersionType;
    public string ExternalRepositoryIconID;
    public Int32? ObjectType;

    /// <summary>
    /// Reads every field from the API lookup, including the external version ID and the version
    /// type, both taken from VersionEx. DisplayValue is the formatted display value, not the raw
    /// one.
    /// </summary>
    public Lookup(MFilesAPI.Lookup lookup)
    {
      Item = lookup.Item;
      DisplayValue = lookup.GetFormattedDisplayValue(true, true, true);
      this.Hidden = lookup.Hidden;
      Version = lookup.Version;
      ExternalRepositoryName = lookup.ExternalRepositoryName;
      ExternalRepositoryObjectID = lookup.ExternalRepositoryObjectID;
      ExternalRepositoryObjectVersionID = lookup.VersionEx.ExternalRepositoryVersionID;
      VersionType = lookup.VersionEx.Type;
      this.Deleted = lookup.Deleted;
      this.ExternalRepositoryIconID = lookup.ExternalRepositoryIconID;
      this.ObjectType = lookup.ObjectType;
      this.ObjectFlags = lookup.ObjectFlags;
    }


    public Lookup() { }

    /// <summary>
    /// A null collection gives an empty array, never null. The list is sized from the count so it
    /// is not resized while it fills.
    /// </summary>
    public static Lookup[] ParseCollection(MFilesAPI.Lookups lookups)
    {
      List<Lookup> result;
      if (lookups!=null)
      {
        result=new List<Lookup>(lookups.Count);
        foreach (MFilesAPI.Lookup lookup in lookups)
        {
          result.Add(new Lookup(lookup));
        }
      }
      else
      {
        result=new List<Lookup>();
      }
      return result.ToArray();
    }

    /// <summary>
    /// Unlike the overload above, a null array gives null back. Each entry is added at index -1, so
    /// the entries keep the order of the array.
    /// </summary>
    public static MFilesAPI.Lookups ParseCollection(Lookup[] lookups)
    {
      if (lookups == null)
      {
        return null;
      }

      var result = new MFilesAPI.LookupsClass();

      foreach (var lookup in lookups)
      {
        result.Add(-1, lookup.ToMFType());
      }

      return result;
    }

    public MFilesAPI.Lookup ToMFType()
    {
      var lookupObject = new MFilesAPI.LookupClass();
      lookupObject.Item = Item;
      // A missing or non-positive version becomes -1: Version null or 0 gives -1, and Version 7
      // gives 7.
      lookupObject.Version = Version == null || Version <= 0 ? -1 : (int)Version;
      lookupObject.DisplayValue = DisplayValue;
      lookupObject.ExternalRepositoryName = this.ExternalRepositoryName;
      lookupObject.ExternalRepositoryObjectID = this.ExternalRepositoryObjectID;
      lookupObject.VersionEx.ExternalRepositoryVersionID = this.ExternalRepositoryObjectVersionID;
      // Uses GetVersionType so that a lookup with no stored type still sends a usable type.
      lookupObject.VersionEx.Type = GetVersionType();
      lookupObject.ExternalRepositoryIconID = this.ExternalRepositoryIconID;
      lookupObject.ObjectFlags = this.ObjectFlags;
      // ObjectType is copied only when set, so the API object's own default stays in place
      // otherwise.
      if(ObjectType!=null)
      {
        lookupObject.ObjectType=(int)ObjectType;
      }
      return lookupObject;
    }

    /// <summary>
    /// An unmanaged object has Item 0 and is named by repository and object ID. For example, Item 0
    /// with repository "R" and object "42" gives "R:42". Item 5 gives "5".
    /// </summary>
    public string IdAsString()
    {
      return Item == 0 && ExternalRepositoryName != null && ExternalRepositoryObjectID != null
        ? ExternalRepositoryName + ":" + ExternalRepositoryObjectID
        : Item.ToString();
    }

    /// <summary>
    /// Item 0 with an external version ID returns that ID. Otherwise it returns the numeric
    /// version, or "-1" when no version is set.
    /// </summary>
    public string VersionAsString()
    {
      return Item == 0 && ExternalRepositoryObjectVersionID != null
        ? ExternalRepositoryObjectVersionID
        : Version.HasValue ? Version.ToString() : "-1";
    }

    /// <summary>
    /// An explicitly stored type always wins. Otherwise a null or non-positive Version gives
    /// Latest, and Version 3 gives Specific.
    /// </summary>
    public MFilesAPI.MFObjVerVersionType GetVersionType()
    {
      if(this.VersionType!=MFilesAPI.MFObjVerVersionType.MFObjVerVersionTypeNull)
      {
        return this.VersionType;
      }
      else if (Version == null || Version <= 0)
      {
        return MFilesAPI.MFObjVerVersionType.MFObjVerVersionTypeLatest;
      }
      else if (Version > 0 || ExternalRepositoryObjectVersionID != null)
      {
        return MFilesAPI.MFObjVerVersionType.MFObjVerVersionTypeSpecific;
      }
      return MFilesAPI.MFObjVerVersionType.MFObjVerVersionTypeNull;
    }

    public MFilesAPI.MFSpecialObjectFlag ObjectFlags {get;set;}
  }
}
