using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BriviNor.Context.Connection;
using BriviNor.Structs;
using MFilesAPI;
using SearchCondition = BriviNor.Structs.SearchCondition;
using BriviNor.Context;
using BriviNor.Structs.Input;
using System.IO.Compression;
using Ionic.Zip;
using BriviNor.Utils;
using BriviNor.Exceptions;
using PRIVITOR.Utils;
using System.Globalization;

namespace PRIVITOR.RestHandlers
{
    /// <summary>
    /// Provides services for handling Objects related functionalities.
    /// </summary>
    public partial class ObjectHandler : RestHandler
    {
        [RestMethod("/objects/(type)/(objectid)/(version)/workflowstate", Method = "PUT")]
        public BriviNor.Structs.ExtendedObjectVersion SetWorkflowState(string typeId, string objectId,
            string version, BriviNor.Structs.ExtendedObjectWorkflowState workflowState)
        {
            // Determine OBJECTVERSION.
            MFilesAPI.ObjVer objVer = this.Parser.GetObjVer(typeId, objectId, version);

            // Determine new values.
            var newWorkflow = workflowState.WorkflowID;
            if (null != workflowState.Workflow)
            {
                newWorkflow = workflowState.Workflow.TypedValue.HasValue
                    ? (int?)workflowState.Workflow.TypedValue.Lookup.Item
                    : default(int?);
            }
            var newState = workflowState.StateID;
            if (null != workflowState.State)
            {
                newState = workflowState.State.TypedValue.HasValue
                    ? (int?)workflowState.State.TypedValue.Lookup.Item
                    : default(int?);
            }

            // Determine propertydefs.
            int workflowPropertyDef = 38; // PD_WORKFLOW
            int statePropertyDef = 39; // PD_WORKFLOW_STATE

            // Check if workflow/state have changed.
            MFilesAPI.ObjectVersionAndProperties objectVersionAndProperties = LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objVer.ObjID, true, false);
            var workflowChanged = false;
            var stateChanged = false;

            // We need to check these separately for different code paths (workflow transition or not).
            if (!workflowState.Transition.HasValue)
            {
                workflowChanged = CheckPropertyChanged(objectVersionAndProperties.Properties, workflowPropertyDef, newWorkflow);
                stateChanged = CheckPropertyChanged(objectVersionAndProperties.Properties, statePropertyDef, newState);
            }

            if (string.IsNullOrEmpty(workflowState.VersionComment))
            {
                if (!workflowState.Transition.HasValue
                    && !workflowChanged
                    && !stateChanged
                    && !objectVersionAndProperties.VersionData.ObjectCheckedOut)
                {
                    // Just return the current object and stop, there will be no changes.
                    return BriviNor.Structs.ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objectVersionAndProperties, this.GetParameter("include", ""), this.LogicContext);
                }
            }

            // Check if we need temporary signing.
            MFilesAPI.Vault signedVault = getSignedVault(workflowState.Authentication, workflowState.ElectronicSignature);
            if (workflowState.Transition.HasValue)
            {
                objectVersionAndProperties = LogicContext.Vault.ObjectPropertyOperations.SetWorkflowStateTransitionEx(objVer,
                    newWorkflow.Value, workflowState.Transition.Value,
                    workflowState.VersionComment, signedVault);
            }
            else
            {
                objectVersionAndProperties = SetWorkflowState(newWorkflow, newState,
                    workflowState.VersionComment, objVer, signedVault);
            }

            if (null != signedVault)
            {
                signedVault.LogOutSilent();
            }

