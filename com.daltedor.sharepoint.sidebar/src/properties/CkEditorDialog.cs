/*
 * Hosts an HTML rich-text editor page in an embedded browser inside a modal JFace dialog and
 * passes the property text to and from it through JavaScript calls. The constructor resolves the
 * page path, and createDialogArea builds the browser and navigates to the page. Once the page
 * reports DOCUMENT_COMPLETED, the input text is pushed into the editor. OK and Cancel do not close
 * the dialog themselves: each asks the page for its content or its dirty flag. commandSync,
 * invoked with the page's reply, stores the result and only then runs the base OK or Cancel
 * handling. close then asks for confirmation before discarding unsaved edits.
 */
using System;

using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.contentlibrary;
using com.daltedor.license;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using com.daltedor.sharepoint.sidebar;

using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.swt.layout;
using org.eclipse.swt.browser;
using ikvm.extensions;
using java.util.logging;
using java.util;

namespace com.daltedor.sharepoint.sidebar.properties
{
    /// <summary>
    /// Implements the listener so the browser host can deliver the page's commands and replies to
    /// commandSync.
    /// </summary>
    public class CkEditorDialog : org.eclipse.jface.dialogs.Dialog, SendCommandOperationSync.Listener
    {
        private static Logger Log = Logger.getLogger((typeof(CkEditorDialog)).FullName);

        private const String CKEDITOR = "ckeditor_std";
        
        /// <summary>
        /// Names of JavaScript functions in the editor page; the reply to a call arrives as a
        /// command named after the function plus JS_RESPONSE, for example _getData_RESPONSE.
        /// </summary>
        private const String JS_FUNC_SET_DATA = "_setData";
        private const String JS_FUNC_GET_DATA = "_getData";
        private const String JS_FUNC_ISDIRTY = "_isDirty";
        private const String JS_RESPONSE = "_RESPONSE";
        private const String DOCUMENT_COMPLETED = "DOCUMENT_COMPLETED";

        private SideBarViewPart _sidebar;
        private BrowserHost _browserHost;
        private TightContainer _browserPanel;
        private String _ckEditorLocation;
        private String _propertyName;
        private String _input;
        private String _output;
        /// <summary>
        /// Set from the page's reply to _isDirty and read by close to decide whether to ask before
        /// discarding.
        /// </summary>
        private bool _isDirty;
        private bool _isEnhancedMode;
        private ContentSite _site;

        public CkEditorDialog(SideBarViewPart sidebar, Shell parent,  string propertyName, string input, bool isEnhancedMode, ContentSite site):base(parent)
        {
            _sidebar = sidebar;
            _propertyName = propertyName;
            _input = input;
            _isEnhancedMode = isEnhancedMode;
            _site = site;

            // isSupported reports whether this path was resolved; the log line is written only
            // when it was.
            _ckEditorLocation = JFileUtil.getAppPath(CKEDITOR, "editor.html");
            if (_ckEditorLocation != null) Log.fine(JTextUtil.format("Found {0} at {1}", CKEDITOR, _ckEditorLocation));
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite dialogArea = (Composite)base.createDialogArea(parent);

            GridLayout gl = new GridLayout(1, false);
            dialogArea.setLayout(gl);
            GridData gd = new GridData(SWT.FILL, SWT.FILL, true, true);
            gd.widthHint = JUIUtil.scale(640);
            gd.heightHint = JUIUtil.scale(540);
            dialogArea.setLayoutData(gd);
      
            CreateBrowserPanel(dialogArea);

            return dialogArea;
        }

        protected internal override void configureShell(Shell shell)
        {
            base.configureShell(shell);
            shell.setText(JTextUtil.format(PropertyMessages.PropertiesFormEditTooltip, this._propertyName));
        }

        protected internal override void okPressed()
        {
            Log.log(Level.FINE, "CkEditorDialog. okPressed - before JS_FUNC_GET_DATA");
            // Only asks the page for its content; the dialog closes later in commandSync when the
            // reply arrives, so getOutput stays null until then.
            _browserHost.invokeJavaScript(JS_FUNC_GET_DATA, true);
        }

        protected internal override void cancelPressed()
        {
            // Cancellation is likewise deferred until the page reports whether its content
            // changed.
            _browserHost.invokeJavaScript(JS_FUNC_ISDIRTY, true);
        }

        public virtual String getOutput()
        {
            return _output;
        }

        public virtual bool isSupported()
        {
            return _ckEditorLocation != null;
        }

        public override bool close()
        {
            
           bool result = true;

           // The return code is CANCEL only after base.cancelPressed, which commandSync calls
           // after updating _isDirty.
           if (this.getReturnCode() == Window.CANCEL)
            {
                if (this._isDirty)
                {
                    String[] buttons = { PropertyMessages.PropertiesFormDiscard,IDialogConstants.CANCEL_LABEL };

                    // Button index 1 is the Cancel label, so choosing it keeps the dialog open;
                    // Discard (index 0) lets it close.
                    if (JUIUtil.getMsgDialog(this.getShell().getText(), PropertyMessages.FullPropertiesVerifyBeforeCancel, buttons, 1, this.getShell()).open() == 1)
                    {
                        result = false;
                    }

                }
            
            }

           if (result)
            {
                result = base.close();
            }

           return result;
           
        }

        public virtual string commandSync(string commandName, string[] commandArgs)
        {
            String response = "";

            // Only the first argument is used, and it is empty when none is sent.
            String args = commandArgs.Length > 0 ? commandArgs[0] : "";
            Log.log(Level.FINE, "CkEditorDialog.command commandName: " + commandName + " args: " + args);

            if (DOCUMENT_COMPLETED.Equals(commandName))
            {
                // Sends the input text, the default locale's language code and the enhanced-mode
                // flag as the text true or false.
                _browserHost.invokeJavaScript(JS_FUNC_SET_DATA, false, this._input,Locale.getDefault().getLanguage(),java.lang.Boolean.toString(this._isEnhancedMode));
            }
                
            else if((JS_FUNC_GET_DATA + JS_RESPONSE).Equals(commandName))
            {
                this._output = args;
                // Base handling sets the OK return code and closes the dialog, so _output must
                // already hold the editor's content.
                base.okPressed();
            }

            if ((JS_FUNC_ISDIRTY + JS_RESPONSE).Equals(commandName))
            {
                // parseBoolean yields false for anything but true (ignoring case), so an empty
                // reply counts as unchanged.
                _isDirty = java.lang.Boolean.parseBoolean(args);
                base.cancelPressed();
            }

            return response;
        }     

        #region Browser Widget Handling

        private void CreateBrowserPanel(Composite parent)
        {
            TightContainer container = new TightContainer(parent, SWT.BORDER);
            container.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            container.setBackground(JUIUtil.getAppBackground());
            container.setBackgroundMode(SWT.INHERIT_FORCE);

            _browserPanel = new TightContainer(container, SWT.NONE);
            _browserPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            _browserPanel.setBackground(JUIUtil.getAppBackground());
            _browserPanel.setBackgroundMode(SWT.INHERIT_FORCE);

            _browserHost = new BrowserHost(_sidebar, _browserPanel, BrowserHostPlugins.BasicPlugin, this, false, true);
            // The editor page is a local file, so the browser is started with local file access
            // allowed.
            _browserHost.setExtraArgs("--allow-local-file-access");
            JUIUtil.ensureDisposed(_browserPanel, _browserHost);
            
            _browserHost.navigate(_ckEditorLocation,_site);          
        }
         #endregion

   }
}
