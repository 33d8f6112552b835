// Stand-in for a SharePoint server's content database. The folder served holds the content: each top-level folder is a
// site (/sites/<name>), each folder below it a document library, then folders and files; a file's bytes are the
// document. What the file system does not keep is in the plain data file state.xml beside the sites: item ids and
// fields, check-outs and versions (with their content), sharing, extra views, site columns and content types (and
// their copies in libraries), a library's own columns (their field schema), the term store's term sets, the users (the
// first one is the signed-in user), colleagues, follows, posts and the Microsoft 365 teams with their channels and
// messages. It is written back on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace SharePoint
{
    internal sealed class Store
    {
        internal readonly string Root;
        private readonly string _file;
        internal readonly XElement State;

        internal Store(string root)
        {
            Root = Path.GetFullPath(root);
            _file = Path.Combine(Root, "state.xml");
            State = File.Exists(_file) ? XDocument.Load(_file).Root : new XElement("state");
        }

        internal void Save() => State.Save(_file);

        // Every change moves the number the lists' change tokens carry.
        internal int Change => (int?)State.Attribute("change") ?? 0;

        internal void Changed()
        {
            State.SetAttributeValue("change", Change + 1);
            Save();
        }

        // The fixed id of a site, web, library or view, made from its path.
        internal static string Id(string key) =>
            "{" + new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key.ToLowerInvariant()))) + "}";

        internal static string Now => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        internal string Disk(string path) => Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));

        internal bool IsFolder(string path) => Directory.Exists(Disk(path));

        internal string[] Sites() => Directory.GetDirectories(Root).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        internal string[] Libraries(string site) =>
            Directory.GetDirectories(Disk(site)).Select(d => site + "/" + Path.GetFileName(d)).OrderBy(n => n).ToArray();

        internal static string LibraryOf(string path) => string.Join("/", path.Split('/').Take(2));

        internal static string Name(string path) => path.Substring(path.LastIndexOf('/') + 1);

        internal static string Parent(string path) => path.Substring(0, Math.Max(0, path.LastIndexOf('/')));

        // The path as it is on disk, found whatever the case of the address; null when nothing is there.
        internal string Find(string path)
        {
            string found = "";
            foreach (string part in path.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string dir = found.Length == 0 ? Root : Disk(found);
                if (!Directory.Exists(dir)) return null;
                string match = Directory.GetFileSystemEntries(dir).Select(Path.GetFileName)
                    .FirstOrDefault(n => string.Equals(n, part, StringComparison.OrdinalIgnoreCase) && n != "state.xml");
                if (match == null) return null;
                found = found.Length == 0 ? match : found + "/" + match;
            }
            return found.Length == 0 ? null : found;
        }

        // The folders (first) and files below a folder, by name; with all their descendants when recursive. A library's
        // Forms folder (its document template, Forms/template.dotx) is SharePoint's own, not one of its items.
        internal IEnumerable<string> Children(string folder, bool recursive)
        {
            string dir = Disk(folder);
            foreach (string sub in Directory.GetDirectories(dir).Select(Path.GetFileName).Where(n => n != "Forms" || folder.Count(c => c == '/') != 1)
                         .OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
            {
                yield return folder + "/" + sub;
                if (recursive)
                    foreach (string below in Children(folder + "/" + sub, true)) yield return below;
            }
            foreach (string file in Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                yield return folder + "/" + file;
        }

        internal XElement Entry(string kind, string path) =>
            State.Elements(kind).FirstOrDefault(e => string.Equals((string)e.Attribute("path"), path, StringComparison.OrdinalIgnoreCase));

        internal string Title(string kind, string path) => (string)Entry(kind, path)?.Attribute("title") ?? Name(path);

        // The list item of a file or folder, made with the server's next id the first time the item is seen.
        internal XElement Item(string path)
        {
            XElement item = Entry("item", path);
            if (item != null) return item;
            int id = (int?)State.Attribute("next") ?? 1;
            State.SetAttributeValue("next", id + 1);
            item = new XElement("item", new XAttribute("path", path), new XAttribute("id", id), new XAttribute("uid", "{" + Guid.NewGuid() + "}"),
                new XAttribute("author", Account(Me)), new XAttribute("version", "1.0"));
            State.Add(item);
            Save();
            return item;
        }

        internal string ItemById(string library, string id) =>
            State.Elements("item").Select(e => (string)e.Attribute("path"))
                .FirstOrDefault(p => LibraryOf(p) == library && (string)Entry("item", p).Attribute("id") == id && Find(p) == p);

        internal static string Field(XElement item, string name) =>
            (string)item.Elements("field").FirstOrDefault(f => (string)f.Attribute("name") == name);

        internal static void SetField(XElement item, string name, string value)
        {
            item.Elements("field").Where(f => (string)f.Attribute("name") == name).Remove();
            if (!string.IsNullOrEmpty(value)) item.Add(new XElement("field", new XAttribute("name", name), value));
        }

        // An item's content or fields changed: it was modified now by the signed-in user.
        internal void Touch(string path)
        {
            Item(path).SetAttributeValue("editor", Account(Me));
            if (File.Exists(Disk(path))) File.SetLastWriteTimeUtc(Disk(path), DateTime.UtcNow);
            else Directory.SetLastWriteTimeUtc(Disk(path), DateTime.UtcNow);
        }

        // The current version goes into the history (with its content, in base64) and the item gets the next major one.
        internal void NewVersion(XElement item, string comment)
        {
            string path = (string)item.Attribute("path");
            var info = new FileInfo(Disk(path));
            item.Add(new XElement("version", new XAttribute("label", (string)item.Attribute("version")),
                new XAttribute("created", info.LastWriteTimeUtc.ToString("M/d/yyyy h:mm tt", CultureInfo.InvariantCulture)),
                new XAttribute("by", (string)item.Attribute("editor") ?? (string)item.Attribute("author")),
                new XAttribute("size", info.Exists ? info.Length : 0), new XAttribute("comment", (string)item.Attribute("comment") ?? ""),
                info.Exists ? Convert.ToBase64String(File.ReadAllBytes(info.FullName)) : ""));
            int major = int.Parse(((string)item.Attribute("version")).Split('.')[0], CultureInfo.InvariantCulture);
            item.SetAttributeValue("version", (major + 1) + ".0");
            item.SetAttributeValue("comment", comment);
        }

        // Moves or copies a file or folder on disk and its items with it (a copy gets new items with the same fields).
        internal void MoveOrCopy(string from, string to, bool copy)
        {
            if (IsFolder(from))
            {
                if (copy) CopyFolder(Disk(from), Disk(to));
                else Directory.Move(Disk(from), Disk(to));
            }
            else if (copy) File.Copy(Disk(from), Disk(to), true);
            else File.Move(Disk(from), Disk(to));
            foreach (XElement item in State.Elements("item").ToArray())
            {
                string path = (string)item.Attribute("path");
                if (path != from && !path.StartsWith(from + "/", StringComparison.Ordinal)) continue;
                string moved = to + path.Substring(from.Length);
                if (!copy)
                    item.SetAttributeValue("path", moved);
                else
                    Item(moved).Add(item.Elements("field"));
            }
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(from)) CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        internal void Delete(string path)
        {
            if (IsFolder(path)) Directory.Delete(Disk(path), true);
            else File.Delete(Disk(path));
            State.Elements("item").Where(e => (string)e.Attribute("path") == path || ((string)e.Attribute("path")).StartsWith(path + "/", StringComparison.Ordinal)).Remove();
        }

        // The site's users; the first is the one signed in (Windows sign-in is taken as given).
        internal XElement Me => State.Elements("user").First();

        internal XElement User(string account) =>
            State.Elements("user").FirstOrDefault(u => string.Equals(Account(u), account, StringComparison.OrdinalIgnoreCase) ||
                                                       string.Equals((string)u.Attribute("email"), account, StringComparison.OrdinalIgnoreCase));

        internal static string Account(XElement user) => (string)user.Attribute("account");

        // A person field's value: "id;#display name".
        internal string Lookup(string account)
        {
            XElement user = account == null ? null : User(account);
            return user == null ? null : (string)user.Attribute("id") + ";#" + (string)user.Attribute("name");
        }
    }
}
