// Stand-in for Microsoft.Office.Interop.Outlook.Application (the Outlook object model; Outlook is the host program).
// ApplicationClass is the host itself: it owns the in-memory mailbox, the explorer and inspector windows, the
// COM add-ins, and starts an add-in the way Outlook does (OnConnection, its ribbon's onLoad, CTPFactoryAvailable,
// OnStartupComplete).
using System;
using System.Linq;
using Extensibility;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Application : _Application, ApplicationEvents_11_Event
    {
    }

    public class ApplicationClass : Application
    {
        private readonly NameSpaceClass _session;
        private readonly ExplorersClass _explorers = new ExplorersClass();
        private readonly InspectorsClass _inspectors = new InspectorsClass();
        private readonly COMAddInsClass _addIns = new COMAddInsClass();
        private readonly LanguageSettingsClass _language = new LanguageSettingsClass();

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler AttachmentContextMenuDisplay;
        public event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;

        /// <summary>Starts Outlook on a fresh mailbox of the given user (by default the logged-on user), kept on Exchange or not.</summary>
        public ApplicationClass(string userName = null, string smtpAddress = null, bool exchange = false)
        {
            userName = userName ?? Environment.UserName;
            smtpAddress = smtpAddress ?? userName.Replace(' ', '.').ToLowerInvariant() + "@" + Environment.MachineName.ToLowerInvariant() + ".local";
            _session = new NameSpaceClass(this, userName, smtpAddress, exchange);
        }

        public Application Application => this;
        public string Version { get; set; } = "16.0.0.0";
        public NameSpace Session => _session;
        public Explorers Explorers => _explorers;
        public Inspectors Inspectors => _inspectors;
        public COMAddIns COMAddIns => _addIns;
        public LanguageSettings LanguageSettings => _language;
        /// <summary>The ribbon of the main windows, which add-ins get through their customUI's onLoad callback.</summary>
        public RibbonUIClass Ribbon { get; } = new RibbonUIClass();
        internal InspectorsClass InspectorList => _inspectors;
        internal ExplorersClass ExplorerList => _explorers;

        public NameSpace GetNamespace(string Type) => Type == "MAPI" ? _session : throw new ArgumentException("Unknown namespace " + Type);

        public object CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olMailItem: return new MailItemClass(_session);
                case OlItemType.olAppointmentItem: return new AppointmentItemClass(_session);
                default: throw new ArgumentException("Unsupported item type " + ItemType);
            }
        }

        /// <summary>The window the user last activated: an Explorer or an Inspector.</summary>
        public object ActiveWindow() => ActiveWindowObject ?? ActiveExplorer();

        public Explorer ActiveExplorer() => ActiveWindowObject as Explorer ?? LastExplorer ?? (_explorers.Count > 0 ? _explorers[1] : null);
        public Inspector ActiveInspector() => ActiveWindowObject as Inspector ?? (_inspectors.Count > 0 ? _inspectors[_inspectors.Count] : null);

        internal object ActiveWindowObject
        {
            get => _active;
            set { _active = value; if (value is Explorer e) LastExplorer = e; else if (value == null && !_explorers.List.Contains(LastExplorer)) LastExplorer = null; }
        }
        private object _active;
        private Explorer LastExplorer { get; set; }

        /// <summary>Opens a main window on the folder (the Inbox by default) and raises NewExplorer.</summary>
        public Explorer OpenExplorer(MAPIFolder folder = null)
        {
            var explorer = new ExplorerClass(this, folder ?? _session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            _explorers.Open(explorer);
            return explorer;
        }

        /// <summary>Loads an add-in as Outlook does at start-up and registers it in COMAddIns.</summary>
        public COMAddIn ConnectAddIn(object addIn, string progId, string guid, ext_ConnectMode mode = ext_ConnectMode.ext_cm_Startup)
        {
            var entry = _addIns.Register(this, addIn, progId, guid);
            Array custom = new object[0];
            ((IDTExtensibility2)addIn).OnConnection(this, mode, entry, ref custom);
            entry.SetConnected(true);
            if (addIn is IRibbonExtensibility extensibility) LoadRibbon(addIn, extensibility.GetCustomUI("Microsoft.Outlook.Explorer"));
            if (addIn is ICustomTaskPaneConsumer consumer) consumer.CTPFactoryAvailable(new CTPFactoryClass(() => ActiveWindow() as System.Windows.Forms.IWin32Window));
            ((IDTExtensibility2)addIn).OnStartupComplete(ref custom);
            return entry;
        }

        /// <summary>
        /// Runs a window operation on Outlook's UI thread (the thread of its main window), as COM hands calls made on
        /// other threads to Outlook's thread.
        /// </summary>
        internal void OnUiThread(Action action)
        {
            var ui = _explorers.List.OfType<ExplorerClass>().Where(e => e.IsOpen).Select(e => e.Window).FirstOrDefault();
            if (ui != null && ui.InvokeRequired) ui.Invoke(action);
            else action();
        }

        /// <summary>Hands the add-in its ribbon through the callback its customUI names (onLoad).</summary>
        private void LoadRibbon(object addIn, string customUI)
        {
            string onLoad = System.Text.RegularExpressions.Regex.Match(customUI ?? "", "onLoad=\"([^\"]+)\"").Groups[1].Value;
            if (onLoad.Length > 0) addIn.GetType().GetMethod(onLoad).Invoke(addIn, new object[] { Ribbon });
        }

        /// <summary>Closes every window and disconnects the add-ins, as when the user quits Outlook.</summary>
        public void Quit()
        {
            foreach (Inspector i in _inspectors) i.Close(OlInspectorClose.olPromptForSave);
            foreach (Explorer e in _explorers) e.Close();
            _addIns.DisconnectAll(ext_DisconnectMode.ext_dm_HostShutdown);
        }

        /// <summary>Raises ItemSend; true when no handler cancelled the send.</summary>
        internal bool OnItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }
    }
}