            return BriviNor.Structs.ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objectVersionAndProperties, this.GetParameter("include", ""), this.LogicContext);
        }

        /// <summary>
        /// Perform automatic login as current user if current user has been authenticated but better security check has not been fulfilled.
        /// </summary>
        /// <param name="authentication">Current authentication info (indicates authentication without de security check).</param>
        /// <param name="electronicSignature">Token for security check.</param>
        /// <returns>When the token is valid, a temporary vault object logged in as the current user. Null if the token was not valid.</returns>
        private MFilesAPI.Vault getSignedVault(BriviNor.Structs.Input.Authentication authentication,
            string electronicSignature)
        {
            MFilesAPI.Vault securityVault = null;

            // Basic login when authentication was given.
            if (authentication != null && string.IsNullOrEmpty(electronicSignature))
            {
                BriviNor.Context.Connection.BasicConnection connection = new BriviNor.Context.Connection.BasicConnection(Utils.Helper
                    .GetCurrentAuthority(), this.LogicContext.Options);

                connection.Connect(authentication, this.LogicContext.Settings.SystemLevel, false);
                securityVault = connection.LogInToVault(this.LogicContext.Vault.GetGUID());
            }
            else if (!string.IsNullOrEmpty(electronicSignature))
            {
                string securityPlugin = "";

                if (this.LogicContext != null && this.LogicContext.Connection is BriviNor.Context.Connection.PluginConnection)
                {
                    securityPlugin = ((BriviNor.Context.Connection.PluginConnection)this.LogicContext.Connection).PluginInfo.Name;
                }

                BriviNor.Context.PluginInstance namedPluginInstance = null;
                if (!string.IsNullOrEmpty(securityPlugin))
                    namedPluginInstance = BriviNor.Context.PluginCollection.Acquire(this.LogicContext)[securityPlugin];

                if (namedPluginInstance != null)
                {
                    NamedValues namedValues = new NamedValuesClass();

                    // Create connection to the vault server via named plugin credentials.
                    namedValues.Value["Token"] = electronicSignature;
                    MFilesServerApplication mfServerApp = new MFilesServerApplicationClass();
                    string effectiveUser = "";

                    string hostname = authentication != null ? authentication.ComputerName : null;
                    if (string.IsNullOrEmpty(hostname))
                    {
                        hostname = "M-FILES WWW";
                    }
                    else
                    {
                        hostname = "M-FILES WWW (" + hostname + ")";
                    }
                    
                    ConnectionData connectionData = Utils.Helper.CreateConnectionData(null,
                        this.LogicContext.Options.ProtocolSequence, this.LogicContext.Options.Server,
                        this.LogicContext.Options.Endpoint, false, hostname, false, true, Utils.Helper
                            .GetCurrentAuthority(), System.Globalization.CultureInfo.CurrentUICulture.Name);
                    mfServerApp.ConnectWithAuthenticationDataEx6(connectionData, namedPluginInstance.PluginInfo,
                        namedValues, effectiveUser);

                    // Log in as the logged in user.
                    BriviNor.Context.Connection.PluginConnection signedConnection = new BriviNor.Context.Connection.PluginConnection(mfServerApp,
                        this.LogicContext.Options, namedPluginInstance.PluginInfo, effectiveUser, namedValues);
                    securityVault = signedConnection.LogInToVault(this.LogicContext.Vault.GetGUID());
                }
            }
            return securityVault;
        }

        /// <summary>
        /// Utility method to check if a property value is different from the supplied ID.
        /// </summary>
        /// <param name="properties">The current property values.</param>
        /// <param name="propertyID">The property to check.</param>
        /// <param name="lookupID">The ID to check against.</param>
        /// <returns>True if changed.</returns>
        private static bool CheckPropertyChanged(MFilesAPI.PropertyValues properties, int propertyID, int? lookupID)
        {
            var changed = false;
            try
            {
                var oldID = properties.SearchForProperty(propertyID).TypedValue.GetValueAsLookup().Item;
                changed = (lookupID != oldID);
            }
            catch (Exception)
            {
                if (lookupID.HasValue)
                {
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Changes workflow state for an object.
        /// <para>
        /// <c>Note:</c> Works only for the values of the <c>Workflow</c> and <c>State</c> properties.
        /// All the other properties are kept unchanged.
        /// </para>
        /// </summary>
        /// <param name="newWorkflow">Workflow to be set.</param>
        /// <param name="newState">State to be set.</param>
        /// <param name="versionComment">The text data for the <c>Version Comment</c> property.</param>
        /// <param name="objVer">The Object Version to change.</param>
        /// <param name="signedVault">Another vault logged in as the user with higher security level.
        /// Some workflow state changes will require the user to have a stronger authentication level.
        /// Null if it is the same as the available vault (i.e. no signing is to be performed).</param>
        /// <param name="clonedVault">A vault logged in with a separate connection</param>
        /// <returns>New properties of the new Object Version.</returns>
        private MFilesAPI.ObjectVersionAndProperties SetWorkflowState(int? newWorkflow, int? newState,
            string versionComment, MFilesAPI.ObjVer objVer, MFilesAPI.Vault signedVault, MFilesAPI.Vault clonedVault)
        {
            #region Initialize PropertyDef's
            // Determine propertydefs.
            int workflowPropertyDef = 38; // PD_WORKFLOW
            int statePropertyDef = 39; // PD_WORKFLOW_STATE
            int commentPropertyDef = 33; // PD_COMMENT
            #endregion Initialize PropertyDef's

            #region Initialize Workflow State Information
            // Create new workflow state.
            MFilesAPI.ObjectVersionWorkflowState objWorkflowState = new MFilesAPI.ObjectVersionWorkflowState();
            objWorkflowState.Workflow.PropertyDef = workflowPropertyDef;
            if (newWorkflow.HasValue)
            {
                objWorkflowState.Workflow.TypedValue.SetValue(MFDataType.MFDatatypeLookup, newWorkflow.Value);
            }
            else
            {
                objWorkflowState.Workflow.TypedValue.SetValueToNULL(MFDataType.MFDatatypeLookup);
            }
            objWorkflowState.State.PropertyDef = statePropertyDef;
            if (newState.HasValue)
            {
                objWorkflowState.State.TypedValue.SetValue(MFDataType.MFDatatypeLookup, newState.Value);
            }
            else
            {
                objWorkflowState.State.TypedValue.SetValueToNULL(MFDataType.MFDatatypeLookup);
            }
            objWorkflowState.VersionComment.PropertyDef = commentPropertyDef;
            objWorkflowState.VersionComment.TypedValue.SetValue(MFDataType.MFDatatypeMultiLineText, versionComment);
            #endregion Initialize Workflow State Information

            // Temporary result variable.
            MFilesAPI.ObjectVersionAndProperties objVerWithProps = null;
            
            // Set the new workflow state.
            if (null != clonedVault)
            {
                // Change the workflow state with the pre-initialized vault (elevated rights).
                objVerWithProps = clonedVault.ObjectPropertyOperations.SetWorkflowStateEx(objVer, objWorkflowState, null);
            }
            else
            {
                // Change the workflow state with the current user.
                objVerWithProps = LogicContext.Vault.ObjectPropertyOperations.SetWorkflowStateEx(
                    objVer,
                    objWorkflowState,
                    signedVault);
            }

            // Return result.
            return objVerWithProps;
        }

        /// <summary>
        /// Changes workflow state for an object.
        /// <para>
        /// <c>Note:</c> Works only for the values of the <c>Workflow</c> and <c>State</c> properties.
        /// All the other properties are kept unchanged.
        /// </para>
        /// </summary>
        /// <param name="newWorkflow">Workflow to be set.</param>
        /// <param name="newState">State to be set.</param>
        /// <param name="versionComment">The text data for the <c>Version Comment</c> property.</param>
        /// <param name="objVer">The Object Version to change.</param>
        /// <param name="signedVault">Another vault logged in as the user with higher security level.
        /// Some workflow state changes will require the user to have a stronger authentication level.
        /// Null if it is the same as the available vault (i.e. no signing is to be performed).</param>
        /// <returns>New properties of the new Object Version.</returns>
        private MFilesAPI.ObjectVersionAndProperties SetWorkflowState(int? newWorkflow, int? newState,
            string versionComment, MFilesAPI.ObjVer objVer, MFilesAPI.Vault signedVault)
        {
            return this.SetWorkflowState(newWorkflow, newState, versionComment, objVer, signedVault, null);
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/addtofavorites", Method = "PUT")]
        public BriviNor.Structs.ObjectVersionAndProperties AddToFavorites(string typeID, string objectID,
            string version)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, version);
            return new BriviNor.Structs.ObjectVersionAndProperties(this.LogicContext.Vault.ObjectOperations.AddFavorite(obj.ObjID));
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/removefromfavorites", Method = "PUT")]
        public BriviNor.Structs.ObjectVersionAndProperties RemoveFromFavorites(string typeID, string objectID,
            string version)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, version);
            return new BriviNor.Structs.ObjectVersionAndProperties(this.LogicContext.Vault.ObjectOperations.RemoveFavorite(obj.ObjID));
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/followed", Method = "PUT")]
        public void SetObjectFollowStatus(string typeID, string objectID,
            string version, BriviNor.Structs.PrimitiveType<bool> follow)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, version);
            this.LogicContext.Vault.ObjectOperations.FollowObject(obj.ObjID, follow);
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/followed", Method = "GET")]
        public bool GetObjectFollowStatus(string typeID, string objectID,
            string version)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, version);
            return this.LogicContext.Vault.ObjectOperations.IsObjectFollowed(obj.ObjID);
        }

        /// <summary>
        /// To notify M-Files Desktop that an object has been opened in the M-Files Web Access, and so to be registered
        /// in the list if recently accessed objects.
        /// </summary>
        /// <param name="typeID">The ID of the object type.</param>
        /// <param name="objectID">The ID of the object.</param>
        /// <param name="version">The version of the object. The ID of a specific version or ‘Latest’.</param>
        /// <returns>Information of the object and its property values.</returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/notifyObjectAccess", Method = "PUT")]
        public BriviNor.Structs.ObjectVersionAndProperties NotifyObjectAccess(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, version);
            return new BriviNor.Structs.ObjectVersionAndProperties(this.LogicContext.Vault.ObjectOperations.NotifyObjectAccess(obj.ObjID));
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/nacl")]
        public BriviNor.Structs.NamedACL GetNACL(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, version);
            return this.GetNACL(obj);
        }

        public BriviNor.Structs.NamedACL GetNACL(MFilesAPI.ObjVer objVer)
        {
            MFilesAPI.ObjectVersionPermissions objectVersionPermissions = this.LogicContext.Vault.ObjectOperations.GetObjectPermissions(objVer);
            MFilesAPI.NamedACL namedACL = null;
            if (objectVersionPermissions.CustomACL)
            {
                if (objectVersionPermissions.AccessControlList.CustomComponent != null &&
                    objectVersionPermissions.AccessControlList.CustomComponent.HasNamedACLLink)
                {
                    try
                    {
                        int namedACLID = objectVersionPermissions.AccessControlList.CustomComponent.NamedACLLink;
                        namedACL = this.LogicContext.Vault.NamedACLOperations.GetNamedACL(namedACLID);
                    }
                    catch (Exception) { }
                }

                if (namedACL != null)
                {
                    return new BriviNor.Structs.NamedACL(namedACL);
                }
                else
                {
                    return new BriviNor.Structs.NamedACL(objectVersionPermissions.AccessControlList);
                }
            }
            else
            {
                return new BriviNor.Structs.NamedACL(objectVersionPermissions.NamedACL);
            }
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/aclist")]
        public BriviNor.Structs.AccessControlList GetAccessControlList(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjectVersionPermissions objectVersionPermissions = this.LogicContext.Vault.ObjectOperations.GetObjectPermissions(Parser.GetObjVer(typeID, objectID, version));
            BriviNor.Structs.AccessControlList acl = new BriviNor.Structs.AccessControlList(objectVersionPermissions.AccessControlList);
            if (acl.CustomComponent.HasNamedACLLink)
            {
                int namedACLLink = objectVersionPermissions.AccessControlList.CustomComponent.NamedACLLink;
                try
                {
                    MFilesAPI.NamedACL namedACL = this.LogicContext.Vault.NamedACLOperations.GetNamedACL(namedACLLink);
                    acl.CustomComponent.NamedACLName = namedACL.Name;
                }
                catch (Exception) { }
            }
            return acl;
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/permissions")]
        public BriviNor.Structs.ObjectVersionPermissions GetObjectVersionPermissions(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return this.GetObjectVersionPermissions(objVer);
        }

        public BriviNor.Structs.ObjectVersionPermissions GetObjectVersionPermissions(MFilesAPI.ObjVer objVer)
        {
            MFilesAPI.ObjectVersionPermissions objectVersionPermissions = null;
            try
            {
                objectVersionPermissions = this.LogicContext.Vault.ObjectOperations.GetObjectPermissions(objVer);
            }
            catch (System.Runtime.InteropServices.COMException COMex)
            {
                if (Utils.ErrorHelper.ExtractMFilesErrorCode(COMex.Message) == 0x0B)
                {
                    WebAccessException.ThrowFromCOMException(COMex); // Rethrow in REST Exception
                }
                else
                {
                    throw COMex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return new BriviNor.Structs.ObjectVersionPermissions(objectVersionPermissions);
        }

        /// <summary>
        /// Returns the ACL for an object.
        /// </summary>
        /// <param name="typeID">ID of the object's type.</param>
        /// <param name="objectID">ID of the object.</param>
        /// <param name="version">ID of the object's version</param>
        /// <returns>List of Access Control Entries</returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/acl")]
        public List<BriviNor.Structs.AccessControlEntry> GetACL(string typeID, string objectID, string version)
        {
            BriviNor.Structs.NamedACL nacl = this.GetNACL(typeID, objectID, version);
            // Return the ACL entries
            return nacl.AccessControlList.CustomComponent.AccessControlEntries;
        }


        /// <summary>
        /// Returns the default access control list for the value list with the specified ID
        /// </summary>
        /// <param name="id">ID of the value list for which to retrieve the default ACL</param>
        /// <returns>An Access Control List object containing the access control settings for the value list</returns>
        /// <exception cref="ArgumentException">When the ID is not provided or an invalid number</exception>
        [RestMethod("/getvaluelistdefaultacl/(:id)")]
        public BriviNor.Structs.NamedACL GetValueListDefaultACL(string id)
        {
            // Convert ID parameter to an integer
            int valueListID = 0;
            if (!int.TryParse(id, out valueListID))
            {
                throw new System.ArgumentException();
            }

            // Get the object type
            MFilesAPI.ObjType objectType = this.LogicContext.Vault.ValueListOperations.GetValueList(valueListID);

            // Prepare the result object
            BriviNor.Structs.NamedACL nacl = null;

            // Check the object type was found
            if (objectType != null)
            {
                int namedACLId = 0;

                MFilesAPI.ObjectClass objectClass = null;
                if (valueListID == 10)
                {
                    objectClass = this.LogicContext.Vault.ClassOperations.GetObjectClass(-100);
                }
                else if (valueListID == 15)
                {
                    objectClass = this.LogicContext.Vault.ClassOperations.GetObjectClass(100);
                }
                if (objectClass != null)
                {
                    // fetch the Named ACL for the class
                    MFilesAPI.AccessControlList accessControlList = objectClass.ACLForObjects;
                    if (accessControlList != null)
                    {
                        if (accessControlList.CustomComponent != null)
                        {
                            if (accessControlList.CustomComponent.HasNamedACLLink)
                            {
                                namedACLId = accessControlList.CustomComponent.NamedACLLink;
                                nacl = new BriviNor.Structs.NamedACL(this.LogicContext.Vault.NamedACLOperations.GetNamedACL(namedACLId));
                            }
                        }
                    }
                }
                MFilesAPI.AccessControlList tempAcl = null;
                if (valueListID == 10 || valueListID == 15)
                {
                    if (nacl == null)
                    {
                        tempAcl = objectType.DefaultAccessControlList;
                    }
                }
                else
                {
                    tempAcl = objectType.AccessControlList;
                }
                if (tempAcl != null)
                {
                    if (tempAcl.CustomComponent != null)
                    {
                        if (tempAcl.CustomComponent.HasNamedACLLink)
                        {
                            namedACLId = objectType.DefaultAccessControlList.CustomComponent.NamedACLLink;
                            nacl = new BriviNor.Structs.NamedACL(this.LogicContext.Vault.NamedACLOperations.GetNamedACL(namedACLId));
                        }
                        else
                        {
                            nacl = new BriviNor.Structs.NamedACL(tempAcl);
                        }
                    }
                    else
                    {
                        nacl = new BriviNor.Structs.NamedACL(tempAcl);
                    }
                }
            }
            return nacl;
        }

        [RestMethod("/objects/setnaclformultiple", Method = "PUT")]
        public BriviNor.Structs.ObjectVersion[] SetNACL(
            BriviNor.Structs.Input.ObjectsUpdateInfo objectsUpdateInfo)
        {
            List<BriviNor.Structs.ObjectVersion> result = new List<BriviNor.Structs.ObjectVersion>();
            MFilesAPI.ObjVer objVer = null;
            MFilesAPI.ObjectVersion objVerAndProperties = null;
            int i;
            for (i = 0; i < objectsUpdateInfo.MultipleObjectInfo.Count; i++)
            {
                objVer = objectsUpdateInfo.MultipleObjectInfo[i].ObjVer.toMFType();
                objVerAndProperties = this.SetNACL(objVer, false, objectsUpdateInfo.NamedACL);
                result.Add(new BriviNor.Structs.ObjectVersion(objVerAndProperties));
            }

            return result.ToArray();
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/(changeAllVersions)/nacl", Method = "PUT")]
        [RestMethod("/objects/(type)/(objectid)/(version)/(bool:changeAllVersions)/nacl", Method = "PUT")]
        public BriviNor.Structs.ObjectVersion SetNACL(string typeID, string objectID, string version, string changeAllVersions, BriviNor.Structs.NamedACL nacl)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            bool allVersions = System.Convert.ToBoolean(changeAllVersions);
            return new BriviNor.Structs.ObjectVersion(this.SetNACL(objVer, allVersions, nacl));
        }


        private MFilesAPI.ObjectVersion SetNACL(MFilesAPI.ObjVer objVer, bool changeAllVersions, BriviNor.Structs.NamedACL nacl)
        {
            MFilesAPI.ObjectVersion objVerAndProperties = null;
            MFilesAPI.ObjectVersionPermissions objectVersionPermissions = this.LogicContext.Vault.ObjectOperations.GetObjectPermissions(objVer);
            MFilesAPI.AccessControlList acl = new MFilesAPI.AccessControlList();
            acl = nacl.AccessControlList.ToMFType();
            if (nacl.HasAutomaticComponent || (nacl.IsNamedACL && string.IsNullOrEmpty(nacl.Name)) || (!nacl.IsNamedACL && objectVersionPermissions.AccessControlList.EqualTo(acl)))
            {
                objVerAndProperties = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, false, false);
            }
            if (this.LogicContext.Vault.SessionInfo.CheckObjectAccess(objectVersionPermissions.AccessControlList, MFilesAPI.MFObjectAccess.MFObjectAccessChangePermissions))
            {
                if (nacl.Name != "Custom" && nacl.Name != null)
                {
                    objVerAndProperties = this.LogicContext.Vault.ObjectOperations.ChangePermissionsToNamedACL(objVer, nacl.ID, Convert.ToBoolean(changeAllVersions));
                }
                else
                {
                    objVerAndProperties = this.LogicContext.Vault.ObjectOperations.ChangePermissionsToACL(objVer, nacl.AccessControlList.ToMFType(),
                        Convert.ToBoolean(changeAllVersions));
                }
            }
            return objVerAndProperties;
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/preview", RawOutput = true)]
        public void GetObjectPreview(string typeID, string objectID, string versionID)
        {
            string force = this.GetParameter("force", "false").ToLower();
            bool emptyOnFail = (force == "true" || force == "size");
            try
            {
                MFilesAPI.ObjVer singleVer = this.Parser.GetObjVer(typeID, objectID, versionID, true);
                MFilesAPI.ObjectVersion singleVerInfo = LogicContext.Vault.ObjectOperations.GetObjectInfo(singleVer, singleVer.IsLatest(), false);
                if (singleVerInfo.SingleFile)
                {
                    GetObjectFilePreview(singleVer, singleVerInfo.Files[1].FileVer);
                }
                else
                {
                    if (emptyOnFail)
                    {
                        GetEmptyPreview();
                    }
                    else
                    {
                        throw new WebAccessException("Preview not found");
                    }
                }

            }
            catch (Exception ex)
            {
                if (emptyOnFail)
                {
                    GetEmptyPreview();
                }
                else
                {
                    throw new WebAccessException("Preview not found", ex);
                }
            }
        }

        [RestMethod("/objects/(int:TypeID)/(id:objectID)/(ver:version)/files/(int:fileID)/thumbnail", RawOutput = true, Deprecated = true)] // Backward compatibility
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/preview", RawOutput = true)]
        public void GetFileThumbnail(string typeID, string objectID, string version, string fileParam)
        {
            string force = this.GetParameter("force", "false").ToLower();
            try
            {
                IDParser ip = new IDParser(this.LogicContext);
                MFilesAPI.ObjVer obj = ip.GetObjVer(typeID, objectID, version, false);

                MFilesAPI.ObjectVersion objVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(obj, obj.IsLatest(), false);
                MFilesAPI.ObjectFile objectFile = Parser.GetFileByIDOrGUID(objVersion.Files, fileParam, objVersion);
                GetObjectFilePreview(obj, objectFile.FileVer);
            }
            catch (Exception ex)
            {
                if (force == "true")
                {
                    GetEmptyPreview();
                }
                else
                {
                    throw new WebAccessException("Preview not found", ex);
                }
            }
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/(int:fileVersion)/preview", RawOutput = true, Extension = "GARTANO")]
        public void GetObjectFileThumbnail(string typeID, string objectID, string version, string fileParam, string fileVersion)
        {
            string force = this.GetParameter("force", "false").ToLower();
            bool emptyOnFail = (force == "true" || force == "size"); // Size for old apps.
            try
            {
                MFilesAPI.ObjVer objVer = this.Parser.GetObjVer(typeID, objectID, version);
                MFilesAPI.FileVer fileVer = this.Parser.GetFileVer(fileParam, fileVersion);

                GetObjectFilePreview(objVer, fileVer);
            }
            catch (Exception ex)
            {
                if (emptyOnFail)
                {
                    GetEmptyPreview();
                }
                else
                {
                    throw new WebAccessException("Preview not found", ex);
                }
            }
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/(version)/thumbnail", RawOutput = true)] // Not backward compatible to Beta 2 in the way it's implemented
        public void GetThumbnailForFile(string typeID, string objectID, string version, string fileParam, string fileVersion)
        {
            MFilesAPI.ObjVer objVer = this.Parser.GetObjVer(typeID, objectID, version);
            MFilesAPI.FileVer fileVer = this.Parser.GetFileVer(fileParam, fileVersion);
            int width = 96;
            int height = 96;
            try
            {
                byte[] thumbnailBytes = (byte[])LogicContext.Vault.ObjectOperations.GetThumbnailAsBytes(objVer, fileVer, width, height, true);
                if (thumbnailBytes != null)
                {
                    this.HttpContext.Response.OutputStream.Write(thumbnailBytes, 0, thumbnailBytes.Length);
                    this.HttpContext.Response.ContentType = "image/png";
                }
                else
                {
                    throw new WebAccessException("Thumbnail not found");
                }
            }
            catch
            {
                throw new WebAccessException("Thumbnail not found");
            }
        }

        /// <summary>
        /// Gets the amount of checked out objects.
        /// </summary>
        [RestMethod("/objects/getCheckedoutCount", CaseSensitiveParameters = true)]
        public BriviNor.Structs.PrimitiveType<int> GetCheckoutObjectsCount()
        {
            BriviNor.Structs.FolderContentItem[] items = GetCheckoutFolderContentItems();

            int count = 0;
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].ObjectVersion.ObjectCheckedOutToThisUser)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Gets checked out objects.
        /// </summary>
        [RestMethod("/objects/getCheckedoutObjects", CaseSensitiveParameters = true)]
        public List<BriviNor.Structs.ObjectVersion> GetCheckoutObjects()
        {
            BriviNor.Structs.FolderContentItem[] items = GetCheckoutFolderContentItems();

            List<BriviNor.Structs.ObjectVersion> result = new List<BriviNor.Structs.ObjectVersion>();
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].ObjectVersion.ObjectCheckedOutToThisUser)
                    result.Add(items[i].ObjectVersion);
            }

            return result;
        }

        private BriviNor.Structs.FolderContentItem[] GetCheckoutFolderContentItems()
        {
            MFilesAPI.SearchConditions searchConditions = new MFilesAPI.SearchConditions();
            MFilesAPI.SearchCondition searchCondition = new MFilesAPI.SearchCondition();
            searchCondition.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
            searchCondition.Expression.SetStatusValueExpression(MFilesAPI.MFStatusType.MFStatusTypeCheckedOutTo, null);
            searchCondition.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup, -100);
            searchConditions.Add(-1, searchCondition);

            MFilesAPI.SearchDef searchDef = new MFilesAPI.SearchDef();
            searchDef.Conditions = searchConditions;

            MFilesAPI.FolderDef searchFolderDef = new MFilesAPI.FolderDef();
            searchFolderDef.SetSearchDef(searchDef);

            MFilesAPI.FolderDefs folderDefs = FolderDefConverter.ToFolderDefs("/");
            folderDefs.Add(-1, searchFolderDef);

            MFilesAPI.FolderContentItems resultFolderContentItems = this.LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
            string externalFolderPath;
            MFilesAPI.ExpressionEx viewExpression;
            string groupingValue = String.Empty;
            FolderDefConverter.ExtractViewParametersFromFolderPath(this.LogicContext, folderDefs, out externalFolderPath, out viewExpression, out groupingValue);
            const int maxContentItemCount = 2000;

            return BriviNor.Structs.FolderContentItem.ParseCollection(resultFolderContentItems, viewExpression, maxContentItemCount, true);
        }

        /// <summary>
        /// To check if an object is deleted.
        /// </summary>
        /// <param name="typeID">The ID of the object type.</param>
        /// <param name="objectID">The ID of the object.</param>
        /// <returns>True if the object is deleted.</returns>
        [RestMethod("/objects/(type)/(objectid)/deleted", Method = "GET")]
        public BriviNor.Structs.PrimitiveType<bool> GetDeletedState(string typeID, string objectID)
        {
            MFilesAPI.ObjVer obj = this.Parser.GetObjVer(typeID, objectID, "latest", true);
            return this.LogicContext.Vault.ObjectOperations.GetObjectInfo(obj, true, false).Deleted;
        }

    }
}
