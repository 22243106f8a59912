/*
 * Loads a certificate from base64 text and takes the organization or common name from its subject
 * or issuer, falling back to a translated "n/a".
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using LoadResources;

namespace NetworkLayer.Utilitaires
{
	public static class X509Utils
	{
		public static X509Certificate2 LoadFromPEM(string PEMFormat)
		{
			// Expects only the base64 body: PEM header and footer lines would make
			// FromBase64String throw.
			return new X509Certificate2(Convert.FromBase64String(PEMFormat));
		}

		public static string GetCertOwnerName(X509Certificate2 Cert)
		{
			Regex expr = new Regex("O=(?<owner>[^,]+)");

			// Returns the first match only, so "O=First, O=Second" yields "First".
			foreach(Match m in expr.Matches(Cert.Subject))
			{
				return m.Groups["owner"].Value;
			}

			return LoadPack.Translate("n/a");
		}

		public static string GetCertIssuerName(X509Certificate2 Cert)
		{
			Regex expr = new Regex("O=(?<owner>[^,]+)");

			foreach(Match m in expr.Matches(Cert.Issuer))
			{
				return m.Groups["owner"].Value;
			}

			return LoadPack.Translate("n/a");
		}

		public static string GetCertOwnerHost(X509Certificate2 Cert)
		{
			Regex expr = new Regex("CN=(?<owner>[^,]+)");

			foreach(Match m in expr.Matches(Cert.Subject))
			{
				return m.Groups["owner"].Value.ToLower();
			}

			return LoadPack.Translate("n/a");
		}
	}
}
