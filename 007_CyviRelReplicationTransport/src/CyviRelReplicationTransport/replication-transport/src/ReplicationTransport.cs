/*
 * Declares the COM-visible contract for the replication transport: operations on directories,
 * packages and external directories, plus a list type that returns package entries.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace CyviRel.ReplicationTransport
{
    /// <summary>
    /// The fixed GUIDs identify these types to COM clients, so they must stay the same for existing
    /// registrations to keep working.
    /// </summary>
    [ComVisible(true)]
    [Guid("4BEA259E-BE04-540E-8225-A21D46F2CADE")]
    public interface IReplicationTransport
    {
        void ProcessDirectory(string directoryString, string passkey, string connectionString);

        void ProcessPackages(string directoryString, string passkey, string connectionString, string vaultGuid, string vaultName);

        void ProcessPackagesFinalize(string directorySelected, string connectionString);

        void Cancel();

        IReplicationPackageList GetExternalDirectories(string connectionString, string vaultGuid);

        void RemoveExternalDirectories(string connectionString, string[] directoriesToDelete);

    }

    [ComVisible(true)]
    [Guid("ABBBBC04-9049-5C4F-9A61-DA10538EB3F6")]
    public struct ReplicationPackageInfo
    {
        /// <summary>
        /// A single public field makes this struct a plain value that can be passed across COM.
        /// </summary>
        public string packageName;
    }

    [ComVisible(true)]
    [Guid("50CA53DB-E128-5722-ACDC-E0CF1E1C3A49")]
    public interface IReplicationPackageList
    {
        int Count { get; }
        void Add(ReplicationPackageInfo value);

        /// <summary>
        /// The indexer can both read and replace entries, while Add appends and GetAllItems returns
        /// every entry as an array.
        /// </summary>
        ReplicationPackageInfo this[int index] { get; set; }
        ReplicationPackageInfo[] GetAllItems();
    }
}
