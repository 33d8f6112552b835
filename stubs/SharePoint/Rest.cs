// The stand-in server's REST services (_api, odata=verbose JSON; search answers in OData XML) and the client object
// model endpoint (_vti_bin/client.svc/ProcessQuery): search over the Store's names and fields and its people, a library's
// views, content types and permissions, the site's columns and content types, an item's sharing, the document sharing
// manager and the people picker, following and the user's feed, the term store's terms by id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private Reply Rest(Request r, string site, string call)
        {
            Match list = Regex.Match(call, "^web/lists(?:/getbyid\\(id=|\\()'\\{?([^'}]*)\\}?'\\)/?(.*)$", RegexOptions.IgnoreCase);
            string library = list.Success ? LibraryById(site, list.Groups[1].Value) : null;
            string rest = list.Success ? list.Groups[2].Value : call;
            if (list.Success && library == null) return Error(404, "List does not exist.");
            Reply types = ContentTypes(r, site, library, list.Success ? rest : Regex.Replace(call, "^web/", "", RegexOptions.IgnoreCase));
            if (types != null) return types;
            switch (rest.ToLowerInvariant())
            {
                case "search":
                    return new Reply("{}");
                case "search/postquery":
                    return Search(r, Json(r.Body, "Querytext") ?? "", false);
                case "search/query":
                    return Search(r, Regex.Match(Uri.UnescapeDataString(r.Url.Query), "querytext='([^']*)'", RegexOptions.IgnoreCase).Groups[1].Value, true);
                case "views":
                    return Results(Views(library).Select(v => "{\"HtmlSchemaXml\":" + Js(v) + "}"));
                case "effectivebasepermissions":
                    return new Reply("{\"d\":{\"EffectiveBasePermissions\":{\"High\":\"2147483647\",\"Low\":\"4294967295\"}}}");
                case "social.following/follow":
                case "social.following/stopfollowing":
                case "social.following/isfollowed":
                    return Follow(r, site, rest.Substring(17).ToLowerInvariant());
                case "sp.sharing.documentsharingmanager.updatedocumentsharinginfo":
                    return UpdateSharing(r);
                case "sp.ui.applicationpages.clientpeoplepickerwebserviceinterface.clientpeoplepickersearchuser":
                    return PeoplePicker(r);
                case "social.feed/my/feed/post":
                    XElement me = Store.Me;
                    var post = new XElement("post", new XAttribute("by", Store.Account(me)), new XAttribute("time", Store.Now), Json(r.Body, "ContentText") ?? "");
                    Store.State.Add(post);
                    if (Json(r.Body, "UpdateStatusText") == "true") me.SetAttributeValue("status", post.Value);
                    Store.Changed();
                    return new Reply("{\"d\":{\"SocialThread\":{\"Id\":" + Js(Store.Id("post:" + Store.State.Elements("post").Count())) + ",\"Text\":" + Js(post.Value) + "}}}");
            }
            if (call.StartsWith("web/GetSubwebsFilteredForCurrentUser", StringComparison.OrdinalIgnoreCase))
                return Results(new string[0]);
            Match followed = Regex.Match(call, "^social.following/my/followed\\(types=(\\d+)\\)", RegexOptions.IgnoreCase);
            if (followed.Success)
                return new Reply("{\"d\":{\"Followed\":{\"results\":[" + string.Join(",", Store.State.Elements("follow")
                    .Where(f => (string)f.Attribute("by") == Store.Account(Store.Me) && ((1 << (int)f.Attribute("type")) & int.Parse(followed.Groups[1].Value)) != 0)
                    .Select(f => "{\"ActorType\":" + (string)f.Attribute("type") + ",\"Name\":" + Js((string)f.Attribute("name")) + "," +
                                 ((int)f.Attribute("type") == 0 ? "\"AccountName\":" : "\"ContentUri\":") + Js((string)f.Attribute("id")) + "}")) + "]}}}");
            Match item = Regex.Match(rest, "^GetItemById\\(Id='?(\\d+)'?\\)/(ResetRoleInheritance\\(\\)|GetObjectSharingInformation)$", RegexOptions.IgnoreCase);
            if (item.Success && r.Method == "POST")
            {
                string path = Store.ItemById(library, item.Groups[1].Value);
                if (path == null) return Error(404, "Item does not exist. It may have been deleted by another user.");
                if (item.Groups[2].Value == "GetObjectSharingInformation")
                    return new Reply("{\"d\":{\"CanBeShared\":true,\"CanBeUnshared\":true,\"CanManagePermissions\":true,\"SharedWithUsersCollection\":{\"results\":[" +
                        string.Join(",", Store.Item(path).Elements("share").Select(share => Store.User((string)share.Attribute("with"))).Where(u => u != null).Select(u =>
                            "{\"LoginName\":" + Js(Store.Account(u)) + ",\"Name\":" + Js((string)u.Attribute("name")) + ",\"Email\":" + Js((string)u.Attribute("email")) +
                            ",\"HasEditPermission\":" + (Role(path, u) == "Edit" ? "true" : "false") + ",\"HasViewPermission\":true}")) + "]}}}");
                // The item inherits its library's permissions again: whatever it was shared with is gone.
                Store.Item(path).Elements("share").Remove();
                Store.Changed();
                return new Reply("{\"d\":{\"ResetRoleInheritance\":null}}");
            }
            return NotFound;
        }

        // What an item is shared with a user as ("Read" or "Edit"); null when it is not.
        private string Role(string path, XElement user) =>
            (string)Store.Item(path).Elements("share").FirstOrDefault(s => Store.User((string)s.Attribute("with")) == user)?.Attribute("role");

        // The document sharing manager: each user is given the role asked for on the item (1 view, 2 edit), or loses
        // what the item was shared with them as (0). The user id all-shared-users stands for everyone the item is shared with.
        private Reply UpdateSharing(Request r)
        {
            string path = PathOf(Json(r.Body, "resourceAddress"));
            if (path == null) return Error(404, "File Not Found.");
            var results = new List<string>();
            foreach (Match assignment in Regex.Matches(r.Body, "\\{[^{}]*\"UserId\"[^{}]*\\}"))
            foreach (XElement user in Json(assignment.Value, "UserId") == "all-shared-users"
                         ? Store.Item(path).Elements("share").Select(s => Store.User((string)s.Attribute("with"))).Where(u => u != null).ToArray()
                         : new[] { Store.User(Json(assignment.Value, "UserId")) })
            {
                if (user == null) return Error(400, "The user " + Json(assignment.Value, "UserId") + " does not exist.");
                Store.Item(path).Elements("share").Where(s => Store.User((string)s.Attribute("with")) == user).Remove();
                string role = Json(assignment.Value, "Role");
                if (role != "0") Store.Item(path).Add(new XElement("share", new XAttribute("with", Store.Account(user)), new XAttribute("role", role == "2" ? "Edit" : "Read")));
                results.Add("{\"Status\":true,\"User\":" + Js(Store.Account(user)) + "}");
            }
            Store.Changed();
            return new Reply("{\"d\":{\"UpdateDocumentSharingInfo\":{\"results\":[" + string.Join(",", results) + "]}}}");
        }

        // The people picker: the users (when the principal types asked for hold users) whose account, e-mail or name, or a
        // word of the name, begins with the query, at most as many as asked for. The entities come as one JSON string.
        private Reply PeoplePicker(Request r)
        {
            string query = (Json(r.Body, "QueryString") ?? "").Trim();
            bool users = query.Length > 0 && (int.Parse(Json(r.Body, "PrincipalType") ?? "15") & 1) != 0;
            var found = Store.State.Elements("user").Where(u => users && new[] { Store.Account(u), Store.Account(u).Substring(Store.Account(u).IndexOf('\\') + 1),
                    (string)u.Attribute("email"), (string)u.Attribute("name") }.Concat(((string)u.Attribute("name")).Split(' '))
                .Any(v => v != null && v.StartsWith(query, StringComparison.OrdinalIgnoreCase)))
                .Take(int.Parse(Json(r.Body, "MaximumEntitySuggestions") ?? "30"));
            return new Reply("{\"d\":{\"ClientPeoplePickerSearchUser\":" + Js("[" + string.Join(",", found.Select(u => "{\"Key\":" + Js(Store.Account(u)) +
                ",\"DisplayText\":" + Js((string)u.Attribute("name")) + ",\"IsResolved\":true,\"EntityType\":\"User\",\"EntityData\":{\"Email\":" +
                Js((string)u.Attribute("email")) + ",\"PrincipalType\":\"User\"}}")) + "]") + "}}");
        }

        private static Reply Results(IEnumerable<string> objects) => new Reply("{\"d\":{\"results\":[" + string.Join(",", objects) + "]}}");

        private static Reply Error(int status, string message) =>
            new Reply("{\"error\":{\"code\":\"-1, Microsoft.SharePoint.SPException\",\"message\":{\"lang\":\"en-US\",\"value\":" + Js(message) + "}}}", status);

        // Follows of the signed-in user: people by account name, documents and sites by address.
        private Reply Follow(Request r, string site, string what)
        {
            int type = int.Parse(Json(r.Body, "ActorType") ?? "0");
            string id = type == 0 ? Json(r.Body, "AccountName") : Json(r.Body, "ContentUri");
            XElement user = type == 0 ? Store.User(id ?? "") : null;
            string path = type == 0 ? null : PathOf(id);
            if (user == null && path == null) return Error(404, "The target of the operation was not found.");
            Func<XElement, bool> same = f => (string)f.Attribute("by") == Store.Account(Store.Me) && string.Equals((string)f.Attribute("id"), id, StringComparison.OrdinalIgnoreCase);
            bool following = Store.State.Elements("follow").Any(same);
            if (what == "isfollowed") return new Reply("{\"d\":{\"IsFollowed\":" + (following ? "true" : "false") + "}}");
            Store.State.Elements("follow").Where(same).Remove();
            if (what == "follow")
                Store.State.Add(new XElement("follow", new XAttribute("by", Store.Account(Store.Me)), new XAttribute("type", type), new XAttribute("id", id),
                    new XAttribute("name", user != null ? (string)user.Attribute("name") : Store.Name(path))));
            Store.Changed();
            return new Reply(what == "follow" ? "{\"d\":{\"Follow\":" + (following ? 1 : 0) + "}}" : "{\"d\":{\"StopFollowing\":null}}");
        }

        // Keyword search over the sites and every library's items: each word must be in a name or one of the fields, each
        // property restriction ("ListId":{...}, contentclass:sts_site, IsDocument:true, FileType:docx, a site's
        // ("Path":"<url>") ...: P:v a value that begins with v, P=v the value v, -P=v any other) must hold. The answer is
        // OData XML for postquery and JSON for query.
        private Reply Search(Request r, string query, bool json)
        {
            var terms = Regex.Matches(query, "(\"[^\"]*\"|[^\\s\"])+").Cast<Match>().Select(m => m.Value).Where(t => t != "AND").ToArray();
            var hits = new List<Dictionary<string, string>>();
            // The people result source: the users whose properties hold one of the OR-ed terms.
            bool people = (r.Body + Uri.UnescapeDataString(r.Url.Query)).IndexOf("B09A7990-05EA-4AF9-81EF-EDFAB16C4E31", StringComparison.OrdinalIgnoreCase) >= 0;
            if (people)
            {
                foreach (XElement user in Store.State.Elements("user"))
                {
                    var person = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["AccountName"] = Store.Account(user), ["WorkEmail"] = (string)user.Attribute("email"), ["PreferredName"] = (string)user.Attribute("name"),
                        ["Path"] = r.Base + "/person.aspx?accountname=" + Uri.EscapeDataString(Store.Account(user))
                    };
                    if (Regex.Split(query.Trim('(', ')'), " OR ").Any(t => Holds(t.Trim('(', ')'), person, new Dictionary<string, string>()))) hits.Add(person);
                }
            }
            foreach (string site in people ? new string[0] : Store.Sites())
            {
                var web = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["Title"] = Store.Title("site", site), ["Path"] = r.Base + "/sites/" + site, ["Url"] = r.Base + "/sites/" + site, ["Id"] = Store.Id("web:" + site),
                    ["WebTemplate"] = "STS", ["Language"] = "en-US", ["Description"] = "", ["ContentClass"] = "STS_Site", ["SiteTitle"] = Store.Title("site", site)
                };
                if (terms.All(t => Holds(t, web, new Dictionary<string, string> { ["FileLeafRef"] = site }))) hits.Add(web);
                foreach (string library in Store.Libraries(site))
                    foreach (string path in Store.Children(library, true))
                    {
                        Dictionary<string, string> values = Values(path);
                        bool folder = Store.IsFolder(path);
                        var cells = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                        {
                            ["Title"] = values.ContainsKey("Title") ? values["Title"] : folder ? Store.Name(path) : Path.GetFileNameWithoutExtension(path),
                            ["Path"] = r.Base + "/sites/" + path,
                            ["Size"] = folder ? "0" : new FileInfo(Store.Disk(path)).Length.ToString(),
                            ["isDocument"] = folder ? "false" : "true",
                            ["IsContainer"] = folder ? "true" : "false",
                            ["FileType"] = folder ? "" : Path.GetExtension(path).TrimStart('.'),
                            ["FileExtension"] = folder ? "" : Path.GetExtension(path).TrimStart('.'),
                            ["LastModifiedTime"] = (folder ? Directory.GetLastWriteTimeUtc(Store.Disk(path)) : File.GetLastWriteTimeUtc(Store.Disk(path))).ToString("yyyy-MM-ddTHH:mm:ssZ"),
                            ["UniqueId"] = (string)Store.Item(path).Attribute("uid"),
                            ["Author"] = values["Author"]?.Substring(values["Author"].IndexOf(";#") + 2),
                            ["ListId"] = Store.Id("list:" + library),
                            ["SPSiteUrl"] = r.Base + "/sites/" + site,
                            ["SiteTitle"] = Store.Title("site", site),
                            ["WebId"] = Store.Id("web:" + site),
                            ["ContentClass"] = folder ? "STS_ListItem_DocumentLibrary_Folder" : "STS_ListItem_DocumentLibrary",
                            ["Rank"] = "1"
                        };
                        cells["Write"] = cells["LastModifiedTime"];
                        if (terms.All(t => Holds(t, cells, values))) hits.Add(cells);
                    }
            }
            if (json)
                return new Reply("{\"d\":{\"query\":{\"PrimaryQueryResult\":{\"RelevantResults\":{\"RowCount\":" + hits.Count + ",\"TotalRows\":" + hits.Count +
                                 ",\"Table\":{\"Rows\":{\"results\":[" + string.Join(",", hits.Select(h => "{\"Cells\":{\"results\":[" +
                                     string.Join(",", h.Where(c => c.Value != null).Select(c => "{\"Key\":" + Js(c.Key) + ",\"Value\":" + Js(c.Value) + ",\"ValueType\":\"Edm.String\"}")) +
                                     "]}}")) + "]}}}}}}}");
            return new Reply("<d:postquery xmlns:d=\"http://schemas.microsoft.com/ado/2007/08/dataservices\"><d:PrimaryQueryResult><d:RelevantResults><d:Table><d:Rows>" +
                             string.Concat(hits.Select(h => "<d:element><d:Cells>" + string.Concat(h.Where(c => c.Value != null)
                                 .Select(c => "<d:element><d:Key>" + c.Key + "</d:Key><d:Value>" + Esc(c.Value) + "</d:Value></d:element>")) + "</d:Cells></d:element>")) +
                             "</d:Rows></d:Table></d:RelevantResults></d:PrimaryQueryResult></d:postquery>");
        }

        private static bool Holds(string term, Dictionary<string, string> cells, Dictionary<string, string> values)
        {
            Match property = Regex.Match(term.Trim('(', ')'), "^(-?)\"?(\\w+)\"?([:=])(.*)$");
            if (property.Success)
            {
                string wanted = property.Groups[4].Value.Trim('"', '{', '}').TrimEnd('*');
                string actual = cells.TryGetValue(property.Groups[2].Value, out string c) ? c : values.FirstOrDefault(v => v.Key.Equals(property.Groups[2].Value, StringComparison.OrdinalIgnoreCase)).Value;
                bool holds = actual != null && (property.Groups[3].Value == "=" ? actual.Trim('{', '}').Equals(wanted, StringComparison.OrdinalIgnoreCase)
                    : actual.Trim('{', '}').StartsWith(wanted, StringComparison.OrdinalIgnoreCase));
                return holds != (property.Groups[1].Value == "-");
            }
            string word = term.Trim('"').TrimEnd('*');
            return cells["Path"].Substring(cells["Path"].LastIndexOf('/') + 1).IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0 ||
                   values.Values.Any(v => v != null && v.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0 && !v.Contains(";#sites/"));
        }

        internal string LibraryById(string site, string id) =>
            Store.Libraries(site).FirstOrDefault(l => Store.Id("list:" + l).Trim('{', '}').Equals(id.Trim('{', '}'), StringComparison.OrdinalIgnoreCase));

        // The content types of a library: those of the site added to it (each a copy under an id of its own).
        internal IEnumerable<XElement> ListTypes(string library) => Store.State.Elements("contenttype").Where(t => (string)t.Attribute("library") == library);

        // A site column by internal name (or title).
        internal XElement Column(string site, string name) =>
            Store.State.Elements("column").FirstOrDefault(c => (string)c.Attribute("site") == site &&
                (string.Equals((string)c.Attribute("name"), name, StringComparison.OrdinalIgnoreCase) || (string)c.Attribute("title") == name));

        internal static string ColumnField(XElement column) =>
            Field((string)column.Attribute("name"), (string)column.Attribute("id"), (string)column.Attribute("title"), (string)column.Attribute("type"));

        private static string TypeJson(XElement type, string fields) =>
            "{\"StringId\":" + Js((string)type.Attribute("id")) + ",\"Id\":{\"StringValue\":" + Js((string)type.Attribute("id")) + "},\"Name\":" + Js((string)type.Attribute("name")) +
            ",\"Description\":" + Js((string)type.Attribute("description") ?? "") + ",\"Group\":" + Js((string)type.Attribute("group")) + ",\"Hidden\":" +
            ((bool?)type.Attribute("hidden") == true ? "true" : "false") + ",\"SchemaXml\":" + Js("<ContentType ID=\"" + Esc((string)type.Attribute("id")) + "\" Name=\"" +
            Esc((string)type.Attribute("name")) + "\"><Fields>" + fields + "</Fields></ContentType>") + "}";

        // Whether an object passes the address's OData $filter, one "P eq 'v'" or "startswith(P, 'v')" on its properties.
        private static bool Filter(Request r, Func<string, string> property)
        {
            string filter = Regex.Match(Uri.UnescapeDataString(r.Url.Query), "[?&]\\$filter=([^&]*)").Groups[1].Value.Trim();
            Match test = Regex.Match(filter, "^(?:(\\w+) eq '(.*)'|startswith\\((\\w+), *'(.*)'\\))$");
            if (!test.Success) return filter.Length == 0;
            string actual = property(test.Groups[1].Success ? test.Groups[1].Value : test.Groups[3].Value) ?? "";
            return test.Groups[1].Success ? string.Equals(actual, test.Groups[2].Value.Replace("''", "'"), StringComparison.OrdinalIgnoreCase)
                : actual.StartsWith(test.Groups[4].Value, StringComparison.OrdinalIgnoreCase);
        }

        // The site's columns (web/AvailableFields, made by fields/createFieldAsXml from a field's schema) and content types
        // (web/AvailableContentTypes, made by the client object model), and a library's content types: Document, Folder and the
        // site's types added by lists(id)/contentTypes/addAvailableContentType(id), shown or hidden by a MERGE on their address.
        private Reply ContentTypes(Request r, string site, string library, string call)
        {
            Match m = Regex.Match(call, "^(AvailableContentTypes|contentTypes|AvailableFields|fields/createFieldAsXml)(/addAvailableContentType)?(?:\\('([^']*)'\\))?$", RegexOptions.IgnoreCase);
            if (!m.Success || (library != null) != m.Groups[1].Value.Equals("contentTypes", StringComparison.OrdinalIgnoreCase)) return null;
            string what = m.Groups[1].Value.ToLowerInvariant(), id = m.Groups[3].Success ? m.Groups[3].Value : null;
            Func<XElement, string> columnJson = c => "{\"InternalName\":" + Js((string)c.Attribute("name")) + ",\"StaticName\":" + Js((string)c.Attribute("name")) +
                                                     ",\"Title\":" + Js((string)c.Attribute("title")) + ",\"Id\":" + Js(((string)c.Attribute("id")).Trim('{', '}')) +
                                                     ",\"TypeAsString\":" + Js((string)c.Attribute("type")) + "}";
            if (what == "availablefields")
                return Results(Store.State.Elements("column").Where(c => (string)c.Attribute("site") == site && Filter(r, p => p == "InternalName" ? (string)c.Attribute("name") : null)).Select(columnJson));
            if (what == "fields/createfieldasxml")
            {
                XElement schema = XElement.Parse(Json(r.Body, "SchemaXml"));
                string name = (string)schema.Attribute("StaticName") ?? (string)schema.Attribute("Name");
                if (Column(site, name) != null) return Error(500, "A duplicate field name \"" + name + "\" was found.");
                var column = new XElement("column", new XAttribute("site", site), new XAttribute("name", name), new XAttribute("id", "{" + ((string)schema.Attribute("ID") ?? Guid.NewGuid().ToString()).Trim('{', '}') + "}"),
                    new XAttribute("title", (string)schema.Attribute("DisplayName") ?? name), new XAttribute("type", (string)schema.Attribute("Type") ?? "Text"));
                Store.State.Add(column);
                Store.Changed();
                return new Reply("{\"d\":" + columnJson(column) + "}");
            }
            XElement[] siteTypes = Store.State.Elements("contenttype").Where(t => (string)t.Attribute("site") == site).ToArray();
            if (m.Groups[2].Success)
            {
                XElement parent = siteTypes.FirstOrDefault(t => string.Equals((string)t.Attribute("id"), id, StringComparison.OrdinalIgnoreCase));
                if (parent == null) return Error(404, "The content type does not exist.");
                var added = new XElement(parent);
                added.SetAttributeValue("site", null);
                added.SetAttributeValue("library", library);
                added.SetAttributeValue("id", (string)parent.Attribute("id") + "00" + Guid.NewGuid().ToString("N").ToUpperInvariant());
                Store.State.Add(added);
                Store.Changed();
                return new Reply("{\"d\":" + TypeJson(added, "") + "}");
            }
            // Each type with its fields: a library's Document has the library's own, another type the columns every
            // library has and its site columns.
            var types = (library == null ? siteTypes : new[] { new XElement("contenttype", new XAttribute("id", DocumentType), new XAttribute("name", "Document")),
                                                                  new XElement("contenttype", new XAttribute("id", FolderType), new XAttribute("name", "Folder")) }.Concat(ListTypes(library)))
                .Select(t => new { Type = t, Json = TypeJson(t, (string)t.Attribute("id") == DocumentType ? Regex.Match(ListXml(library, false), "<Fields>(.*)</Fields>").Groups[1].Value :
                    (library == null ? "" : string.Concat(Columns.Select(c => Field(c[0], c[1], c[2], c[3])))) +
                    string.Concat(t.Elements("link").Select(l => Column(site, (string)l.Attribute("name"))).Where(c => c != null).Select(ColumnField))) }).ToArray();
            if (id == null)
                return Results(types.Where(t => Filter(r, p => (string)t.Type.Attribute(p == "StringId" ? "id" : p.ToLowerInvariant()))).Select(t => t.Json));
            var type = types.FirstOrDefault(t => string.Equals((string)t.Type.Attribute("id"), id, StringComparison.OrdinalIgnoreCase));
            if (type == null) return Error(404, "The content type does not exist.");
            if (r.Method != "POST") return new Reply("{\"d\":" + type.Json + "}");
            type.Type.SetAttributeValue("hidden", Json(r.Body, "Hidden") == "true");
            Store.Changed();
            return new Reply("", 204);
        }

        // The client object model: each object path of the request is resolved once to what it names (the web; its lists,
        // fields and content types; a list by id or identity and its views; a site column by internal name or title; a
        // content type's field links), Add on views, content types and field links making the object in the Store. The
        // actions run in order until one fails: ObjectPath, ObjectIdentityQuery (a view made answers its identity),
        // SetProperty (a field link's Hidden; a view's others are taken as given), Update, and DeleteObject on a view (the
        // default view stays). A list's AddItem makes a folder (the one kind of item a library takes this way; a taken name is
        // refused with SharePoint's code 0x8107090d in the message, after its native tag), given its fields by SetFieldValue
        // and read back by a Query. The taxonomy session's default term store finds terms by id
        // (GetTermsById), which a Query returns as a term collection.
        private Reply ProcessQuery(Request r, string site)
        {
            XElement request = XElement.Parse(r.Body);
            XNamespace ns = request.Name.Namespace;
            XElement[] paths = request.Element(ns + "ObjectPaths")?.Elements().ToArray() ?? new XElement[0];
            var resolved = new Dictionary<string, object>();
            var identities = new Dictionary<object, string>();
            var results = new List<string>();
            string error = null;
            bool changed = false;
            object resolve(string id)
            {
                if (resolved.TryGetValue(id ?? "", out object known)) return known;
                XElement path = paths.FirstOrDefault(p => (string)p.Attribute("Id") == id) ?? throw new InvalidOperationException("The object path " + id + " is not in the request.");
                string kind = path.Name.LocalName, name = (string)path.Attribute("Name") ?? "", parentName = (string)paths.FirstOrDefault(p => (string)p.Attribute("Id") == (string)path.Attribute("ParentId"))?.Attribute("Name");
                object parent = path.Attribute("ParentId") == null ? null : resolve((string)path.Attribute("ParentId"));
                Func<string, XElement> property = n => path.Descendants(ns + "Property").FirstOrDefault(p => (string)p.Attribute("Name") == n);
                Match identity = Regex.Match(kind == "Identity" ? name : "", ":list:([^:]+)(?::view:([^:]+))?$");
                object found;
                if (identity.Success && !identity.Groups[2].Success || kind == "Method" && name == "GetById" && "Lists".Equals(parent))
                {
                    string list = identity.Success ? identity.Groups[1].Value : path.Element(ns + "Parameters")?.Element(ns + "Parameter")?.Value ?? "";
                    found = LibraryById(site, list) ?? throw new InvalidOperationException("List does not exist.");
                    identities[found] = identity.Success ? name : "740c6a0b-85e2-48a0-a494-e0f1759d4aa7:site:" + Store.Id("site:" + site).Trim('{', '}') + ":web:" +
                                                                  Store.Id("web:" + site).Trim('{', '}') + ":list:" + list.Trim('{', '}');
                }
                else if (identity.Success)
                    found = Store.State.Elements("view").FirstOrDefault(v => ((string)v.Attribute("id")).Trim('{', '}').Equals(identity.Groups[2].Value, StringComparison.OrdinalIgnoreCase)) ??
                            throw new InvalidOperationException(Store.Libraries(site).Any(l => Store.Id("view:" + l).Trim('{', '}').Equals(identity.Groups[2].Value, StringComparison.OrdinalIgnoreCase))
                                ? "The default view of a list cannot be deleted." : "The view does not exist.");
                else if (kind == "StaticProperty" && name == "Current" || kind == "Property" && (name == "Web" && "Current".Equals(parent) ||
                                                                                               "Web".Equals(parent) && (name == "Lists" || name == "Fields" || name == "ContentTypes")))
                    found = name;
                else if (kind == "Property" && (name == "Views" && parent is string && identities.ContainsKey(parent) || name == "FieldLinks" && (parent as XElement)?.Name == "contenttype"))
                    found = parent;
                else if (kind == "Method" && name == "AddItem" && parent is string into && identities.ContainsKey(into))
                {
                    string folder = property("FolderUrl") == null ? into : PathOf(property("FolderUrl").Value) ?? throw new InvalidOperationException("The folder does not exist."), leaf = property("LeafName")?.Value ?? "";
                    if (property("UnderlyingObjectType")?.Value != "1" || leaf.Length == 0) throw new InvalidOperationException("Only folders can be made in a document library.");
                    if (Store.Find(folder + "/" + leaf) != null) throw new InvalidOperationException("<nativehr>0x8107090d</nativehr><nativestack></nativestack>A file or folder with the name " + leaf + " already exists.");
                    Directory.CreateDirectory(Store.Disk(folder + "/" + leaf));
                    found = Store.Item(folder + "/" + leaf);
                    changed = true;
                }
                else if (kind == "Method" && name == "GetByInternalNameOrTitle" && "Fields".Equals(parent))
                {
                    string column = path.Element(ns + "Parameters")?.Element(ns + "Parameter")?.Value;
                    found = Column(site, column) ?? throw new InvalidOperationException("Column '" + column + "' does not exist. It may have been deleted by another user.");
                }
                else if (kind == "Method" && name == "Add" && parentName == "Views" && parent is string library)
                {
                    string made = Guid.NewGuid().ToString();
                    var view = new XElement("view", new XAttribute("library", library), new XAttribute("id", "{" + made + "}"), new XAttribute("name", property("Title")?.Value ?? ""),
                        new XAttribute("personal", property("PersonalView")?.Value == "true"));
                    string[] fields = property("ViewFields")?.Elements(ns + "Object").Select(o => o.Value).ToArray() ?? new string[0];
                    if (fields.Length > 0) view.SetAttributeValue("fields", string.Join(",", fields));
                    Store.State.Add(found = view);
                    identities[view] = identities[library] + ":view:" + made;
                    changed = true;
                }
                else if (kind == "Method" && name == "Add" && "ContentTypes".Equals(parent))
                {
                    Func<string, string> value = n => property(n)?.Value ?? "";
                    if (Store.State.Elements("contenttype").Any(t => (string)t.Attribute("site") == site && (string.Equals((string)t.Attribute("id"), value("Id"), StringComparison.OrdinalIgnoreCase) ||
                                                                                                              string.Equals((string)t.Attribute("name"), value("Name"), StringComparison.OrdinalIgnoreCase))))
                        throw new InvalidOperationException("A duplicate content type \"" + value("Name") + "\" was found.");
                    Store.State.Add(found = new XElement("contenttype", new XAttribute("site", site), new XAttribute("id", value("Id")), new XAttribute("name", value("Name")),
                        new XAttribute("group", value("Group")), new XAttribute("description", value("Description")), new XAttribute("hidden", value("Hidden") == "true")));
                    changed = true;
                }
                else if (kind == "Method" && name == "Add" && parentName == "FieldLinks" && parent is XElement type)
                {
                    var column = resolve((string)property("Field")?.Attribute("ObjectPathId")) as XElement;
                    if (column?.Name != "column") throw new InvalidOperationException("The field link names no field.");
                    type.Add(found = new XElement("link", new XAttribute("name", (string)column.Attribute("name"))));
                    changed = true;
                }
                else if (kind == "StaticMethod" && name == "GetTaxonomySession" || kind == "Method" && name == "GetDefaultSiteCollectionTermStore" && "GetTaxonomySession".Equals(parent))
                    found = name;
                else if (kind == "Method" && name == "GetTermsById" && "GetDefaultSiteCollectionTermStore".Equals(parent))
                    found = TermsById(path.Descendants(ns + "Object").Select(o => o.Value));
                else throw new InvalidOperationException("This server does not support the " + name + " object path.");
                return resolved[id] = found;
            }
            foreach (XElement action in request.Element(ns + "Actions")?.Elements() ?? new XElement[0])
            {
                try
                {
                    object target = resolve((string)action.Attribute("ObjectPathId"));
                    string name = (string)action.Attribute("Name");
                    bool view = (target as XElement)?.Name == "view";
                    if (action.Name.LocalName == "ObjectIdentityQuery" && identities.TryGetValue(target, out string identity))
                        results.Add((string)action.Attribute("Id") + ",{\"_ObjectType_\":\"SP.View\",\"_ObjectIdentity_\":" + Js(identity) + "}");
                    else if (action.Name.LocalName == "SetProperty" && name == "Hidden" && (target as XElement)?.Name == "link")
                        ((XElement)target).SetAttributeValue("hidden", action.Element(ns + "Parameter")?.Value == "true");
                    else if (action.Name.LocalName == "Method" && name == "DeleteObject" && view)
                        ((XElement)target).Remove();
                    else if (action.Name.LocalName == "Method" && name == "SetFieldValue" && (target as XElement)?.Name == "item")
                    {
                        string[] values = action.Descendants(ns + "Parameter").Select(p => p.Value).ToArray();
                        if (!Computed.Contains(values[0])) Store.SetField((XElement)target, values[0], values[1]);
                    }
                    else if (action.Name.LocalName == "Query" && target is XElement item && item.Name == "item")
                        results.Add((string)action.Attribute("Id") + ",{\"_ObjectType_\":\"SP.ListItem\",\"FileSystemObjectType\":" + (Store.IsFolder((string)item.Attribute("path")) ? 1 : 0) +
                                    ",\"Id\":" + (string)item.Attribute("id") + ",\"ContentTypeId\":" + Js(Store.Field(item, "ContentTypeId") ?? (Store.IsFolder((string)item.Attribute("path")) ? FolderType : DocumentType)) + "}");
                    else if (action.Name.LocalName == "Query" && target is XElement[] terms)
                        results.Add((string)action.Attribute("Id") + "," + TermCollection(terms));
                    else if (!(action.Name.LocalName == "ObjectPath" || action.Name.LocalName == "SetProperty" && view || action.Name.LocalName == "Method" && name == "Update"))
                        throw new InvalidOperationException("This server does not support the " + (name ?? action.Name.LocalName) + " call.");
                    changed |= action.Name.LocalName != "ObjectPath" && action.Name.LocalName != "ObjectIdentityQuery";
                }
                catch (InvalidOperationException e)
                {
                    error = e.Message;
                    break;
                }
            }
            if (changed) Store.Changed();
            return new Reply("[{\"SchemaVersion\":\"15.0.0.0\",\"LibraryVersion\":\"16.0.0.0\",\"ErrorInfo\":" +
                             (error == null ? "null" : "{\"ErrorMessage\":" + Js(error) + ",\"ErrorCode\":-2147024891}") + "}" + string.Concat(results.Select(x => "," + x)) + "]");
        }
    }
}
