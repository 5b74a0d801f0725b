using BriviNor.Structs.Scim;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using PRIVITOR.RestFilters;
using PRIVITOR.Utils;
using Newtonsoft.Json.Linq;

namespace PRIVITOR.RestHandlers
{
	/// <summary>
	/// The PRIVITOR SCIM Handler.
	/// </summary>
	public class UserProvisioningHandler : RestHandler
	{
		const int PAGE_SIZE = 1000;

		class PagingInfo
		{
			public PagingInfo(HttpRequest request)
			{
				int startIndex = 1;
				int count = PAGE_SIZE;
				string strStartIndex = request["startIndex"];
				if (!string.IsNullOrEmpty(strStartIndex) && !Int32.TryParse(strStartIndex, out startIndex))
				{
					startIndex = 1;
				}
				string strCount = request["count"];
				if (!string.IsNullOrEmpty(strCount) && !Int32.TryParse(strCount, out count))
				{
					count = PAGE_SIZE;
				}
				this.startIndex = startIndex;
				this.count = count;
			}

			public PagingInfo(int? startIndex, int? count)
			{
				this.startIndex = startIndex == null ? 1 : (int)startIndex;
				this.count = count == null ? PAGE_SIZE : (int)count;
			}

			public int startIndex { get; private set; }
			public int count { get; private set; }			
		}

		private ScimFilter GetFilter(string attr)
		{
			return BriviNor.Structs.Scim.ScimFilter.GetFilter(attr);
		}

		private Attributes GetAttributes(string[] listAttr, string[] listExcludedAttr)
		{
			bool included = true;
			var listOfString =
				listAttr?.Select(p => p.Trim().ToLower()).ToList() ??
				listExcludedAttr?.Select(p => p.Trim().ToLower()).ToList();
			if (listOfString == null)
			{
				return new Attributes(null, true);
			}
			else if (listAttr == null)
			{
				included = false;
			}
			for (int i = 0; i < listOfString.Count; i++)
			{
				listOfString[i] = listOfString[i].Split(':').Last();
			}
			return new Attributes(listOfString, included);
		}

		private Attributes GetAttributes(HttpRequest request)
		{
			return GetAttributes(request["attributes"]?.Split(','), request["excludedattributes"]?.Split(','));
		}

		private Attributes GetAttributes(ScimSearchAttr searchAttr)
		{
			return GetAttributes(searchAttr.attributes, searchAttr.excludedAttributes);
		}
		private object FindUser(string userID, string host, Attributes fields)
		{
			try
			{
				var mfUser = MfUser.GetUser(LogicContext.Vault, userID);
				var user = new ScimUser(mfUser, host, true);
				return user.SelectFields(fields);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "User " + userID + " not found.");
			}
		}

