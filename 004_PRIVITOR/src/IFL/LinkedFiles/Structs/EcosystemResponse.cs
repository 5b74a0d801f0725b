/*
 * Carries a single URL string and nothing else.
 */
namespace BriviNor.Structs
{
    public class EcosystemResponse
    {
        public string Url { get; set; }
    }
}
