using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BriviNor.Structs
{
  public class WopiRequest
  {
    [ JsonIgnore ]
    public RequestType Type
    {
      get;
      set;
    }

    public string TypeToString
    {
      get
      {
        return Type.ToString();
      }
    }

    public string VaultGUID
    {
      get;
      set;
    }

    // MFA-13409
    public string ServerAddress
    {
      get;
      set;
    }

    public ObjVer objVer
    {
      get;
      set;
    }

    public ObjectFile File
    {
      get;
      set;
    }

    public string ViewPath
    {
      get;
      set;
    }

    // Unix timestamp
    public long AccessTokenExpiry
    {
      get;
      set;
    }

    public bool IsDesktopClient
    {
      get;
      set;
    }

    // MFA-10681
    public bool IsCheckoutOutFileInitialized
    {
      get;
      set;
    }

    public long UserId
    {
        get;
        set;
    }

    /// <summary>
    /// The name of the current user
    /// </summary>
    public string UserName
    {
        get;
        set;
    }

    [ JsonIgnore ]
    public string HeaderToString
    {
      get
      {
        var stringBuilder = new StringBuilder();
        foreach(var header in this.headers)
        {
          stringBuilder.AppendLine(header.Key + "\t:\t" + header.Value);
        }
        return stringBuilder.ToString();
      }
    }

    /// EncryptedToken.
    public string AccessToken
    {
      get;
      set;
    }

    public string Action
    {
      get;
      set;
    }

    // Filename (base filename for checkout and version for version).
    public string Id
    {
      get;
      set;
    }

    // Not empty for checkout and version
    public string RawID
    {
      get;
      set;
    }

    /// <summary>
    /// Path to the requested file relative to vault file path.
    /// </summary>
    public string FullPath
    {
      get
      {
        return this.Id;
      }
    }

    public JObject objInfo
    {
      get;
      set;
    }

    public bool HistoryView
    {
      get;
      set;
    }

    //Will be used in redirect URL's. (to redirect back)
    public string MainAppURL
    {
      get;
      set;
    }

    /// <summary>
    /// GARTANO-463 Advanced 365 - Linked documents in O365 - SharePoint link doesn't work.
    /// For example "wopiSrc" parameter from wopiUrl.
    /// </summary>
    public string WopiEndPoint
    {
      get;
      set;
    }

    /// <summary>
    /// GARTANO-264 Notification if another user has a file open in view mode
    /// </summary>
    public bool isSharedFile
    {
      get;
      set;
    }

    /// <summary>
    /// GARTANO-1326 - Pop-up fires for Shared Editing saying file is already checked out (doesn't stop collaborative editing)
    /// </summary>
    public bool isCoauthor
    {
      get;
      set;
    }

    /// <summary>
    /// GARTANO-374 Advanced365 - MS Office - Document is Checked In, after Editor is Closed
    /// </summary>
    public bool isManuallyCheckedOut
    {
      get;
      set;
    }

    public string ExistingVaultSessionId
    {
      get;
      set;
    }

    // ActionUrl: GARTANO-2228 - Layer 2 : intelligent behaviour for EmbeddedID
    public string ActionUrl
    {
      get;
      set;
    }

    public string EndpointURL
    {
      get;
      set;
    }

    public string ClientCulture
    {
      get;
      set;
    }

    // GARTANO-2367: Ability to edit links which have been shared
    public string SharedLink
    {
      get;
      set;
    }

    /// <summary>
    /// Custom headers.  Useful for specifying "X-DMS-documentLinkPath", which should
    /// contain the path to the associated document.
    /// </summary>
    public Dictionary<string, string> headers = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
  }
}
