/*
 * Streams one file from a vault to the browser, either as a download or converted to PDF for
 * inline display. Page_Load first makes sure the request is logged on: it tries auto-login, and
 * otherwise redirects to Windows login or to login.aspx with url=openfile.aspx. It then reads
 * object and file identifiers from a v path or from the objtype, docid, fileid and docver
 * parameters, resolves them to an object version and one of its files, and writes that file out in
 * fixed-size blocks. COM errors become WebAccessException, and format errors are logged and
 * redirect to errorpage.aspx. A finally block logs out vaults that are not the context's own and
 * tears down sessions whose default holder required login.
 */
using System;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MFilesAPI;
using System.IO;
using BriviNor;
using BriviNor.Context;
using BriviNor.Context.Connection;
using PRIVITOR.Utils;
using PRIVITOR;
using PRIVITOR.RestFilters;
using MivaLia;

namespace GARTANO
{
	public class openfile : System.Web.UI.Page
	{
		#region Web Form Designer generated code
		
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
		}
				
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form+ Designer.
			//
			InitializeComponent();
		}

		#endregion

		public openfile()
		{
			// The Load and Init handlers are attached here in code.
			this.Load += new System.EventHandler(Page_Load);
			this.Init += new System.EventHandler(Page_Init);
		}

		/// <summary>
		/// Acquired afresh for the current HttpContext on every access.
		/// </summary>
		private LogicContext LogicContext
		{
			get
			{
				return MivaLia.LogicContext.Acquire(this.Context);
			}
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			// A negative Expires, in minutes, dates the response about 139 days in the past, so
			// browsers do not reuse a cached copy.
			Response.Expires = -200000;

			// An anonymous auto-login is attempted first; the application check below then decides
			// whether a redirect is still needed.
			if (!LogicContext.IsLoggedOnToVault)
			{
				AutoLoginFilter.TryPerformAutoLogin(PRIVITOR.RestFilters.MethodSecurity.Anonymous, LogicContext);
			}

			// Replaced either by Helper.GetVault's result or by null. The finally block compares
			// it with LogicContext.Vault by reference.
			Vault vault = new VaultClass();
			try
			{

				if (!LogicContext.IsLoggedOnToApplication)
				{
					string paramsForRedirect;
					// Windows login is tried first unless allowwindowslogin=false, the user is
					// already on a vault, or sign-on is not set to UseAutomatically.
					if ((Request["allowwindowslogin"] != "false") &&
						!LogicContext.IsLoggedOnToVault &&
						 LogicContext.Settings.SystemLevel.WindowsSSO == "UseAutomatically")
					{
						LogicContext.Session["loginRequired"] = true;

						// Let's try windows login first.
						paramsForRedirect = Helper.GetRedirectableParamsForURL(Request, false);

						// Passing false does not end the response. CompleteRequest skips the rest
						// of the pipeline, but this method still runs to its end with vault set to
						// null.
						Response.Redirect("WindowsLogin.aspx?" + paramsForRedirect, false);

						HttpContext.Current.ApplicationInstance.CompleteRequest();
                    }
					else
					{
						// url=openfile.aspx makes login.aspx choose open-file mode and send the
						// user back here after login.
						paramsForRedirect = "url=openfile.aspx&" + Helper.GetRedirectableParamsForURL(Request, false) + "&loginRequired=true";
						LogicContext.Session["loginRequired"] = true;

						Helper.Redirect(Response, "~/login.aspx", paramsForRedirect, true);
					}
					vault = null;
				}
				else
				{
					vault = Helper.GetVault(LogicContext, Request, Response, true);
				}
			}
			catch (COMException comEx)
			{
				WebAccessException.ThrowFromCOMException(comEx);
			}
			catch (Exception ex)
			{
				throw ex;
			}
            
			try
			{
				if (vault != null)
				{
										
					FileVer fileVersion = null;
					ObjID objectID = null;
					ObjVer objectOrCOllectionVersion = null;
					// VFileFormat receives the object segment, VFormat the file segment, VObjVer
					// the file ID, VFileVer the object version, and VDocID the object ID; all
					// start empty.
					string VFormat = String.Empty, VFileFormat = VFormat, VFileVer = VFormat, VObjVer = VFormat, VDocID = VFormat, VObjType = VFormat;
					bool VIsGUIDFormat = false;										
					ObjectFile objectFile;
					ObjectVersion objectVersion;
					int iobjtype, ndocid;
					bool isLatest;
					string filename;
					long filesize;
					bool showInDialog;
                    string doShowOpenDialog;

					if (!String.IsNullOrEmpty(Request.QueryString["V"]))
					{
						// The v value is lower-cased and split on '/', so in this form the
						// keywords object and file and the word latest match in any case.
						string suffix = Request.QueryString["V"].ToLower();
						string[] sub = suffix.Split('/');
						// URL format 1 example: http://localhost/GARTANO/login.aspx?url=openfile.aspx&v=object/0-206/file/1-a5239111-2b8e-4e98-953e-0d4179b032d3
						// additionally can be 		http://localhost/GARTANO/login.aspx?url=openfile.aspx&v=object/{GUID}/file/{GUID}						
						if (suffix.Contains("object"))
						{
							// Each object or file keyword takes the segment that follows it.
							for (int z = 0; z < sub.Length; z++)
							{
								if (sub[z].Equals("object"))
								{
									VFileFormat = sub[z + 1];
								}
								else if (sub[z].Equals("file"))
								{
									VFormat = sub[z + 1];
								}
							}
							// A non-GUID object segment means numeric addressing at fixed
							// positions 2, 3 and 4. A GUID object segment instead takes the
							// version from the last segment.
							if (!Guid.TryParse(VFileFormat, out _))
							{
								VObjType = sub[2];
								VDocID = sub[3];
								VFileVer = sub[4];
							}
							else
							{
								VFileVer = sub[sub.Length - 1];
								VIsGUIDFormat = true;
							}
							// When the file segment is not a GUID, the second-to-last segment is
							// used as the file ID.
							if (!Guid.TryParse(VFormat, out _)) { 
							    VObjVer = sub[sub.Length - 2];
							    if (VIsGUIDFormat) VFileVer = sub[sub.Length - 1];
							}
						}
						// URL format 2 example http://localhost/GARTANO/openfile.aspx?v=u/23-0-1-8548a70b-909e-414b-a5d8-d65cbcf733da						
						else
						{
							// This form is read at fixed positions 2 to 5; reading position 6
							// makes a path shorter than seven segments throw.
							VObjType = sub[2];
							VDocID = sub[3];
							VFileVer = sub[4];
							VObjVer = sub[5];
							_ = sub[6];
						}
					}
					else
					{
						// URL format 3 example http://localhost/GARTANO/openfile.aspx?objtype=u&docid=0-1786&fileid=5430114&loginRequired=true
						// URL format 4 example http://localhost/GARTANO/openfile.aspx?objtype=u&docid=11-0-1-e8c8aebe-4e79-4455-a096-2a4b1a02e085&fileid=67560258&loginRequired=true
						// URL format 5 example http://localhost/GARTANO/openfile.aspx?objtype=u&docid=0-1786&filever=0-5430114
						// URL format 6 example http://localhost/GARTANO/openfile.aspx?docid=0-1624&objtype=u&docver=-1&fileid=5325297&loginRequired=true
						VObjVer = Request.QueryString["fileid"];
						VObjType = Request.QueryString["objtype"];
						VDocID = Request.QueryString["docid"];
						VFileVer = Request.QueryString["docver"];
					}

					objectFile = null;
					objectVersion = null;

					// If object type equals empty, set the object type to default value, 0 (document).
					if (String.IsNullOrEmpty(VObjType))
					{
						VObjType = "0"; //MFBuiltInObjectType.MFBuiltInObjectTypeDocument
					}

					if (VIsGUIDFormat)
					{
						// The object GUID is wrapped in braces before the lookup.
						VFileFormat = "{" + VFileFormat + "}";
						objectID = vault.ObjectOperations.GetObjIDByGUID(VFileFormat); 
					}
					else if (!String.IsNullOrEmpty(VObjType) && int.TryParse(VObjType, out iobjtype) && !string.IsNullOrEmpty(VDocID) && int.TryParse(VDocID, out ndocid))
					{
						// We still didn't get hold of the object id. Let's just use objecttype and docid as provided
						objectID = new ObjIDClass();
						objectID.SetIDs(iobjtype, ndocid);
					}

					objectOrCOllectionVersion = new ObjVerClass();

					// The fallbacks, in order, are the object that owns the given file ID and then
					// Helper.ParseObjIDFromRequest.
					if (objectID == null)
					{
						// Based on file id find out id
						if (!String.IsNullOrEmpty(VObjVer))
						{
							try
							{
								objectID = vault.ObjectFileOperations.GetObjIDOfFile(Int32.Parse(VObjVer));
							}

							catch (COMException comEx)
							{
								WebAccessException.ThrowFromCOMException(comEx);
							}
						}
						else
						{
							objectID = Helper.ParseObjIDFromRequest(Request);
						}

						if (objectID == null)
						{
							// Int32.Parse on a value that TryParse rejected throws
							// FormatException, which the outer catch logs before redirecting to
							// errorpage.aspx. If both values are numbers, an ArgumentException
							// reports the unresolved object instead.
							if (!Int32.TryParse(VObjType, out iobjtype))
							{
								Int32.Parse(VObjType);
							}
							else if (!Int32.TryParse(VDocID, out ndocid))
							{
								Int32.Parse(VDocID);
							}
							else
							{
								throw new System.ArgumentException("Insufficient arguments. Cannot resolve correct object.");
							}
						}
					}

					if (objectID != null)
					{
						// -1, latest or a missing version selects the latest version (-1); any
						// other text must be an integer, so an empty docver throws
						// FormatException. Format 3 has no docver, so it opens the latest version.
						if (VFileVer == "-1" || VFileVer == "latest" || VFileVer == null)
						{
							objectOrCOllectionVersion.SetObjIDAndVersion(objectID, -1);
						}
						else
						{
							objectOrCOllectionVersion.SetObjIDAndVersion(objectID, Int32.Parse(VFileVer));
						}
					}

					// If VDocVer is -1, we need to treat it as latest version and doesn't need to check out the document before opening it if able.
					isLatest = (objectOrCOllectionVersion.Version == -1);

					objectVersion = vault.ObjectOperations.GetObjectInfo(objectOrCOllectionVersion, isLatest, false);

					// With a file ID or a file GUID, the matching file is searched for, comparing
					// GUIDs case-insensitively in braced form; if several match, the last one
					// wins. Otherwise only a single-file object is accepted, and its one file is
					// at index 1 of the Files collection.
					if (((!String.IsNullOrEmpty(VObjVer) || (!String.IsNullOrEmpty(VFormat)))))
					{
						// Need to resolve exact file
						int fileId = String.IsNullOrEmpty(VObjVer) ? 0 : Int32.Parse(VObjVer);
						foreach (ObjectFile file in objectVersion.Files)
						{
							if ((!String.IsNullOrEmpty(VObjVer) && file.FileVer.ID == fileId) ||
								(!String.IsNullOrEmpty(VFormat) && file.FileGUID.Equals("{" + VFormat + "}", StringComparison.OrdinalIgnoreCase)))
							{
								objectFile = file;
							}
						}
                    }
					else
					{
						if (objectVersion.SingleFile)
						{
							objectFile = objectVersion.Files[1];
						}
						else
						{
							throw new System.ArgumentException("MFD requires file id specified.");
						}
					}

					if (objectFile == null)
					{
						throw new FileNotFoundException("File not found.");
					}

					fileVersion = objectFile.FileVer;

					// The file title names the download, except for single-file objects, which use
					// the object title.
					filename = objectFile.Title + "." + objectFile.Extension;

					if (objectVersion.SingleFile)
					{
						filename = objectVersion.Title + "." + objectFile.Extension;
					}

					filesize = 0;
					// If the size of the requested file version cannot be read, the latest version
					// of the same file is tried, and that version is also what gets downloaded. If
					// this fails too, the size is 0 and nothing is streamed.
					try
					{
						filesize = vault.ObjectFileOperations.GetFileSize(fileVersion);
					}
					catch
					{
						try
						{
							fileVersion = vault.ObjectFileOperations.GetLatestFileVersion(fileVersion.ID, false);
							filesize = vault.ObjectFileOperations.GetFileSize(fileVersion);
						}
						catch
						{
							filesize = 0;
						}
					}

                    // Attachment is the default. showopendialog=0 forces inline, any other
                    // non-empty value forces attachment, and without the parameter the vault's
                    // ShowFileInBrowser setting can choose inline.
                    showInDialog = true;
                    doShowOpenDialog = Request.QueryString["showopendialog"];

                    if (string.IsNullOrEmpty(doShowOpenDialog))
                    {                        
                        if (LogicContext.Settings.VaultLevel.ShowFileInBrowser)
                        {
                            showInDialog = false;
                        }
                    }
                    else
                    {
                        if (doShowOpenDialog == "0")
                        {
                            showInDialog = false;
                        }
                    }

					filename = Helper.EscapeDocumentFileName(filename);
					// Semicolons separate Content-Disposition parameters, so they are replaced in
					// the name.
					filename = filename.Replace(";", "_");

                    if (showInDialog)
					{
						Response.AppendHeader("Content-Disposition", "attachment; filename=\"" + filename + "\"");
						Response.ContentType = "application/octet-stream";
					}
                    else
                    {
                        Response.AppendHeader("Content-Disposition", "inline; filename=\"" + filename + "\"");
						// Inline display always sends PDF, matching the PDF conversion requested
						// below.
						Response.ContentType = "application/pdf";
					}

					FileDownloadSession fileDownloadSession = null;
					// 960 * 1024 = 983,040 bytes per read.
					long bufferSize = 960 * 1024;
					byte[] data = null;
					long size = 0;
					long positionOfReadBuffer = 0;
					int iDownloadId = 0;

					try
					{
						// A zero size skips the download session, so iDownloadId stays 0,
						// Content-Length is 0 and the read loop does not run.
						if (filesize > 0)
						{
                            if (showInDialog)
                            {
                                fileDownloadSession = vault.ObjectFileOperations.DownloadFileInBlocks_Begin(fileVersion.ID, fileVersion.Version);
                            }
                            else
                            {
                                fileDownloadSession = vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx3(objectOrCOllectionVersion.ObjID, fileVersion, MFFileFormat.MFFileFormatPDF);
                            }

							// The session's size replaces the earlier one, which matters when the
							// file is converted to PDF.
							filesize = fileDownloadSession.FileSize;
							iDownloadId = fileDownloadSession.DownloadID;
						}
					}

					catch (COMException comEx)
					{
						WebAccessException.ThrowFromCOMException(comEx);
					}


					Response.AppendHeader("Content-Length", filesize.ToString());

					// Read in blocks of 960 KB
					bufferSize = 960 * 1024;
					data = null;
					size = 0;
					positionOfReadBuffer = 0;

					// Each pass advances by the length of the returned block. A 2,000,000-byte
					// file takes three reads: 983,040, 983,040 and 33,920 bytes. Every block is
					// flushed to the client as it arrives.
					while (filesize > size && iDownloadId != 0)
					{
						data = (byte[])vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(iDownloadId, (int)bufferSize, positionOfReadBuffer);
						positionOfReadBuffer = positionOfReadBuffer + data.GetUpperBound(0) + 1;
						size = size + data.GetUpperBound(0) + 1;

						Response.BinaryWrite(data);
						Response.Flush();
					}

					// Response.End stops the page by throwing ThreadAbortException, which the
					// catches below do not match; the finally block still runs.
					Response.End();
				}
			}

			catch (COMException comEx)
			{
				// Vault error code 11 is stored in application state, where login.aspx shows it
				// when called with error=true. Other COM errors are rethrown as they are.
				if (ErrorHelper.ExtractMFilesErrorCode(comEx.Message) == 11)
				{
					Application["lastError"] = comEx;
					WebAccessException.ThrowFromCOMException(comEx);
				}
				else
				{
					throw comEx;
				}
			}
			catch (FormatException formatException)
			{
				// Format errors are logged at Information level and the user is sent to the error
				// page.
				Helper.WriteToApplicationLog(
					Helper.FormatExceptionDetailsForEventLog(formatException,"", ""),
					System.Diagnostics.EventLogEntryType.Information);
				Response.Redirect("~/errorpage.aspx");
			}
			finally
			{
				// We don't want to log out the user if it wasn't from mfw. (The logged vault was restored from Session)
				if (vault != LogicContext.Vault)
				{
					vault.LogOutSilent();
				}

				// In case of the anonymous login, we need to log out manually.
				PRIVITOR.Utils.PRIVITORSession PRIVITORVaultHolder = (PRIVITOR.Utils.PRIVITORSession)Session["defaultSession"];

				// The default holder is torn down only when it has loginRequired set and a
				// complete connection. Its vault is logged out, the application disconnected, the
				// holder cleared, the session abandoned, and the session cookie emptied so the
				// next request starts a new session.
				if (PRIVITORVaultHolder != null)
				{
					bool? loginRequired = PRIVITORVaultHolder["loginRequired"] as bool?;

					IConnection connection = (IConnection)PRIVITORVaultHolder["Connection"];

					if (loginRequired != null && loginRequired == true && connection != null
						&& connection.Vault != null && connection.Application != null)
					{
						connection.Vault.LogOutSilent();
						connection.Application.Disconnect();
						PRIVITORVaultHolder.Clear();
						Session.Abandon();
						Response.Cookies.Add(new HttpCookie("ASP.NET_SessionId", ""));
					}
				}
			}
		}	
	}
}
