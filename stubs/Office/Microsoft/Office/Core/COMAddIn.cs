// Stand-in for Microsoft.Office.Core.COMAddIn (the Office shared object model; Office is the host program).
// A registered add-in; setting Connect loads or unloads it.
using System;
using Extensibility;

namespace Microsoft.Office.Core
{
    public interface COMAddIn
    {
        string ProgId { get; }
        string Guid { get; }
        bool Connect { get; set; }
    }

    public class COMAddInClass : COMAddIn
    {
        private readonly object _host;
        private readonly object _addIn;
        private bool _connected;

        internal COMAddInClass(object host, object addIn, string progId, string guid)
        {
            _host = host;
            _addIn = addIn;
            ProgId = progId;
            Guid = guid;
        }

        public string ProgId { get; }
        public string Guid { get; }

        /// <summary>Connecting calls the add-in's OnConnection; disconnecting its OnDisconnection (as closed by the user).</summary>
        public bool Connect
        {
            get => _connected;
            set
            {
                if (value == _connected) return;
                Array custom = new object[0];
                if (value) ((IDTExtensibility2)_addIn).OnConnection(_host, ext_ConnectMode.ext_cm_AfterStartup, this, ref custom);
                else ((IDTExtensibility2)_addIn).OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
                _connected = value;
            }
        }

        internal void SetConnected(bool connected) => _connected = connected;

        internal void Disconnect(ext_DisconnectMode mode)
        {
            if (!_connected) return;
            Array custom = new object[0];
            ((IDTExtensibility2)_addIn).OnBeginShutdown(ref custom);
            ((IDTExtensibility2)_addIn).OnDisconnection(mode, ref custom);
            _connected = false;
        }
    }
}
