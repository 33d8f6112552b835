using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;

namespace Harmony.Tests.Engine
{
    // The sidebar's jobs' SharePoint: the stand-in server of stubs/SharePoint, started once on a scratch copy of its
    // sample folder (the site /sites/a, "Team A", with the libraries Docs, "Documents", and Shared Documents, the team
    // Sales' drive). It records every request; a test may answer first with a reply of its own where it checks a fault
    // the server never gives (a SOAP fault, throttling) or a server that is not SharePoint (K2).
    internal sealed class FakeSharePointSite : SharePoint.Server
    {
        internal static readonly FakeSharePointSite Instance = Launch();

        private readonly List<Request> _requests = new List<Request>();
        private Func<Request, Reply> _reply = r => null;
        internal readonly string Folder;
        internal readonly string Root;
        // The same server by the name localhost: the Microsoft 365 tenant's Graph and sign-in services (their host must
        // not be that of the sites), with the tenant's application id.
        internal readonly string LocalhostRoot;
        internal const string TenantClientId = "0d0c0b0a-0000-4000-8000-000000000012";

        private FakeSharePointSite(string folder, int port) : base(folder, port)
        {
            Folder = folder;
            Root = "http://127.0.0.1:" + port + "/";
            LocalhostRoot = "http://localhost:" + port;
        }

        private static FakeSharePointSite Launch()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string folder = Path.Combine(Path.GetTempPath(), "sharepoint-" + Guid.NewGuid().ToString("N"));
            copy(Path.Combine(Path.GetDirectoryName(typeof(FakeSharePointSite).Assembly.Location), "sample"), folder);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(folder, true);
            var site = new FakeSharePointSite(folder, port);
            site.Start();
            return site;
        }

        private static void copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        internal string Site => Root + "sites/a";

        // The sidebar's configuration of the site (Windows sign-in, so no password is asked for).
        internal ISiteConfiguration Config() =>
            SiteConfiguration.createSyncedSiteConfiguration("Team A", Site, false, ISiteConfiguration.ePreviewStatus.Default, false, null, false, true);

        // An item of the site as the sidebar makes it from an address (a.docx is a DocumentItem).
        internal ViewItem Item(string path) => SiteHelper.createViewItemFromUrl(Config(), Site + path);

        // A file or folder of the site on the server's disk, e.g. Disk("/Docs/a.docx").
        internal string Disk(string path) => Path.Combine(Folder, "a" + path.Replace('/', Path.DirectorySeparatorChar));

        // The server's data file, and what it keeps of an item of the site.
        internal XElement Data()
        {
            lock (Gate) return XDocument.Load(Path.Combine(Folder, "state.xml")).Root;
        }

        internal XElement Kept(string path) => Data().Elements("item").Single(i => (string)i.Attribute("path") == "a" + path);

        // Puts the server's data back as a test found it (Data()), but for the items first seen since that are still there:
        // they keep the ids they were given (as the next id and the change number go on).
        internal void Restore(XElement found)
        {
            lock (Gate)
            {
                XElement[] seen = Store.State.Elements("item").Where(i => Store.Find((string)i.Attribute("path")) == (string)i.Attribute("path") &&
                                                                          found.Elements("item").All(f => (string)f.Attribute("path") != (string)i.Attribute("path"))).ToArray();
                Store.State.ReplaceNodes(found.Nodes(), seen);
                Store.Changed();
            }
        }

        // Starts a test: forgets the earlier requests and answers first with the given function (null = the server).
        internal void Answer(Func<Request, string> reply) => AnswerWith(r => reply(r) is string body ? new Reply(body) : null);

        // The same with a reply of its own (e.g. a status the server never gives).
        internal void AnswerWith(Func<Request, Reply> reply)
        {
            lock (_requests) _requests.Clear();
            _reply = reply;
        }

        internal Request[] Taken()
        {
            lock (_requests) return _requests.ToArray();
        }

        protected override Reply Answer(Request r)
        {
            lock (_requests) _requests.Add(r);
            return _reply(r) ?? base.Answer(r);
        }
    }
}
