/*
 * Protobuf-generated enum that marks a message as a request or a response. OriginalName keeps the
 * proto names, while the numbers 0 and 1 are what goes on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace CyviRel {

  #region Enums
  public enum GroundLinkMessageType {
    [pbr::OriginalName("REQUEST")] Request = 0,
    [pbr::OriginalName("RESPONSE")] Response = 1
  }
}

#endregion


#endregion Designer generated code
