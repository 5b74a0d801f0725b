/*
 * Holds an access token string and its expiry as a long value.
 */
namespace BriviNor.Structs
{
    public class AccessTokenData
    {
        public string AccessToken { get; set; }
        public long AccessTokenExpiry { get; set; }
    }
}
