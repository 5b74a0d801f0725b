/*
 * Holds one string constant, used as the session ID key.
 */
namespace BriviNor.Structs
{
  public class WopiTokenInfo
  {
    public const string TokenDataKeySessionId = "sessionID";
  }
}
