using System.Security.Cryptography.X509Certificates;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Resolves the client certificate a site's credentials name.
    /// </summary>
    public static class SiteCredentialsHelper
    {
        /// <summary>
        /// The certificate id is the thumbprint of a certificate in the current user's personal
        /// store. Null when the credentials name none or the store does not hold it; the same
        /// certificate serves every address of the site.
        /// </summary>
        public static X509Certificate getClientCertificate(SiteCredentials creds, string url)
        {
            string id = creds != null ? creds.getClientCertificateId() : null;
            if (CultureUtils.isEmpty(id))
                return null;

            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                var found = store.Certificates.Find(X509FindType.FindByThumbprint, id.Replace(" ", ""), false);
                return found.Count > 0 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
