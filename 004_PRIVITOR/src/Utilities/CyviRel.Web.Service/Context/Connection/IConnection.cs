/*
 * Declares how code reaches M-Files vaults: logging in to or looking up a vault by GUID string,
 * listing active vaults in a concurrent dictionary, and exposing the server application, vault
 * list and authentication.
 */
using BriviNor.Structs.Input;
using MFilesAPI;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BriviNor.Context.Connection
{
    public interface IConnection
    {
        void SetComputerName(string name);

        Vault LogInToVault(string guid);
        Vault GetVault(string guid);
        Vault GetActiveVault(string guid);
        ConcurrentDictionary<string, Vault> GetAllActiveVaults();
        MFilesServerApplication Application { get; }

        IEnumerable<VaultOnServer> Vaults { get; }
        Vault Vault { get; }

        Authentication AuthenticationToken { get; }
    }
}
