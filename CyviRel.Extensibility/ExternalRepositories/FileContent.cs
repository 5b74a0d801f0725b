using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class FileContent
	{
		public CyviRel.Extensibility.ExternalRepositories.FileContentInfo GetFileContentInfo()
		{
			throw new NotImplementedException();
		}

		public void ReadFromStream(int arg0, ref byte[] arg1, ref bool arg2)
		{
			throw new NotImplementedException();
		}

	}
}
