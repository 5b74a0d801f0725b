using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// Helper for dealing with PEM-encoded trusted root certificate chains.
	/// </summary>
	public class TrustedRootCertificateLoader
	{
		/// <summary>
		/// Gets all certificate from the Trusted Root Certificates store in PEM format.
		/// </summary>
		/// <returns>PEM-encoded certificates from the store.</returns>
		public string GetRootCertificatesAsPem(bool includeMetadataComments = false)
		{
			var sb = new System.Text.StringBuilder();

			foreach (var rootCert in GetRootCertificates().Distinct())
			{
				if (includeMetadataComments)
				{
					sb.AppendLine($"# Issuer: {rootCert.Issuer.ToString()}");
					sb.AppendLine($"# Subject: {rootCert.Subject.ToString()}");
					sb.AppendLine($"# Label: {rootCert.FriendlyName.ToString()}");
					sb.AppendLine($"# Serial: {rootCert.SerialNumber.ToString()}");
					sb.AppendLine($"# SHA1 Fingerprint: {rootCert.GetCertHashString().ToString()}");
				}

				sb.AppendLine(ExportToPem(rootCert));
				sb.AppendLine(); // "Empty line between certificates".
			}

			return sb.ToString();
		}

		/// <summary>
		/// Export the certificate in Base64 encoded PEM format.
		/// </summary>
		public string ExportToPem(X509Certificate cert)
		{
			StringBuilder builder = new StringBuilder();

			builder.AppendLine("-----BEGIN CERTIFICATE-----");
			builder.AppendLine(Convert.ToBase64String(cert.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
			builder.AppendLine("-----END CERTIFICATE-----");

			return builder.ToString();
		}

		/// <summary>
		/// Get all certificates in the Trusted Root Certificates store in the application
		/// context. I.e., the store contains roots accepted trusted by the application.
		/// </summary>
		/// <returns>All root certificates in the app context.</returns>
		public IEnumerable<X509Certificate2> GetRootCertificates()
		{
			var store = new X509Store(StoreName.Root);
			store.Open(OpenFlags.ReadOnly);

			foreach (var cert in store.Certificates)
				yield return cert;
		}
	}
}
