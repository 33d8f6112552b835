using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

using Dialog = org.eclipse.jface.dialogs.Dialog;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Small dialog opened at a screen point for writing a short post: a title (with an optional
    /// icon), a speech-bubble label with the current text that turns into an editor when clicked
    /// (or an editor shown from the start), and OK/Cancel. On OK the typed text is kept for
    /// getText.
    /// </summary>
    public abstract class ComicsTextPostDialog : Dialog
    {
        private readonly Point _absoluteCoordinates;

        protected internal ComicsLabel _textToPost;

        protected internal StyledText _editor;

        private Label _warning;

        protected internal string _text;

        /// <summary>
        /// Makes sure the class is initialised before a dialog is built.
        /// </summary>
        public static void ClassInit()
        {
        }

        protected ComicsTextPostDialog(Shell shell, Point absoluteCoordinates) : base(shell)
        {
            _absoluteCoordinates = absoluteCoordinates;
        }

        protected internal abstract string getTitle();

        protected internal abstract Image getIcon();

        protected internal virtual string getBalloonTitle()
        {
            return null;
        }

        /// <summary>
        /// Whether the editor is shown at once instead of the speech bubble.
        /// </summary>
        protected internal virtual bool initTextVisible()
        {
            return false;
        }

        protected internal virtual string getInitText()
        {
            return "";
        }

        /// <summary>
        /// Longest text that can be posted; 0 for no limit.
        /// </summary>
        protected internal virtual int getPostTextMaxLength()
        {
            return 0;
        }

        protected internal virtual string getOkLabel()
        {
            return IDialogConstants.OK_LABEL;
        }

        public virtual string getText()
        {
            return _text;
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setText(getTitle());
        }

        protected internal override Point getInitialLocation(Point initialSize)
        {
            return _absoluteCoordinates ?? base.getInitialLocation(initialSize);
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite area = (Composite)base.createDialogArea(parent);
            Composite header = new Composite(area, SWT.NONE);
            header.setLayout(new GridLayout(2, false) { marginWidth = 0, marginHeight = 0 });
            header.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            Image icon = getIcon();
            if (icon != null)
                new Label(header, SWT.NONE).setImage(icon);
            Label title = new Label(header, SWT.NONE);
            title.setText(getTitle());
            title.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false, icon != null ? 1 : 2, 1));
            createText(area);
            return area;
        }

        /// <summary>
        /// The speech bubble with the current text and the editor that replaces it.
        /// </summary>
        protected internal virtual void createText(Composite parent)
        {
            _textToPost = new ComicsLabel(parent, SWT.NONE, JUIUtil.scale(10));
            _textToPost.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
            _textToPost.setFullText(getInitText());
            if (getBalloonTitle() != null)
                _textToPost.setToolTipText(getBalloonTitle());
            _textToPost.addMouseListener(new BubbleClickListener(this));

            _editor = new StyledText(parent, SWT.BORDER | SWT.MULTI | SWT.WRAP | SWT.V_SCROLL);
            GridData editorData = new GridData(SWT.FILL, SWT.FILL, true, true) { widthHint = JUIUtil.scale(300), heightHint = JUIUtil.scale(60) };
            _editor.setLayoutData(editorData);
            _editor.setText(getInitText() ?? "");
            _editor.addKeyListener(new EditorKeyListener(this));

            _warning = new Label(parent, SWT.WRAP);
            _warning.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));

            showEditor(initTextVisible());
        }

        private void showEditor(bool show)
        {
            _editor.setVisible(show);
            ((GridData)_editor.getLayoutData()).exclude = !show;
            _textToPost.setVisible(!show);
            ((GridData)_textToPost.getLayoutData()).exclude = show;
            if (show)
                _editor.setFocus();
            _editor.getParent().layout(true, true);
        }

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            createButton(parent, IDialogConstants.OK_ID, getOkLabel(), true);
            createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
            updateOkButton();
        }

        /// <summary>
        /// Called after each key in the editor (and, with no display set, when the bubble turns
        /// into the editor): checks the length against the limit.
        /// </summary>
        protected internal virtual void keyReleased(KeyEvent ke)
        {
            updateOkButton();
        }

        private void updateOkButton()
        {
            Button ok = getButton(IDialogConstants.OK_ID);
            if (ok == null || _editor == null)
                return;
            int max = getPostTextMaxLength();
            bool tooLong = max > 0 && _editor.getText().Length > max;
            _warning.setText(tooLong ? JTextUtil.format(DialogMessages.MessageTooLong, new object[] { java.lang.Integer.valueOf(max) }) : "");
            ok.setEnabled(!tooLong && _editor.getText().Trim().Length > 0);
        }

        /// <summary>
        /// Keeps the editor's text for getText.
        /// </summary>
        protected internal virtual void rememberText()
        {
            _text = _editor.getText();
        }

        protected internal override void okPressed()
        {
            rememberText();
            base.okPressed();
        }

        private sealed class BubbleClickListener : MouseAdapter
        {
            private readonly ComicsTextPostDialog _dialog;

            internal BubbleClickListener(ComicsTextPostDialog dialog)
            {
                _dialog = dialog;
            }

            public override void mouseDown(MouseEvent e)
            {
                _dialog.showEditor(true);
                Event @event = new Event();
                @event.widget = _dialog._editor;
                _dialog.keyReleased(new KeyEvent(@event));
            }
        }

        private sealed class EditorKeyListener : KeyAdapter
        {
            private readonly ComicsTextPostDialog _dialog;

            internal EditorKeyListener(ComicsTextPostDialog dialog)
            {
                _dialog = dialog;
            }

            public override void keyReleased(KeyEvent e)
            {
                _dialog.keyReleased(e);
            }
        }
    }
}
