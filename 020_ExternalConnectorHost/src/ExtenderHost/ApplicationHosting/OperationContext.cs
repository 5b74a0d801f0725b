/*
 * Serializable IOperationContext whose only state is the transaction vault, which callers assign
 * through the public property.
 */
using CyviRel.Extensibility.Applications;
using MFilesAPI;
using System;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting
{
    [Serializable]
    public class OperationContext : IOperationContext
    {
        /// <summary>
        /// The transaction's permanent vault.
        /// </summary>
        public Vault TransactionVault { get; set; }
    }
}