		/// <summary>
		/// Finds a user<br />
		/// GET /scim/users/{id}
		/// </summary>
		/// <param name="userID">ID of requested user.</param>
		/// <returns>Object containing the found user data.</returns>
		[RestMethod("/scim/Users/(idstr)", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetUser(string userID)
		{
			Attributes fields = GetAttributes(HttpContext.Request);
			return FindUser(userID, Helper.GetCurrentHost(HttpContext), fields);
		}

		/// <summary>
		/// Search a user<br />
		/// POST /scim/users/{id}/.search
		/// </summary>
		/// <param name="userID">ID of requested user.</param>
		/// <param name="searchAttr">Holds search attributes.</param>
		/// <returns>Object containing the found user data.</returns>
		[RestMethod("/scim/Users/(idstr)/.search", Method = "POST")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetUser(string userID, ScimSearchAttr searchAttr)
		{
			var attributes = GetAttributes(searchAttr);
			return FindUser(userID, Helper.GetCurrentHost(HttpContext), attributes);
		}

		/// <summary>
		/// Returns users<br />
		/// GET /scim/Users
		/// </summary>
		/// <returns>List of requested users.</returns>
		[RestMethod("/scim/Users", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetUsers()
		{
			try
			{
				var page = new PagingInfo(HttpContext.Request);

				var fields = GetAttributes(HttpContext.Request);

				var filter = GetFilter(HttpContext.Request["filter"]);
				return new ResourceList<ScimUser>(MfUser.GetUsers(LogicContext.Vault, Helper.GetCurrentHost(HttpContext), fields, filter), page.startIndex, page.count);
			}
			catch (ArgumentException ex)
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", ex.Message, "invalidFilter");
			}
		}

		/// <summary>
		/// Search users<br />
		/// POST /scim/Users/.search
		/// </summary>
		/// <param name="searchAttr">Holds search attributes.</param>
		/// <returns>List of requested users.</returns>
		[RestMethod("/scim/Users/.search", Method = "POST")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetUsers(ScimSearchAttr searchAttr)
		{
			try
			{
				var page = new PagingInfo(searchAttr.startIndex, searchAttr.itemsPerPage);

				var fields = GetAttributes(searchAttr);

				var filter = GetFilter(searchAttr.filter);
				return new ResourceList<ScimUser>(MfUser.GetUsers(LogicContext.Vault, Helper.GetCurrentHost(HttpContext), fields, filter), page.startIndex, page.count);
			}
			catch (ArgumentException ex)
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", ex.Message, "invalidFilter");
			}
		}

		/// <summary>
		/// Creates a user<br />
		/// POST /scim/Users
		/// </summary>
		/// <param name="newUser">Holds the new user.</param>
		/// <returns>The new user.</returns>
		[RestMethod("/scim/Users", Method = "POST")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object AddUser(ScimUser newUser)
		{
			string host = Helper.GetCurrentHost(HttpContext);
			object response = null;
			if (string.IsNullOrEmpty(newUser?.userName))
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", "Username missing.", "invalidValue");
			}
			var mfUser = new MfUser(LogicContext.Vault, newUser);
			if (string.IsNullOrEmpty(mfUser?.DomainName))
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", "Domain part missing.", "invalidValue");
			}
			try
			{
				response = mfUser.SaveUser(host);
			}
			catch (ArgumentException argumentException)
			{
				HttpContext.Response.StatusCode = 409;
				return new ScimError("409", argumentException.Message, "uniqueness");
			}
			catch
			{
				HttpContext.Response.StatusCode = 409;
				return new ScimError("500", "Internal error.");
			}
			HttpContext.Response.StatusCode = 201; //created
			return response;
		}

		/// <summary>
		/// Deletes a user<br />
		/// DELETE /scim/Users/{id}
		/// </summary>
		/// <param name="userID">ID of user to delete.</param>
		/// <returns>Null iff success.</returns>
		[RestMethod("/scim/Users/(idstr)", Method = "DELETE")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object DeleteUser(string userID)
		{
			try
			{
				MfUser.DisableUser(LogicContext.Vault, userID);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "User " + userID + " not found.");
			}
			HttpContext.Response.StatusCode = 204; //deleted
			return null;
		}

		/// <summary>
		/// Modifies a user<br />
		/// PUT /scim/Users/{id}
		/// </summary>
		/// <param name="userID">ID of the existing user.</param>
		/// <param name="newUser">New user object to replace old one.</param>
		/// <returns>The new user.</returns>
		[RestMethod("/scim/Users/(idstr)", Method = "PUT")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object ModifyUser(string userID, ScimUser newUser)
		{
			ScimUser scimUser = null;
			string host = Helper.GetCurrentHost(HttpContext);
			try
			{
				MfUser mfUser = MfUser.GetUser(LogicContext.Vault, userID);
				var oldLoginName = mfUser.LoginName;
				string errorString;
				if (!mfUser.UpdateUser(newUser, true, out errorString))
				{
					HttpContext.Response.StatusCode = 400;
					return new ScimError("400", errorString, "mutability");
				}
				mfUser.SaveLoginInformation(oldLoginName);
				scimUser = new ScimUser(mfUser, host, true);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "User " + userID + " not found.");
			}
			HttpContext.Response.StatusCode = 200;
			return scimUser;
		}

		/// <summary>
		/// Changes attributes of user<br />
		/// PATCH /scim/Users/{id}
		/// </summary>
		/// <param name="userID">ID of the existing user.</param>
		/// <param name="patchRequest">A request object to hold patch information.</param>
		/// <returns>The modified user EXCEPT WHEN DISABLING THE USER.</returns>
		[RestMethod("/scim/Users/(idstr)", Method = "PATCH")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object PatchUsers(string userID, PatchRequest<ScimUser> patchRequest)
		{
			string host = Helper.GetCurrentHost(HttpContext);
			ScimUser scimUser = null;
			MfUser mfUser = null;
			try
			{
				mfUser = MfUser.GetUser(LogicContext.Vault, userID);
				var oldLoginName = mfUser.LoginName;
				//Can add multiple attributes with operation "add", modify multiple with "replace", and remove one at a time.
				foreach (var patchOperations in patchRequest.Operations)
				{
					string lowerPath = patchOperations?.path?.ToLower();
					ScimUser value = null;
					//Parse the new attributes of the user from json to ScimUser object.
					switch (patchOperations.op.ToLower())
					{
						case "add":
						case "replace":
							if (lowerPath == "active" && patchOperations.value != null)
							{
								if (patchOperations.value.GetType() == typeof(JArray))
								{
									patchOperations.value = ((JArray)patchOperations.value)[0]["value"].ToString();
								}
								if (patchOperations.value.ToString().ToLower() == "false")
								{
									return DeleteUser(userID);
								}
							}
							try
							{
								value = patchOperations.GetValue(lowerPath);
								if (value == null)
								{
									continue;
								}
							}
							catch (ArgumentException)
							{
								HttpContext.Response.StatusCode = 501;
								return new ScimError("501 ", "Path not supported.", "invalidPath");
							}
							string errorString;
							if (!mfUser.UpdateUser(value, false, out errorString))
							{
								HttpContext.Response.StatusCode = 400;
								return new ScimError("400", errorString, "mutability");
							}
							break;
						case "remove":
							if (string.IsNullOrEmpty(lowerPath))
							{
								HttpContext.Response.StatusCode = 501;
								return new ScimError("400 ", "Path empty for remove.", "noTarget");
							}
							if (!mfUser.RemoveField(lowerPath))
							{
								HttpContext.Response.StatusCode = 501;
								return new ScimError("501 ", "Path not supported.", "invalidPath");
							}
							break;
						default:
							throw new ApplicationException("Unknown operation " + patchOperations.op);
					}
				}
				mfUser.SaveLoginInformation(oldLoginName);
				scimUser = new ScimUser(mfUser, host, true);
			}
			catch (Exception ex)
			{
				if (ex.Message.Contains("Already exists"))
				{
					HttpContext.Response.StatusCode = 409;
					return new ScimError("409", "User " + mfUser?.LoginName + " already exists.", "uniqueness");
				}
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "User " + userID + " not found.");
			}
			HttpContext.Response.StatusCode = 200;
			return scimUser;
		}

		private object FindGroup(string groupID, string host, Attributes fields)
		{
			try
			{
				bool excludeMembers = Attributes.IsExcluded(fields, "members");
				var mfGroup = new ScimGroup(LogicContext.Vault, groupID, host, excludeMembers);
				return mfGroup.SelectFields(fields);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "Group " + groupID + " not found.");
			}
		}

		private ResourceList<ScimGroup> FindGroups(string host, Attributes fields, ScimFilter filter, PagingInfo page)
		{
			return new ResourceList<ScimGroup>(MfGroup.GetGroups(LogicContext.Vault, host, fields, filter), page.startIndex, page.count);
		}

		/// <summary>
		/// Finds a groupID.<br />
		/// GET /scim/Groups/{id}
		/// </summary>
		/// <param name="groupID">ID of requested group.</param>
		/// <returns>Object containing the found group data.</returns>
		[RestMethod("/scim/Groups/(idstr)", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetGroup(string groupID)
		{
			var fields = GetAttributes(HttpContext.Request);
			return FindGroup(groupID, Helper.GetCurrentHost(HttpContext), fields);
		}

		/// <summary>
		/// Finds a groupID.<br />
		/// POST /scim/Groups/{id}/.search
		/// </summary>
		/// <param name="groupID">ID of requested group.</param>
		/// <param name="searchAttr">Holds search attributes.</param>
		/// <returns>Object containing the found group data.</returns>
		[RestMethod("/scim/Groups/(idstr)/.search", Method = "POST")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetGroup(string groupID, ScimSearchAttr searchAttr)
		{
			var attributes = GetAttributes(searchAttr);
			return FindGroup(groupID, Helper.GetCurrentHost(HttpContext), attributes);
		}

		/// <summary>
		/// Retrieves information about all groups<br />
		/// GET /scim/Groups
		/// </summary>
		/// <returns>Object containing the found group data.</returns>
		[RestMethod("/scim/Groups", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetGroups()
		{
			try
			{
				var page = new PagingInfo(HttpContext.Request);

				var fields = GetAttributes(HttpContext.Request);
				var filter = GetFilter(HttpContext.Request["filter"]);

				return FindGroups(Helper.GetCurrentHost(HttpContext), fields, filter, page);
			}
			catch (ArgumentException ex)
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", ex.Message, "invalidFilter");
			}
		}

		/// <summary>
		/// Retrieves information about all groups<br />
		/// POST /scim/Groups/.search
		/// </summary>
		/// <param name="searchAttr">Holds search attributes.</param>
		/// <returns>Object containing the found group data.</returns>
		[RestMethod("/scim/Groups/.search", Method = "POST")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetGroups(ScimSearchAttr searchAttr)
		{
			try
			{
				var page = new PagingInfo(searchAttr.startIndex, searchAttr.itemsPerPage);

				var fields = GetAttributes(searchAttr);
				var filter = GetFilter(searchAttr.filter);

				return FindGroups(Helper.GetCurrentHost(HttpContext), fields, filter, page);
			}
			catch (ArgumentException ex)
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", ex.Message, "invalidFilter");
			}
		}

		/// <summary>
		/// Adds a new group<br />
		/// POST /scim/Groups
		/// </summary>
		/// <param name="newGroup">Holds the new group.</param>
		/// <returns>The new group.</returns>
		[RestMethod("/scim/Groups", Method = "POST")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object AddGroup(ScimGroup newGroup)
		{
			string host = Helper.GetCurrentHost(HttpContext);
			object response = null;

			if (string.IsNullOrEmpty(newGroup.displayName))
			{
				HttpContext.Response.StatusCode = 400;
				return new ScimError("400", "DisplayName missing.", "invalidValue");
			}
			var mfGroup = new MfGroup(LogicContext.Vault, newGroup);
			string errorString;
			if (!mfGroup.AddMembers(newGroup.members, out errorString))
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", errorString);
			}
			try
			{
				response = mfGroup.SaveGroup(host);
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				HttpContext.Response.StatusCode = 409;
				return new ScimError("409", $"Group {newGroup.displayName} exists already.", "uniqueness");
			}
			HttpContext.Response.StatusCode = 201; //created
			return response;
		}

		/// <summary>
		/// Deletes a group<br />
		/// DELETE /scim/Group/{id}
		/// </summary>
		/// <param name="groupID">ID of group to delete.</param>
		/// <returns>Null iff success.</returns>
		[RestMethod("/scim/Groups/(idstr)", Method = "DELETE")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object DeleteGroup(string groupID)
		{
			try
			{
				MfGroup.DeleteGroup(LogicContext.Vault, groupID);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "Group " + groupID + " not found.");
			}
			HttpContext.Response.StatusCode = 204; //deleted
			return null;
		}

		/// <summary>
		/// Modifies a group<br />
		/// PUT /scim/Groups/{id}
		/// </summary>
		/// <param name="groupID">ID of the existing group.</param>
		/// <param name="newGroup">New group object to replace old one.</param>
		/// <returns>The new group.</returns>
		[RestMethod("/scim/Groups/(idstr)", Method = "PUT")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object ModifyGroup(string groupID, ScimGroup newGroup)
		{
			string host = Helper.GetCurrentHost(HttpContext);
			try
			{
				MfGroup mfGroup = MfGroup.GetGroup(LogicContext.Vault, groupID);
				string errorString;
				if (!mfGroup.UpdateGroup(newGroup, true, out errorString))
				{
					HttpContext.Response.StatusCode = 400;
					return new ScimError("400", errorString, "mutability");
				}
				if (!mfGroup.ReplaceMembers(newGroup.members, out errorString))
				{
					HttpContext.Response.StatusCode = 404;
					return new ScimError("404", errorString);
				}
				mfGroup.SaveGroup();
				HttpContext.Response.StatusCode = 200;
				return new ScimGroup(mfGroup, host, LogicContext.Vault);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "Group " + groupID + " not found.");
			}
		}

		/// <summary>
		/// Checks if the patch request contains member modification/removal action that we can optimize using direct CEL.
		/// Cannot do that for when filters are used in the path.
		/// Sets the path to null indicating success if all paths are processed.
		/// </summary>
		/// <param name="vault">Vault to operate on.</param>
		/// <param name="groupIdStr">Target group</param>
		/// <param name="patchRequest">The patch request to process</param>
		/// <returns>true iff all paths were processed</returns>
		public bool PatchMembers(MFilesAPI.Vault vault, string groupIdStr, ref PatchRequest<ScimGroup> patchRequest)
		{
			int groupId = int.Parse(groupIdStr);
			var originalOperations = new List<PatchOperations<ScimGroup>>();
			string operation = string.Empty;
			int current = 0;
			try
			{
				foreach (var patchOperations in patchRequest.Operations)
				{
					string lowerPath = patchOperations?.path?.ToLower();
					operation = patchOperations.op.ToLower();
					current = 0;
					switch (patchOperations.op.ToLower())
					{
						case "add":
							if (lowerPath == "members")
							{
								foreach (var member in patchOperations.GetValue(lowerPath).members)
								{
									current = member.value;
									MfGroup.FastAddMember(vault, groupId, current);
								}
								continue;
							}
							originalOperations.Add(patchOperations);
							break;
						case "remove":
							if (patchOperations.value != null)
							{
								if (patchOperations.value.GetType() == typeof(JArray))
								{
									patchOperations.value = ((JArray)patchOperations.value)[0]["value"].ToString();
								}
								lowerPath = $"{lowerPath}[value eq \"{patchOperations.value}\"]";
							}
							if (!MfGroup.FastRemoveMember(vault, lowerPath, groupId))
							{
								originalOperations.Add(patchOperations);
							}
							break;
						default:
							originalOperations.Add(patchOperations);
							break;
					}
				}
			}
			catch
			{
				string error = $"Error modifying group {groupIdStr}";
				if (!string.IsNullOrEmpty(operation))
				{
					error += $" during {operation}";
				}
				if (current != 0)
				{
					error += $" {current}";
				}
				throw new ArgumentException(error);
			}
			// Replace with non-applied patch operations
			patchRequest.Operations = originalOperations;
			// Are there none left?
			return !patchRequest.Operations.Any();
		}

		/// <summary>
		/// Changes attributes of a group<br />
		/// PATCH /scim/Groups/{id}
		/// </summary>
		/// <param name="groupID">ID of the existing group.</param>
		/// <param name="patchRequest">A request object to hold patch information.</param>
		/// <returns>Null iff success.</returns>
		[RestMethod("/scim/Groups/(idstr)", Method = "PATCH")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object PatchGroups(string groupID, PatchRequest<ScimGroup> patchRequest)
		{
			try
			{
				var vault = LogicContext.Vault;
				// PF.3683, PF.3676 - try to improve performance by doing things directly in CEL instead of loading the entire member set
				if (PatchMembers(vault, groupID, ref patchRequest))
				{
					// we're done
					HttpContext.Response.StatusCode = 204;
					return null;
				}
				MfGroup mfGroup = MfGroup.GetGroup(vault, groupID);
				//Can add multiple attributes with operation "add", modify multiple with "replace", and remove one at a time.
				foreach (var patchOperations in patchRequest.Operations)
				{
					string lowerPath = patchOperations?.path?.ToLower();
					var operation = patchOperations.op.ToLower();
					ScimGroup value = null;
					switch (operation)
					{
						case "add":
						case "replace":
							try
							{
								value = patchOperations.GetValue(lowerPath);
							}
							catch (ArgumentException)
							{
								HttpContext.Response.StatusCode = 501;
								return new ScimError("501 ", "Path not supported.", "invalidPath");
							}
							break;
						case "remove":
							if (string.IsNullOrEmpty(lowerPath))
							{
								HttpContext.Response.StatusCode = 400;
								return new ScimError("400 ", "Path empty for remove.", "noTarget");
							}
							if (patchOperations.value != null)
							{
								if (patchOperations.value.GetType() == typeof(JArray))
								{
									patchOperations.value = ((JArray)patchOperations.value)[0]["value"].ToString();
								}
								lowerPath = $"{lowerPath}[value eq \"{patchOperations.value}\"]";
							}
							if (!mfGroup.RemoveField(lowerPath))
							{
								HttpContext.Response.StatusCode = 501;
								return new ScimError("501 ", "Path not supported.", "invalidPath");
							}
							continue;
						default:
							throw new ApplicationException("Unknown operation: " + patchOperations.op + ".");
					}
					string errorString;
					if (!mfGroup.UpdateGroup(value, false, out errorString))
					{
						HttpContext.Response.StatusCode = 400;
						return new ScimError("400", errorString, "mutability");
					}
					if (value?.members == null)
					{
						continue;
					}
					if (patchOperations.op == "replace")
					{
						mfGroup.DeleteMembers();
					}
					if (!mfGroup.AddMembers(value.members, out errorString))
					{
						HttpContext.Response.StatusCode = 404;
						return new ScimError("404", errorString);
					}
				}
				mfGroup.SaveGroup();
			}
			catch (ArgumentException ex)
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", ex.Message);
			}
			catch
			{
				HttpContext.Response.StatusCode = 404;
				return new ScimError("404", "Could not modify group " + groupID);
			}
			HttpContext.Response.StatusCode = 204;
			return null;
		}

		/// <summary>
		/// Returns service provider config.<br />
		/// GET /scim/ServiceProviderConfig
		/// </summary>
		/// <returns>ServiceConfig object.</returns>
		[RestMethod("/scim/ServiceProviderConfig", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public ServiceConfig GetServiceProviderConfig()
		{
			return new ServiceConfig();
		}

		/// <summary>
		/// Returns resource types.<br />
		/// GET /scim/ResourceTypes
		/// </summary>
		/// <returns>List of Resource Types (users, groups)</returns>
		[RestMethod("/scim/ResourceTypes", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public List<ResourceTypes.ResourceType> GetResourceTypes()
		{
			return ResourceTypes.GetResourceTypes();
		}

		/// <summary>
		/// Lists schemas<br />
		/// GET /scim/Schemas/
		/// </summary>
		/// <returns>Returns a resource list containing the schemas for users and groups.</returns>
		[RestMethod("/scim/Schemas", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public ResourceList<Schema> GetSchemas()
		{
			var host = Helper.GetCurrentHost(HttpContext);
			var page = new PagingInfo(HttpContext.Request);
			return new ResourceList<Schema>(Schemas.GetSchemas(host), page.startIndex, page.count);
		}

		/// <summary>
		/// Returns scim-schemas<br />
		/// GET /scim/Schemas/{id}
		/// </summary>
		/// <param name="path">Type of scim-schema (User/Group)</param>
		/// <returns>Returns the selected schema for user (User) or group (Group).</returns>
		[RestMethod("/scim/Schemas/(idstr)", Method = "GET")]
		[MethodSecurity(MethodSecurity.Vault)]
		public object GetSchemas(string path)
		{
			var host = Helper.GetCurrentHost(HttpContext);
			switch (path.ToLower())
			{
				case "user":
					return Schema.GetUserSchema(host);
				case "group":
					return Schema.GetGroupSchema(host);
				default:
					return new ScimError("404", "Getting schema " + path + " not supported.");
			}
		}
	}
}
