/*
 * Carries the settings and results of one sign-in flow as public mutable fields, with a nested
 * holder for form credentials and the names of the form fields they fill.
 */
using com.daltedor.utils;

namespace com.daltedor.obvaro.data
{
    public class AuthenticationContext 
    {
        public string SiteUrl;
        public string TargetUrl;
        public string OptionalStartUrl;
        public string LoginUrl;
        public string LogoutUrl;
        public string RedirectUrl;
        public string FormsUrl;
        public string LoginHint;
        public string LoginPrompt;
        public string ClientId;
        public string CodeVerifier;
        public bool ShouldLogout;
        public bool SSO;
        public bool FromAddCloud;
        public string Title;
        public string ParentHwnd;
        public int Timeout;
        public bool Status;
        public string Data;
        public string Cookies;

        /// <summary>
        /// The field names default to "UserName" and "Password" unless a caller sets them.
        /// </summary>
        public class FillOfficeFormsAuthentication
        {
            public string UserName;
            public string Password;
            public string UserNameFieldName = "UserName";
            public string PasswordFieldName = "Password";
        }

       /// <summary>
       /// Builds JSON-like text from seven fields only, leaving out CodeVerifier, Cookies, Data and
       /// the other URLs. Values are inserted without escaping, a null string appears as empty
       /// text, and a bool appears as "True" or "False" inside quotes.
       /// </summary>
       public override string ToString()
        {
            return "{\"SiteUrl\": \"" + SiteUrl  
                + "\", \"LoginUrl\": \"" + LoginUrl
                + "\", \"LoginHint\": \"" + LoginHint
                + "\", \"LoginPrompt\": \"" + LoginPrompt
                + "\", \"ClientId\": \"" + ClientId
                + "\", \"FromAddCloud\": \"" + FromAddCloud
                + "\", \"Status\": \"" + Status
                + "\"}";
        }

    }
}
