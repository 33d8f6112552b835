/*
 * Identifies a cached user profile by the site URL plus the credential set read from a site
 * configuration. Two keys are equal only when all four credential fields match and the site URLs
 * are exactly equal. hashCode mixes the same five fields, so keys that compare equal hash alike.
 * relaxedMatch gives a looser score for finding a key on a related site. It returns 0 when the
 * credentials differ, otherwise a URL length that grows with how much of the site path the two
 * keys share.
 */
namespace com.daltedor.sharepoint.sidebar.social.cache
{
    public partial class UserProfileCacheKey : global::java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _user;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _password;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private com.daltedor.contentlibrary.AuthenticationType _authType;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _siteUrl;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _clientCertificateId;
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 138, 162, 137, 109, 109, 109, 109, 109
        })]
        public UserProfileCacheKey(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
        {
            // The configuration getters are read once here, so a key keeps the values it was built
            // with.
            this._siteUrl = config.getSiteUrl();
            this._user = config.getUsername();
            this._password = config.getPassword();
            this._authType = config.getAuthenticationType();
            this._clientCertificateId = config.getClientCertificateId();
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 131, 162, 104
        })]
        public override bool equals(object o)
        {
            global::com.daltedor.sharepoint.sidebar.social.cache.UserProfileCacheKey userProfileCacheKey = (global::com.daltedor.sharepoint.sidebar.social.cache.UserProfileCacheKey) o;
            // Credentials are checked first; unlike relaxedMatch, the site URL must then match
            // exactly and case-sensitively.
            return this.sameCredentials(userProfileCacheKey) && java.lang.String.instancehelper_equals(_siteUrl, userProfileCacheKey._siteUrl);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 132, 98, 127, 8, 63, 6
        })]
        private bool sameCredentials(global::com.daltedor.sharepoint.sidebar.social.cache.UserProfileCacheKey k)
        {
            // The authentication type is compared by reference, so it matches only when both keys
            // hold the same instance; the three string fields go through nullEquals.
            return com.daltedor.common.JTextUtil.nullEquals(_user, k._user)
                && com.daltedor.common.JTextUtil.nullEquals(_password, k._password)
                && (object) _authType == (object) k._authType
                && com.daltedor.common.JTextUtil.nullEquals(_clientCertificateId, k._clientCertificateId);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 135, 130, 106, 116, 111, 126, 148
        })]
        public virtual int relaxedMatch(global::com.daltedor.sharepoint.sidebar.social.cache.UserProfileCacheKey other)
        {
            if (this.sameCredentials(other))
            {
                // Tests the other key's URL against this key's URL. When urlStartsWith holds, the
                // score is the full length of this URL; for example, a 19-character site URL
                // scores 19, which beats the shorter top-level score below.
                if (com.daltedor.common.JFileUtil.urlStartsWith(other._siteUrl, _siteUrl))
                    return java.lang.String.instancehelper_length(_siteUrl);
                // Fallback: top-level site URLs are compared ignoring case, and the score is the
                // length of this key's top-level URL, so a deeper shared path scores higher.
                if (java.lang.String.instancehelper_equalsIgnoreCase(com.daltedor.common.JWebUtil.getTopLevelSiteURL(_siteUrl), com.daltedor.common.JWebUtil.getTopLevelSiteURL(other._siteUrl)))
                    return java.lang.String.instancehelper_length(com.daltedor.common.JWebUtil.getTopLevelSiteURL(_siteUrl));
            }
            // Returned both when credentials differ and when neither URL test matches, so 0 means
            // the keys are not related.
            return 0;
        }

        [global::IKVM.Attributes.LineNumberTable(53)]
        public override int hashCode()
        {
            // Hashes the same five fields that equals compares, in a fixed order.
            return com.daltedor.common.JTextUtil.getHashCode(new object[] { _siteUrl, _user, _password, _authType, _clientCertificateId });
        }
    }
}
