// Stand-in for Microsoft.Office.Interop.Outlook.Inspector (the Outlook object model; Outlook is the host program).
// The window of one item: its fields and its body, which the Word editor (WordEditor) edits.
using System;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Inspector : _Inspector, InspectorEvents_Event
    {
    }

    public class InspectorClass : Inspector, IWin32Window
    {
        private readonly ApplicationClass _app;
        private readonly OlItemClass _item;
        private Microsoft.Office.Interop.Word.DocumentClass _editor;
        private Attachment[] _attachments = new Attachment[0];
        private Form _form;
        private bool _closing;

        internal InspectorClass(ApplicationClass app, OlItemClass item)
        {
            _app = app;
            _item = item;
        }

        event InspectorEvents_CloseEventHandler InspectorEvents_Event.Close { add => Closed += value; remove => Closed -= value; }
        private event InspectorEvents_CloseEventHandler Closed;

        public NameSpace Session => _app.Session;
        public object CurrentItem => _item;
        public object WordEditor => _editor ?? (_editor = new Microsoft.Office.Interop.Word.DocumentClass(_item));
        public AttachmentSelection AttachmentSelection => new AttachmentSelectionClass(_attachments, _item);
        /// <summary>The window's handle; none while it is not open.</summary>
        public IntPtr Handle => IsOpen ? _form.Handle : IntPtr.Zero;
        internal bool IsOpen => _form != null && !_form.IsDisposed;

        internal Form Window
        {
            get
            {
                if (_form != null) return _form;
                _form = new Form { Text = _item.Subject, Width = 800, Height = 600 };
                var body = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, Text = _item.Body };
                body.Leave += (s, e) => { if (body.Text != _item.Body) _item.Body = body.Text; };
                var to = new Label { Dock = DockStyle.Top, Text = "To: " + _item.To + "    Subject: " + _item.Subject };
                _form.Controls.AddRange(new Control[] { body, to });
                _form.Activated += (s, e) => _app.ActiveWindowObject = this;
                _form.FormClosing += (s, e) => e.Cancel = !_closing && _item.CloseCancelled();
                _form.FormClosed += (s, e) => OnClosed();
                return _form;
            }
        }

        /// <summary>Host action: the user selects attachments in the item window.</summary>
        public void SelectAttachments(params Attachment[] attachments) => _attachments = attachments;

        public void Activate()
        {
            _app.ActiveWindowObject = this;
            if (IsOpen) _form.Activate();
        }

        /// <summary>Closes the item window, as the item's Close does.</summary>
        public void Close(OlInspectorClose SaveMode) => _item.Close(SaveMode);

        /// <summary>Closes the window once the item's Close was raised (and not cancelled).</summary>
        internal void CloseWindow()
        {
            _closing = true;
            if (IsOpen) _form.Close();
            else OnClosed();
            _closing = false;
        }

        private void OnClosed()
        {
            if (!_app.InspectorList.List.Contains(this)) return;
            Closed?.Invoke();
            _app.InspectorList.List.Remove(this);
            if (_app.ActiveWindowObject == this) _app.ActiveWindowObject = null;
            _form = null;
            _editor = null;
        }
    }
}
