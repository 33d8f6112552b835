// Stand-in for Microsoft.Office.Interop.Outlook.Explorer (the Outlook object model; Outlook is the host program).
// A main window: the items of the current folder in a list; picking items changes the Selection, dragging them gives
// them as files (DragData); a mail written in its reading pane is its inline response.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Explorer : _Explorer, ExplorerEvents_Event
    {
    }

    public class ExplorerClass : Explorer, IWin32Window
    {
        private readonly ApplicationClass _app;
        private MAPIFolder _folder;
        private object[] _selected = new object[0];
        private Attachment[] _attachments = new Attachment[0];
        private Form _form;
        private ListView _list;

        internal ExplorerClass(ApplicationClass app, MAPIFolder folder)
        {
            _app = app;
            _folder = folder;
        }

        event ExplorerEvents_CloseEventHandler ExplorerEvents_Event.Close { add => Closed += value; remove => Closed -= value; }
        private event ExplorerEvents_CloseEventHandler Closed;
        public event ExplorerEvents_SelectionChangeEventHandler SelectionChange;

        /// <summary>Switching the folder empties the selection.</summary>
        public MAPIFolder CurrentFolder
        {
            get => _folder;
            set { _folder = value; Fill(); Select(); }
        }

        public NameSpace Session => _app.Session;
        public Selection Selection => new SelectionClass(_selected);
        public AttachmentSelection AttachmentSelection => new AttachmentSelectionClass(_attachments, _selected.Length > 0 ? _selected[0] : null);
        public IntPtr Handle => Window.Handle;
        /// <summary>The mail the user writes in the reading pane (a reply, or a draft opened there); null while none.</summary>
        public object ActiveInlineResponse { get; private set; }
        internal bool IsOpen => _form != null && !_form.IsDisposed;

        internal Form Window
        {
            get
            {
                if (_form != null) return _form;
                _form = new Form { Text = "Outlook", Width = 1000, Height = 700 };
                _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
                _list.Columns.Add("Subject", 400);
                _list.Columns.Add("From", 200);
                _list.Columns.Add("Received", 160);
                _list.SelectedIndexChanged += (s, e) => Select(_list.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToArray());
                _list.ItemActivate += (s, e) => (_list.SelectedItems.Count > 0 ? _list.SelectedItems[0].Tag as OlItemClass : null)?.Display();
                _form.Controls.Add(_list);
                _form.Activated += (s, e) => _app.ActiveWindowObject = this;
                _form.FormClosed += (s, e) => OnClosed();
                Fill();
                return _form;
            }
        }

        private void Fill()
        {
            if (_list == null) return;
            _list.Items.Clear();
            foreach (OlItemClass item in _folder.Items)
                _list.Items.Add(new ListViewItem(new[] { item.Subject, item.SenderName, item.ReceivedTime == DateTime.MinValue ? "" : item.ReceivedTime.ToString("g") }) { Tag = item });
        }

        /// <summary>Host action: the user selects these items; raises SelectionChange.</summary>
        public void Select(params object[] items)
        {
            _selected = items;
            _attachments = new Attachment[0];
            SelectionChange?.Invoke();
        }

        /// <summary>Host action: the user drags the selected items out of the list; what Outlook hands to the system's drag.</summary>
        public System.Runtime.InteropServices.ComTypes.IDataObject DragSelection() => new DragData(_selected.Cast<OlItemClass>().ToArray());

        /// <summary>Host action: the user writes the mail in the reading pane; null: it is sent or discarded.</summary>
        public void WriteInline(MailItem mail) => ActiveInlineResponse = mail;

        /// <summary>Host action: the user selects attachments of the selected item in the reading pane.</summary>
        public void SelectAttachments(params Attachment[] attachments) => _attachments = attachments;

        public void Activate()
        {
            _app.ActiveWindowObject = this;
            if (IsOpen) _form.Activate();
        }

        /// <summary>Closes the window; raises Close.</summary>
        public void Close()
        {
            if (IsOpen) _form.Close();
            else OnClosed();
        }

        private void OnClosed()
        {
            if (!_app.ExplorerList.List.Contains(this)) return;
            Closed?.Invoke();
            _app.ExplorerList.List.Remove(this);
            if (_app.ActiveWindowObject == this) _app.ActiveWindowObject = null;
        }
    }
}
