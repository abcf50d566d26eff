/*
 * Decides whether a TLS server certificate is accepted and which client certificate to present;
 * both methods have the shapes of the SslStream validation and selection callbacks. A host name
 * mismatch can be ignored by setting. A chain error on its own is forgiven when a private chain,
 * built with the trusted certificates in its extra store, ends at one of them.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace solnerex.core.wargServer
{
	/// <summary>
	/// Checks the server's certificate against the trusted ones given (when any) and offers the
	/// first client certificate when the server asks for one.
	/// </summary>
	public sealed class CertificateValidator
	{
		public CertificateValidator(X509Certificate2Collection trustedCertificates, bool allowNameMismatch, bool allowUntrustedRoot)
		{
			this.trustedCertificates = trustedCertificates;
			this.allowNameMismatch = allowNameMismatch;
			this.allowUntrustedRoot = allowUntrustedRoot;
		}

		public bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			if (certificate == null) return false;
			// Clearing this flag lets a certificate that differs only in host name pass the None
			// check below.
			if (allowNameMismatch) errors &= ~SslPolicyErrors.RemoteCertificateNameMismatch;
			if (errors == SslPolicyErrors.None) return true;
			// Any error other than a lone chain error, or having no trusted certificates to check
			// against, ends in refusal.
			if (errors != SslPolicyErrors.RemoteCertificateChainErrors || trustedCertificates == null || trustedCertificates.Count == 0)
				return false;

			// A chain error is forgiven when the chain ends in one of the trusted certificates.
			using (var customChain = new X509Chain())
			{
				customChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				// With AllowUnknownCertificateAuthority the build can succeed on an untrusted
				// root, which leaves the thumbprint match below as the deciding check.
				customChain.ChainPolicy.VerificationFlags = allowUntrustedRoot ? X509VerificationFlags.AllowUnknownCertificateAuthority : X509VerificationFlags.NoFlag;
				customChain.ChainPolicy.ExtraStore.AddRange(trustedCertificates);
				if (!customChain.Build(new X509Certificate2(certificate))) return false;
				// The last chain element is the root the chain was built up to.
				var root = customChain.ChainElements[customChain.ChainElements.Count - 1].Certificate;
				foreach (var trusted in trustedCertificates)
				{
					if (trusted.Thumbprint == root.Thumbprint) return true;
				}
				return false;
			}
		}

		public X509Certificate SelectLocalCertificate(object sender, string targetHost, X509CertificateCollection localCertificates,
			X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			return localCertificates != null && localCertificates.Count > 0 ? localCertificates[0] : null;
		}


		private readonly X509Certificate2Collection trustedCertificates;
		private readonly bool allowNameMismatch;
		private readonly bool allowUntrustedRoot;
	}
}
