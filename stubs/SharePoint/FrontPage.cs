// The stand-in server's file side: documents read (GET) and written (PUT, a new version when the file was there), and
// the FrontPage Server Extensions RPC the client finds through _vti_inf.html, of which it calls "move document" to
// rename, move and copy files and folders, and "set document meta-info" to set a file's fields (a library whose Lists
// update failed once takes this way from then on).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private static Reply FrontPageInfo() =>
            new Reply("<!-- FrontPage Configuration Information\n FPVersion=\"16.00.0.000\"\nFPShtmlScriptUrl=\"_vti_bin/shtml.dll/_vti_rpc\"\n" +
                      "FPAuthorScriptUrl=\"_vti_bin/_vti_aut/author.dll\"\nFPAdminScriptUrl=\"_vti_bin/_vti_adm/admin.dll\"\nTPScriptUrl=\"_vti_bin/owssvr.dll\"\n-->") { Type = "text/html" };

        private Reply Get(string url)
        {
            string path = PathOf(url);
            if (path == null || Store.IsFolder(path)) return NotFound;
            return new Reply("") { Body = File.ReadAllBytes(Store.Disk(path)), Type = "application/octet-stream" };
        }

        // A file written into an existing folder of a library; refused while another user has it checked out.
        private Reply Put(Request r, string url)
        {
            string parent = PathOf(url.Substring(0, url.TrimEnd('/').LastIndexOf('/')));
            if (parent == null || !Store.IsFolder(parent) || !parent.Contains("/")) return new Reply("The folder does not exist.", 409);
            string name = url.Substring(url.LastIndexOf('/') + 1);
            string path = Store.Find(parent + "/" + name) ?? parent + "/" + name;
            bool existed = File.Exists(Store.Disk(path));
            if (existed)
            {
                string holder = (string)Store.Item(path).Attribute("checkout");
                if (holder != null && !string.Equals(holder, Store.Account(Store.Me), StringComparison.OrdinalIgnoreCase))
                    return new Reply("The file " + name + " is checked out for editing by " + holder + ".", 423);
                Store.NewVersion(Store.Item(path), "");
            }
            File.WriteAllBytes(Store.Disk(path), r.Bytes);
            Store.Touch(path);
            Store.Changed();
            return new Reply("", existed ? 200 : 201);
        }

        // An author.dll call: "method=<name>:<version>&name=value&..." in the FrontPage encoding (URL-encoded names and
        // values, the values' special characters carrying a backslash).
        private Reply Author(Request r, string site)
        {
            var raw = r.Body.TrimEnd('\n').Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length < 2 ? "" : WebUtility.UrlDecode(p[1]));
            var args = raw.ToDictionary(a => a.Key, a => Regex.Replace(a.Value, "\\\\(.)", "$1"));
            string method = args.TryGetValue("method", out string m) ? m.Split(':')[0] : "";
            if (method == "set document meta-info") return MetaInfo(method, SitePath(site, args["document_name"]), raw["meta_info"]);
            if (method != "move document") return Rpc(method, "The method " + method + " is not supported by this server.");
            string from = SitePath(site, args["oldUrl"]);
            string to = args["newUrl"].Trim('/');
            string target = to.StartsWith("sites/", StringComparison.OrdinalIgnoreCase) ? to.Substring(6) : site + "/" + to;
            string folder = Store.Find(Store.Parent(target));
            if (from == null) return Rpc(method, "The file " + args["oldUrl"] + " does not exist.");
            if (folder == null || !folder.Contains("/")) return Rpc(method, "The folder of " + args["newUrl"] + " does not exist.");
            target = folder + "/" + Store.Name(target);
            string existing = Store.Find(target);
            if (existing != null && string.Equals(existing, from, StringComparison.Ordinal)) return Rpc(method, null);
            if (existing != null && args["put_option"] != "overwrite") return Rpc(method, "A file or folder named " + Store.Name(target) + " already exists.");
            if (existing != null) Store.Delete(existing);
            Store.MoveOrCopy(from, target, args["docopy"] == "true");
            Store.Touch(target);
            Store.Changed();
            return Rpc(method, null, "<p>message=successfully renamed URL '" + args["oldUrl"] + "' as '" + args["newUrl"] + "'\n<p>oldUrl=" + args["oldUrl"] + "\n<p>newUrl=" + args["newUrl"] + "\n");
        }

        // The fields of a file set by "set document meta-info": "[name;SW|value;...]", the title as vti_title, the
        // separators within a value carrying a backslash.
        private Reply MetaInfo(string method, string path, string info)
        {
            if (path == null || Store.IsFolder(path)) return Rpc(method, "The file does not exist.");
            var parts = new List<string> { "" };
            for (int i = 1; i < info.Length - 1; i++)
                if (info[i] == '\\') parts[parts.Count - 1] += info[++i];
                else if (info[i] == ';') parts.Add("");
                else parts[parts.Count - 1] += info[i];
            XElement item = Store.Item(path);
            for (int i = 0; i + 1 < parts.Count; i += 2)
            {
                string name = parts[i] == "vti_title" ? "Title" : parts[i];
                if (!Computed.Contains(name)) Store.SetField(item, name, parts[i + 1].Substring(parts[i + 1].IndexOf('|') + 1));
            }
            Store.Touch(path);
            Store.Changed();
            return Rpc(method, null, "<p>document=\n<ul>\n<li>document_name=" + WebUtility.HtmlEncode(path) + "\n</ul>\n");
        }

        private static Reply Rpc(string method, string error, string result = "") =>
            new Reply("<html><head><title>vermeer RPC packet</title></head>\n<body>\n<p>method=" + method + ":16.0.0.0\n" +
                      (error == null ? result : "<p>status=\n<ul>\n<li>status=589826\n<li>osstatus=0\n<li>msg=" + WebUtility.HtmlEncode(error) + "\n<li>osmsg=\n</ul>\n") +
                      "</body>\n</html>\n") { Type = "application/x-vermeer-rpc" };
    }
}
