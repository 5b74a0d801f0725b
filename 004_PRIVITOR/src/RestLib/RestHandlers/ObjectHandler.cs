/*
 * Exposes REST endpoints over M-Files objects: completing or rejecting assignments, reading
 * properties for one or many object versions, changing check-out and deleted state, and deleting
 * or renaming files. Most endpoints parse the route strings into MFilesAPI identifiers with
 * Parser, call LogicContext.Vault and wrap the result in the BriviNor.Structs types. The two
 * signing paths, CompleteAssignment and PerformSignedCheckedin, work on a vault clone with a
 * ServerDataPushSink attached, so that a signature demand raised by the server can be turned into
 * an ESignException carrying the sink's request. Deprecated routes delegate to the newer check-out
 * and delete methods instead of repeating their logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MFilesAPI;
using System.Runtime.InteropServices;
using BriviNor.Structs;
using BriviNor.Structs.Input;
using ObjectStructs = BriviNor.Structs;
using WebServiceUtils = BriviNor.Utils;
using BriviNor.Utils;
using PRIVITOR.Utils;

namespace PRIVITOR.RestHandlers
{
   public partial class ObjectHandler : RestHandler
   {
      /// <summary>
      /// Marks the caller, and every assignee the caller substitutes for, in the marker property
      /// given by propertyDef, and removes them from Assigned to. For multiple-assignment classes
      /// it also removes them from the opposite marker. Example: propertyDef = MarkedAsComplete
      /// adds the users to Marked as complete and removes them from Marked as rejected. Returns the
      /// object unchanged when CanCompleteAssignment says no. Returns null when re-reading the
      /// saved version fails with M-Files error code 11.
      /// </summary>
      private MFilesAPI.ObjectVersion CompleteAssignment(string typeIDParam, string objectIDParam, string versionParam, BriviNor.Structs.AssignmentState assignmentState, int propertyDef)
      {
        //Initialize the eSignature related objects
        BriviNor.Structs.MFilesAPIJSON.ServerDataPushSink serverDataPushSink = new BriviNor.Structs.MFilesAPIJSON.ServerDataPushSink();
        // The push sink is attached to this clone rather than to LogicContext.Vault, so the shared
        // vault object is not given this sink; the write below must go through vaultClone for the
        // sink to see signature requests.
        MFilesAPI.Vault vaultClone = this.LogicContext.Vault.CloneForParallelActivity();
        vaultClone.ServerDataPushOperations.SetServerDataPushSink(serverDataPushSink);

        MFilesAPI.Vault signedVault = null;
        // Signature data is only prepared when both authentication and responses were posted; a
        // null entry in the response list is skipped.
        if (assignmentState.Authentication != null && assignmentState.ESignResponses != null)
        {
          for (int index = 0; index < assignmentState.ESignResponses.Count; ++index)
          {
            if (assignmentState.ESignResponses[index] != null)
            {
              MFilesAPI.Vault vaultClone2 = this.LogicContext.Vault.CloneForParallelActivity();
              // Each response gets its own authenticated vault. The detached session id is stored
              // in the response before it is serialized, so the JSON pushed to the sink carries
              // that proof session.
              signedVault = getSignedVault(assignmentState.Authentication, assignmentState.Authentication.AuthenticationData);
              assignmentState.ESignResponses[index].signatureProofSessionId = signedVault.DetachSession();
              string jsonESRJSON = assignmentState.ESignResponses[index].ToJSONString();
              serverDataPushSink.Responses.Add(jsonESRJSON);
              serverDataPushSink.VaultClones.Add(vaultClone2);
            }
          }
        }

        int status;

        int assignmentPropertyDef;

        MFilesAPI.PropertyValue workflowState = null;

        MFilesAPI.PropertyValue assignmentStatus = null;

        MFilesAPI.PropertyValue assignedToUser = null;

        MFilesAPI.Lookups remainingAssignees = null;

        MFilesAPI.Lookups completedAssignees = null;

        MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeIDParam, objectIDParam, versionParam);

        // The true flag asks for the latest version, so the properties read below belong to the
        // current version even if versionParam named an older one.
        var objectVersionAndProperties = vaultClone.ObjectOperations.GetObjectVersionAndProperties(objVer, true);

        MFilesAPI.ObjectVersion thisObject = objectVersionAndProperties.VersionData;

        ObjectStructs.ObjectClass objClass = LogicContext.Vault.WithSessionInfo(s => new ObjectStructs.ObjectClass(LogicContext.Vault.ClassOperations.GetObjectClass(thisObject.Class), s));

        // Permission is checked only after the object is loaded, so a refusal can still return the
        // current object version to the caller.
        if (!CanCompleteAssignment(objectIDParam, versionParam).Value)
        {
            return thisObject;
        }

        // The "other" marker property: rejecting clears the user from Marked as complete, and any
        // other value clears them from Marked as rejected.
        int propertyDefToUse;
        if (propertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefMarkedAsRejected)
        {
            propertyDefToUse = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefMarkedAsComplete;
        }
        else
        {
            propertyDefToUse = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefMarkedAsRejected;
        }

        status = propertyDef;
        assignmentPropertyDef = propertyDefToUse;

        // Despite its name, this holds the Assigned to property; its lookups become the
        // remaining-assignees list that is written back later.
        workflowState = objectVersionAndProperties.Properties.SearchForProperty((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefAssignedTo);

        // Collects the caller if they are assigned, plus each assignee the logged-on user is a
        // substitute for. A user matching neither test is not added, so an unassigned caller
        // changes nothing but the comment.
        List<int> userList = new List<int>();
        foreach (MFilesAPI.Lookup item in workflowState.TypedValue.GetValueAsLookups())
        {
          if (LogicContext.Vault.GetUserID() == item.Item)
          {
            userList.Add(LogicContext.Vault.GetUserID());
          }

          if (LogicContext.Vault.SessionInfo.IsLoggedOnUserSubstituteOfUser(item.Item))
          {
            userList.Add(item.Item);
          }
        }

        // Multiple Assignment
        if (objClass.AssignmentClassInfo.AssignmentType != MFAssignmentType.MFAssignmentTypeNone)
        {
          assignedToUser = objectVersionAndProperties.Properties.SearchForProperty((int)assignmentPropertyDef);
          completedAssignees = assignedToUser.TypedValue.GetValueAsLookups();
        }

        assignmentStatus = objectVersionAndProperties.Properties.SearchForProperty((int)status);
        remainingAssignees = workflowState.TypedValue.GetValueAsLookups();

        MFilesAPI.Lookup newLookup = null;
        MFilesAPI.Lookups newLookups = null;

        // An empty marker property holds DBNull and cannot be read as lookups, so a fresh empty
        // collection is used instead.
        object tmpValue = assignmentStatus.Value.Value;
        if (tmpValue == DBNull.Value)
          newLookups = new LookupsClass();
        else
          newLookups = assignmentStatus.Value.GetValueAsLookups();

        foreach (int userid in userList)
        {
          newLookup = new LookupClass();
          newLookup.Item = userid;
          // Index -1 appends the user to the end of the marker list.
          newLookups.Add(-1, newLookup);
          if (objClass.AssignmentClassInfo.AssignmentType != MFAssignmentType.MFAssignmentTypeNone && completedAssignees != null)
          {
             // GetLookupIndexByItem returns -1 when the user is absent; removal is skipped then,
             // so a user missing from either list is not an error.
             int row = completedAssignees.GetLookupIndexByItem(userid);
             if (row != -1)
               completedAssignees.Remove(row);
          }
          int index = remainingAssignees.GetLookupIndexByItem(userid);
          if (index != -1)
            remainingAssignees.Remove(index);
        }

        assignmentStatus.Value.SetValueToMultiSelectLookup(newLookups);

        MFilesAPI.PropertyValue pvStateComment = null;
        // A version comment is only written when the caller sent non-empty text.
        if (!String.IsNullOrEmpty(assignmentState.Comment))
        {
            pvStateComment = new PropertyValueClass();
            pvStateComment.PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefVersionComment;
            pvStateComment.TypedValue.SetValue(MFDataType.MFDatatypeMultiLineText, assignmentState.Comment);
        }

        SetPropertiesParamsOfMultipleObjects setProps = new SetPropertiesParamsOfMultipleObjectsClass();
        MFilesAPI.PropertyValues propValues = new PropertyValuesClass();
        // propValues is filled in a fixed order with rising indexes: Assigned to at 0, then the
        // opposite marker when present, then the status marker, then the comment. Example: a
        // multiple assignment with a comment gives indexes 0 to 3.
        int row1 = 0;
        workflowState.TypedValue.SetValueToMultiSelectLookup(remainingAssignees);
        propValues.Add(row1, workflowState);
        if (assignedToUser != null)
        {
          assignedToUser.TypedValue.SetValueToMultiSelectLookup(completedAssignees);
          propValues.Add(++row1, assignedToUser);
        }
        propValues.Add(++row1, assignmentStatus);
        if (pvStateComment != null)
        {
            propValues.Add(++row1, pvStateComment);
        }
        SetPropertiesParams setPropsParam = new SetPropertiesParamsClass();
        // The single object is written through the multi-object call with permissions set, so only
        // this object's ObjVer is in setProps at index 0.
        setPropsParam.SetWithPermissions(thisObject.ObjVer, true, true, propValues, false, null, MFObjectOperationFlags.MFObjectOperationFlagsNone, MFACLEnforcingMode.MFACLEnforcingModeNone, null);
        setProps.Add(0, setPropsParam);
        MFilesAPI.ObjectVersionAndPropertiesOfMultipleObjects result;
        try
        {
          // This write is the call that can raise the server's signature demand through the sink
          // on vaultClone.
          result = vaultClone.ObjectPropertyOperations.SetPropertiesOfMultipleObjects(setProps);
        }
        catch (System.Runtime.InteropServices.COMException e)
        {
          Exception ex = e;
          // A COM error whose message contains the e-signature marker is turned into an
          // ESignException holding the sink's request; the posted responses are passed along when
          // there are any.
          if (e.Message.Contains(ESignException.ErrorMessage))
          {
            if (assignmentState.ESignResponses != null && assignmentState.ESignResponses.Count > 0)
              ex = new ESignException(serverDataPushSink.Request, LogicContext, assignmentState.ESignResponses);
            else
              ex = new ESignException(serverDataPushSink.Request, LogicContext);
          }
          // The sink is detached before rethrowing so the clone is not left holding it.
          vaultClone.ServerDataPushOperations.SetServerDataPushSink(null);
          throw ex;
        }

        if (signedVault != null)
        {
          // Releases the COM object for the authenticated vault held in signedVault.
          if (Marshal.IsComObject(signedVault)) Marshal.ReleaseComObject(signedVault);
        }

        try
        {
          // Result collections are 1-based, so index 1 is the only object written.
          thisObject = vaultClone.ObjectOperations.GetObjectInfo(result[1].ObjVer, true, false);
        }
        catch (COMException ex)
        {
          // Error code 11 yields a null return instead of an exception; any other COM error is
          // rethrown.
          if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 11u)
            thisObject = null;
          else
            throw ex;
        }
        catch
        {
          throw;
        }
        vaultClone.ServerDataPushOperations.SetServerDataPushSink(null);

        return thisObject;
      }

      [RestMethod("/objects/(type)/(objectid)/(version)/displayproperties")]
      public ObjectStructs.PropertyValue[] GetPropertiesForDisplay(string typeIDParam, string objectIDParam, string versionParam)
      {
         // Route form: parses the three route segments and delegates to the ObjVer overload.
         MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeIDParam, objectIDParam, versionParam);
         return GetPropertiesForDisplay(objVer);
      }

      public ObjectStructs.PropertyValue[] GetPropertiesForDisplay(MFilesAPI.ObjVer objVer)
      {
        // Get the properties for display.
        PropertyValuesForDisplay propertyValues = LogicContext.Vault.ObjectPropertyOperations.GetPropertiesForDisplay(objVer, false);

        // Output default properties of the object version.
        List<ObjectStructs.PropertyValue> resultProps = new List<ObjectStructs.PropertyValue>();
        // Each display value is converted one by one, keeping the server's order.
        foreach (PropertyValueForDisplay propertyValue in propertyValues)
           resultProps.Add(new ObjectStructs.PropertyValue(propertyValue));

        return resultProps.ToArray();
      }

      [RestMethod("/objects/propertycollection", Method = Methods.POST)]
      [RestMethod("/objects/getpropsofmultipleobjects", Method = Methods.POST, Deprecated=true)]
      [RestMethod("/objects/properties", Method = Methods.POST)]
      public ObjectStructs.PropertyValue[][] GetPropertiesOfMultipleObjects(ObjectStructs.ObjVer[] objVers)
      {
         // Only the exact lowercase query value "true" selects display mode; any other value, or
         // none, returns raw properties.
         return GetPropertiesOfMultipleObjects(objVers, GetParameter("forDisplay", "") == "true");
      }

      public ObjectStructs.PropertyValue[][] GetPropertiesOfMultipleObjects(ObjectStructs.ObjVer[] objVers, bool forDisplay)
      {
        // Get ObjVers container...
        ObjVers objverContainer = new ObjVersClass();
        // Each posted ObjVer is converted and appended, so the container keeps the request order
        // and the result rows follow it.
        foreach (ObjectStructs.ObjVer objver in objVers)
          objverContainer.Add(-1, objver.toMFType());

        if (forDisplay)
        {
          // Display mode returns one row per object of converted display values; no version
          // comment handling is done on this path.
          var result = LogicContext.Vault.ObjectPropertyOperations.GetPropertiesOfMultipleObjectsForDisplay(objverContainer);
          var props = new List<ObjectStructs.PropertyValue[]>();
          foreach (PropertyValuesForDisplay propertyValues in result)
          {
            var row = new List<ObjectStructs.PropertyValue>();
            foreach (PropertyValueForDisplay propertyValue in propertyValues)
            {
              row.Add(new ObjectStructs.PropertyValue(propertyValue));
            }
            props.Add(row.ToArray());
          }
          return props.ToArray();
        }

        // Raw mode goes to the private overload, which replaces the version comment property.
        return GetPropertiesOfMultipleObjects(objverContainer);
      }

      /// <summary>
      /// Returns the most recent comment of the object.
      /// </summary>
      /// <param name="ObjVer">The objVer.</param>
      /// <returns>The most recent comment.</returns>
      private BriviNor.Structs.TypedValue GetLatestComment(MFilesAPI.ObjVer ObjVer)
      {
          // Reads the comment history for this single version and returns the entry at index 1, as
          // COM collections here are 1-based.
          VersionComments vc = LogicContext.Vault.ObjectPropertyOperations.GetVersionCommentHistory(ObjVer);

          // An empty history yields null, and the caller then adds no comment property.
          if (vc.Count <= 0)
          {
              return null;
          }

          return new ObjectStructs.TypedValue(vc[1].VersionComment.TypedValue);
      }

      private ObjectStructs.PropertyValue[][] GetPropertiesOfMultipleObjects(ObjVers objverContainer)
      {
        // Rows are matched to objverContainer by position, which is why currentRow counts
        // alongside the results.
        PropertyValuesOfMultipleObjects results = LogicContext.Vault.ObjectPropertyOperations.GetPropertiesOfMultipleObjects(objverContainer);
        // Retrieve the results as an array.
        var rows = new List<ObjectStructs.PropertyValue[]>();

        int commentPropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefVersionComment;
        // Starts at 1 because objverContainer is a 1-based COM collection; it must advance once
        // per result row to stay in step.
        int currentRow = 1;
        foreach (MFilesAPI.PropertyValues propertyValues in results)
        {
            var props = new List<ObjectStructs.PropertyValue>();
            foreach(MFilesAPI.PropertyValue propertyValue in propertyValues)
            {
                // The version comment property returned with the properties is dropped here and
                // replaced below by the history entry.
                if(propertyValue.PropertyDef == commentPropertyDef)
                {
                    continue;
                }

                props.Add(new ObjectStructs.PropertyValue(propertyValue));
            }

            // This issues one extra server call per object, so the cost grows with the number of
            // requested objects.
            ObjectStructs.TypedValue versionComment = GetLatestComment(objverContainer[currentRow]);

            // When history has no entry the row simply lacks a version comment property.
            if(versionComment!=null)
            {
                ObjectStructs.PropertyValue commentPropValue = new ObjectStructs.PropertyValue();
                commentPropValue.TypedValue = versionComment;
                commentPropValue.PropertyDef = commentPropertyDef;
                props.Add(commentPropValue);
            }

            rows.Add(props.ToArray());
            currentRow++;
        }

        return rows.ToArray();
      }


      /// <summary>
      /// The true argument to GetObjVer is passed with the route values; the status is read from
      /// the latest version fetched with the true flag.
      /// </summary>
      [RestMethod("/objects/(type)/(objectid)/(version)/checkedout", Method = Methods.GET)]
      public PrimitiveType<ObjectStructs.MFCheckOutStatus> GetCheckOutStatus(string typeParam, string objIdParam, string versionParam)
      {
         MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeParam, objIdParam, versionParam, true);
         MFilesAPI.ObjectVersion thisObject = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false);

         // Checked out to the caller is tested first so that it takes precedence over the general
         // checked-out flag.
         if (thisObject.ObjectCheckedOutToThisUser)
            return (PrimitiveType<ObjectStructs.MFCheckOutStatus>)ObjectStructs.MFCheckOutStatus.CheckedOutToCurrentUser;
         if (thisObject.ObjectCheckedOut)
            return (PrimitiveType<ObjectStructs.MFCheckOutStatus>)ObjectStructs.MFCheckOutStatus.CheckedOut;

         return (PrimitiveType<ObjectStructs.MFCheckOutStatus>)ObjectStructs.MFCheckOutStatus.CheckedIn;
      }

      [RestMethod("/objects/(type)/(objectid)/(version)/checkedout", Method = Methods.PUT)]
      public ObjectStructs.ObjectVersion SetCheckOutStatus(string typeParam, string objIdParam, string versionParam, PrimitiveType<ObjectStructs.MFCheckOutStatus> checkOutStatus)
      {
         // Route form: parses the route and delegates to the ObjVer overload.
         MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeParam, objIdParam, versionParam, true);
         return SetCheckOutStatus(objVer, checkOutStatus);
      }

      /// <summary>
      /// Compares the requested state with the actual one and acts only on a difference. A plain
      /// CheckedOut request is treated as a request to hold the check-out oneself. Example: an
      /// object checked out by another user with CheckedOut requested becomes
      /// CheckedOutToCurrentUser, differs from CheckedOut, and falls through to CheckOut.
      /// </summary>
      public ObjectStructs.ObjectVersion SetCheckOutStatus(MFilesAPI.ObjVer objVer, PrimitiveType<ObjectStructs.MFCheckOutStatus> checkOutStatus)
      {
        // Get the checked out status
        MFilesAPI.ObjectVersion thisObject = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false);

        // Turn "CheckedOut" into "CheckedOutToCurrentUser"
        if ((ObjectStructs.MFCheckOutStatus)checkOutStatus == ObjectStructs.MFCheckOutStatus.CheckedOut)
            checkOutStatus = (PrimitiveType<ObjectStructs.MFCheckOutStatus>)ObjectStructs.MFCheckOutStatus.CheckedOutToCurrentUser;

        // Classified in the same order as GetCheckOutStatus, so the caller's own check-out is
        // never reported as plain CheckedOut.
        ObjectStructs.MFCheckOutStatus actualCheckOutStatus;
        if (thisObject.ObjectCheckedOutToThisUser)
            actualCheckOutStatus = ObjectStructs.MFCheckOutStatus.CheckedOutToCurrentUser;
        else if (thisObject.ObjectCheckedOut)
            actualCheckOutStatus = ObjectStructs.MFCheckOutStatus.CheckedOut;
        else
            actualCheckOutStatus = ObjectStructs.MFCheckOutStatus.CheckedIn;

        // If they are identical, do nothing
        if ((ObjectStructs.MFCheckOutStatus)checkOutStatus == actualCheckOutStatus)
            return new ObjectStructs.ObjectVersion(thisObject);

        // Check for force undo checkout
        if (actualCheckOutStatus == ObjectStructs.MFCheckOutStatus.CheckedOut && (ObjectStructs.MFCheckOutStatus)checkOutStatus == ObjectStructs.MFCheckOutStatus.CheckedIn && GetBooleanParameter("force", false) == true)
            return new ObjectStructs.ObjectVersion(LogicContext.Vault.ObjectOperations.ForceUndoCheckout(thisObject.ObjVer));

        // Return checked in
        if ((ObjectStructs.MFCheckOutStatus)checkOutStatus == ObjectStructs.MFCheckOutStatus.CheckedIn)
            return new ObjectStructs.ObjectVersion(LogicContext.Vault.ObjectOperations.CheckIn(thisObject.ObjVer));

        // Return checked out for everything else.
        return new ObjectStructs.ObjectVersion(LogicContext.Vault.ObjectOperations.CheckOut(objVer.ObjID));
      }

      #region "Deprecated Methods"

      /// <summary>
      /// Maps the boolean to CheckedOut or CheckedIn and always targets the latest version.
      /// </summary>
      [RestMethod("/objects/(type)/(objectid)/checkedout", Method = Methods.PUT)]
      public ObjectStructs.ObjectVersion SetCheckedOut(string typeID, string objID, bool state)
      {
        return SetCheckOutStatus(typeID, objID, "latest", (PrimitiveType<ObjectStructs.MFCheckOutStatus>)(state ? ObjectStructs.MFCheckOutStatus.CheckedOut : ObjectStructs.MFCheckOutStatus.CheckedIn));
      }

      /// <summary>
      /// Checks in with e-signatures: every posted response gets a session from an authenticated
      /// vault, and the check-in runs on a clone whose push sink can capture a signature request.
      /// Returns the checked-in version and sets caching headers from it.
      /// </summary>
      [RestMethod("/objects/(type)/(objectid)/(version)/signedcheckin", Method = Methods.PUT)]
      public ObjectStructs.ObjectVersion PerformSignedCheckedin(string typeID, string objectID, string version, ESignResult eSignResult)
      {
        MFilesAPI.Vault vaultClone = LogicContext.Vault.CloneForParallelActivity();
        BriviNor.Structs.MFilesAPIJSON.ServerDataPushSink serverDataPushSink = new BriviNor.Structs.MFilesAPIJSON.ServerDataPushSink();
        vaultClone.ServerDataPushOperations.SetServerDataPushSink(serverDataPushSink);
        MFilesAPI.Vault signedVault = null;

        // Unlike CompleteAssignment, each posted response is used, with Authentication read on
        // every pass.
        if (eSignResult.ESignResponses != null)
        {
          for (int i = 0; i < eSignResult.ESignResponses.Count; i++)
          {
            MFilesAPI.Vault vaultClone2 = LogicContext.Vault.CloneForParallelActivity();
            signedVault = getSignedVault(eSignResult.Authentication, eSignResult.Authentication.AuthenticationData);
            eSignResult.ESignResponses[i].signatureProofSessionId = signedVault.DetachSession();
            string jsonESRJSON = eSignResult.ESignResponses[i].ToJSONString();
            serverDataPushSink.Responses.Add(jsonESRJSON);
            serverDataPushSink.VaultClones.Add(vaultClone2);
          }
        }

        MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
        MFilesAPI.ObjectVersion objectVersion = null;
        try
        {
          objectVersion = vaultClone.ObjectOperations.CheckIn(objVer);
        }
        catch (System.Runtime.InteropServices.COMException ex)
        {
          Exception newEx = ex;
          // Signature failures become ESignException carrying the sink request and the posted
          // responses, and are thrown after the sink is detached.
          if (ex.Message.Contains(ESignException.ErrorMessage))
            newEx = new ESignException(serverDataPushSink.Request, LogicContext, eSignResult.ESignResponses);

          vaultClone.ServerDataPushOperations.SetServerDataPushSink(null);
          if (newEx is ESignException)
            throw newEx;

          // Error code 11 is rethrown through WebAccessException.ThrowFromCOMException; other COM
          // errors are rethrown as they are.
          if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 11u)
            WebAccessException.ThrowFromCOMException(ex);
          else
            throw ex;
        }
        // The sink is detached on the success path too, before the authenticated vault is
        // released.
        vaultClone.ServerDataPushOperations.SetServerDataPushSink(null);

        if (signedVault != null)
        {
          if (Marshal.IsComObject(signedVault)) Marshal.ReleaseComObject(signedVault);
        }

        ObjectStructs.ObjectVersion returnObject = new ObjectStructs.ObjectVersion(objectVersion);

        if (returnObject.LastModifiedUtc.CompareTo(System.DateTime.Now.ToUniversalTime()) > 0)
        {
          // CheckIn may return an ObjectVersion with a future date in LastModifiedUtc.
          returnObject.LastModifiedUtc = System.DateTime.Now.ToUniversalTime();
        }

        // Last-Modified uses the possibly clamped time, and the ETag is "Version" followed by the
        // version number, for example "Version7".
        HttpContext.Response.Cache.SetLastModified(returnObject.LastModifiedUtc.ToLocalTime());
        HttpContext.Response.Cache.SetETag("Version" + returnObject.ObjVer.Version.ToString());
        return returnObject;
      }

      /// <summary>
      /// Checks out the object specified by the Type and ID.
      /// </summary>
      /// <param name="typeIDParam">The type of the object to check out</param>
      /// <param name="objectIDParam">The ID of the object to check out</param>
      /// <returns>The checked out object</returns>
      [RestMethod("/objects/(type)/(objectid)/checkout", Deprecated = true)]
      public ObjectStructs.ObjectVersion CheckOut(string typeIDParam, string objectIDParam)
      {
        // Delegates with state true, so the latest version is checked out through
        // SetCheckOutStatus.
        return SetCheckedOut(typeIDParam, objectIDParam, true);
      }

      [RestMethod("/objects/(type)/(objectid)/(version)/checkin", Deprecated = true)]
      public ObjectStructs.ObjectVersion CheckIn(string typeIDParam, string objectIDParam, string versionParam)
      {
        // Requests CheckedIn through SetCheckOutStatus; a check-out held by another user is only
        // undone there when force=true is given.
        return SetCheckOutStatus(typeIDParam, objectIDParam, versionParam, (PrimitiveType<ObjectStructs.MFCheckOutStatus>)ObjectStructs.MFCheckOutStatus.CheckedIn);
      }

      [RestMethod("/objects/(type)/(objectid)/(version)/forceundocheckout", Deprecated = true)]
      public ObjectStructs.ObjectVersion ForceUndoCheckOut(string typeIDParam, string objectIDParam, string versionParam)
      {
        // Forces an undo without comparing states first, unlike SetCheckOutStatus.
        MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeIDParam, objectIDParam, versionParam);
        MFilesAPI.ObjectVersion objectVersion = LogicContext.Vault.ObjectOperations.ForceUndoCheckout(objVer);
        // A null result from the vault is returned as null rather than wrapped.
        if (objectVersion != null)
          return new ObjectStructs.ObjectVersion(objectVersion);
        else
          return null;

      }

      #endregion

       /// <summary>
       /// Returns null when the removal leaves the object deleted or not visible to the caller;
       /// otherwise returns the resulting version.
       /// </summary>
       [RestMethod("/objects/(type)/(objectid)", Method = Methods.DELETE)]
       public ObjectStructs.ObjectVersion DeleteObject(string typeID, string objectID)
       {
         MFilesAPI.ObjID objId = Parser.GetObjID(typeID, objectID);
         MFilesAPI.ObjectVersion objectVersion = LogicContext.Vault.ObjectOperations.RemoveObject(objId);
         // Either flag means the caller can no longer see the object, so nothing is serialized.
         if (objectVersion.Deleted || !objectVersion.VisibleAfterOperation)
           return null;
         else
           return new ObjectStructs.ObjectVersion(objectVersion);
       }

       /// <summary>
       /// Restores the object by ObjID and wraps the returned version.
       /// </summary>
       [RestMethod("/objects/(type)/(objectid)/undelete", Deprecated = true)]
       public ObjectStructs.ObjectVersion UndeleteObject(string typeID, string objectID)
       {
         MFilesAPI.ObjID objId = Parser.GetObjID(typeID, objectID);
         MFilesAPI.ObjectVersion objVer = LogicContext.Vault.ObjectOperations.UndeleteObject(objId);
         return new ObjectStructs.ObjectVersion(objVer);
       }

      /// <summary>
      /// Updates the delete state.
      /// </summary>
      /// <param name="typeID">Type of the ID.</param>
      /// <param name="objectID">The object ID.</param>
      /// <param name="deleteFlag">if set to <c>true</c> the object will be deleted.</param>
      /// <returns></returns>
      [RestMethod("/objects/(type)/(objectid)/deleted", Method = Methods.PUT)]
      public ObjectStructs.ObjectVersion ChangeDeletedState(string typeID, string objectID, PrimitiveType<bool> deleteFlag)
      {
        // Reads the latest version so the current Deleted flag is compared, whatever version was
        // deleted before.
        MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, "latest", true);
        ObjectStructs.ObjectVersion thisObject = new ObjectStructs.ObjectVersion(LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false));

        // if the specified flag is equal to the actual flag, return "as-is"
        if ((bool)deleteFlag == thisObject.Deleted)
          return thisObject;

        // delete the obect...
        if ((bool)deleteFlag == true)
          thisObject = DeleteObject(typeID, objectID);
        // or un-delete it!
        else if ((bool)deleteFlag == false)
          thisObject = UndeleteObject(typeID, objectID);

        // When the flag already matches, the object read above is returned without any write.
        return thisObject;
      }

      /// <summary>
      /// Deletes the file from the given object.
      /// </summary>
      /// <param name="typeID">Type of the ID.</param>
      /// <param name="objectID">The object ID.</param>
      /// <param name="version">The version.</param>
      /// <param name="fileParam">The file.</param>
      /// <param name="fileVersion">The file version.</param>
      /// <returns></returns>
      [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/(version)", Method = Methods.DELETE)]
      public ObjectStructs.ObjectVersion DeleteFile(string typeID, string objectID, string version, string fileParam, string fileVersion)
      {
        // Removes one file. An object already checked out has the file removed directly using the
        // FileVer parsed from the route; otherwise the object is checked out in a CheckOutScope,
        // the file is found in that checked-out version and removed, and the scope is committed.
        MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
        MFilesAPI.FileVer fileVer = Parser.GetFileVer(fileParam, fileVersion);

        MFilesAPI.ObjectVersion objectVersion;
        // The latest flag follows whether the parsed ObjVer refers to the latest version.
        MFilesAPI.ObjectVersion remObject = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest(), false);
        if (remObject.ObjectCheckedOut)
        {
          objectVersion = LogicContext.Vault.ObjectFileOperations.RemoveFile(objVer, fileVer);
        }
        else
        {
          // check out the object if not checked out...
          using (CheckOutScope checkOutScope = new CheckOutScope(LogicContext, remObject))
          {
            // remove the file from checked out object...
            MFilesAPI.ObjectFile objectFile = Parser.GetFileByIDOrGUID(checkOutScope.ObjectVersion.Files, fileParam, checkOutScope.ObjectVersion);
            try
            {
              LogicContext.Vault.ObjectFileOperations.RemoveFile(checkOutScope.ObjectVersion.ObjVer, objectFile.FileVer);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
              // Error code 11 from the removal is swallowed so the scope is still committed; every
              // other COM error is rethrown.
              if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) != 11u)
                throw;
            }

            // check in the checked out object...
            checkOutScope.Commit();

            // use the checked in object or, if it is still checked out, get its current information...
            if (checkOutScope.ObjectVersion.ObjectCheckedOut)
              objectVersion = LogicContext.Vault.ObjectOperations.GetObjectInfo(checkOutScope.ObjectVersion.ObjVer, false, false);
            else
              objectVersion = checkOutScope.ObjectVersion;
          }
        }

        return new ObjectStructs.ObjectVersion(objectVersion);
      }

      [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/title", Method = Methods.PUT)]
      public ObjectStructs.ObjectVersion RenameFile(string typeID, string objectID, string version, string fileParam, PrimitiveType<string> fileNewName)
      {
        // find the file...
        MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
        // Reads the files of the requested version and finds the target by ID or GUID, then passes
        // its FileVer, the new name and the ObjVer to RenameFileVersion.
        MFilesAPI.ObjectFiles files = LogicContext.Vault.ObjectFileOperations.GetFiles(objVer);
        MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(files, fileParam, null);

        // rename the file...
        return RenameFileVersion(file.FileVer, fileNewName, objVer);
      }
   }
}
