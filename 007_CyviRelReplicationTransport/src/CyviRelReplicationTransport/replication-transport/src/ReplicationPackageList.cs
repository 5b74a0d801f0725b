using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyviRel.ReplicationTransport
{
    [Guid("E544D571-3C9B-5199-B3CC-995E7D3F292D"), ComVisibleAttribute(true)]
    public class ReplicationPackageList: IReplicationPackageList
	{
		// Declare a list type variable to hold the list of replication packages
		private List<ReplicationPackageInfo> PackageList;

		public ReplicationPackageList()
		{
			//Create a new list for holding replication package items
			this.PackageList = new List<ReplicationPackageInfo>();
		}
		public ReplicationPackageList(List<ReplicationPackageInfo> packageList)
		{
			//Create a new list for holding replication package items
            //it is a copy of the given list
            this.PackageList = new List<ReplicationPackageInfo>(packageList);
		}
		public int Count
		{
			get { return PackageList.Count; }
		}

        public void Add(ReplicationPackageInfo value)
        {

			//Add the replication package item to the list
			PackageList.Add(value);
		}

        public ReplicationPackageInfo this[int index]
		{
			get { return PackageList[index]; }
			set { PackageList[index] = value; }
		}

        public ReplicationPackageInfo[] GetAllItems() 
		{
			return PackageList.ToArray();
		}

	}
}
