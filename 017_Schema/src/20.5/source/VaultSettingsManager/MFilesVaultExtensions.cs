/*
 * Wraps a vault's named value storage with a read cache keyed by storage type and namespace. A
 * read fetches a namespace once and then returns the cached NamedValues instance. Any write or
 * removal through this wrapper empties the whole cache before calling the vault, so later reads
 * see fresh data. Changes made to the vault outside this wrapper go unnoticed until Clear is
 * called.
 */
using System;
using System.Collections.Concurrent;
using MFilesAPI;

namespace CyviRel.VaultSettingsManager
{
	public class NamedValueStorage
	{
		private MFilesAPI.VaultNamedValueStorageOperations VaultNvs { get; set; }
		public NamedValueStorage(MFilesAPI.Vault vault)
		{
			if (vault == null) {
				throw new ArgumentNullException("vault");
			}
			this.VaultNvs = vault.NamedValueStorageOperations;
			this.cacheNamedValues = new ConcurrentDictionary<Tuple<MFilesAPI.MFNamedValueType, string>, MFilesAPI.NamedValues>();
		}

		private ConcurrentDictionary<Tuple<MFilesAPI.MFNamedValueType, string>, MFilesAPI.NamedValues> cacheNamedValues;
		public void Clear() { 
			this.cacheNamedValues.Clear();
		}
		public MFilesAPI.NamedValues GetNamedValues(MFNamedValueType type, string nameSpace) {
			var key = new Tuple<MFilesAPI.MFNamedValueType, string>(type, nameSpace);
			// On a miss the vault is queried and the result stored; if two threads miss together,
			// both may query and the later result is kept.
			if (!cacheNamedValues.ContainsKey(key)) {
				cacheNamedValues[key] = VaultNvs.GetNamedValues(type, nameSpace);
            }
            return cacheNamedValues[key];
		}

		public void SetNamedValues(MFilesAPI.MFNamedValueType type, string nameSpace, MFilesAPI.NamedValues values)
		{
			// Clears every cached namespace, not just the one being written.
			this.Clear();
            VaultNvs.SetNamedValues(type, nameSpace, values);
		}



		public void RemoveNamedValues(MFilesAPI.MFNamedValueType type, string nameSpace, MFilesAPI.Strings valueNames)
		{
			this.Clear();
			VaultNvs.RemoveNamedValues(type, nameSpace, valueNames);
		}
	}
}
