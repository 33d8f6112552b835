// The stand-in server as the Microsoft 365 tenant's services: the sign-in service (a plain stand-in that grants any
// user who asks a token naming them) and the Microsoft Graph calls of the Teams jobs: the user's teams, their
// channels, a team's drive and a channel's files folder (libraries and folders of the Store) and channel messages,
// kept in the Store; and the user's recent files (the documents of the Store she changed, last changed first).
// $batch runs each of its requests.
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
        private Reply Graph(Request r, string path)
        {
            if (path.EndsWith("/oauth2/v2.0/token"))
            {
                var form = r.Body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => WebUtility.UrlDecode(p[1]));
                string user = form.TryGetValue("username", out string name) ? name : form.TryGetValue("refresh_token", out string token) ? User(token) : null;
                if (string.IsNullOrEmpty(user)) return new Reply("{\"error\":\"invalid_grant\",\"error_description\":\"No user to sign in.\"}", 400);
                string granted = Js("stand-in." + Convert.ToBase64String(Encoding.UTF8.GetBytes(user)));
                return new Reply("{\"token_type\":\"Bearer\",\"scope\":" + Js(form.TryGetValue("scope", out string scope) ? scope : "") + ",\"expires_in\":3600,\"ext_expires_in\":3600," +
                                 "\"access_token\":" + granted + ",\"refresh_token\":" + granted + "}");
            }
            string me = User(r.Authorization?.Replace("Bearer ", ""));
            if (me == null) return new Reply("{\"error\":{\"code\":\"InvalidAuthenticationToken\",\"message\":\"Access token is empty.\"}}", 401);
            string call = path.Substring(path.IndexOf('/', 1));
            if (call != "/$batch") return GraphCall(r.Base, me, r.Method, call, r.Body);
            var responses = Regex.Matches(r.Body, "\\{[^{}]*\"url\"[^{}]*\\}").Cast<Match>().Select(m =>
            {
                Reply reply = GraphCall(r.Base, me, Json(m.Value, "method") ?? "GET", Json(m.Value, "url"), "");
                return "{\"id\":" + Js(Json(m.Value, "id")) + ",\"status\":" + reply.Status + ",\"body\":" + Encoding.UTF8.GetString(reply.Body) + "}";
            });
            return new Reply("{\"responses\":[" + string.Join(",", responses) + "]}");
        }

        // The user a token was granted to.
        private static string User(string token)
        {
            if (token == null || !token.StartsWith("stand-in.")) return null;
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(token.Substring(9))); }
            catch (FormatException) { return null; }
        }

        private Reply GraphCall(string root, string me, string method, string call, string body)
        {
            call = call.Split('?')[0];
            var teams = Store.State.Elements("team").ToArray();
            if (call == "/me/joinedTeams" || call == "/me/teamwork/associatedTeams")
                return new Reply("{\"value\":[" + string.Join(",", teams.Select(t => "{\"id\":" + Js((string)t.Attribute("id")) + ",\"displayName\":" + Js((string)t.Attribute("name")) +
                                                                                   ",\"isArchived\":false}")) + "]}");
            XElement user = Store.User(me);
            if (call == "/me/drive/recent")
                return new Reply("{\"value\":[" + string.Join(",", Store.State.Elements("item").Where(i => File.Exists(Store.Disk((string)i.Attribute("path"))) && user != null &&
                        Store.User((string)i.Attribute("editor") ?? "") == user).OrderByDescending(i => File.GetLastWriteTimeUtc(Store.Disk((string)i.Attribute("path"))))
                    .Select(i => "{\"remoteItem\":" + RemoteItem(root, i) + "}")) + "]}");
            Match m = Regex.Match(call, "^/(?:teams|groups)/([^/]+)(?:/channels/([^/]+))?/(allChannels|drive|filesFolder|messages)$");
            XElement team = m.Success ? teams.FirstOrDefault(t => (string)t.Attribute("id") == m.Groups[1].Value) : null;
            XElement channel = team?.Elements("channel").FirstOrDefault(c => (string)c.Attribute("id") == m.Groups[2].Value);
            string library = (string)team?.Attribute("library");
            switch (team == null ? "" : m.Groups[3].Value)
            {
                case "allChannels":
                    return new Reply("{\"value\":[" + string.Join(",", team.Elements("channel").Select(c => "{\"id\":" + Js((string)c.Attribute("id")) + ",\"displayName\":" +
                        Js((string)c.Attribute("name")) + ",\"membershipType\":\"standard\",\"webUrl\":" + Js(root + "/l/channel/" + Uri.EscapeDataString((string)c.Attribute("id")) + "/" +
                        Uri.EscapeDataString((string)c.Attribute("name")) + "?groupId=" + (string)team.Attribute("id")) + "}")) + "]}");
                case "drive":
                    return new Reply("{\"id\":" + Js(Store.Id("drive:" + library)) + ",\"driveType\":\"documentLibrary\",\"name\":" + Js(Store.Title("library", library)) +
                                     ",\"webUrl\":" + Js(root + Uri.EscapeUriString("/sites/" + library)) + "}");
                case "filesFolder" when channel != null:
                    string folder = library + "/" + (string)channel.Attribute("folder");
                    return new Reply("{\"id\":" + Js(Store.Id("folder:" + folder)) + ",\"name\":" + Js((string)channel.Attribute("folder")) + ",\"webUrl\":" +
                                     Js(root + Uri.EscapeUriString("/sites/" + folder)) + "}");
                case "messages" when channel != null && method == "POST":
                    int id = channel.Elements("message").Count() + 1;
                    channel.Add(new XElement("message", new XAttribute("id", id), new XAttribute("from", me), new XAttribute("time", Store.Now), body));
                    Store.Changed();
                    return new Reply("{\"id\":\"" + id + "\",\"createdDateTime\":\"" + DateTime.UtcNow.ToString("o") + "\"}", 201);
            }
            return new Reply("{\"error\":{\"code\":\"NotFound\",\"message\":\"No such resource: " + call.Replace("\"", "") + "\"}}", 404);
        }

        // A document as a drive item of its site's drive, with the fields the client reads.
        private string RemoteItem(string root, XElement item)
        {
            string path = (string)item.Attribute("path");
            var file = new FileInfo(Store.Disk(path));
            Func<string, string> by = account => "{\"user\":{\"displayName\":" + Js((string)Store.User(account ?? "")?.Attribute("name") ?? account) + "}}";
            return "{\"id\":" + Js((string)item.Attribute("id")) + ",\"name\":" + Js(Store.Name(path)) + ",\"size\":" + file.Length + ",\"file\":{}," +
                   "\"webUrl\":" + Js(root + Uri.EscapeUriString("/sites/" + path)) + ",\"createdDateTime\":" + Js(file.CreationTimeUtc.ToString("yyyy-MM-ddTHH:mm:ssZ")) +
                   ",\"createdBy\":" + by((string)item.Attribute("author")) + ",\"lastModifiedDateTime\":" + Js(file.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ssZ")) +
                   ",\"lastModifiedBy\":" + by((string)item.Attribute("editor")) + ",\"sharepointIds\":{\"siteUrl\":" + Js(root + Uri.EscapeUriString("/sites/" + path.Split('/')[0])) +
                   ",\"listId\":" + Js(Store.Id("list:" + Store.LibraryOf(path))) + ",\"listItemUniqueId\":" + Js((string)item.Attribute("uid")) + "}}";
        }
    }
}
