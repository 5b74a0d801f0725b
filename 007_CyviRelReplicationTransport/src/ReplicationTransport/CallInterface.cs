/*
 * Exposes the replication transport to COM callers by forwarding each call to one ReplicationClass
 * instance, created together with this object. Because every call uses that same field, Cancel
 * reaches the same instance that the processing calls use. Only GetExternalDirectories reshapes
 * data on the way back, turning the returned names into a package list.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviRel.ReplicationTransport
{
  /// <summary>
  /// An interface defintion for the .Net wrapper code for the data transport processor
  /// </summary>
  [ComVisible(true), Guid("0BAC5669-7A84-5F3C-BA08-38FB4BE68B71")]
  [ClassInterface(ClassInterfaceType.None)]
  public class CallInterface : IReplicationTransport
  {
    private IntermediateReplication.ReplicationClass rc = new IntermediateReplication.ReplicationClass();

    //------------------------
    // ProcessDirectory 
    //------------------------
    public void ProcessDirectory(string directoryString, string passkey, string connectionString)
    {
      // The fourth argument is fixed to true for every call made through this interface.
      rc.ProcessDirectory(directoryString, passkey, connectionString, true);
    }

    //------------------------
    // ProcessPackages 
    //------------------------
    public void ProcessPackages(string directoryString, string passkey, string connectionString, string vaultGuid, string vaultName)
    {
      rc.ProcessPackages(directoryString, passkey, connectionString, vaultGuid, vaultName);
    }

    //------------------------
    // ProcessPackagesFinalize 
    //------------------------
    public void ProcessPackagesFinalize(string directorySelected, string connectionString)
    {
      rc.ProcessPackagesFinalize(directorySelected, connectionString);
    }

    //------------------------
    // Cancel  
    //------------------------
    public void Cancel()
    {
      rc.Cancel();
    }

    //-----------------------
    // GetExternalDirectories
    //-----------------------
    public IReplicationPackageList GetExternalDirectories(string connectionString, string vaultGuid)
    {
      // Each name becomes one ReplicationPackageInfo with only packageName set, added in the order
      // the names are enumerated; when there are no names, the result is an empty list.
      var dirList = rc.GetExternalDirectories(connectionString, vaultGuid);
      IReplicationPackageList packageList = new ReplicationPackageList();
      ReplicationPackageInfo packageInfo;
      
      foreach (string packageName in dirList)
      {
        packageInfo = new ReplicationPackageInfo { packageName = packageName };
        packageList.Add(packageInfo);
      }

      return packageList;
    }

    //------------------------
    // RemoveExternalDirectories 
    //------------------------
    public void RemoveExternalDirectories(string connectionString, string[] directoriesToDelete)
    {
      // The array is passed on as given, with no checks made here.
      rc.RemoveExternalDirectories(connectionString, directoriesToDelete);
    }

    
  }
}
