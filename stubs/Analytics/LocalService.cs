// The HTTP side of the analytics services' stand-ins (StatusServer, MixpanelServer): a server on a free port of this
// machine that keeps what each post carries and answers it with the service's reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Analytics
{
    public abstract class LocalService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _received = new List<string>();
        private readonly string _reply;

        protected LocalService(string path, string reply)
        {
            _reply = reply;
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + path;
            port.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _listener.BeginGetContext(Answer, null);
        }

        public string Url { get; }

        /// <summary>What the posts carried so far, in their order.</summary>
        public string[] Received { get { lock (_received) return _received.ToArray(); } }

        /// <summary>What a post's body carries.</summary>
        protected virtual string Read(string body) => body;

        private void Answer(IAsyncResult result)
        {
            HttpListenerContext context;
            try { context = _listener.EndGetContext(result); } catch (Exception) { return; }
            _listener.BeginGetContext(Answer, null);
            using (var body = new StreamReader(context.Request.InputStream))
            {
                string received = Read(body.ReadToEnd());
                lock (_received) _received.Add(received);
            }
            byte[] reply = Encoding.UTF8.GetBytes(_reply);
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        public void Dispose() => _listener.Close();
    }
}
