/*
 * A pinboard entry that points at an object, an unmanaged object or a folder path. Its name,
 * target type, target ID and version are kept in a private record that is stored as JSON.
 * FetchFolderContentItemData reads that record and fills the inherited folder content fields, so
 * the data must be set first, either through the constructor or through DeserializeNVSData.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;
using Newtonsoft.Json;
using PRIVITOR;
using PRIVITOR.Utils;
using MivaLia;
using System.Web;
using PRIVITOR.RestHandlers;

namespace BriviNor.Structs
{
  [Serializable]
  public class PinboardItem : FolderContentItem
  {
    /// <summary>
    /// Written into new entries. It is also the version passed when folder definitions are read
    /// back from JSON.
    /// </summary>
    public const string PINBOARD_VERSION = "12.0.5956.0";

    /// <summary>
    /// Reads and writes the stored record, so the name is part of the JSON.
    /// </summary>
    public string Name
    {
      get { return Data.name; }
      set { Data.name = value; }
    }
    public string Path {get;set;}
    public List<FolderDef> FolderDefs {get;set;}
    public string ID {get;set;}
    private InternalData Data;
    public PinboardItem() : 
            base()
    {
        Data = new InternalData();
    }
    /// <summary>
    /// Stamps the entry with PINBOARD_VERSION.
    /// </summary>
    public PinboardItem(string name, PinboardItemType targetType, string targetID) :
            base()
        {
            Data = new InternalData();
      Data.name=name;
      Data.targetType=targetType;
      Data.targetID=targetID;
      Data.version = PINBOARD_VERSION;
    }

    /// <summary>
    /// Replaces the whole record, including name, target and version.
    /// </summary>
    public void DeserializeNVSData(string json)
    {
        Data = JsonConvert.DeserializeObject<InternalData>(json);
    }
    public string SerializeNVSData()
    {
        return JsonConvert.SerializeObject(Data);
    }

    /// <summary>
    /// The target type decides the branch. Object targets load the latest version of the object.
    /// Folder targets rebuild the path, and the last folder definition decides the item type. An
    /// unknown target type leaves the fields unchanged.
    /// </summary>
    public void FetchFolderContentItemData(HttpContext httpContext, LogicContext logicContext)
    {
      if (Data.targetType == PinboardItemType.PinboardItemTypeObjectVersion)
      {
        FolderContentItemType=MFFolderContentItemType.MFFolderContentItemTypeObjectVersion;
        var objID = new ObjIDClass();
        objID.FromJSON(Data.targetID);
        IDParser idParser = new IDParser(logicContext);
        // The target ID is an ObjID in JSON. Its type and ID are resolved to the latest version.
        MFilesAPI.ObjVer objVer = idParser.GetObjVer(objID.Type.ToString(), objID.ID.ToString(), "latest", true);
        MFilesAPI.ObjectVersion objectVersion = logicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false);
        this.ObjectVersion = new ObjectVersion(objectVersion);
      }
      else if (Data.targetType == PinboardItemType.PinboardItemTypeUnmanagedObjectVersion)
      {
        FolderContentItemType=MFFolderContentItemType.MFFolderContentItemTypeObjectVersion;
        var objID = new ObjIDClass();
        objID.FromJSON(Data.targetID);
        string objType = objID.Type.ToString();
        // Unmanaged objects are addressed as "U" plus the escaped repository name, a colon, and
        // the escaped object ID.
        string id = "U" + Uri.EscapeDataString(objID.ExternalRepositoryName) + ":" + Uri.EscapeDataString(objID.ExternalRepositoryObjectID);
        IDParser idParser = new IDParser(logicContext);
        MFilesAPI.ObjVer objVer = idParser.GetObjVer(objType, id, "latest", true);
        MFilesAPI.ObjectVersion objectVersion = logicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false);
        this.ObjectVersion = new ObjectVersion(objectVersion);
      }
      else if (Data.targetType == PinboardItemType.PinboardItemTypeFolder)
      {
        MFilesVersion introMFilesVersion = Helper.CreateMFilesVersionFromString(PINBOARD_VERSION);
        MFilesAPI.FolderDefs folderDefs = new FolderDefsClass();
        folderDefs.FromJSON(Data.targetID, introMFilesVersion);
        Path=FolderDefConverter.ToPath(folderDefs);
        // Only the deepest folder level sets the item type. An empty definition list leaves
        // FolderContentItemType unset.
        FolderDef lastFolderDef = null;
        FolderDefs = new List<FolderDef>();
        foreach (MFilesAPI.FolderDef folderDef in folderDefs)
            {
                lastFolderDef = new FolderDef(folderDef);
                FolderDefs.Add(lastFolderDef);
            }
        if (lastFolderDef != null)
        {
          if (lastFolderDef.FolderDefType == MFFolderDefType.MFFolderDefTypeExternalView)
          {
            FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeExternalView;
            string id = "U" + Uri.EscapeDataString(lastFolderDef.ExternalFolder.ExternalRepositoryName)
                + ":" + Uri.EscapeDataString(lastFolderDef.ExternalFolder.ID);
            var viewHandler = RestHandler.Acquire<ViewHandler>(httpContext);
            this.ExternalView = (ExternalView)viewHandler.GetView(id).Value;
          }
          else if (lastFolderDef.FolderDefType == MFFolderDefType.MFFolderDefTypeViewFolder)
          {
            FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeViewFolder;
            var viewHandler = RestHandler.Acquire<ViewHandler>(httpContext);
            this.View = (View)viewHandler.GetView(lastFolderDef.View.ToString()).Value;
          }
          else
          {
            // Property and traditional folders, and any other kind, copy their folder details from
            // the view handler's lookup of the full path. Nothing is copied when that lookup
            // returns null.
            if (lastFolderDef.FolderDefType == MFFolderDefType.MFFolderDefTypePropertyFolder)
            {
              FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypePropertyFolder;
            }
            else if (lastFolderDef.FolderDefType == MFFolderDefType.MFFolderDefTypeTraditionalFolder)
            {
              FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder;
            }

            FolderContentItem folderInfo = RestHandler.Acquire<ViewHandler>(httpContext).GetFolderContentItem(Path);
            if (folderInfo != null)
            {
              this.PropertyFolder = folderInfo.PropertyFolder;
              this.TraditionalFolder = folderInfo.TraditionalFolder;
              this.IsNumberSorting = folderInfo.IsNumberSorting;
            }
          }
        }
      }
    }

    /// <summary>
    /// The part of the entry that is serialized. Its field names are the JSON keys.
    /// </summary>
    private class InternalData
    {
      public string name;
      public PinboardItemType targetType;
      public string targetID;
      public string version;
    }
  }
}
