// Stand-in for Aspose.Words (paid licence, not used): the licence call; the OpenXml-based replacement has no licence to set.
namespace Aspose.Words
{
    public class License
    {
        /// <summary>Sets nothing: no key is read or made; the replacement's work does not depend on one.</summary>
        public void SetLicense(string licenseName)
        {
        }
    }
}
