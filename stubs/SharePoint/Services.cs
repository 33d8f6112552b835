// The stand-in server's smaller web services: Authentication (Windows sign-in), Webs, Sites (the form digest), SiteData,
// Versions (a document's versions as the Store keeps them, an earlier one restored or deleted), the user profile
// service (profiles, colleagues and links of the Store's users) and the site's activity feed (the colleague additions the
// Store records, as Atom).
using System;
using System.Linq;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private const string ProfileNs = "http://microsoft.com/webservices/SharePointPortalServer/UserProfileService";

        private Reply Services(Request r, string site, string method, XElement call)
        {
            string url = r.Base + "/sites/" + site;
            switch (method)
            {
                case "Mode":
                    return Soap(method, "<ModeResult>Windows</ModeResult>");
                case "GetWeb":
                    return Soap(method, "<GetWebResult><Web Title=\"" + Esc(Store.Title("site", site)) + "\" Url=\"" + Esc(url) + "\" Description=\"\" Language=\"1033\" Theme=\"\" Id=\"" +
                                        Store.Id("web:" + site) + "\" /></GetWebResult>");
                case "WebUrlFromPageUrl":
                    var web = System.Text.RegularExpressions.Regex.Match(Uri.UnescapeDataString(P(call, "pageUrl") ?? ""), "/sites/([^/]+)");
                    string page = web.Success ? Store.Find(web.Groups[1].Value) : null;
                    return page == null ? Fault("The page is not in a site.") : Soap(method, "<WebUrlFromPageUrlResult>" + Esc(r.Base + "/sites/" + page) + "</WebUrlFromPageUrlResult>");
                case "GetUpdatedFormDigestInformation":
                    return Soap(method, "<GetUpdatedFormDigestInformationResult><DigestValue>0x" + Guid.NewGuid().ToString("N").ToUpperInvariant() + "," +
                                        DateTime.UtcNow.ToString("dd MMM yyyy HH:mm:ss") + " -0000</DigestValue><TimeoutSeconds>1800</TimeoutSeconds><WebFullUrl>" + Esc(url) +
                                        "</WebFullUrl></GetUpdatedFormDigestInformationResult>");
                case "GetObjectIdFromUrl":
                    string found = PathOf(P(call, "objectUrl"));
                    if (found == null || !found.Contains("/")) return Fault("Cannot find an object at the given address.", "0x80070002");
                    return Soap(method, "<GetObjectIdFromUrlResult><ObjectId ListId=\"" + Store.Id("list:" + Store.LibraryOf(found)) + "\"" +
                                        (found.Split('/').Length > 2 ? " ListItemId=\"" + (string)Store.Item(found).Attribute("id") + "\"" : "") + " File=\"" + !Store.IsFolder(found) + "\" /></GetObjectIdFromUrlResult>");
                case "GetSiteUrl":
                    return Soap(method, "<GetSiteUrlResult>0</GetSiteUrlResult><siteUrl>" + Esc(url) + "</siteUrl><siteId>" + Store.Id("site:" + site) + "</siteId>");
                case "GetVersions":
                case "RestoreVersion":
                case "DeleteVersion":
                    string path = SitePath(site, P(call, "fileName"));
                    if (path == null) return Fault("File Not Found.", "0x80070002");
                    XElement item = Store.Item(path);
                    // An earlier version restored (its content becomes the file's, as a new version: the current one goes
                    // into the history) or deleted; the answer lists the versions then.
                    XElement earlier = item.Elements("version").FirstOrDefault(v => (string)v.Attribute("label") == P(call, "fileVersion"));
                    if (method != "GetVersions" && earlier == null) return Fault("Version does not exist.", "0x80070002");
                    if (method == "DeleteVersion") earlier.Remove();
                    if (method == "RestoreVersion")
                    {
                        Store.NewVersion(item, "");
                        System.IO.File.WriteAllBytes(Store.Disk(path), Convert.FromBase64String(earlier.Value));
                        Store.Touch(path);
                    }
                    if (method != "GetVersions") Store.Changed();
                    var file = new System.IO.FileInfo(Store.Disk(path));
                    string rest = path.Substring(site.Length + 1);
                    return Soap(method, "<" + method + "Result><results>" +
                        Version("@" + (string)item.Attribute("version"), url + "/" + rest, file.LastWriteTimeUtc.ToString("M/d/yyyy h:mm tt", System.Globalization.CultureInfo.InvariantCulture),
                            (string)item.Attribute("editor") ?? (string)item.Attribute("author"), file.Length.ToString(), (string)item.Attribute("comment")) +
                        string.Concat(item.Elements("version").Reverse().Select(v => Version((string)v.Attribute("label"),
                            url + "/_vti_history/" + 512 * int.Parse(((string)v.Attribute("label")).Split('.')[0]) + "/" + rest,
                            (string)v.Attribute("created"), (string)v.Attribute("by"), (string)v.Attribute("size"), (string)v.Attribute("comment")))) +
                        "</results></" + method + "Result>");
            }
            return null;
        }

        private static string Version(string label, string url, string created, string by, string size, string comment) =>
            "<result version=\"" + Esc(label) + "\" url=\"" + Esc(url) + "\" created=\"" + Esc(created) + "\" createdBy=\"" + Esc(by) + "\" size=\"" + Esc(size) +
            "\" comments=\"" + Esc(comment) + "\" />";

        // The user profile service: a profile by account name (empty for the signed-in user), the colleagues the Store
        // lists for a user, which AddColleague and RemoveColleague change, and the user's links (My Links), which AddLink,
        // UpdateLink and RemoveLink change (an id the user has no link with is a fault).
        private Reply Profiles(Request r, string site, string method, XElement call)
        {
            string account = P(call, "accountName");
            XElement user = string.IsNullOrEmpty(account) ? Store.Me : Store.User(account);
            if (user == null) return Fault("A user with the account name " + account + " could not be found.", "0x80070057");
            account = Store.Account(user);
            Func<XElement, bool> mine = c => string.Equals((string)c.Attribute("of"), account, StringComparison.OrdinalIgnoreCase);
            switch (method)
            {
                case "GetUserProfileByName":
                    return Soap(method, "<GetUserProfileByNameResult>" + Property("AccountName", account) + Property("SPAccountName", account) +
                                        Property("PreferredName", (string)user.Attribute("name")) + Property("WorkEmail", (string)user.Attribute("email")) +
                                        "</GetUserProfileByNameResult>", ProfileNs);
                case "GetUserColleagues":
                    return Soap(method, "<GetUserColleaguesResult>" + string.Concat(Store.State.Elements("colleague").Where(mine).Select(c => "<ContactData>" + Contact(c) + "</ContactData>")) + "</GetUserColleaguesResult>", ProfileNs);
                case "AddColleague":
                case "RemoveColleague":
                    XElement colleague = Store.User(P(call, "colleagueAccountName"));
                    if (colleague == null) return Fault("A user with the account name " + P(call, "colleagueAccountName") + " could not be found.", "0x80070057");
                    Store.State.Elements("colleague").Where(mine).Where(c => (string)c.Attribute("account") == Store.Account(colleague)).Remove();
                    var added = new XElement("colleague", new XAttribute("of", account), new XAttribute("account", Store.Account(colleague)),
                        new XAttribute("group", P(call, "group") ?? "General"), new XAttribute("workgroup", P(call, "isInWorkGroup") ?? "false"),
                        new XAttribute("added", DateTime.UtcNow));
                    if (method == "AddColleague") Store.State.Add(added);
                    Store.Changed();
                    return Soap(method, method == "AddColleague" ? "<AddColleagueResult>" + Contact(added) + "</AddColleagueResult>" : "", ProfileNs);
                case "GetUserLinks":
                    return Soap(method, "<GetUserLinksResult>" + string.Concat(Store.State.Elements("link").Where(mine).Select(l => Link(l))) + "</GetUserLinksResult>", ProfileNs);
                case "AddLink":
                    // Each link gets the next link id of the server's, never one a removed link had.
                    int next = (int?)Store.State.Attribute("nextLink") ?? 1;
                    Store.State.SetAttributeValue("nextLink", next + 1);
                    var link = new XElement("link", new XAttribute("of", account), new XAttribute("id", next),
                        new XAttribute("name", P(call, "name") ?? ""), new XAttribute("url", P(call, "url") ?? ""), new XAttribute("group", P(call, "group") ?? ""),
                        new XAttribute("privacy", P(call, "privacy") ?? "Public"));
                    Store.State.Add(link);
                    Store.Changed();
                    return Soap(method, Link(link, "AddLinkResult"), ProfileNs);
                case "UpdateLink":
                case "RemoveLink":
                    XElement data = call.Elements().FirstOrDefault(e => e.Name.LocalName == "data");
                    string id = data != null ? P(data, "ID") : P(call, "id");
                    XElement kept = Store.State.Elements("link").Where(mine).FirstOrDefault(l => (string)l.Attribute("id") == id);
                    if (kept == null) return Fault("The link " + id + " does not exist.", "0x80131501");
                    if (method == "RemoveLink") kept.Remove();
                    else
                        foreach (string name in new[] { "Name", "Url", "Group", "Privacy" })
                            kept.SetAttributeValue(name.ToLowerInvariant(), P(data, name) ?? "");
                    Store.Changed();
                    return Soap(method, "", ProfileNs);
            }
            return NotFound;
        }

        // The site's activity feed (Atom): the colleague additions of one publisher, or (consolidated) of the signed-in
        // user and the user's colleagues, newest first, each dated when AddColleague recorded it.
        private Reply ActivityFeed(Request r, string site)
        {
            var one = System.Text.RegularExpressions.Regex.Match(r.Url.Query, "[?&]publisher=([^&]*)");
            string me = Store.Account(Store.Me);
            Func<string, bool> publisher = a => one.Success ? string.Equals(a, Uri.UnescapeDataString(one.Groups[1].Value), StringComparison.OrdinalIgnoreCase)
                : string.Equals(a, me, StringComparison.OrdinalIgnoreCase) || Store.State.Elements("colleague").Any(c =>
                    string.Equals((string)c.Attribute("of"), me, StringComparison.OrdinalIgnoreCase) && string.Equals((string)c.Attribute("account"), a, StringComparison.OrdinalIgnoreCase));
            var entries = Store.State.Elements("colleague").Select(c => new { c, added = (DateTime?)c.Attribute("added") })
                .Where(e => e.added != null && publisher((string)e.c.Attribute("of"))).OrderByDescending(e => e.added);
            return new Reply("<feed xmlns=\"http://www.w3.org/2005/Atom\"><title>Activities</title>" + string.Concat(entries.Select(e =>
            {
                XElement by = Store.User((string)e.c.Attribute("of")), added = Store.User((string)e.c.Attribute("account"));
                return "<entry><id>" + e.added.Value.Ticks + "</id><updated>" + e.added.Value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'") + "</updated><ActivityType>ColleagueAddition</ActivityType>" +
                       "<author><name>" + Esc((string)by.Attribute("name")) + "</name><AccountName>" + Esc(Store.Account(by)) + "</AccountName><email>" + Esc((string)by.Attribute("email")) +
                       "</email></author><Link><Title>" + Esc((string)added.Attribute("name")) + "</Title><Uri>" + Esc(r.Base + "/sites/" + site + "/Person.aspx?accountname=" + Store.Account(added)) +
                       "</Uri></Link></entry>";
            })) + "</feed>");
        }

        // A link of the user's (My Links) as the service gives it: an element of the list, or AddLink's result itself.
        private static string Link(XElement link, string element = "QuickLinkData") =>
            "<" + element + "><Name>" + Esc((string)link.Attribute("name")) + "</Name><Group>" + Esc((string)link.Attribute("group")) + "</Group><Privacy>" +
            Esc((string)link.Attribute("privacy")) + "</Privacy><Url>" + Esc((string)link.Attribute("url")) + "</Url><ID>" + (string)link.Attribute("id") + "</ID></" + element + ">";

        private static string Property(string name, string value) =>
            "<PropertyData><IsValueChanged>false</IsValueChanged><Name>" + name + "</Name><Values><ValueData><Value xsi:type=\"xsd:string\">" + Esc(value) +
            "</Value></ValueData></Values></PropertyData>";

        private string Contact(XElement colleague)
        {
            XElement user = Store.User((string)colleague.Attribute("account"));
            return "<AccountName>" + Esc(Store.Account(user)) + "</AccountName><Privacy>Public</Privacy><Name>" + Esc((string)user.Attribute("name")) +
                   "</Name><IsInWorkGroup>" + ((string)colleague.Attribute("workgroup") ?? "false").ToLowerInvariant() + "</IsInWorkGroup><Group>" + Esc((string)colleague.Attribute("group")) +
                   "</Group><Email>" + Esc((string)user.Attribute("email")) + "</Email><UserProfileID>" + Store.Id("profile:" + Store.Account(user)).Trim('{', '}') +
                   "</UserProfileID>";
        }
    }
}
