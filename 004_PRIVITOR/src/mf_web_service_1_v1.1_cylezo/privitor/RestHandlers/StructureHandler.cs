/*
 * Serves the vault's metadata structure over REST routes bound by RestMethod attributes: object
 * types, classes and class groups, property definitions, workflows with their states and
 * transitions, named ACLs, icons, web settings, and ID lookups by GUID or alias. Most handlers
 * parse string route or query values into integers, call the vault through LogicContext.Vault, and
 * wrap the COM results in BriviNor.Structs types for the response. The vault icon routes all end
 * in StreamIconAsPng, which writes PNG bytes straight to the HTTP response. Class and
 * property-definition lists share a name filter driven by the request's filter value. Workflow
 * routes share getCurrentState to turn a state ID string into a lookup value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using CyviRel.Web.Resources;
using BriviNor;
using BriviNor.Structs;
using BriviNor.Utils;
using MFilesAPI;
using PRIVITOR.RestFilters;
using MivaLia;
using BriviNor.Exceptions;
using PRIVITOR.Utils;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Linq;
using ObjectClass = BriviNor.Structs.ObjectClass;
using ClassGroup = BriviNor.Structs.ClassGroup;
using ObjType = BriviNor.Structs.ObjType;
using PropertyDef = BriviNor.Structs.PropertyDef;
using Workflow = BriviNor.Structs.Workflow;
using WorkflowState = BriviNor.Structs.WorkflowState;
using NamedACL = BriviNor.Structs.NamedACL;
using Permissions = BriviNor.Structs.Permissions;
using AccessControlList = BriviNor.Structs.AccessControlList;
using PropertyValue = MFilesAPI.PropertyValue;
using TypedValue = MFilesAPI.TypedValue;
using ObjVer = MFilesAPI.ObjVer;
using ObjID = MFilesAPI.ObjID;
using Vault = MFilesAPI.Vault;
using ObjectVersion = MFilesAPI.ObjectVersion;
using Lookup = MFilesAPI.Lookup;
using SessionInfo = MFilesAPI.SessionInfo;
using SearchCondition = MFilesAPI.SearchCondition;


namespace PRIVITOR.RestHandlers
{  
  /// <summary>
  /// Request handler whose public methods are reached through the URL patterns in their RestMethod
  /// attributes; each call uses the vault, session and settings held by the inherited LogicContext,
  /// and routes marked RawOutput write their bytes to HttpContext.Response themselves instead of
  /// returning a value.
  /// </summary>
  public class StructureHandler : RestHandler
  {
    #region Methods
    [RestMethod("/metadatastructureversion")]
    public BriviNor.Structs.PrimitiveType<int> GetMetadataStructureVersion()
    {
        // The vault's metadata structure version ID is wrapped into PrimitiveType<int> through an
        // explicit cast before it is returned.
        return (BriviNor.Structs.PrimitiveType<int>)this.LogicContext.Vault.GetMetadataStructureVersionID();
    }

    /// <summary>Returns all object classes for an object type in "nice" format.</summary>
    /// <seealso cref="GetClass">            
    ///   Object classes always belong to a class group.
    /// </seealso>
    /// <param name="objtype">object type ID</param>
    /// <returns>Object classes for the object type.</returns>
    [RestMethod("/structure/classesws")]
    [RestMethod("/structure/classes")]
    public BriviNor.Structs.Union<BriviNor.Structs.ObjectClass[], BriviNor.Structs.ClassGroup[]> GetClasses()
    {
    // objtype is read with an empty default; lowercasing leaves digits unchanged, and the overload
    // it is passed to rejects anything that is not an integer.
    string objectTypeParam = this.GetParameter("objtype", "").ToLowerInvariant();
            if (string.IsNullOrEmpty(objectTypeParam))
            {
                // With no objtype, every class in the vault comes back as one flat array, and the
                // byGroup and filter request values are ignored on this path.
                ObjectClasses classes = this.LogicContext.Vault.ClassOperations.GetAllObjectClasses();
                return new BriviNor.Structs.Union<ObjectClass[], ClassGroup[]>(ObjectClass.ParseCollection(classes, LogicContext.Vault));
            }
            else
            {
                // Delegates to the public overload, which reads byGroup and filter from the
                // request, so objtype=0&byGroup=true yields class groups while objtype=0 alone
                // yields a flat class array.
                return this.GetClassesByObjectType(objectTypeParam);
            }

    }


    /// <summary>
    /// Get all class groups
    /// </summary>
    /// <returns>an array of the objecttypes and the classes in them</returns> 
    [RestMethod("/structure/classgroups")]
    public Dictionary<int,ClassGroup[]> GetClassGroups()
    {
      // Get a list of all object types in the vault
      ObjType[] objTypes = GetAllObjecttypes();

      // Get a list of all object Classes in the vault
      ObjectClass[] objClasses = ObjectClass.ParseCollection(LogicContext.Vault.ClassOperations.GetAllObjectClasses(), LogicContext.Vault);
      
      // Group the classes by their objecttype ID
      Dictionary<int, List<ObjectClass>> objTypeClassMap = new Dictionary<int, List<ObjectClass>>();
      // Builds one list per object type ID; TryGetValue creates a list the first time a type is
      // seen, so a type with three classes ends with a single list holding all three.
      foreach (var objClass in objClasses)
      {
        List<ObjectClass> classList = null;
        if (!objTypeClassMap.TryGetValue(objClass.ObjType, out classList))
        {
          // If the objecttype doesn't exist, add it also
          classList = new List<ObjectClass>();
          objTypeClassMap.Add(objClass.ObjType, classList);
        }
        classList.Add(objClass);
      }

      // Keys come from the object type list rather than from the class map, so a type with no
      // classes still gets an entry and a class whose ObjType is not among the listed types is
      // left out.
      Dictionary<int, ClassGroup[]> allObjectTypesClassGroupMap = new Dictionary<int, ClassGroup[]>();
      // Loop each objecttype and get their classgroups
      foreach (var objType in objTypes)
      {
        // Get the classes for this objecttype
        List<ObjectClass> classList = null;
        // A type without classes is given an empty list so that ToArray in
        // GetClassGroupsByObjectType always has a list to work on.
        if (!objTypeClassMap.TryGetValue(objType.ID, out classList))
          classList = new List<ObjectClass>();

        // Get the classgroups
        ClassGroup[] groups = GetClassGroupsByObjectType(objType.ID, classList);

        // Save the map between groups and object types
        allObjectTypesClassGroupMap.Add(objType.ID, groups);
      }

      return allObjectTypesClassGroupMap;
      
    }

    /// <summary>
    /// Gets the class groups by object type.
    /// </summary>
    /// <param name="objectTypeParam">The object type id.</param>
    /// <returns></returns>
    private ClassGroup[] GetClassGroupsByObjectType(int objectTypeParam, List<ObjectClass> classes)
    {
      // The groups are read from the vault for this type, while the classes are the ones already
      // parsed by the caller, so ClassGroup.ParseCollection places them into groups without
      // another class read per type.
      ClassGroups classGroups = LogicContext.Vault.ClassGroupOperations.GetClassGroups(objectTypeParam);
      return ClassGroup.ParseCollection(classGroups, classes.ToArray());
    }


    /// <summary>
    /// Read the list of object types from the vault (using the vaultId from url if present)
    /// </summary>
    /// <param name="vaultId">the vault guid</param>
    /// <returns>a list of <see cref="ObjType"/></returns>
    /// <seealso cref="GetAllObjecttypes"/>
    [RestMethod("/objects/(*vaultId)/ObjectTypesFromVault")]
    [RestMethod("/objects/ObjectTypesFromVault", Method = "PUT", RequiresWriteLock = false)]
    public List<ObjType> GetObjectTypesFromVault(string vaultId)
    {
      Vault vault = null;
      bool loggedOut = false;
      List<ObjType> objTypes = null;
      try
      {
        // A separate vault is opened when there is no current vault, its session is no longer
        // logged in, or its GUID differs from vaultId; loggedOut marks that this temporary session
        // must be logged out afterwards, and the context's own vault is not logged out here.
        if (LogicContext.Vault == null || !LogicContext.Vault.LoggedIn || LogicContext.Vault.GetGUID() != vaultId)
        {
          vault = LogicContext.Connection.GetVault(vaultId);
          loggedOut = true;
        }
        else
        {
          vault = LogicContext.Vault;
        }

        // WithSessionInfo supplies the session info that ObjType.ParseCollection needs; the logout
        // that follows only runs once parsing has completed.
        objTypes = vault.WithSessionInfo(s => ObjType.ParseCollection(vault.ObjectTypeOperations.GetObjectTypes(), s));
        if (loggedOut)
          vault.LogOutSilent();
      }
      catch (Exception) { }

      // An exception thrown before objTypes is assigned is discarded and null is returned; one
      // thrown by the logout still returns the parsed list.
      return objTypes;
    }

    #region Object type icons

    /// <summary>
    /// Returns the icon of an object type as a PNG.
    /// </summary>
    /// <param name="id">The identifier of the requested object type in string format.</param>
    /// <seealso cref="StreamIconAsPng(byte[],int)"/>
    [RestMethod("/objects/(type)/icon", RawOutput = true, Deprecated = true),
    RestMethod("/structure/objecttypes/(type)/icon", RawOutput = true)]
    public void GetObjectTypeIcon(string id)
    {
      int typeid = Parser.ParseInteger(id, "objectType");
      // size defaults to 16 when the query has none; StreamIconAsPng rejects values above 512.
      int size = Parser.ParseInteger(GetParameter("size", "16"), "size");
      byte[] iconBytes = (byte[])this.LogicContext.Vault.ObjectTypeOperations.GetObjectType(typeid).Icon;
      StreamIconAsPng(iconBytes, size);
    }


    /// <summary>
    /// Accesses the icon of a specific object as a PNG.. 
    /// </summary>
    /// <param name="listId">The object type of the specific object as a string.</param>
    /// <param name="listItemId">The object Id of the specific object as a string.</param>
    /// <param name="version">The object version as a string.</param>
    /// <seealso cref="StreamIconAsPng(byte[],int)"/>
    [RestMethod("/objects/(type)/(objectid)/(version)/icon", RawOutput = true)]
    [RestMethod("/objects/(type)/(objectid)/(version)/valuelisticon", RawOutput = true, Deprecated = true)]
    public void GetValueListIcon(string listId, string listItemId, string version)
    {
      // Only the ObjID part of the parsed version is used for the value list item lookup; the
      // version value has no effect on which icon is returned.
      ObjVer objVer = Parser.GetObjVer(listId, listItemId, version, true);
      int size = Parser.ParseInteger(GetParameter("size", "16"), "size");
      byte[] iconBytes = (byte[])this.LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(objVer.ObjID, true).Icon;

      // no icon, don't do anything
      if (iconBytes == null || iconBytes.Length == 0)
        return;

      // When the item has no icon the early return above ends the request with an empty body and
      // without the image content type that StreamIconAsPng would set.
      this.StreamIconAsPng(iconBytes, size);
    }


    /// <summary>
    /// Gets object icon from its class
    /// </summary>
    /// <param name="typeID">objecttype id</param>
    /// <param name="objectID">object id</param>
    /// <param name="version">object version</param>   
    [RestMethod("/objects/(type)/(objectid)/(version)/objectClassIcon", RawOutput = true)]
    public void GetObjectIcon(string typeID, string objectID, string version)
    {
      // Property 100 of the object version is read, and its lookup item ID is used as the class
      // ID; the object type string from the URL is passed on unchanged, so StreamClassIcon can
      // fall back to that type's icon without reading the class.
      int classDef = 100;
      ObjVer vers = Parser.GetObjVer(typeID, objectID, version);
      BriviNor.Structs.PropertyValue pv = new BriviNor.Structs.PropertyValue(this.LogicContext.Vault.ObjectPropertyOperations.GetProperty(vers, classDef));
      this.GetClassIcon(typeID, pv.TypedValue.Lookup.Item.ToString());
    }

    /// <summary>
    /// Gets  an icon from its class
    /// </summary>
    /// <param name="typeID">objecttype id</param>
    /// <param name="classInUrl">class id</param>
    [RestMethod("/objects/(type)/classes/(int:class)/icon", RawOutput = true)]
    public void GetClassIcon(string typeID, string classInUrl)
    {
      // Argument order differs from this method's own parameters: StreamClassIcon takes the class
      // first and the object type second.
      this.StreamClassIcon(classInUrl, typeID);
    }

    /// <summary>
    /// Does a value list item have an icon?
    /// </summary>
    /// <param name="listId">value list id</param>
    /// <param name="listItemId">value list item id</param>
    /// <returns>is there an icon?</returns>
    [RestMethod("/objects/(int:listId)/(objectid)/hasValueListIcon")]
    public PrimitiveType<bool> hasValueListIcon(string listId, string listItemId)
    {
      ObjID objID = Parser.GetObjID(listId, listItemId);
      Array iconBytes;
      try
      {
        // Any exception from the lookup, including an item that does not exist, is treated the
        // same as an item without an icon.
        iconBytes = this.LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(objID, true).Icon;
      }
      catch (Exception)
      {
        iconBytes = null;
      }

      // True whenever the icon array is non-null, so an empty array still counts as an icon;
      // GetValueListIcon, by contrast, treats an empty array as no icon.
      return (PrimitiveType<bool>)(iconBytes == null ? false : true);
    }

    /// <summary>
    /// Gets the iconed list items in value list
    /// </summary>
    /// <returns>
    /// Returns a set of iconed item IDs for value list
    /// </returns>
    [RestMethod("/structure/iconedClasses")]
    public List<int> GetIconedClasses()
    {
      List<int> iconedClasslistItems = new List<int>();
      // The items of value list 1 are listed without refreshing any external database, and each
      // item whose Icon is non-null contributes its ID, in the order the vault returns them.
      int classPropDefId = 1;
      // Get all the object classes we can see/use.
      var valueListItems = this.LogicContext.Vault.ValueListItemOperations.GetValueListItems(classPropDefId, false, MFExternalDBRefreshType.MFExternalDBRefreshTypeNone);
      foreach (MFilesAPI.ValueListItem valueListItem in valueListItems)
      {
        if (valueListItem.Icon != null)
          iconedClasslistItems.Add(valueListItem.ID);
      }
      return iconedClasslistItems;
    }

    /// <summary>
    /// Streams the icon as PNG.
    /// </summary>
    /// <param name="iconBytes">The icon bytes.</param>
    /// <param name="size">The size.</param>
    private void StreamIconAsPng(byte[] iconBytes, int size)
    {
      // Only an upper bound is enforced here; 512 keeps the scaled bitmap built below at most 512
      // by 512 pixels.
      if (size > 512)
      {
        throw new ArgumentException("The maximum allowed icon size is 512x512.");
      }
      
      // The Icon constructor picks the image inside the icon data closest to the requested size,
      // which may differ from it; every disposable in this chain is released when the block ends,
      // after the PNG has been copied out.
      using (MemoryStream inputStream = new MemoryStream(iconBytes))
      using (Icon icon = new Icon(inputStream, size, size))
      using (Bitmap originalBitmap = icon.ToBitmap())
      using (MemoryStream outputStream = new MemoryStream())
      {
        // Example: if the closest stored image is 32 by 32 and 48 was requested, it is redrawn
        // onto a new 48 by 48 bitmap; when the sizes match, the original bitmap is saved
        // unchanged.
        if (icon.Width != size
          || icon.Height != size)
        {
          // The icons saved in the vault are not resizable. This will stretch the icon to desired size.
          using (Bitmap scaledBitmap = new Bitmap(size, size))
          using (Graphics graphics = Graphics.FromImage(scaledBitmap))
          {
            // Bicubic interpolation governs the quality of the stretch itself, while the
            // smoothing, compositing and pixel offset settings are set for speed.
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.SmoothingMode = SmoothingMode.HighSpeed;
            graphics.CompositingQuality = CompositingQuality.HighSpeed;
            graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
            // The new bitmap is cleared to transparent first so areas the icon does not cover stay
            // transparent in the PNG.
            graphics.FillRectangle(Brushes.Transparent, 0, 0, size, size);
            graphics.DrawImage(
              originalBitmap,
              0,
              0,
              size,
              size);
            scaledBitmap.Save(outputStream, ImageFormat.Png);
          }
        }
        else
        {
          originalBitmap.Save(outputStream, ImageFormat.Png);
        }

        // The whole PNG is encoded into memory first, so nothing is written to the response unless
        // encoding succeeded; the buffer is then copied in one call.
        outputStream.WriteTo(this.HttpContext.Response.OutputStream);
      }

      // Reached only when encoding and copying succeeded; an exception above leaves the content
      // type as it was.
      this.HttpContext.Response.ContentType = "image/png";
    }

    #endregion
   
    /// <summary>
    /// Gets classes for objecttype in "nice" format.
    /// </summary>
    /// <param name="objectTypeParam">object type ID.</param>
    /// <returns>object classes for the object type</returns>
    [RestMethod("/objects/(type)/classes"),
     RestMethod("/structure/objecttypes/(type)/classes")]
    public BriviNor.Structs.Union<BriviNor.Structs.ObjectClass[], BriviNor.Structs.ClassGroup[]> GetClassesByObjectType(string objectTypeParam)
    {
      // byGroup must equal the exact string true; the comparison is case-sensitive, so True or 1
      // return a flat class array.
      return this.GetClassesByObjectType(objectTypeParam, this.HttpContext.Request["byGroup"] == "true");
    }

    /// <summary>
    /// Gets the classes by object type.
    /// </summary>
    /// <param name="objectTypeParam">The object type id.</param>
    /// <param name="byGroup">if set to <c>true</c> [by group].</param>
    /// <returns>List of object classes for the object type</returns>
    private BriviNor.Structs.Union<BriviNor.Structs.ObjectClass[], BriviNor.Structs.ClassGroup[]> GetClassesByObjectType(string objectTypeParam, bool byGroup)
    {
      int typeId = 0;
      // A non-integer type raises ArgumentException before any vault call is made.
      if (!Int32.TryParse(objectTypeParam, out typeId))
      {
        throw new ArgumentException("Object Type must be identified with an integer");
      }
      ObjectClasses classes = this.LogicContext.Vault.ClassOperations.GetObjectClasses(typeId);
      ObjectClass[] items = ObjectClass.ParseCollection(classes, LogicContext.Vault);

      // The COM collection is released as soon as it has been parsed into managed ObjectClass
      // items, which are all the rest of the method uses.
      if (System.Runtime.InteropServices.Marshal.IsComObject(classes)) System.Runtime.InteropServices.Marshal.ReleaseComObject(classes);
      classes = null;

      // Only an absent filter skips filtering; a present but empty value still goes through
      // FilterClassList.
      string filter = this.HttpContext.Request["filter"];
      if (filter != null)
      {
        items = FilterClassList(filter, items);
      }
      if (byGroup)
      {
        // Grouping is applied to the already filtered items, so groups only contain classes that
        // passed the name filter.
        return new BriviNor.Structs.Union<ObjectClass[], ClassGroup[]>(ClassGroup.ParseCollection(LogicContext.Vault.ClassGroupOperations.GetClassGroups(typeId), items));
      }

      return new BriviNor.Structs.Union<ObjectClass[], ClassGroup[]>(items);
    }

    /// <summary>
    /// Sets the refresh status.
    /// </summary>
    /// <param name="typeInUrl">The type in URL.</param>
    /// <param name="status">The status.</param>
    /// <returns></returns>
    [RestMethod("/structure/objecttypes/(type)/refreshstatus", Method = "PUT")]
    public PrimitiveType<MFRefreshStatus> SetRefreshStatus(string typeInUrl, MFRefreshStatus status)
    {
            // MFRefreshStatus is cast numerically to MFExternalDBRefreshType, so the two enums
            // must share underlying values; the response echoes the status that was sent rather
            // than anything read back from the vault.
            MFExternalDBRefreshType refreshStatus = (MFExternalDBRefreshType)status;
            int typeId = Parser.ParseInteger(typeInUrl, "type");
            LogicContext.Vault.ValueListOperations.RefreshExternalValueList(typeId, refreshStatus);
            return (PrimitiveType<MFRefreshStatus>)status;
    }

    /// <summary>
    /// Gets single Class in "classic" format.
    /// </summary>
    /// <param name="classInUrl">object class id</param>
    /// <returns>the object class</returns>
    [RestMethod("/structure/classesws/(int:class)")]
    public object GetClass(string classInUrl)
    {
      int classId = 0;
      if (!Int32.TryParse(classInUrl, out classId))
      {
        throw new ArgumentException("Class must be identified with an integer");
      }
            MFilesAPI.ObjectClass objectClass = LogicContext.Vault.ClassOperations.GetObjectClass(classId);
            // The class is read before the lambda, and only its conversion runs inside
            // WithSessionInfo, which supplies the session info the ObjectClass constructor takes.
            return LogicContext.Vault.WithSessionInfo<BriviNor.Structs.ObjectClass>(s => new ObjectClass(objectClass, s));
    }

    [RestMethod("/structure/configuration")]
    public Settings GetConfiguration()
    {
      // An absent or empty guid becomes current, which the PUT overload maps to the session's own
      // settings object.
      string guid = HttpContext.Request["guid"];

      if (string.IsNullOrEmpty(guid))
        guid = "current";
      return this.GetConfiguration((PrimitiveType<string>)guid);
    }

    [RestMethod("/structure/getconfigurations", Method = "PUT", CaseSensitiveParameters = true)]
    public Settings GetConfiguration(PrimitiveType<string> guid)
    {
            Settings settingsObject = null;
            // _root builds settings with the default constructor, current reuses
            // LogicContext.Settings, and any other value loads the settings stored under that GUID
            // through the context.
            if (guid.Value == "_root")
            {
                settingsObject = new Settings();
            }
            else if (guid.Value == "current")
            {
                settingsObject = LogicContext.Settings;
            }
            else
            {
                settingsObject = new Settings(LogicContext, guid.Value, false);
            }

            // Both password fields are blanked before the settings are returned, and SystemLevel
            // is assigned back so the blanking takes effect whether the property hands out a copy
            // or a shared instance.
            var systemLevelSettings = settingsObject.SystemLevel;
            systemLevelSettings.Password = "";
            systemLevelSettings.EncryptedPassword = "";
            settingsObject.SystemLevel = systemLevelSettings;
            return settingsObject;
    }


    [RestMethod("/structure/SystemConfigurations", Method = "GET")]
    [MethodSecurity(MethodSecurity.None)]
    public object GetSystemConfiguration()
    {
      // The four values come from a default-constructed Settings rather than the session's
      // settings, and only these flags are returned, as an anonymous object; the route is marked
      // MethodSecurity.None.
      Settings settingObj = new Settings();
      Settings.SystemLevelSettings systemLevel = settingObj.SystemLevel;

      // The current request URL is passed to DisplayForgotPasswordLink, and its result becomes
      // ShowForgotPasswordLinkPopUp.
      string forgotPasswordPageUrl = Helper.GetCurrentUrl();
     return new
     {
       ShowChangePassword = systemLevel.ShowChangePassword,
       AllowInternalUsersChangePassword = systemLevel.AllowInternalUsersChangePassword,
       AllowExternalUsersChangePassword = systemLevel.AllowExternalUsersChangePassword,
       ShowForgotPasswordLinkPopUp = LogicContext.Options.DisplayForgotPasswordLink(forgotPasswordPageUrl)
     };
    }


    ///<summary>
    /// Get information about the related objects rules
    /// </summary>
    ///<returns><see cref="MivaLia.RelatedObjectsRules.RelatedObjectsRuleInfo"/></returns>
    [RestMethod("/structure/relatedobjrulesinfo", Method = "GET")]
    public MivaLia.RelatedObjectsRules.RelatedObjectsRuleInfo GetRelatedObjectsRulesInfo()
    {
      // LogicContext.Vault is null if user is in vault selection page
      if (LogicContext != null && LogicContext.Vault != null)
        return new MivaLia.RelatedObjectsRules.RelatedObjectsRuleInfo(this.LogicContext);
      else
        return new MivaLia.RelatedObjectsRules.RelatedObjectsRuleInfo();
    }

    /// <summary>
    /// Change the configurations 
    /// </summary>
    /// <param name="settings"><see cref="MivaLia.Settings"/></param>
    [RestMethod("/structure/setconfigurations", Method = "PUT")]
    [MethodSecurity(MethodSecurity.Vault)]
    public Settings SetConfiguration(Settings settings)
    {
            // SaveValue names the single section to persist and Guid selects which settings to
            // update: _root targets the default settings, any other value is loaded through the
            // context.
            string section = settings.SaveValue;
            string fileGuid = settings.Guid;

            Settings currentSettings = null;
            if (fileGuid == "_root")
            {
                currentSettings = new Settings();
            }
            else
            {
                currentSettings = new Settings(LogicContext, fileGuid, false);
            }

            // Each branch reads the registry key from the current settings' KeyPath before
            // replacing that section, then saves the incoming section under it; an unrecognised
            // section saves nothing, and section must be non-null because ToLower is called on it.
            if (section.ToLower() == "taskpane")
            {
                RegKey taskpaneRootKey = Settings.GetRegKeyForSave(currentSettings.TaskPane.KeyPath);
                currentSettings.TaskPane = settings.TaskPane;
                currentSettings.TaskPane.Save(taskpaneRootKey);
            }
            else if (section.ToLower() == "controls")
            {
                RegKey controlsRootKey = Settings.GetRegKeyForSave(currentSettings.Controls.KeyPath);
                currentSettings.Controls = settings.Controls;
                currentSettings.Controls.Save(controlsRootKey);

                // If form settings are updated, we clear the settings form session object
                LogicContext.Session["ViewSettings"] = null;

            }
            else if (section.ToLower() == "general")
            {
                RegKey generalRootKey = Settings.GetRegKeyForSave(currentSettings.SystemLevel.KeyPath);
                currentSettings.SystemLevel = settings.SystemLevel;
                currentSettings.SystemLevel.Save(generalRootKey);

            }
            else if (section.ToLower() == "vault")
            {
                RegKey vaultRootKey = Settings.GetRegKeyForSave(currentSettings.VaultLevel.KeyPath);
                currentSettings.VaultLevel = settings.VaultLevel;
                currentSettings.VaultLevel.Save(vaultRootKey);

            }
            // The cached options are cleared on every call, whether or not a section matched, so
            // they are rebuilt from saved values; the incoming settings object is returned as
            // received, not reread.
            LogicContext.Session["rk_cache_options"] = null;
            return settings;
    }

    /// <summary>
    /// Gets single Class.
    /// </summary>
    /// <param name="classIdParam"></param>
    /// <returns></returns>
    [RestMethod("/structure/classes/(id)")]
    public ExtendedObjectClass GetClassInfo(string classIdParam)
    {
      // include=templates, compared case-insensitively, switches to GetFullClass; otherwise the
      // class is built with a null template collection.
      if (GetParameter("include", "").ToLowerInvariant() == "templates")
      {
        return GetFullClass(classIdParam);
      }
      int classId = Parser.ParseInteger(classIdParam, "classId");
      return LogicContext.Vault.WithSessionInfo<ExtendedObjectClass>(s => new ExtendedObjectClass(this.LogicContext.Vault.ClassOperations.GetObjectClass(classId), null, s));
    }

    /// <summary>
    /// Gets the extended classes.
    /// </summary>
    /// <returns></returns>
    [RestMethod("/structure/extendedclasses")]
    public ExtendedObjectClass[] GetExtendedClasses()
    {
      // The two conditions limit results to objects that are not deleted and that are templates;
      // the same SearchCondition object is reconfigured between the two Add calls.
      SearchConditions searchConditionsBlank = new SearchConditionsClass();
      SearchCondition searchCondition = new SearchConditionClass();

      searchCondition.ConditionType = MFConditionType.MFConditionTypeEqual;
      searchCondition.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeDeleted, null);
      searchCondition.TypedValue.SetValue(MFDataType.MFDatatypeBoolean, false);
      searchConditionsBlank.Add(-1, searchCondition); // Show only undeleted

      searchCondition.ConditionType = MFConditionType.MFConditionTypeEqual;
      searchCondition.Expression.SetPropertyValueExpression((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefIsTemplate, MFParentChildBehavior.MFParentChildBehaviorNone, null);
      searchCondition.TypedValue.SetValue(MFDataType.MFDatatypeBoolean, true);
      searchConditionsBlank.Add(-1, searchCondition); // Show only templates

      
      // After the conditions come no search flags, unsorted results, at most 5000 results and a 60
      // second timeout.
      ObjectSearchResults searchResults = this.LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditionsEx(searchConditionsBlank, MFSearchFlags.MFSearchFlagNone, false, 5000, 60);

      // Map to save the types once
      Dictionary<int, ObjectVersions> tempTemplates = new Dictionary<int,ObjectVersions>();

      // This array is for creating a new array of property values without reparsing all the object info objVers
      ObjVers objVersArray = new ObjVersClass();
      
      // First pass: each template is filed under its own class ID, creating the collection on
      // first sight, and its ObjVer is collected so the properties of all results can be fetched
      // in one call.
      foreach (ObjectVersion objVer in searchResults)
      {
        // Search for templates for every class
        if (!tempTemplates.ContainsKey(objVer.Class))
        {
          tempTemplates.Add(objVer.Class, new ObjectVersionsClass());
        }

        tempTemplates[objVer.Class].Add(-1, objVer);

        objVersArray.Add(-1, objVer.ObjVer);
      }

      // Get the property values for all the search results
      PropertyValuesOfMultipleObjects pvArray = this.LogicContext.Vault.ObjectPropertyOperations.GetPropertiesOfMultipleObjects(objVersArray);

      // counter tracks the matching entry in pvArray; the pre-increment gives 1 for the first
      // result because the M-Files COM collections are indexed from 1, and both loops walk
      // searchResults in the same order.
      int counter = 0;
      foreach (ObjectVersion objVer in searchResults)
      {
        PropertyValue allowedParentOrTemplateClassPv = null;
        // Get the pvitem that has the additional classes
        foreach (PropertyValue pv in pvArray[++counter])
        {
          // Only the additional-classes property matters here; the loop stops at the first one
          // found.
          if (pv.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefAdditionalClasses)
          {
            allowedParentOrTemplateClassPv = pv;
            break;
          }
        }

        // When we have additional classes in pv we can start searching
        if (allowedParentOrTemplateClassPv != null)
        {
          // Loop through the lookups and test
          foreach (Lookup lookup in allowedParentOrTemplateClassPv.TypedValue.GetValueAsLookups())
          {
            // Each additional class also receives the template, so a template of class 5 with
            // additional classes 7 and 9 ends up under keys 5, 7 and 9.
            if (!tempTemplates.ContainsKey(lookup.Item))
            {
              tempTemplates.Add(lookup.Item, new ObjectVersionsClass());
            }

            // See if the tempTemplates already contain the exact same object
            ObjectVersions objVersTemplates = tempTemplates[lookup.Item];
            bool match = false;

            // Best effort to make sure that all the fields are returned
            foreach (ObjectVersion objVerTemplate in objVersTemplates)
            {
              // The template is added under an additional class only if that collection does not
              // already hold the same object version, compared on ID, type, version and the
              // external repository fields; this avoids a second copy when an additional class
              // equals the template's own class.
              if (objVerTemplate.ObjVer.ID == objVer.ObjVer.ID
                && objVerTemplate.ObjVer.Type == objVer.ObjVer.Type
                && objVerTemplate.ObjVer.Version == objVer.ObjVer.Version
                && objVerTemplate.ObjVer.ExternalRepositoryObjectID == objVer.ObjVer.ExternalRepositoryObjectID
                && objVerTemplate.ObjVer.VersionEx.ExternalRepositoryVersionID == objVer.ObjVer.VersionEx.ExternalRepositoryVersionID
                && objVerTemplate.ObjVer.ExternalRepositoryName == objVer.ObjVer.ExternalRepositoryName)
              {
                match = true;
                break;
              }
            }

            if (!match)
            {
              tempTemplates[lookup.Item].Add(-1, objVer);
            }
          }
        }
      }

      // Go through all the classes and collect the templates into list of extended classes
      List<ExtendedObjectClass> extendedClasses = new List<ExtendedObjectClass>();
      // Every class in the vault gets an entry; a class without templates receives null from
      // TryGetValue and is built with that null collection.
      ObjectClasses objClasses = this.LogicContext.Vault.ClassOperations.GetAllObjectClasses();
      SessionInfo sessionInfo = LogicContext.Vault.SessionInfo;
      foreach (MFilesAPI.ObjectClass objClass in objClasses)
      {
        ObjectVersions templatesBlank = null;
        tempTemplates.TryGetValue(objClass.ID, out templatesBlank);
        extendedClasses.Add(new ExtendedObjectClass(objClass, templatesBlank, sessionInfo));
      }
      // Session info is released only after every ExtendedObjectClass has been built with it.
      if (System.Runtime.InteropServices.Marshal.IsComObject(sessionInfo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sessionInfo);
      return extendedClasses.ToArray();
    }

    /// <summary>
    /// Gets the full class.
    /// </summary>
    /// <param name="classInUrl">The class in URL.</param>
    /// <returns></returns>
    [RestMethod("/structure/classes/(int:class)/full")]
    public ExtendedObjectClass GetFullClass(string classInUrl)
    {
      int classId = 0;
      if (!Int32.TryParse(classInUrl, out classId))
      {
        throw new ArgumentException("Class must be identified with an integer");
      }
      MFilesAPI.ObjectClass objClass = LogicContext.Vault.ClassOperations.GetObjectClass(classId);

            // conditions looks for non-deleted templates whose class is classId, and conditions2
            // for non-deleted templates that list classId among their additional classes; the
            // single condition object is edited between Add calls to build both sets.
            SearchConditions conditions = new SearchConditionsClass();
            SearchConditions conditions2 = new SearchConditionsClass();


            SearchCondition condition = new SearchConditionClass();
            condition.ConditionType = MFConditionType.MFConditionTypeEqual;
            condition.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeDeleted, null);
            condition.TypedValue.SetValue(MFDataType.MFDatatypeBoolean, false);
            conditions.Add(-1, condition);
            conditions2.Add(-1, condition);

            condition.ConditionType = MFConditionType.MFConditionTypeEqual;
            condition.Expression.SetPropertyValueExpression((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefIsTemplate, MFParentChildBehavior.MFParentChildBehaviorNone, null);
            condition.TypedValue.SetValue(MFDataType.MFDatatypeBoolean, true);
            conditions.Add(-1, condition);
            conditions2.Add(-1, condition);
            condition.ConditionType = MFConditionType.MFConditionTypeEqual;
            condition.TypedValue.SetValue(MFDataType.MFDatatypeLookup, classId);
            condition.Expression.SetPropertyValueExpression((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass, MFParentChildBehavior.MFParentChildBehaviorNone, null);
            conditions.Add(-1, condition);
            condition.Expression.SetPropertyValueExpression((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefAdditionalClasses, MFParentChildBehavior.MFParentChildBehaviorNone, null);
            conditions2.Add(-1, condition);

      ObjectVersions templates = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditions(conditions, MFSearchFlags.MFSearchFlagNone, false).ObjectVersions;
            ObjectVersions templates2 = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditions(conditions2, MFSearchFlags.MFSearchFlagNone, false).ObjectVersions;
            // Results of the additional-classes search are appended to those of the class search,
            // and the combined collection becomes the class's templates.
            foreach (ObjectVersion blankVer in templates2)
            {
                templates.Add(-1, blankVer);
            }
            return LogicContext.Vault.WithSessionInfo<ExtendedObjectClass>(s => new ExtendedObjectClass(objClass, templates, s));
    }

    /// <summary>
    /// Gets property definition information.
    /// </summary>
    /// <param name="id">Id of the property def.</param>
    /// <returns><see cref="BriviNor.Structs.PropertyDef"/></returns>    
    [RestMethod("/structure/propertiesws/(id)"),
    RestMethod("/structure/propertydefs/(id)", Deprecated = true),
    RestMethod("/structure/properties/(id)")]
    public PropertyDef GetPropertyDef(string id)
    {
            int propertyDefId = 0;
            // A non-numeric ID raises ArgumentException and the vault is not queried.
            if (int.TryParse(id, out propertyDefId))
            {
                return new PropertyDef(LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propertyDefId), LogicContext.Vault.SessionInfo);
            }
            else
            {
                throw new ArgumentException("Id must be numeric");
            }
    }

    /// <summary>
    /// Gets property definitions without object type associations.
    /// </summary>
    /// <returns><see cref="BriviNor.Structs.PropertyDef"/></returns>    
    [RestMethod("/structure/properties"),
    RestMethod("/structure/propertydefs", Deprecated = true)]
    public PropertyDef[] GetPropertyDefs()
    {
            PropertyDefs propertyDefs = LogicContext.Vault.PropertyDefOperations.GetPropertyDefs();
            List<PropertyDef> propertyDefsParsed = new List<PropertyDef>();

            // Find optional extensions to return additional information
            string extensions = PRIVITOR.Utils.Helper.GetRequestHeaderValue(System.Web.HttpContext.Current.Request.Headers, "X-Extensions");
            bool privitorExtensions = extensions != null && extensions.ToLowerInvariant().Contains("gartano");
            SessionInfo sessionInfo = LogicContext.Vault.SessionInfo;
            // ids is a comma-separated list such as 1,5,1023; each part goes through Int32.Parse,
            // so a part that is not an integer throws FormatException, and a repeated ID collapses
            // into one dictionary key.
            if (!String.IsNullOrEmpty(HttpContext.Request["ids"]))
            {
                Dictionary<int, bool> idsToFind = new Dictionary<int, bool>();
                foreach (string id in HttpContext.Request["ids"].Split(','))
                {
                    idsToFind[Int32.Parse(id)] = true;
                }

                // Selected definitions keep the vault's order until the Sort at the end; an ID
                // that matches no definition is silently left out.
                foreach (MFilesAPI.PropertyDef propDef in propertyDefs)
                {
                    if (idsToFind.ContainsKey(propDef.ID))
                        propertyDefsParsed.Add(new PropertyDef(propDef, sessionInfo));
                }
            }
            else
            {
                foreach (MFilesAPI.PropertyDef propDef in propertyDefs)
                {
                    propertyDefsParsed.Add(new PropertyDef(propDef, sessionInfo));
                }
            }

            // Session info is released only after every PropertyDef has been constructed with it.
            if (System.Runtime.InteropServices.Marshal.IsComObject(sessionInfo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sessionInfo);
            sessionInfo = null;           

            // Filtering runs after the ids selection, so when both are given a definition must
            // pass both.
            string filter = HttpContext.Request["filter"];
            if (filter != null)
            {
                propertyDefsParsed = FilterPropertyDefs(filter, propertyDefsParsed.ToArray());
            }

            // The final order comes from PropertyDef's own comparison, whichever list path was
            // taken.
            propertyDefsParsed.Sort();
            return propertyDefsParsed.ToArray();
    }
    /// <summary>
    /// Keeps the definitions whose names match filter: GetFilteringType returns the filter text and
    /// reports the condition type, and for wildcard conditions the pattern is converted to a
    /// regular expression once, before the loop, and tried as a second test; a null filter gives an
    /// empty list.
    /// </summary>
    private List<PropertyDef> FilterPropertyDefs(string filter, PropertyDef[] propertyDefs)
    {
      List<PropertyDef> searchResult = new List<PropertyDef>();
      if (filter != null)
      {
        MFConditionType conditionType;
        filter = GetFilteringType(filter, out conditionType);
        var regExString = string.Empty;
        
        if(conditionType == MFConditionType.MFConditionTypeMatchesWildcardPattern)
          regExString = GetRegExEquivalantForWildcardPattern(filter);
        
        foreach (var item in propertyDefs)
        {
          if (CheckFilterMatch(conditionType, item.Name, filter) ||
              (conditionType == MFConditionType.MFConditionTypeMatchesWildcardPattern && CheckPatternMatchs(item.Name, regExString)))
            searchResult.Add(item);
        }
      }
      return searchResult;
    }

    /// <summary>
    /// Gets workflows available for the logged in user "nice" format.
    /// </summary>
    /// <returns>list of workflows available</returns>
    [RestMethod("/structure/workflows")]
    public Workflow[] GetWorkflows()
    {
            Workflows workflows = LogicContext.Vault.WorkflowOperations.GetWorkflowsForClient(false);
            // object is expected as type,id,version, for example 0,123,4; a value with a different
            // number of parts or a non-integer part yields an empty array instead of the full
            // workflow list.
            string objectParam = HttpContext.Request["object"];
            if (!String.IsNullOrEmpty(objectParam))
            {
                List<Workflow> workflowsForObject = new List<Workflow>();

                string[] objIDs = objectParam.Split(',');
                int objectType;
                int objectID;
                int objectVersion;
                if (objIDs.Length == 3 &&
                    Int32.TryParse(objIDs[0], out objectType) &&
                    Int32.TryParse(objIDs[1], out objectID) &&
                    Int32.TryParse(objIDs[2], out objectVersion))
                {
                    // The object's class is read from that version, and its lookup ID is compared
                    // against each workflow's class.
                    ObjVer vers = new ObjVerClass();
                    vers.SetIDs(objectType, objectID, objectVersion);
                    PropertyValue pv = LogicContext.Vault.ObjectPropertyOperations.GetProperty(vers, (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass);
                    foreach (MFilesAPI.Workflow workflow in workflows)
                    {
                        if (workflow.ObjectClass == -3 // workflow is assigned to any class
                          || workflow.ObjectClass == pv.TypedValue.GetLookupID()) // or matches object's class
                        {
                            workflowsForObject.Add(new Workflow(workflow));
                        }
                    }
                }
                // Per-object results are sorted by name; the path without object returns the
                // workflows in the order ParseCollection produces.
                return workflowsForObject.OrderBy(workflow => workflow.Name).ToArray();
            }
            return BriviNor.Structs.Workflow.ParseCollection(workflows);
    }

    /// <summary>
    /// Gets workflow states in "nice" format.
    /// </summary>
    /// <param name="workflowIdParam">ID of the workflow.</param>
    /// <returns>list of workflow states belonging to the workflow</returns>
    [RestMethod("/structure/workflows/(id)/states")]
    public WorkflowState[] GetWorkflowStates(string workflowIdParam)
    {
            int workflowId = Parser.ParseInteger(workflowIdParam, "workflowId");
            // currentstate is lowercased so null in any casing means a lookup set to NULL; an
            // absent value leaves typedValue null.
            string currentStateParam = this.GetParameter("currentstate", "").ToLowerInvariant();
            TypedValue typedValue = null;
            typedValue = this.getCurrentState(currentStateParam);
            var states = new List<BriviNor.Structs.WorkflowState>();
            foreach (State state in LogicContext.Vault.WorkflowOperations.GetWorkflowStates(workflowId, typedValue))
            {
                states.Add(new BriviNor.Structs.WorkflowState(state));
            }
            return states.ToArray();
    }

    /// <summary>
    /// Get the next possible workflow states
    /// </summary>
    /// <param name="workflowIdParam"></param>
    /// <returns></returns>
    [RestMethod("/structure/workflows/(id)/statetransitions")]
    public WorkflowState[] GetWorkflowStateTransitions(string workflowIdParam)
    {
            int workflowId = Parser.ParseInteger(workflowIdParam, "workflowId");
            string currentStateParam = this.GetParameter("currentstate", "").ToLowerInvariant();
            TypedValue typedValue = null;
            // typedValue stays null when no current state is given, the same result
            // getCurrentState would return for empty input.
            if (!string.IsNullOrEmpty(currentStateParam))
            {
                typedValue = this.getCurrentState(currentStateParam);
            }

            var stateTransitions = new List<BriviNor.Structs.WorkflowState>();
            // Transitions and states are fetched with the same current-state value so
            // GetSortedStateTransitions can order the transitions against that state list.
            StateTransitionsForClient stc = LogicContext.Vault.WorkflowOperations.GetWorkflowStateTransitions(workflowId, typedValue);
            States states = LogicContext.Vault.WorkflowOperations.GetWorkflowStates(workflowId, typedValue);


            return this.GetSortedStateTransitions(stc, states).ToArray();
    }


    /// <summary>
    /// Gets single Workflow state.
    /// </summary>
    /// <param name="workflowIdParam">Id of the workflow.</param>
    /// <param name="workflowStateParam">Id of the state.</param>
    /// <returns>the WorkflowState</returns>
    [RestMethod("/structure/workflows/(id)/states/(id)")]
    public WorkflowState GetWorkflowState(string workflowIdParam, string workflowStateParam)
    {
            int workflowId = Parser.ParseInteger(workflowIdParam, "workflowId");
            int stateid = Parser.ParseInteger(workflowStateParam, "workflowState");
            // Single throws if the workflow has no state with that ID.
            return new WorkflowState(LogicContext.Vault.WorkflowOperations.GetWorkflowStates(workflowId, null).Cast<State>().Single(state => state.ID == stateid));
    }

    /// <summary>
    /// Returns the allowed next workflow states for an object based on an workflow. Legacy method. Not to be used anymore.
    /// </summary>
    /// <param name="szWorkflowID"></param>
    /// <param name="szCurrentStateID"></param>
    /// <returns></returns>
    [RestMethod("/structure/workflows/(int:workflowID)/statetransitionsws/(int:currentstateID)")]
    public WorkflowState[] GetWorkflowStateTransitions(string szWorkflowID, string szCurrentStateID)
    {
            var workflowID = Parser.ParseInteger(szWorkflowID, "workflowId");
            TypedValue currentStateID = new TypedValueClass();
            var retArr = new List<BriviNor.Structs.WorkflowState>();
            // The TypedValueClass created above is replaced by this result; an empty
            // szCurrentStateID gives null.
            currentStateID = this.getCurrentState(szCurrentStateID);
            try
            {
                StateTransitionsForClient stc = LogicContext.Vault.WorkflowOperations.GetWorkflowStateTransitions(workflowID, currentStateID);
                States states= LogicContext.Vault.WorkflowOperations.GetWorkflowStates(workflowID, currentStateID);
              
                retArr = GetSortedStateTransitions(stc,states);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // That one error becomes an empty array; every other COM error and every other
                // exception is rethrown.
                if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 2212) //error #2212 The specified value is not an allowed value for the "Workflow State" property.
                    return retArr.ToArray();
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retArr.ToArray();

    }

    /// <summary>
    /// Returns one WorkflowState per transition, in the order the vault returns them, except that
    /// one entry may be moved to the front: the outer loop walks the states in their listed order
    /// and stops at the first state any transition leads to. With states listed as 10, 20, 30 and
    /// transitions reaching 30 and 20, state 20 is the front candidate.
    /// </summary>
    private List<BriviNor.Structs.WorkflowState> GetSortedStateTransitions(MFilesAPI.StateTransitionsForClient stateTransitions, MFilesAPI.States states)
    {
      var retArr = new List<BriviNor.Structs.WorkflowState>();
      int idx = 0;
      bool found = false;
      foreach (MFilesAPI.State state in (System.Collections.IEnumerable)states)
      {
        foreach (object simpleTransition in (System.Collections.IEnumerable)stateTransitions)
        {
          if (((MFilesAPI.StateTransitionForClient)simpleTransition).ToState == state.ID)
          {
            idx = state.ID;
            found = true;
            break;
          }
        }
        if (found)
          break;

      }
      foreach (MFilesAPI.StateTransitionForClient simpleTransition in (System.Collections.IEnumerable)stateTransitions)
      {
        retArr.Add(new BriviNor.Structs.WorkflowState(simpleTransition));
      }

      // front is 0 when the entry is already first and -1 when none matches; both leave the list
      // in its original order.
      var front = retArr.FindIndex(i => i.ID == idx);

      if (front > 0)
      {
        var frontItem = retArr[front];
        retArr.RemoveAt(front);
        retArr.Insert(0, frontItem);
      }

      return retArr;

    }

    /// <summary>
    /// Returns the allowed workflow states for an object based on an workflow. Legacy method. Not to be used.
    /// </summary>
    /// <param name="szWorkflowID"></param>
    /// <param name="szCurrentStateID"></param>
    /// <returns></returns>
    [RestMethod("/structure/workflows/(int:workflowID)/statesws/(int:currentstateID)")]
    public WorkflowState[] GetWorkflowStates(string szWorkflowID, string szCurrentStateID)
    {
            int workflowID = Parser.ParseInteger(szWorkflowID, "workflowId");
            var retArr = new List<BriviNor.Structs.WorkflowState>();
            // An empty szCurrentStateID yields null, which is then passed as the current state.
            TypedValue currentStateID = this.getCurrentState(szCurrentStateID);
            foreach (State state in LogicContext.Vault.WorkflowOperations.GetWorkflowStates(workflowID, currentStateID))
            {
                retArr.Add(new BriviNor.Structs.WorkflowState(state));
            }
            return retArr.ToArray();
    }

    /// <summary>
    /// Gets the current state and parses the string to a typedvalue of state
    /// </summary>
    /// <param name="currentStateParam"></param>
    private TypedValue getCurrentState(string currentStateParam)
    {
            // Three outcomes: empty input gives null, the literal null gives a lookup set to NULL,
            // and a number such as 42 gives a lookup holding 42; any other text is passed to
            // Parser.ParseInteger under the name currentstate.
            TypedValue typedValue = null;
            if (!String.IsNullOrEmpty(currentStateParam))
            {
                typedValue = new TypedValueClass();
                if (currentStateParam == "null")
                    typedValue.SetValueToNULL(MFDataType.MFDatatypeLookup);
                else
                {
                    int workflowStateId = Parser.ParseInteger(currentStateParam, "currentstate");
                    typedValue.SetValue(MFDataType.MFDatatypeLookup, workflowStateId);
                }
            }
            return typedValue;
    }

    /// <summary>
    /// Accesses the allowable states of an object based on the object's workflow with the provided object id and current state. ("nice"). 
    /// Returns a list of workflow state objects.
    /// </summary>
    /// <param name="szWorkflowID">The object's workflow id in string format.</param>
    /// <param name="typeID">The object type id of the object in string format.</param>
    /// <param name="objectID">The object Id in string format.</param>
    /// <param name="version">The object's vesion in string format.</param>
    /// <param name="szCurrentStateID">The intended state ID to query against in string format.</param>
    [RestMethod("/structure/workflows/(int:workflowID)/(type)/(objectid)/(version)/statesws/(int:currentstateID)")]
    public WorkflowState[] GetWorkflowStatesWithObjVer(string szWorkflowID, string typeID, string objectID, string version, string szCurrentStateID)
    {
      int workflowID;
      int currentStateID;

      var retArr = new List<BriviNor.Structs.WorkflowState>();
      // If either ID fails to parse, an empty array is returned instead of an error; otherwise the
      // parsed object version is passed to GetWorkflowStatesEx together with the current state.
      if (Int32.TryParse(szWorkflowID, out workflowID) && Int32.TryParse(szCurrentStateID, out currentStateID))
      {
                TypedValue pCurrentStateId = new TypedValueClass();
                pCurrentStateId.SetValue(MFDataType.MFDatatypeLookup, currentStateID);
                States states = LogicContext.Vault.WorkflowOperations.GetWorkflowStatesEx(workflowID, pCurrentStateId, Parser.GetObjVer(typeID, objectID, version));
                foreach (State state in states)
                {
                    retArr.Add(new BriviNor.Structs.WorkflowState(state));
                }
      }
      return retArr.ToArray();
    }

    /// <summary>
    /// Accesses the allowable state transitions of the next state of an object based on the object's workflow.
    /// Returns a list of workflow state objects. ("nice")
    /// </summary>
    /// <param name="szWorkflowID">The object's workflow id in string format.</param>
    /// <param name="typeID">The object type id of the object in string format.</param>
    /// <param name="objectID">The object Id in string format.</param>
    /// <param name="version">The object's vesion in string format.</param>
    /// <param name="szCurrentStateID">The intended state ID to query against in string format.</param>
    [RestMethod("/structure/workflows/(int:workflowID)/(type)/(objectid)/(version)/statetransitionsws/(int:currentstateID)")]
    public WorkflowState[] GetWorkflowStateTransitionsWithObjVer(string szWorkflowID, string typeID, string objectID, string version, string szCurrentStateID)
    {
      int workflowID;
      int currentStateID;

      var retArr = new List<BriviNor.Structs.WorkflowState>();
      // Same parsing rule as GetWorkflowStatesWithObjVer: an unparsable workflow or state ID
      // yields an empty array, otherwise the object version is passed to
      // GetWorkflowStateTransitionsEx.
      if (Int32.TryParse(szWorkflowID, out workflowID) && Int32.TryParse(szCurrentStateID, out currentStateID))
      {
                TypedValue pCurrentStateId = new TypedValueClass();
                pCurrentStateId.SetValue(MFDataType.MFDatatypeLookup, currentStateID);
                StateTransitionsForClient states = LogicContext.Vault.WorkflowOperations.GetWorkflowStateTransitionsEx(workflowID, pCurrentStateId, Parser.GetObjVer(typeID, objectID, version));
                foreach (StateTransitionForClient state in states)
                {
                    retArr.Add(new BriviNor.Structs.WorkflowState(state));
                }
      }
      return retArr.ToArray();
    }

    /// <summary>
    /// Get named ACL's that are visible to logged in user in "nice" format.
    /// </summary>
    /// <returns>list of named ACLs</returns>
    [RestMethod("/structure/namedaclsws")]
    public NamedACL[] GetNamedACLs()
    {
            return NamedACL.ParseCollection(LogicContext.Vault.NamedACLOperations.GetNamedACLs());
    }

    /// <summary>
    /// Gets the current time from the server (as opposed to local time, useful to calculate expired locks for example).
    /// </summary>
    /// <returns></returns>
    [RestMethod("/structure/currenttimestamp")]
    public BriviNor.Structs.TypedValue GetCurrentTimestamp()
    {
            TypedValueClass timeStamp = new TypedValueClass();
            // DateTime.UtcNow keeps the value independent of the server's local time zone.
            timeStamp.SetValue(MFDataType.MFDatatypeTimestamp, DateTime.UtcNow);
            return new BriviNor.Structs.TypedValue(timeStamp);
    }

    #region New methods
    /// <summary>
    /// Gets all object types.
    /// </summary>
    /// <returns></returns>
    [RestMethod("/structure/objecttypes", Method = "GET")]
    public ObjType[] GetAllObjecttypes()
    {
            // Parsing runs inside WithSessionInfo because ObjType.ParseCollection takes session
            // info; GetClassGroups uses this same list for its keys.
            return LogicContext.Vault.WithSessionInfo<List<ObjType>>(s => ObjType.ParseCollection(LogicContext.Vault.ObjectTypeOperations.GetObjectTypes(), s)).ToArray();
    }

    [RestMethod("/structure/objecttypes/(type)", Method = "GET")]
    public ObjType GetSingleObjtype(string id)
    {
      int objectTypeId = Parser.ParseInteger(id, "objectType");

            MFilesAPI.ObjType pObjType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(objectTypeId);
            SessionInfo sessionInfo = LogicContext.Vault.SessionInfo;
            ObjType objTypeObj = new ObjType(pObjType, sessionInfo);
            // Permissions are built from the type's ACL while session info is still held; the ACL
            // copies made afterwards do not take session info.
            objTypeObj.Permission = new Permissions(pObjType.AccessControlList, sessionInfo);
            if (System.Runtime.InteropServices.Marshal.IsComObject(sessionInfo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sessionInfo);
            // At most one ACL field is filled: the default ACL when the type has one, otherwise
            // the type's own ACL in AccessControlList1; if both are null neither is set.
            if (pObjType.DefaultAccessControlList != null)
            {
                objTypeObj.DefaultAccessControlList = new AccessControlList(pObjType.DefaultAccessControlList);
            }
            else if (pObjType.AccessControlList != null)
            {
                objTypeObj.AccessControlList1 = new AccessControlList(pObjType.AccessControlList);
            }
            return objTypeObj;
    }


    [RestMethod("/structure/objecttypes/(type)/classes", Method = "GET")]
    public ObjectClass[] GetObjtypeClasses(string typeID)
    {
      int nTypeId = 0;
      if (!Int32.TryParse(typeID, out nTypeId))
      {
        throw new ArgumentException("Object Type must be identified with an integer");
      }
            // Unlike GetClassesByObjectType, no name filter or grouping is applied here.
            return ObjectClass.ParseCollection(LogicContext.Vault.ClassOperations.GetObjectClasses(nTypeId), LogicContext.Vault);
    }

    [RestMethod("/structure/objecttypes/(type)/icon", Method = "GET")]
    public void GetObjectTypeIconNew(string id)
    {
      int typeId, size; byte[] iconBytes;

      // A format error in id or size becomes ArgumentException, with the original exception kept
      // as the inner one.
      try
      {
        typeId = Int32.Parse(id);
        size = Int32.Parse(GetParameter("size", "16"));
      }
      catch (FormatException ex)
      {
        throw new ArgumentException("Could not parse the integer", ex);
      }

            iconBytes = (byte[])this.LogicContext.Vault.ObjectTypeOperations.GetObjectType(typeId).Icon;
            // A null icon raises WebAccessException instead of streaming an image.
            if (iconBytes != null)
            {
                this.StreamIconAsPng(iconBytes, size);
                return;
            }
            throw new WebAccessException("Thumbnail not found");
    }

    [RestMethod("/structure/classes/(id)/icon", Method = "GET")]
    public void GetClassIcon(string classInUrl)
    {
      // No object type is given, so a class without its own icon falls back to its object type's
      // icon through a class lookup.
      this.StreamClassIcon(classInUrl, null);
    }


    /// <summary>
    /// Gets a single workflow.
    /// </summary>
    /// <returns>the workflow</returns>
    [RestMethod("/structure/workflows/(id)", Method = "GET")]
    public Workflow GetSingleWorkflow(string workflowID)
    {
            LogicContext.Vault.WorkflowOperations.GetWorkflowsAsValueListItems(false);
            return new Workflow(LogicContext.Vault.WorkflowOperations.GetWorkflowForClient(Convert.ToInt32(workflowID), true));

    }

    #endregion

    #region Filtering

    /// <summary>
    /// Same matching as FilterPropertyDefs, applied to class names; matches keep their input order
    /// and a null filter gives an empty array.
    /// </summary>
    private static ObjectClass[] FilterClassList(string filter, ObjectClass[] items)
    {
      var searchResult = new List<ObjectClass>();

      if (filter != null)
      {
        MFConditionType conditionType;
        filter = GetFilteringType(filter, out conditionType);
        var regExString = string.Empty;

        if (conditionType == MFConditionType.MFConditionTypeMatchesWildcardPattern)
          regExString = GetRegExEquivalantForWildcardPattern(filter);

        foreach (var item in items)
        {
          if (CheckFilterMatch(conditionType, item.Name, filter) ||
              (conditionType == MFConditionType.MFConditionTypeMatchesWildcardPattern && CheckPatternMatchs(item.Name, regExString)))
            searchResult.Add(item);
        }
      }

      return searchResult.ToArray();
    }

    #endregion

    /// <summary>
    /// Get icon for object type or class. Sizes: 16 or 32.
    /// </summary>
    /// <param name="classIdParam">class id</param>
    /// <param name="objectTypeIdParam">object type id, or null</param>
    private void StreamClassIcon(string classIdParam, string objectTypeIdParam)
    {
      byte[] iconBytes = null;
      int classId = Parser.ParseInteger(classIdParam, "Class ID");
      // size goes through Int32.Parse directly, so a non-number throws FormatException here rather
      // than through Parser.
      int size = Int32.Parse(GetParameter("size", "16"));
      int? objectTypeId = null;

      if (objectTypeIdParam != null)
        objectTypeId = Parser.ParseInteger(objectTypeIdParam, "Object type ID");

      // Try first to get the class icon (opportunistic try, no exception -> icon found)
      try
      {
        // The class icon is read from the item with ID classId in the built-in classes value list.
        iconBytes = (byte[])this.LogicContext.Vault.ValueListItemOperations.GetValueListItemByID((int)MFBuiltInValueList.MFBuiltInValueListClasses, classId).Icon;
      }
      catch (Exception ex)
      {
        // Icon not found is okay, other exceptions we report
        if (!ex.Message.Contains("(0x8004000B)"))
          throw ex;
      }

      // No class icon found, let's try with the object type icon
      if (iconBytes == null)
      {
        // If object type has not been provided, we will need to acquire it here
        if (!objectTypeId.HasValue)
        {
          // Without a type from the URL the class is read to find its object type; when one was
          // given, that value is used and no class lookup is made.
          MFilesAPI.ObjectClass objClass = LogicContext.Vault.ClassOperations.GetObjectClass(classId);
          objectTypeId = objClass.ObjectType;
        }

        // The object type's icon is the fallback when the class has none.
        iconBytes = (byte[])this.LogicContext.Vault.ObjectTypeOperations.GetObjectType(objectTypeId.Value).Icon;
      }

      this.StreamIconAsPng(iconBytes, size);
    }

    /// <summary>
    /// Blank object templates.
    /// </summary>
    /// <param name="objectTypeParam">object type</param>
    /// <returns>returns just the prepared list without querying the vault</returns>
    [RestMethod("/structure/objecttypes/(id)/templates/blank")]
    public List<ObjectTemplateSelectorItem> GetBlankTemplates(string objectTypeParam)
    {
      int objectTypeId = Parser.ParseInteger(objectTypeParam, "Object type");
      BriviNor.Registry.TemplateDialogState dialogState = new BriviNor.Registry.TemplateDialogState(this.LogicContext);
      return dialogState.GetBlankTemplates(objectTypeId);
    }

    /// <summary>
    /// Streams the file extension icon from the locally cached icon file.
    /// </summary>
    /// <param name="extension">The extension.</param>
    [MethodSecurity(MethodSecurity.None)]
    [RestMethod("/structure/filetypes/(:extension)/icon", RawOutput = true)]
    public void GetFileIcon(string extension)
    {
      // The default size here is 32, unlike the 16 used by the vault icon routes; the cache maps
      // the extension and size to an icon file path on disk.
      int size = Parser.ParseInteger(GetParameter("size", "32"), "size");

      string iconPath = BriviNor.Utils.FileIconCache.Default.GetFileIconPath(extension, size);

      // Content type is based on the file extension
      string contentType = Path.GetExtension(iconPath) ?? "";

      // Remove the "." from the extension.
      if (contentType.Length > 1 && contentType[0] == '.')
        contentType = contentType.Substring(1);

      // Default content type is PNG.
      if (contentType == "")
      {
        contentType = "png";
      }

      // Consider PNG and JPEG only coming from SHIL_JUMBO list. Tweak the extension to match.
      if (contentType == "jpg")
      {
        contentType = "jpeg";
      }

      // Example: a cached path ending in .jpg gives jpg and then jpeg, so the header reads
      // image/jpeg; a path without an extension gives image/png.
      this.HttpContext.Response.ContentType = "image/" + contentType;
      // FileShare.Read lets other requests read the same cached file at the same time, and the
      // finally block closes the stream even if copying to the response fails.
      FileStream fs = System.IO.File.Open( iconPath, FileMode.Open, FileAccess.Read, FileShare.Read);
      try
      {
        fs.CopyTo(HttpContext.Response.OutputStream);
      }
      finally
      {
        fs.Close();
      }
    }

    #region GetPropertyDefIDByGUID/Alias
    [RestMethod("/structure/propertiesdefs/itemidbyguid/(:guid)/item", Deprecated = true),
    RestMethod("/structure/properties/itemidbyguid/(:guid)/item")]
    public int GetPropertyDefIDByGUID(string guid)
    {
      // Each GUID route returns the vault's numeric ID for the item directly, with no wrapping or
      // caching.
      return LogicContext.Vault.PropertyDefOperations.GetPropertyDefIDByGUID(guid);
    }

    [RestMethod("/structure/classes/itemidbyguid/(:guid)/item")]
    public int GetObjectClassIDByGUID(string guid)
    {
      return LogicContext.Vault.ClassOperations.GetObjectClassIDByGUID(guid);
    }

    [RestMethod("/structure/objecttypes/itemidbyguid/(:guid)/item")]
    public int GetObjectTypeIDByGUID(string guid)
    {
      return LogicContext.Vault.ObjectTypeOperations.GetObjectTypeIDByGUID(guid);
    }

    [RestMethod("/structure/workflows/itemidbyguid/(:guid)/item")]
    public int GetWorkflowIDByGUID(string guid)
    {
      return LogicContext.Vault.WorkflowOperations.GetWorkflowIDByGUID(guid);
    }

    [RestMethod("/structure/workflowstates/itemidbyguid/(:guid)/item")]
    public int GetWorkflowStateIDByGUID(string guid)
    {
      return LogicContext.Vault.WorkflowOperations.GetWorkflowStateIDByGUID(guid);
    }

    [RestMethod("/structure/properties/itemidbyalias/(alias)", Method = "GET")]
    public int GetPropertyDefIdByAlias(string alias)
    {
      return LogicContext.Vault.PropertyDefOperations.GetPropertyDefIDByAlias(alias);
    }

    [RestMethod("/structure/properties/itemidbyalias", Method = "POST")]
    public Dictionary<string, object> GetPropertyDefIdByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      // Aliases are de-duplicated ignoring case and keep their first spelling, so [Doc, doc, Memo]
      // makes two lookups keyed Doc and Memo; a lookup that throws ends the whole batch without
      // partial results.
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetPropertyDefIdByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/objecttypes/itemidbyalias/(alias)", Method = "GET")]
    public int GetObjectTypeIDByAlias(string alias)
    {
      return LogicContext.Vault.ObjectTypeOperations.GetObjectTypeIDByAlias(alias);
    }

    [RestMethod("/structure/objecttypes/itemidbyalias", Method = "POST")]
    public Dictionary<string, object> GetObjectTypeIDByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      // Same de-duplication and all-or-nothing behaviour as the property alias batch, applied to
      // object types; the other batch routes below follow this pattern too.
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetObjectTypeIDByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/classes/itemidbyalias/(alias)", Method = "GET")]
    public int GetObjectClassIDByAlias(string alias)
    {
      return LogicContext.Vault.ClassOperations.GetObjectClassIDByAlias(alias);
    }

    [RestMethod("/structure/classes/itemidbyalias", Method = "POST")]
     public Dictionary<string, object> GetObjectClassIDByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetObjectClassIDByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/workflows/itemidbyalias/(alias)", Method = "GET")]
    public int GetWorkflowIDByAlias(string alias)
    {
      return LogicContext.Vault.WorkflowOperations.GetWorkflowIDByAlias(alias);
    }

    [RestMethod("/structure/workflows/itemidbyalias", Method = "POST")]
    public Dictionary<string, object> GetWorkflowIDByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetWorkflowIDByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/workflowstates/itemidbyalias/(alias)", Method = "GET")]
    public int GetWorkflowStateIDByAlias(string alias)
    {
      return LogicContext.Vault.WorkflowOperations.GetWorkflowStateIDByAlias(alias);
    }

    [RestMethod("/structure/workflowstates/itemidbyalias", Method = "POST")]
    public Dictionary<string, object> GetWorkflowStateIDByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetWorkflowStateIDByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/statetransitions/itemidbyalias/(alias)", Method = "GET")]
    public int GetWorkflowStateTransitionIDByAlias(string alias)
    {
      return LogicContext.Vault.WorkflowOperations.GetWorkflowStateTransitionIDByAlias(alias);
    }

    [RestMethod("/structure/statetransitions/itemidbyalias", Method = "POST")]
    public Dictionary<string, object> GetWorkflowStateTransitionIDByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetWorkflowStateTransitionIDByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/valuelists/itemidbyalias/(alias)", Method = "GET")]
    public int GetValueListIDByAlias(string alias)
    {
      return LogicContext.Vault.ValueListOperations.GetValueListIDByAlias(alias);
    }

    [RestMethod("/structure/valuelists/itemidbyalias", Method = "POST")]
    public Dictionary<string, object> GetValueListIDByAlias(string[] alias)
    {
      Dictionary<string, object> results = new Dictionary<string, object>();
      var uniqueStrings = alias.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var item in uniqueStrings)
      {
        int result = this.GetValueListIDByAlias(item);
        results[item] = result;
      }
      return results;
    }

    [RestMethod("/structure/metadatastructure/itemidbyalias", Method = "POST")]
    public Dictionary<string, Dictionary<string, object>> GetMetadataStructureItemIDByAlias(Dictionary<string, string[]> alias)
    {
      Dictionary<string, Dictionary<string, object>> results = new Dictionary<string, Dictionary<string, object>>();

      // Section keys are de-duplicated ignoring case, while alias[key] below is read with the
      // incoming dictionary's own comparer using the first spelling kept.
      var uniqueKeyStrings = alias.Keys.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      foreach (var key in uniqueKeyStrings)
      {
        Dictionary<string, object> tempResults = new Dictionary<string, object>();

        MFilesAPI.MFMetadataStructureItem pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemNone;
        // Keys map case-insensitively to a metadata structure item kind; an unknown key throws,
        // discarding results already gathered for earlier keys.
        switch (key.ToLower()) 
        {
          case "properties":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemPropertyDef;
            break;
          case "objecttypes":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemObjectType;
            break;
          case "classes":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemClass;
            break;
          case "workflows":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemWorkflow;
            break;
          case "workflowstates":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemState;
            break;
          case "statetransitions":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemStateTransition;
            break;
          case "valuelists":
            pMFMetadataStructureItem = MFilesAPI.MFMetadataStructureItem.MFMetadataStructureItemValueList;
            break;
          default:
            throw new Exception("The JSON part of the API call contains one or more errors.");
        }

        var uniqueValueStrings = alias[key].Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        foreach (var aliasString in uniqueValueStrings)
        {
          // Each distinct alias is resolved for the chosen kind, giving results shaped like
          // {classes: {Doc: 12}}.
          int result = LogicContext.Vault.GetMetadataStructureItemIDByAlias(pMFMetadataStructureItem, aliasString, true);
          tempResults[aliasString] = result;
        }

        results[key] = tempResults;
      }
      return results;
    }
    #endregion
    #endregion
  }
 }
