// The stand-in server's permissions report service (PermissionsReportService.asmx under the site's _layouts): its
// version (4.1, that of the calls below) and, for items of the Store, which of the given users can open each. The
// signed-in user can open every item (the site is theirs), another user an item they wrote or that it or a folder
// above it is shared with; the Store keeps no anonymous links.
using System;
using System.Linq;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private const string PermissionsNs = "http://tempuri.org/";

        private Reply PermissionsReport(Request r)
        {
            string method = r.Action?.Substring(r.Action.LastIndexOf('/') + 1);
            XElement call = method == null ? null : XDocument.Parse(r.Body).Descendants().FirstOrDefault(e => e.Name.LocalName == method);
            if (call == null) return NotFound;
            switch (method)
            {
                case "GetVersion":
                    return Soap(method, "<GetVersionResult>4.1</GetVersionResult>", PermissionsNs);
                case "HasOpenPermissionsByArray":
                    string[] logins = Strings(call, "loginNames");
                    string results = "";
                    foreach (string url in Strings(call, "urls"))
                    {
                        string path = PathOf(url);
                        if (path == null) return Fault("File Not Found.", "0x80070002");
                        results += "<PermissionResult><Url>" + Esc(url) + "</Url><HasAnonymousAccess>false</HasAnonymousAccess><Permissions>" +
                                   string.Concat(logins.Select(login => "<UserPermissions><LoginName>" + Esc(login) + "</LoginName><CanOpen>" +
                                                                        CanOpen(path, Store.User(login)).ToString().ToLowerInvariant() + "</CanOpen></UserPermissions>")) +
                                   "</Permissions></PermissionResult>";
                    }
                    return Soap(method, "<HasOpenPermissionsByArrayResult>" + results + "</HasOpenPermissionsByArrayResult>", PermissionsNs);
            }
            return NotFound;
        }

        private static string[] Strings(XElement call, string name) =>
            call.Elements().Where(e => e.Name.LocalName == name).Elements().Select(e => e.Value).ToArray();

        private bool CanOpen(string path, XElement user)
        {
            if (user == null) return false;
            if (user == Store.Me) return true;
            for (string at = path; at.Contains("/"); at = Store.Parent(at))
            {
                XElement item = Store.Entry("item", at);
                if (item == null) continue;
                if (Store.User((string)item.Attribute("author")) == user ||
                    item.Elements("share").Any(s => Store.User((string)s.Attribute("with")) == user)) return true;
            }
            return false;
        }
    }
}
