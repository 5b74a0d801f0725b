using System;
using Microsoft.Win32;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// Access to the registry (on Mono, its emulated registry) under the names the product uses.
    /// </summary>
    public static class RegistryHelper
    {
        public static readonly RegistryHive HKEY_LOCAL_MACHINE = RegistryHive.LocalMachine;

        /// <summary>
        /// The registry view to use; all of them reach the same registry on a 64-bit process off Windows.
        /// </summary>
        public enum enumRegistryAccessFlags
        {
            eregaccessSystemNative,
            WOW6432Node,
            WOW6464Node,
            Read = eregaccessSystemNative,
            REG_READ = eregaccessSystemNative
        }

        public enum RegSAM
        {
            Read,
            AllAccess
        }

        /// <summary>
        /// Opens a key, or returns null when it does not exist.
        /// </summary>
        public static RegKey OpenKey(RegistryHive hive, enumRegistryAccessFlags flags, string path, RegSAM sam = RegSAM.Read)
        {
            var key = GetBaseKey(hive, flags).OpenSubKey(path, sam == RegSAM.AllAccess);
            return key != null ? new RegKey(key) : null;
        }

        /// <summary>
        /// Opens or creates a key.
        /// </summary>
        public static RegKey CreateKey(RegistryHive hive, enumRegistryAccessFlags flags, string path, RegSAM sam = RegSAM.AllAccess)
        {
            return new RegKey(GetBaseKey(hive, flags).CreateSubKey(path));
        }

        /// <summary>
        /// Reads a value, or returns null when the key or the value does not exist.
        /// </summary>
        public static RegValue ReadRegValue(RegistryHive hive, enumRegistryAccessFlags flags, string path, string name)
        {
            var key = OpenKey(hive, flags, path);
            if (key == null)
                return null;
            try
            {
                object value = key.GetValue(name);
                return value != null ? new RegValue(value) : null;
            }
            finally
            {
                key.Close();
            }
        }

        private static RegistryKey GetBaseKey(RegistryHive hive, enumRegistryAccessFlags flags)
        {
            var view = flags == enumRegistryAccessFlags.WOW6432Node ? RegistryView.Registry32 :
                flags == enumRegistryAccessFlags.WOW6464Node ? RegistryView.Registry64 : RegistryView.Default;
            return RegistryKey.OpenBaseKey(hive, view);
        }
    }

    /// <summary>
    /// An open registry key.
    /// </summary>
    public class RegKey : IDisposable
    {
        private readonly RegistryKey key;

        public RegKey(RegistryKey key)
        {
            this.key = key;
        }

        public string KeyName
        {
            get { return key.Name.Substring(key.Name.IndexOf('\\') + 1); }
        }

        public object GetValue(string name)
        {
            return key.GetValue(name);
        }

        public object GetValue(string name, object defaultValue)
        {
            return key.GetValue(name, defaultValue);
        }

        public void SetValue(string name, object value, RegistryValueKind kind)
        {
            key.SetValue(name, value, kind);
        }

        public RegKey OpenSubKey(string name, RegistryHelper.RegSAM sam)
        {
            var subKey = key.OpenSubKey(name, sam == RegistryHelper.RegSAM.AllAccess);
            return subKey != null ? new RegKey(subKey) : null;
        }

        public string[] GetSubKeyNames()
        {
            return key.GetSubKeyNames();
        }

        public void Close()
        {
            key.Close();
        }

        public void Dispose()
        {
            key.Dispose();
        }
    }

    /// <summary>
    /// A value read from the registry.
    /// </summary>
    public class RegValue
    {
        private readonly object value;

        public RegValue(object value)
        {
            this.value = value;
        }

        public object GetValue()
        {
            return value;
        }
    }
}
