// Stands in for the Gecko browser engine's services (start, cookies, certificate overrides, POST data), which are not rebuilt.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Gecko
{
    public static partial class Xpcom
    {
        public static string ProfileDirectory { get; private set; }

        // The engine's files are not shipped: the stand-in only notes the folder it was asked for.
        public static void Initialize(string binDirectory)
        {
            ProfileDirectory = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, binDirectory);
        }
    }

    public static partial class CookieManager
    {
        internal static readonly CookieContainer Container = new CookieContainer();

        public static void Add(string host, string path, string name, string value, bool isSecure, bool isHttpOnly, bool isSession, long expiry)
        {
            Cookie cookie = new Cookie(name, value, path, host) { Secure = isSecure, HttpOnly = isHttpOnly };
            if (!isSession)
                cookie.Expires = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(expiry).ToLocalTime();
            Container.Add(cookie);
        }

        /// <summary>
        /// This stub ignores the blocked argument, while Gecko's cookie manager would also stop
        /// that host from setting cookies again.
        /// </summary>
        public static void Remove(string host, string name, string path, bool blocked)
        {
            foreach (Cookie cookie in Container.GetCookies(new Uri("http://" + host + path)))
            {
                if (cookie.Name == name && cookie.Path == path)
                    cookie.Expired = true;
            }
        }
    }

    [Flags]
    public enum CertOverride { Untrusted = 1, Mismatch = 2, Time = 4 }

    public partial class CertOverrideService
    {
        private static readonly CertOverrideService _Service = new CertOverrideService();
        private readonly Dictionary<string, Certificates.Certificate> _Overrides = new Dictionary<string, Certificates.Certificate>();

        public event EventHandler<CertOverrideEventArgs> ValidityOverride;

        public static CertOverrideService GetService()
        {
            return _Service;
        }

        /// <summary>
        /// This stub ignores flags and temporary, so the override lasts for the whole process and
        /// covers any error, while Gecko keeps a temporary override only for the session and checks
        /// only the flagged errors.
        /// </summary>
        public void RememberValidityOverride(Uri uri, Certificates.Certificate certificate, CertOverride flags, bool temporary)
        {
            lock (_Overrides)
                _Overrides[uri.Authority] = certificate;
        }

        internal bool HasOverride(Uri uri, X509Certificate certificate)
        {
            Certificates.Certificate known;
            lock (_Overrides)
                _Overrides.TryGetValue(uri.Authority, out known);
            if (known == null || known.X509 == null || certificate == null || known.X509.GetCertHashString() != certificate.GetCertHashString())
                return false;
            ValidityOverride?.Invoke(this, new CertOverrideEventArgs(uri, known));
            return true;
        }

        internal IEnumerable<Certificates.Certificate> Certificates
        {
            get { lock (_Overrides) return new List<Certificates.Certificate>(_Overrides.Values); }
        }
    }
}

namespace Gecko.Certificates
{
    public partial class Certificate
    {
        public Certificate(X509Certificate x509) { X509 = x509; }
        public X509Certificate X509 { get; private set; }
    }

    public static partial class CertificateDatabase
    {
        /// <summary>
        /// This stub lists only the certificates that were given an override, not the whole
        /// certificate store that the engine would list.
        /// </summary>
        public static IEnumerable<Certificate> GetCerts()
        {
            return CertOverrideService.GetService().Certificates;
        }
    }
}

namespace Gecko.IO
{
    public partial class MimeInputStream
    {
        internal readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        internal string Data;

        public static MimeInputStream Create()
        {
            return new MimeInputStream();
        }

        public void AddHeader(string name, string value)
        {
            Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void SetData(string data)
        {
            Data = data;
        }
    }
}
