using MFilesAPI;
using PRIVITOR.RestHandlers;
using PRIVITOR.RestMethods;


namespace PRIVITOR.RestFilters
{
    /// <summary>
    /// Specifies the level of security control over RESTful API calls used with
    /// the <see cref="MethodSecurityAttribute"/>.
    /// </summary>
    public enum MethodSecurity
    {
        None,
        Application,
        Vault,
        ApplicationAdmin,
        Anonymous,
        AutoLogin,
        AutoLoginVault
    }
}
