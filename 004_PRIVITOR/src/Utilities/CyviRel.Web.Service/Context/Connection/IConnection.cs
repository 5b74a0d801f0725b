using CyviRel.Web.Service.Structs.Input;
using CyviRelAPI;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CyviRel.Web.Service.Context.Connection
{
    public interface IConnection
    {
        void SetComputerName(string name);

        Vault LogInToVault(string guid);
        Vault GetVault(string guid);
        Vault GetActiveVault(string guid);
        ConcurrentDictionary<string, Vault> GetAllActiveVaults();
        CyviRelServerApplication Application { get; }

        IEnumerable<VaultOnServer> Vaults { get; }
        Vault Vault { get; }

        Authentication AuthenticationToken { get; }
    }
}
