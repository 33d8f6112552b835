/*
 * Decides whether a hide-window request may go ahead and replies 0 if hiding is allowed or 1 if it
 * is refused. The constructor parses the three request flags and picks a dialog handler. run then
 * consults the sidebar model's onOperationStart and onOperationEnd with operation codes and that
 * handler, and clears _allowHide when hiding must wait. respond reports whatever _allowHide holds
 * when it is called, so the reply reflects run only if run has already finished.
 */
using System;
using ikvm.runtime;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.dialogs;

namespace com.daltedor.sharepoint.sidebar.messaging
{
    public class HideWindowMessageOperation : MessageOperation
    {
        private static readonly Logger Log = Logger.getLogger(typeof(HideWindowMessageOperation).FullName);

        private SideBarViewPart _sidebar;

        private bool _completed;

        private bool _tryCloseFullProperties;

        private bool _allowHide;

        private IDialogHandler _dialogHandler;

        /// <summary>
        /// The default handler never shows properties. A refused 4096 start keeps the window open.
        /// </summary>
        private bool shouldShowProperties()
        {
            if (_dialogHandler == DialogHandler.Default)
            {
                return false;
            }
            // onOperationStart is called here for its answer as well as any effect it has on the
            // model, so it runs even when the later checks would decide the result.
            if (!_sidebar.getModel().onOperationStart(4096, _dialogHandler))
            {
                return true;
            }
            PropertiesChangeHandler propChangeHandler = _sidebar.getPropChangeHandler();
            // A missing change handler means properties are not shown. Otherwise they are shown if
            // the upload configuration opens them on every upload or the handler reports items not
            // valid for check-in.
            if (propChangeHandler != null && (UploadConfiguration.getUploadConfiguration().getOpenPropertiesWindowEveryUpload() || propChangeHandler.hasNotValidForCheckin()))
            {
                return true;
            }
            return false;
        }





        /// <summary>
        /// Parameters are the completed flag, the dialog handler code and the
        /// try-close-full-properties flag. Any code other than "1" or "2" maps to the default handler.
        /// </summary>
        public HideWindowMessageOperation(SideBarViewPart sidebar, IMessage message)
            : base(sidebar, message, 3, 0)
        {
            _completed = JTextUtil.isTrue(this.getParam(0));
            string dialogType = this.getParam(1);
            _tryCloseFullProperties = JTextUtil.isTrue(this.getParam(2));
            // "1" selects Attachments and "2" selects EMailMessage.
            if (dialogType.Equals("1"))
            {
                _dialogHandler = DialogHandler.Attachments;
            }
            else
            {
                if (dialogType.Equals("2"))
                {
                    _dialogHandler = DialogHandler.EMailMessage;
                }
                else
                {
                    _dialogHandler = DialogHandler.Default;
                }
            }
            _sidebar = sidebar;
            // Starts true so that run only has to clear it.
            _allowHide = true;
        }

        protected internal override bool onStart()
        {
            return true;
        }

        public override void respond(System.Exception e, bool isCanceled)
        {
            // isCanceled is not consulted, and a logged exception does not change the 0 or 1
            // reply.
            int operationNoChange;
            if (_allowHide)
            {
                operationNoChange = 0;
            }
            else
            {
                operationNoChange = 1;
            }
            replySuccess(operationNoChange);
            if (e != null)
            {
                Log.log(Level.SEVERE, "Exception during hide window message operation", e);
            }
        }

        protected internal override void run()
        {
            // Completed requests skip the properties check entirely.
            if (!_completed && shouldShowProperties())
            {
                _allowHide = false;
                return;
            }
            // The preview is closed even when the model later refuses the hide.
            DocumentPreview.close(_sidebar);
            if (_tryCloseFullProperties)
            {
                // Overwrites the initial true, so a refusal here also skips the code 16 steps.
                _allowHide = _sidebar.getModel().onOperationStart(8192, _dialogHandler);
            }
            if (_allowHide)
            {
                int num = 16;
                // Completed requests end operation 16 instead of starting it and keep _allowHide
                // true. For example, completed with no full-properties close closes the preview,
                // ends 16 and replies 0.
                if (_completed)
                {
                    _sidebar.getModel().onOperationEnd(num, null, _dialogHandler);
                    return;
                }
                // For requests that are not completed, the model's answer to starting operation 16
                // decides the reply.
                _allowHide = _sidebar.getModel().onOperationStart(num, _dialogHandler);
            }
        }
    }
}
