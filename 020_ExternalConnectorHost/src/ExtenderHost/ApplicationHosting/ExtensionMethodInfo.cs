/*
 * Serializable record that names an extension method call by application Guid plus extension,
 * instance and method strings, all settable after construction.
 */
using System;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting
{
	[Serializable]
	public class ExtensionMethodInfo
	{
		public Guid Application { get; set; }
		public string Extension { get; set; }
		public string Instance { get; set; }
		public string Method { get; set; }

		public ExtensionMethodInfo(Guid application, string extension, string instance, string method)
		{
			this.Application = application;
			this.Extension = extension;
			this.Instance = instance;
			this.Method = method;
		}
	}
}
