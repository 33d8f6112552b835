// The Lists web service (_vti_bin/lists.asmx) of the stand-in server: each library of the site as a document library
// list, its items as rows computed from the files and the Store's fields, CAML queries matched against them, and the
// calls that change items (UpdateListItems, check-out, check-in, undo check-out). The site's users are its
// "UserInfo" list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private const string DocumentType = "0x010100AA";
        private const string FolderType = "0x0120AA";
        private const string RowsetNs = "xmlns:rs=\"urn:schemas-microsoft-com:rowset\" xmlns:z=\"#RowsetSchema\"";

        // The columns every library has: name, id, display name, type.
        private static readonly string[][] Columns =
        {
            new[] { "ID", "{1d22ea11-1e32-424e-89ab-9fedbadb6ce1}", "ID", "Counter" },
            new[] { "Title", "{fa564e0f-0c70-4ab9-b863-0177e6ddd247}", "Title", "Text" },
            new[] { "DocIcon", "{081c6e4c-5c14-4f20-b23e-1a71ceb6a67c}", "Type", "Computed" },
            new[] { "FileLeafRef", "{8553196d-ec8d-4564-9861-3dbe931050c8}", "Name", "File" },
            new[] { "FileRef", "{94f89715-e097-4e8b-ba79-ea02aa8b7adb}", "URL Path", "Lookup" },
            new[] { "FSObjType", "{30bb605f-5bae-48fe-b4e3-1f81d9772af9}", "Item Type", "Lookup" },
            new[] { "Modified", "{28cf69c5-fa48-462a-b5cd-27b6f9d2bd5f}", "Modified", "DateTime" },
            new[] { "Created", "{8c06beca-0777-48f7-91c7-6da68bc07b69}", "Created", "DateTime" },
            new[] { "Author", "{1df5e554-ec7e-46a6-901d-d85a3881cb18}", "Created By", "User" },
            new[] { "Editor", "{d31655d1-1d5b-4511-95a1-7a09e9b75bf2}", "Modified By", "User" },
            new[] { "CheckoutUser", "{3881510a-4e4a-4ee8-b102-8ee8e2d0dd4b}", "Checked Out To", "User" },
            new[] { "_UIVersionString", "{dce8262a-3ae9-45aa-aab4-83bd75fb738a}", "Version", "Text" },
            new[] { "_CheckinComment", "{58014f77-5463-437b-ab67-eec79532da67}", "Check In Comment", "Lookup" },
            new[] { "File_x0020_Size", "{8fca95c0-9b7d-456f-8dae-b41ee2728b85}", "File Size", "Lookup" },
            new[] { "FileSizeDisplay", "{78a07ba4-bda8-4357-9e0f-580d64487583}", "File Size", "Computed" },
            new[] { "UniqueId", "{4b1bf6c6-4f39-45ac-acd5-16fe7a214e5e}", "Unique Id", "Lookup" },
            new[] { "ContentTypeId", "{03e45e84-1992-4d42-9116-26f756012634}", "Content Type ID", "ContentTypeId" },
            new[] { "ContentType", "{c042a256-787d-4a6f-8a8a-cf6ab767f12d}", "Content Type", "Computed" }
        };

        // Always in a row, whatever fields were asked for.
        private static readonly string[] Mandatory = { "ID", "FileLeafRef", "FileRef", "FSObjType", "UniqueId", "ContentTypeId", "Modified" };

        private Reply Lists(Request r, string site, string method, XElement call)
        {
            string listName = P(call, "listName");
            if (listName == "UserInfo")
            {
                if (method == "GetListAndView" || method == "GetList")
                    return Soap(method, "<" + method + "Result>" + (method == "GetList" ? "" : "<ListAndView>") + "<List ID=\"" + Store.Id("list:" + site + "/UserInfo") +
                                        "\" Title=\"User Information List\"><Fields><Field Name=\"ID\" Type=\"Counter\" /><Field Name=\"Name\" Type=\"Text\" /><Field Name=\"Title\" Type=\"Text\" />" +
                                        "<Field Name=\"EMail\" Type=\"Text\" /></Fields></List>" + (method == "GetList" ? "" : "</ListAndView>") + "</" + method + "Result>");
                if (method == "GetListItems")
                    return Rows(method, "", Store.State.Elements("user").Where(u => Match(X(call, "query")?.Element("Where"), f => UserValue(u, f)))
                        .Select(u => "<z:row ows_ID=\"" + (string)u.Attribute("id") + "\" ows_Name=\"" + Esc(Store.Account(u)) + "\" ows_Title=\"" + Esc((string)u.Attribute("name")) +
                                     "\" ows_EMail=\"" + Esc((string)u.Attribute("email")) + "\" />"));
            }
            switch (method)
            {
                case "GetListCollection":
                    return Soap(method, "<GetListCollectionResult><Lists>" + string.Concat(Store.Libraries(site).Select(ListXml)) + "</Lists></GetListCollectionResult>");
                case "CheckOutFile":
                case "CheckInFile":
                case "UndoCheckOut":
                    return CheckOutOrIn(method, PathOf(P(call, "pageUrl")), P(call, "comment"), P(call, "CheckinType"));
            }
            string library = Store.Libraries(site).FirstOrDefault(l => string.Equals(Store.Id("list:" + l), "{" + listName?.Trim('{', '}') + "}", StringComparison.OrdinalIgnoreCase) ||
                                                                      string.Equals(Store.Title("library", l), listName, StringComparison.OrdinalIgnoreCase));
            switch (method)
            {
                case "GetList":
                case "GetListAndView":
                case "GetListItems":
                case "GetListItemChangesSinceToken":
                case "UpdateListItems":
                    if (library == null) return Fault("List does not exist.", "0x82000006");
                    break;
                default:
                    return null;
            }
            if (method == "GetList") return Soap(method, "<GetListResult>" + ListXml(library) + "</GetListResult>");
            if (method == "GetListAndView")
                return Soap(method, "<GetListAndViewResult><ListAndView>" + ListXml(library) + Views(library).First() + "</ListAndView></GetListAndViewResult>");
            if (method == "UpdateListItems") return Update(library, X(call, "updates"));

            XElement options = X(call, "queryOptions");
            string folder = library;
            string option = options?.Element("Folder")?.Value;
            if (!string.IsNullOrEmpty(option)) folder = SitePath(site, option);
            string scope = (string)options?.Element("ViewAttributes")?.Attribute("Scope") ?? "";
            XElement where = X(call, "query")?.Element("Where");
            var asked = new HashSet<string>(X(call, "viewFields")?.Elements("FieldRef").Select(f => (string)f.Attribute("Name")) ?? new string[0]);
            int.TryParse(P(call, "rowLimit"), out int limit);
            IEnumerable<string> items = folder == null ? new string[0] : Store.Children(folder, scope.StartsWith("Recursive"))
                .Where(p => scope != "Recursive" || !Store.IsFolder(p)).Where(p => Match(where, Values(p)));
            if (limit > 0) items = items.Take(limit);
            string changes = "";
            if (method == "GetListItemChangesSinceToken")
            {
                // A token names the change number it was given at: nothing changed since, or the list's schema as it is now and the
                // client must read everything again. Without a token the list's schema comes first: the items are the whole content.
                string token = P(call, "changeToken");
                changes = "<Changes LastChangeToken=\"1;3;" + Store.Id("list:" + library) + ";" + DateTime.UtcNow.Ticks + ";" + Store.Change + "\"";
                if (!string.IsNullOrEmpty(token))
                {
                    changes += token.Substring(token.LastIndexOf(';') + 1) == Store.Change.ToString() ? " />" : ">" + ListXml(library) + "<Id ChangeType=\"InvalidToken\" /></Changes>";
                    items = new string[0];
                }
                else changes += ">" + ListXml(library) + "</Changes>";
            }
            return Rows(method, changes, items.ToArray().Select(p => Row(p, asked)));
        }

        private static Reply Rows(string method, string changes, IEnumerable<string> rows)
        {
            string[] all = rows.ToArray();
            return Soap(method, "<" + method + "Result><listitems " + RowsetNs + ">" + changes + "<rs:data ItemCount=\"" + all.Length + "\">" + string.Concat(all) +
                                "</rs:data></listitems></" + method + "Result>");
        }

        // A library's list, its fields the columns every library has, the site columns of the content types added to it, the
        // library's own columns (their schema as the Store keeps it) and the fields its items keep (as text); without the
        // content types' columns when not typed. Its document template (DocTemplateUrl) is the one its Forms folder holds.
        private string ListXml(string library) => ListXml(library, true);

        private string ListXml(string library, bool typed)
        {
            string url = "/sites/" + library;
            XElement[] columns = typed ? ListTypes(library).SelectMany(t => t.Elements("link")).Select(l => Column(library.Split('/')[0], (string)l.Attribute("name")))
                .Where(c => c != null).Distinct().ToArray() : new XElement[0];
            XElement[] own = Store.Entry("library", library)?.Elements("Field").ToArray() ?? new XElement[0];
            var extra = Store.State.Elements("item").Where(i => Store.LibraryOf((string)i.Attribute("path")) == library).SelectMany(i => i.Elements("field"))
                .Select(f => (string)f.Attribute("name")).Where(n => Columns.All(c => c[0] != n) && columns.All(c => (string)c.Attribute("name") != n) &&
                                                                   own.All(f => (string)f.Attribute("Name") != n)).Distinct();
            return "<List ID=\"" + Store.Id("list:" + library) + "\" Title=\"" + Esc(Store.Title("library", library)) + "\" BaseType=\"1\" ServerTemplate=\"101\" DefaultViewUrl=\"" +
                   Esc(url) + "/Forms/AllItems.aspx\" WebFullUrl=\"/sites/" + Esc(Store.LibraryOf(library).Split('/')[0]) + "\" RootFolder=\"" + Esc(url) +
                   "\"" + (File.Exists(Store.Disk(library + "/Forms/template.dotx")) ? " DocTemplateUrl=\"" + Esc(url) + "/Forms/template.dotx\"" : "") + " EnableVersioning=\"True\" EnableMinorVersion=\"False\" EnableModeration=\"False\" ItemCount=\"" + Store.Children(library, true).Count() + "\"><Fields>" +
                   string.Concat(Columns.Select(c => Field(c[0], c[1], c[2], c[3]))) + string.Concat(columns.Select(ColumnField)) + string.Concat(own.Select(f => f.ToString(SaveOptions.DisableFormatting))) +
                   string.Concat(extra.Select(n => Field(n, Store.Id("field:" + n), n, "Text"))) + "</Fields></List>";
        }

        internal static string Field(string name, string id, string display, string type) =>
            "<Field ID=\"" + id + "\" Name=\"" + Esc(name) + "\" StaticName=\"" + Esc(name) + "\" DisplayName=\"" + Esc(display) + "\" Type=\"" + type + "\"" +
            (type == "User" ? " List=\"UserInfo\"" : "") + (name == "FileLeafRef" ? " Required=\"TRUE\"" : "") +
            (name == "Title" || type == "Text" && name != "_UIVersionString" || Columns.All(c => c[0] != name) ? "" : " ReadOnly=\"TRUE\"") + " />";

        // The library's views: its default view "All Documents", then the views the Store keeps for it.
        internal IEnumerable<string> Views(string library)
        {
            yield return View(Store.Id("view:" + library), "All Documents", "AllItems", library, false);
            foreach (XElement view in Store.State.Elements("view").Where(v => (string)v.Attribute("library") == library))
                yield return View((string)view.Attribute("id"), (string)view.Attribute("name"), (string)view.Attribute("name"), library, (bool?)view.Attribute("personal") == true,
                    ((string)view.Attribute("fields"))?.Split(','));
        }

        private static string View(string id, string name, string page, string library, bool personal, string[] fields = null) =>
            "<View Name=\"" + id + "\"" + (personal ? " Personal=\"TRUE\"" : "") + (page == "AllItems" ? " DefaultView=\"TRUE\"" : "") + " Type=\"HTML\" ContentTypeID=\"0x\" DisplayName=\"" + Esc(name) +
            "\" Url=\"/sites/" + Esc(library) + "/Forms/" + Esc(page) + ".aspx\" BaseViewID=\"1\"><Query><OrderBy><FieldRef Name=\"FileLeafRef\" /></OrderBy></Query><ViewFields>" +
            string.Concat((fields ?? new[] { "DocIcon", "FileLeafRef", "Modified", "Editor" }).Select(f => "<FieldRef Name=\"" + Esc(f) + "\" />")) + "</ViewFields><RowLimit Paged=\"TRUE\">30</RowLimit></View>";

        // An item's fields as a row gives them (lookups as "id;#value").
        internal Dictionary<string, string> Values(string path)
        {
            XElement item = Store.Item(path);
            string id = (string)item.Attribute("id");
            bool folder = Store.IsFolder(path);
            var info = folder ? (FileSystemInfo)new DirectoryInfo(Store.Disk(path)) : new FileInfo(Store.Disk(path));
            var values = new Dictionary<string, string>
            {
                ["ID"] = id,
                ["FileLeafRef"] = id + ";#" + Store.Name(path),
                ["FileRef"] = id + ";#sites/" + path,
                ["FileDirRef"] = id + ";#sites/" + Store.Parent(path),
                ["FSObjType"] = id + ";#" + (folder ? 1 : 0),
                ["DocIcon"] = folder ? null : Path.GetExtension(path).TrimStart('.'),
                ["Modified"] = info.LastWriteTimeUtc.ToString("yyyy-MM-dd HH:mm:ss"),
                ["Created"] = info.CreationTimeUtc.ToString("yyyy-MM-dd HH:mm:ss"),
                ["Author"] = Store.Lookup((string)item.Attribute("author")),
                ["Editor"] = Store.Lookup((string)item.Attribute("editor") ?? (string)item.Attribute("author")),
                ["CheckoutUser"] = Store.Lookup((string)item.Attribute("checkout")),
                ["_UIVersionString"] = (string)item.Attribute("version"),
                ["_CheckinComment"] = (string)item.Attribute("comment") == null ? null : id + ";#" + (string)item.Attribute("comment"),
                ["File_x0020_Size"] = folder ? null : id + ";#" + ((FileInfo)info).Length,
                ["FileSizeDisplay"] = folder ? null : ((FileInfo)info).Length.ToString(),
                ["UniqueId"] = id + ";#" + (string)item.Attribute("uid"),
                ["ContentTypeId"] = folder ? FolderType : DocumentType,
                ["ContentType"] = folder ? "Folder" : "Document"
            };
            foreach (XElement field in item.Elements("field")) values[(string)field.Attribute("name")] = field.Value;
            return values;
        }

        private string Row(string path, ICollection<string> asked) =>
            "<z:row" + string.Concat(Values(path).Where(v => v.Value != null && (asked.Count == 0 || asked.Contains(v.Key) || Mandatory.Contains(v.Key)))
                .Select(v => " ows_" + v.Key + "=\"" + Esc(v.Value) + "\"")) + " />";

        private string UserValue(XElement user, string field)
        {
            switch (field)
            {
                case "ID": return (string)user.Attribute("id");
                case "Name": return Store.Account(user);
                case "Title": return (string)user.Attribute("name");
                case "EMail": return (string)user.Attribute("email");
            }
            return null;
        }

        private bool Match(XElement where, Dictionary<string, string> values) =>
            Match(where, f => values.TryGetValue(f ?? "", out string v) ? v : null);

        // A CAML condition: And, Or, and the comparisons of a field with a value (a lookup's id or text both match).
        private bool Match(XElement condition, Func<string, string> value)
        {
            if (condition == null) return true;
            switch (condition.Name.LocalName)
            {
                case "Where":
                case "And":
                    return condition.Elements().All(c => Match(c, value));
                case "Or":
                    return condition.Elements().Any(c => Match(c, value));
            }
            string actual = value((string)condition.Element("FieldRef")?.Attribute("Name")) ?? "";
            XElement v = condition.Element("Value");
            string expected = v?.Element("UserID") != null ? (string)Store.Me.Attribute("id") : v?.Value ?? "";
            int lookup = actual.IndexOf(";#", StringComparison.Ordinal);
            var candidates = lookup < 0 ? new[] { actual } : new[] { actual.Substring(0, lookup), actual.Substring(lookup + 2) };
            Func<Func<string, bool>, bool> any = test => candidates.Any(c => test(c.Trim('/')));
            expected = expected.Trim('/');
            switch (condition.Name.LocalName)
            {
                case "Eq": return any(c => string.Equals(c, expected, StringComparison.OrdinalIgnoreCase));
                case "Neq": return !any(c => string.Equals(c, expected, StringComparison.OrdinalIgnoreCase));
                case "Contains": return any(c => c.IndexOf(expected, StringComparison.OrdinalIgnoreCase) >= 0);
                case "BeginsWith": return any(c => c.StartsWith(expected, StringComparison.OrdinalIgnoreCase));
                case "IsNull": return actual.Length == 0;
                case "IsNotNull": return actual.Length > 0;
                case "In": return condition.Element("Values").Elements("Value").Any(e => any(c => string.Equals(c, e.Value, StringComparison.OrdinalIgnoreCase)));
                case "Gt": return actual.Length > 0 && Compare(actual, v) > 0;
            }
            return false;
        }

        // A field's value against a CAML value: a DateTime one (a date, or <Today OffsetDays="n"/>) as the dates the rows give
        // (UTC), any other as text.
        private static int Compare(string actual, XElement value)
        {
            if ((string)value.Attribute("Type") != "DateTime") return string.Compare(actual, value.Value, StringComparison.OrdinalIgnoreCase);
            XElement today = value.Element("Today");
            var styles = System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal;
            DateTime limit = today != null ? DateTime.UtcNow.Date.AddDays((int?)today.Attribute("OffsetDays") ?? 0)
                : DateTime.Parse(value.Value, System.Globalization.CultureInfo.InvariantCulture, styles);
            return DateTime.Parse(actual, System.Globalization.CultureInfo.InvariantCulture, styles).CompareTo(limit);
        }

        // The fields a client may set; the others are the server's own.
        private static readonly string[] Computed = { "ID", "FileRef", "FileDirRef", "FSObjType", "Modified", "Created", "Author", "Editor", "CheckoutUser", "_UIVersionString",
                                                      "UniqueId", "ContentType", "MetaInfo", "owshiddenversion", "BaseName", "FileLeafRef", "File_x0020_Size", "_CheckinComment" };

        // A batch of UpdateListItems: Update (a new FileLeafRef or BaseName renames), New (a folder) and Delete, each by ID.
        private Reply Update(string library, XElement batch)
        {
            var results = new StringBuilder();
            foreach (XElement method in batch.Elements("Method"))
            {
                string cmd = (string)method.Attribute("Cmd");
                var fields = new Dictionary<string, string>();
                foreach (XElement f in method.Elements("Field")) fields[(string)f.Attribute("Name")] = f.Value;
                fields.TryGetValue("ID", out string id);
                string path = cmd == "New" ? null : Store.ItemById(library, id) ?? (fields.ContainsKey("FileRef") ? PathOf(fields["FileRef"]) : null);
                string error = null;
                if (cmd == "New")
                {
                    string parent = batch.Attribute("RootFolder") == null ? library : PathOf((string)batch.Attribute("RootFolder"));
                    fields.TryGetValue("BaseName", out string name);
                    if (parent == null || name == null || !fields.TryGetValue("FSObjType", out string type) || type != "1")
                        error = "0x81020030;Only folders can be made in a document library.";
                    else if (Store.Find(parent + "/" + name) != null)
                        error = "0x8107090d;A file or folder with the name " + name + " already exists.";
                    else
                    {
                        path = parent + "/" + name;
                        Directory.CreateDirectory(Store.Disk(path));
                        Store.Item(path);
                    }
                }
                else if (path == null)
                    error = "0x81020016;Item does not exist. It may have been deleted by another user.";
                else if (cmd == "Delete")
                    Store.Delete(path);
                if (error == null && cmd != "Delete")
                {
                    XElement item = Store.Item(path);
                    foreach (var f in fields.Where(f => !Computed.Contains(f.Key))) Store.SetField(item, f.Key, f.Value);
                    string newName = fields.ContainsKey("FileLeafRef") ? fields["FileLeafRef"] : cmd == "Update" && fields.ContainsKey("BaseName") ? fields["BaseName"] + Path.GetExtension(path) : null;
                    if (newName != null && newName != Store.Name(path))
                    {
                        string to = Store.Parent(path) + "/" + newName.Substring(newName.LastIndexOf('/') + 1);
                        Store.MoveOrCopy(path, to, false);
                        path = to;
                    }
                    Store.Touch(path);
                }
                results.Append("<Result ID=\"" + (string)method.Attribute("ID") + "," + cmd + "\"><ErrorCode>" + (error == null ? "0x00000000" : error.Split(';')[0]) + "</ErrorCode>" +
                               (error == null ? "" : "<ErrorText>" + Esc(error.Substring(error.IndexOf(';') + 1)) + "</ErrorText>") +
                               (error == null && cmd != "Delete" ? Row(path, new string[0]).Replace("<z:row", "<z:row xmlns:z=\"#RowsetSchema\"") : "") + "</Result>");
            }
            Store.Changed();
            return Soap("UpdateListItems", "<UpdateListItemsResult><Results>" + results + "</Results></UpdateListItemsResult>");
        }

        // Check-out to the signed-in user (refused while someone else holds the file), check-in (a new major version unless
        // the check-in overwrites the current one) and undo check-out (by the user who holds it).
        private Reply CheckOutOrIn(string method, string path, string comment, string type)
        {
            if (path == null) return Fault("File Not Found.", "0x80070002");
            XElement item = Store.Item(path);
            string holder = (string)item.Attribute("checkout");
            bool mine = string.Equals(holder, Store.Account(Store.Me), StringComparison.OrdinalIgnoreCase);
            bool done = method == "CheckOutFile" ? holder == null || mine : mine;
            if (done)
            {
                item.SetAttributeValue("checkout", method == "CheckOutFile" ? Store.Account(Store.Me) : null);
                if (method == "CheckInFile" && type != "2") Store.NewVersion(item, comment);
                else if (method == "CheckInFile") item.SetAttributeValue("comment", comment);
                Store.Changed();
            }
            return Soap(method, "<" + method + "Result>" + (done ? "true" : "false") + "</" + method + "Result>");
        }
    }
}
