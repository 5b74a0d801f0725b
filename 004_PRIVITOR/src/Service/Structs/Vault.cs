/*
 * Describes a vault by name and GUID. When the request's logic context carries an authentication
 * token, it attaches an encoded copy of that token bound to this vault. The constructors take
 * either a vault object or a vault-on-server record, and the logic context comes either from the
 * current HTTP context or as a parameter. parseCollection builds lists of vaults, and sorting
 * compares them by name.
 */
using System;
using System.Collections.Generic;
using PRIVITOR.Utils;
using System.Web;

namespace BriviNor.Structs
{
    [Serializable]
    public class Vault : IComparable
    {
        public string Name;
        public string GUID;
        public string Authentication;

        public Vault(MFilesAPI.Vault vault)
        {
            Name = vault.Name;
            GUID = vault.GetGUID();
            // The logic context is acquired from HttpContext.Current, so this constructor needs an
            // active request.
            MivaLia.LogicContext logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
            if (logicContext.AuthenticationToken != null)
            {
                // A token is attached only when it is not yet bound to a vault or is already bound
                // to this one. A token bound to another vault leaves Authentication null. The GUID
                // is set on the object returned by Clone, not on the context's own token.
                if (String.IsNullOrEmpty(logicContext.AuthenticationToken.VaultGuid) || logicContext.AuthenticationToken.VaultGuid == GUID)
                {
                    Input.Authentication newLoginToken = logicContext.AuthenticationToken.Clone();
                    newLoginToken.VaultGuid = GUID;
                    Authentication = newLoginToken.Encode();
                }
            }
        }

        public Vault(MFilesAPI.VaultOnServer vault)
        {
            Name = vault.Name;
            GUID = vault.GUID;
            MivaLia.LogicContext logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
            if (logicContext.AuthenticationToken != null)
            {
                if (String.IsNullOrEmpty(logicContext.AuthenticationToken.VaultGuid) || logicContext.AuthenticationToken.VaultGuid == GUID)
                {
                    Input.Authentication newLoginToken = logicContext.AuthenticationToken.Clone();
                    newLoginToken.VaultGuid = GUID;
                    Authentication = newLoginToken.Encode();
                }
            }
        }

        /// <summary>
        /// Takes the logic context as a parameter, so the first parseCollection overload builds
        /// every vault from one context without reading HttpContext.
        /// </summary>
        public Vault(MFilesAPI.VaultOnServer vaultDetails, MivaLia.LogicContext lc)
        {
            Name = vaultDetails.Name;
            GUID = vaultDetails.GUID;
            if (lc.AuthenticationToken != null)
            {
                if (String.IsNullOrEmpty(lc.AuthenticationToken.VaultGuid) || lc.AuthenticationToken.VaultGuid == GUID)
                {
                    Input.Authentication newLoginToken = lc.AuthenticationToken.Clone();
                    newLoginToken.VaultGuid = GUID;
                    Authentication = newLoginToken.Encode();
                }
            }
        }

        public Vault()
        {
        }

        /// <summary>
        /// The vaults keep their input order. Sorting happens only when a caller uses the
        /// IComparable implementation.
        /// </summary>
        public static List<Vault> parseCollection(IEnumerable<MFilesAPI.VaultOnServer> vaults, MivaLia.LogicContext logicContext)
        {
            List<Vault> result = new List<Vault>();
            foreach (MFilesAPI.VaultOnServer item in vaults)
            {
                result.Add(new Vault(item, logicContext));
            }
            return result;
        }

        /// <summary>
        /// Goes through the HTTP-context constructor, so it acquires the logic context once per
        /// vault.
        /// </summary>
        public static List<Vault> parseCollection(MFilesAPI.VaultsOnServer vaults)
        {
            List<Vault> result = new List<Vault>();
            foreach (MFilesAPI.VaultOnServer item in vaults)
            {
                result.Add(new Vault(item));
            }
            return result;
        }

        /// <summary>
        /// Compares names with culture-sensitive string.Compare, and a null name sorts first. A
        /// null or non-Vault argument counts as equal and returns 0.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            Vault v = obj as Vault;
            if (v != null)
            {
                return string.Compare(this.Name, v.Name);
            }
            return 0;
        }
    }
}
