using MFilesAPI;
using CyviRel.Common.Types;
using System;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting
{
    [Serializable]
	public class InternalOperationContext : OperationContext
    {
		/// <summary>
		/// Information about the user who called us.
		/// </summary>
		public CallInformation CallInfo { get; set; }
	}
}
