using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using System;
using System.Runtime.InteropServices;

namespace CyviRel.VaultSettingsManager
{
    public enum ProductFeature
    {
        Notifications = 0,
        Workflows = 1,
        EventLog = 2,
        ExternalSources = 3,
        ExternalDBConnections = 4,
        AutomaticValues = 5,
        ActiveDirectory = 6,
        Replication = 7,
        Archiving = 8,
        OCR = 9,
        PropertyDefValidation = 10,
        SQLServer = 11,
        EventHandlers = 12,
        Languages = 13,
        Title21CFRPart11 = 14,
        Reporting = 15,
        OCRHyperCompression = 16,
        IntelligentMetadataLayer = 17,
        PrintPrevention = 18,
        EmbeddedMFilesInSharePoint = 19,
        EmbeddedMFilesInSalesforce = 20,
        DocumentComparison = 21,
        Undefined_DoNotUse,
    }

    /// <summary>
    /// An interface for enabling a JSON value mapper to access the vault.
    /// </summary>
    public interface IVaultDependentJsonValueMapper : IJsonValueMapper
    {
        MFilesAPI.Vault Vault { get; set; }
    }

    /// <summary>
    /// An SDK interface for the Vault Settings Manager add-in.
    /// </summary>
    [Guid("3D0CD499-0D3E-5371-9D63-765A12909484")]
    [ComVisible(true)]
    public interface IVaultSettingsManager
    {
        string ExecuteExtensionMethod(Vault vault, long userId, string method, string input);

        string GetSettingsJson(Vault vault, long userId);

        /// <summary>
        /// Returns the client settings for the given user.
        /// </summary>
        /// <param name="vault">The vault</param>
        /// <param name="userId">The user ID.</param>
        string GetClientSettings(Vault vault, long userId);

        void SetLicenseForProductFeature(long productFeature, bool valid);
    }
    
    /// <summary>
    /// Contains a repeated JavaScript condition as a const string.
    /// </summary>
    public static class JsPath
    {
        public const string NotEmpty = "( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )";
    }
}
