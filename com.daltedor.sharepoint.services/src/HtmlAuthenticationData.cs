namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Class to hold HTML authentication data.
    /// </summary>
    class HtmlAuthenticationData
    {
        /// <summary>
        /// userid key name
        /// </summary>
        public readonly string UserIdKey;
        /// <summary>
        /// password key name
        /// </summary>
        public readonly string PasswordKey;
        /// <summary>
        /// domain key name
        /// </summary>
        public readonly string DomainKey;
        /// <summary>
        /// the default domain
        /// </summary>
        public readonly string DefaultDomain;
        /// <summary>
        /// the login url
        /// </summary>
        public readonly string LoginUrl;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="userIdKey"></param>
        /// <param name="passwordKey"></param>
        /// <param name="domainKey"></param>
        /// <param name="defaultDomain"></param>
        /// <param name="loginUrl"></param>
        public HtmlAuthenticationData(string userIdKey, string passwordKey, string domainKey, string defaultDomain, string loginUrl)
        {
            // The constructor stores each argument as given, with no checks, so any of these
            // fields may be null or empty; because they are readonly they cannot be changed after
            // construction.
            DefaultDomain = defaultDomain;
            UserIdKey = userIdKey;
            PasswordKey = passwordKey;
            DomainKey = domainKey;
            LoginUrl = loginUrl;
        }
    }
}
