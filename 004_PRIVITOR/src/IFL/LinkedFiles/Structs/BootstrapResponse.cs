/*
 * Pairs bootstrap data with access token information in one object.
 */
namespace BriviNor.Structs
{
    public class BootstrapResponse
    {
        public BootstrapData Bootstrap { get; set; }
        public AccessTokenData AccessTokenInfo { get; set; }
    }
}
