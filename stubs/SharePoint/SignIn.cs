// The stand-in SharePoint server's sign-in check for a tenant whose sites sign in through the browser, as Microsoft 365's
// do: a request to a site of that host that carries no sign-in cookie (FedAuth or SPOIDCRL, the cookies the sign-in sets)
// is refused with 403, naming the forms sign-in page and the page it returns to (X-Forms_Based_Auth_Required,
// X-Forms_Based_Auth_Return_Url, the headers a client that asks with X-FORMS_BASED_AUTH_ACCEPTED reads). The sign-in page
// (/_forms/default.aspx?ReturnUrl=<address>) is a plain stand-in of the sign-in service: loaded, it signs the user in
// (the FedAuth cookie) and returns to the address it was given. No host is such a tenant until SignInHost names it; the
// server's other sites answer as before. The sites of the host PasswordHost names ask for a user name and password, as a
// SharePoint set up with Basic sign-in does (401, WWW-Authenticate: Basic); a request that gives them (Basic, on any host)
// is refused so when the password is not that of the user of state.xml it names (its account, or the name after its
// domain). Elsewhere a request that gives none is taken as the Windows sign-in of the user.
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        // The host name (e.g. "localhost") whose sites refuse requests without a sign-in cookie; null for none.
        public volatile string SignInHost;
        // The host name whose sites ask for a user name and password (Basic); null for none.
        public volatile string PasswordHost;

        private bool SignedIn(Request r) =>
            !string.Equals(r.Url.Host, SignInHost, StringComparison.OrdinalIgnoreCase) ||
            Regex.IsMatch(r.Cookie ?? "", @"(^|;)\s*(FedAuth|SPOIDCRL)=[^;\s]");

        private bool Authorized(Request r)
        {
            Match basic = Regex.Match(r.Authorization ?? "", @"^Basic\s+(\S+)", RegexOptions.IgnoreCase);
            if (!basic.Success) return !string.Equals(r.Url.Host, PasswordHost, StringComparison.OrdinalIgnoreCase);
            string[] given = Encoding.UTF8.GetString(Convert.FromBase64String(basic.Groups[1].Value)).Split(new[] { ':' }, 2);
            XElement user = Store.State.Elements("user").FirstOrDefault(u => string.Equals(Store.Account(u), given[0], StringComparison.OrdinalIgnoreCase) ||
                                                                             Store.Account(u).EndsWith("\\" + given[0], StringComparison.OrdinalIgnoreCase));
            return user != null && given.Length == 2 && (string)user.Attribute("password") == given[1];
        }

        private static Reply PasswordRequired(Request r)
        {
            var reply = new Reply("401 UNAUTHORIZED", 401);
            reply.Headers["WWW-Authenticate"] = "Basic realm=\"" + r.Url.Host + "\"";
            return reply;
        }

        private static Reply SignInRequired(Request r, string site)
        {
            string url = r.Base + site;
            var reply = new Reply("403 FORBIDDEN", 403);
            reply.Headers["X-Forms_Based_Auth_Required"] = r.Base + "/_forms/default.aspx?ReturnUrl=" + Uri.EscapeDataString(url);
            reply.Headers["X-Forms_Based_Auth_Return_Url"] = url;
            return reply;
        }

        private static Reply SignInPage(Request r)
        {
            var reply = new Reply("302 FOUND", 302);
            reply.Headers["Location"] = Uri.UnescapeDataString(Regex.Match(r.Url.Query, "[?&]ReturnUrl=([^&]*)").Groups[1].Value);
            reply.Headers["Set-Cookie"] = "FedAuth=" + Guid.NewGuid().ToString("N") + "; path=/; HttpOnly";
            return reply;
        }
    }
}
