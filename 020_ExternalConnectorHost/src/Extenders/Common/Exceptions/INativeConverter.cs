/*
 * Contract for converting a CyviRel access control entry collection into an AccessControlList.
 */
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost
{
    public interface INativeConverter
    {
        AccessControlList ToAccessControlList(CyviRel.Common.Types.Acl.AccessControlEntryCollection aceCollection);
    }
}
