/*
 * Base class for UI operations that show an error dialog when they fail and then tell registered
 * listeners. The constructor creates a private dispatcher tied to this operation. onUIStart asks
 * the subclass for a shell and stores it. onUIError later combines the subclass's failure text
 * with exception details, opens the dialog on that stored shell and fires OperationFailed through
 * the dispatcher. Subclasses supply the shell and the failure text, and may override the title,
 * the details text and how the dialog opens.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.social.actions.events;
using com.daltedor.utils;
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.operations
{
    [SourceFile("NotifyingOperation.java")]
    public abstract class NotifyingOperation : UIOperationBase
    {
        /// <summary>
        /// Dispatcher that turns a bare event type into an OperationEvent whose source is the
        /// owning operation, so listeners can tell which operation raised it.
        /// </summary>
        [SourceFile("NotifyingOperation.java")]
        [InnerClass(null, Modifiers.Private)]
        [Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/social/actions/events/OperationEvent;Lcom/daltedor/sharepoint/sidebar/social/actions/events/IOperationListener;>;")]
        internal class OperationDispatcher : EventDispatcher
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal NotifyingOperation owner;

            [LineNumberTable(new byte[]
            {
                159,
                135,
                98,
                117
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal virtual void fireEvent(OperationEventType eventType)
            {
                base.fireEvent(new OperationEvent(eventType, this.owner));
            }

            [LineNumberTable(25)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal OperationDispatcher(NotifyingOperation operation)
            {
                this.owner = operation;
            }
        }

        private NotifyingOperation.OperationDispatcher _dispatcher;

        /// <summary>
        /// Parent shell for the failure dialog, set by onUIStart or initSidebarShell; it stays null
        /// until one of them runs, and in that case onUIError passes null on to the dialog.
        /// </summary>
        private Shell _shell;

        protected internal abstract Shell initShell();

        /// <summary>
        /// Subclass-specific first part of the error text, which onUIError combines with the
        /// exception details through addErrorDetails.
        /// </summary>
        protected internal abstract string getFailureMessage();

        [LineNumberTable(new byte[]
        {
            159,
            132,
            66,
            111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addOperationListener(IOperationListener listener)
        {
            _dispatcher.addListener(listener);
        }

        /// <summary>
        /// Combines the failure text with the details from getErrorDetailsMessage via
        /// JTextUtil.getMoreDetails, passing the details first and the message second.
        /// </summary>
        [LineNumberTable(70)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string addErrorDetails(Exception e, string message)
        {
            return JTextUtil.getMoreDetails(getErrorDetailsMessage(e), message);
        }

        [LineNumberTable(65)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string getFailureDialogTitle()
        {
            return Messages.NotifyingOperation_OperationFailed;
        }

        [LineNumberTable(new byte[]
        {
            159,
            127,
            66,
            107
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void openFailureDialog(string title, string message, Shell shell)
        {
            JUIUtil.openErrorMessageBox(title, message, shell);
        }

        [LineNumberTable(new byte[]
        {
            159,
            121,
            130,
            111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void fireEvent(OperationEventType eventType)
        {
            this._dispatcher.fireEvent(eventType);
        }

        /// <summary>
        /// Defaults to the exception's own message, which may be null; subclasses can override this
        /// to change what the dialog shows as details.
        /// </summary>
        [LineNumberTable(81)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string getErrorDetailsMessage(Exception e)
        {
            return java.lang.Throwable.instancehelper_getMessage(e);
        }

        [LineNumberTable(new byte[]
        {
            159,
            137,
            98,
            106,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotifyingOperation(string name)
            : base(name)
        {
            this._dispatcher = new NotifyingOperation.OperationDispatcher(this);
        }

        [LineNumberTable(35)]
        protected internal virtual Shell getShell()
        {
            return _shell;
        }

        /// <summary>
        /// Captures the shell from the subclass before the work runs, so that a later onUIError has
        /// a parent for its dialog; it returns true in every case.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            131,
            98,
            109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool onUIStart()
        {
            _shell = initShell();
            return true;
        }

        [LineNumberTable(new byte[]
        {
            159,
            130,
            162,
            104,
            138,
            116,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onUIError(Exception e)
        {
            // The steps run in this order: build the text, open the dialog, then fire
            // OperationFailed, so listeners are notified only after openFailureDialog returns.
            string message = getFailureMessage();
            message = addErrorDetails(e, message);
            openFailureDialog(getFailureDialogTitle(), message, _shell);
            fireEvent(OperationEventType.OperationFailed);
        }

        [LineNumberTable(new byte[]
        {
            159,
            124,
            162,
            114
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string getCauseErrorMessage(Exception e)
        {
            // Looks up the entry stored under the key ErrorMessage on the exception's cause, not
            // on the exception itself.
            object errorMessage =
                ExceptionUtils.GetExceptionData(java.lang.Throwable.instancehelper_getCause(e),
                                                                "ErrorMessage");
            // Yields null when no such entry exists; an entry that is not a string makes the cast
            // throw InvalidCastException.
            return ((errorMessage == null) ? null : ((string)errorMessage));
        }

        /// <summary>
        /// Lets the caller supply the shell directly; a later onUIStart call overwrites it with the
        /// result of initShell.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            120,
            162,
            104
        })]
        protected internal virtual void initSidebarShell(Shell shell)
        {
            _shell = shell;
        }
    }
}
