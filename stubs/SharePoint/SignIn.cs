// The stand-in SharePoint server's sign-in check for a tenant whose sites sign in through the browser, as Microsoft 365's
// do: a request to a site of that host that carries no sign-in cookie (FedAuth or SPOIDCRL, the cookies the sign-in sets)
// is refused with 403, naming the forms sign-in page and the page it returns to (X-Forms_Based_Auth_Required,
// X-Forms_Based_Auth_Return_Url, the headers a client that asks with X-FORMS_BASED_AUTH_ACCEPTED reads). No host is such
// a tenant until SignInHost names it; the server's other sites answer as before.
using System;
using System.Text.RegularExpressions;

namespace SharePoint
{
    public partial class Server
    {
        // The host name (e.g. "localhost") whose sites refuse requests without a sign-in cookie; null for none.
        public volatile string SignInHost;

        private bool SignedIn(Request r) =>
            !string.Equals(r.Url.Host, SignInHost, StringComparison.OrdinalIgnoreCase) ||
            Regex.IsMatch(r.Cookie ?? "", @"(^|;)\s*(FedAuth|SPOIDCRL)=[^;\s]");

        private static Reply SignInRequired(Request r, string site)
        {
            string url = r.Base + site;
            var reply = new Reply("403 FORBIDDEN", 403);
            reply.Headers["X-Forms_Based_Auth_Required"] = url + "/_forms/default.aspx?wa=wsignin1.0";
            reply.Headers["X-Forms_Based_Auth_Return_Url"] = url;
            return reply;
        }
    }
}
