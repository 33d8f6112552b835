namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// A user name, password and domain for one site, handed to System.Net authentication as they
    /// are.
    /// </summary>
    public class SiteNetworkCredential : System.Net.NetworkCredential
    {
        public SiteNetworkCredential(string userName, string password, string domain)
            : base(userName, password, domain)
        {
        }
    }
}
