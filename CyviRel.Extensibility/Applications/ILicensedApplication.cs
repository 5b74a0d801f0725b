using System;
using MFilesAPI;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// An application that checks its own licence.
	/// </summary>
	public interface ILicensedApplication
	{
		MFApplicationLicenseStatus GetApplicationLicenseStatus(string license = null);

		string GetApplicationLicenseDetails(string license = null);

		void SetApplicationLicense(string license);
	}
}
