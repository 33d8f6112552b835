/*
 * Wraps an incoming IMessage in a sidebar operation and makes sure the message gets a reply when
 * the operation is canceled, fails or ends, unless a reply was already sent. The constructor
 * installs a MessageOperationEventHandler. Its lifecycle callbacks check isReplied and route
 * through respond, which turns cancellation or a null error into replySuccess with getDefaultValue
 * and any other error into replyError with the exception's message. Subclasses read command
 * arguments through getParam and paramExists, and reply with the replySuccess and replyError
 * overloads, which turn values into strings and join several parts with IMessage.SeparatorStr.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using java.lang;
using ikvm.runtime;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.operations;
using JavaThrowable = global::java.lang.Throwable;
using EclipseOperationCanceledException = global::org.eclipse.core.runtime.OperationCanceledException;
namespace com.daltedor.sharepoint.sidebar.messaging
{
    public abstract partial class MessageOperation : SidebarOperation
    {
        static MessageOperation()
        {
            // The logger is named after the class's full Java name, and the nested handler reaches
            // it through _Log.
            Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<MessageOperation>.Value.getName());
        }

        private static global::java.util.logging.Logger Log;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static global::org.eclipse.swt.widgets.Shell createEmbeddedShell(global::org.eclipse.swt.@internal.LONG handle)
        {
            // Binds an SWT shell to an existing native window handle on the default display; the
            // string overload parses the handle with ExtLONG.parseLONG first.
            return new EmbeddedShell(Display.getDefault(), handle);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static global::org.eclipse.swt.widgets.Shell createEmbeddedShell(string handle)
        {
            return createEmbeddedShell(ExtLONG.parseLONG(handle));
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static global::java.util.logging.Logger _Log()
        {
            return Log;
        }

        [Modifiers(Modifiers.Protected | Modifiers.Final)]
        protected internal IMessage _message { get; private set; }

        /// <summary>
        /// Uses an empty operation name and leaves the UI enabled (disableUI false).
        /// </summary>
        protected internal MessageOperation(SideBarViewPart sidebar, IMessage message, int paramsNum, int operationType) : this("", sidebar, message, paramsNum, operationType, false) { }

        /// <summary>
        /// Uses operation type 0.
        /// </summary>
        protected internal MessageOperation(SideBarViewPart sidebar, IMessage message, int paramsNum) : this(sidebar, message, paramsNum, 0) { }

        /// <summary>
        /// paramsNum is the number of parameters the command carries; getParam tolerates fewer.
        /// </summary>
        protected internal MessageOperation(string name, SideBarViewPart sidebar, IMessage message, int paramsNum, int operationType, bool disableUI) : base(name, sidebar, operationType, disableUI)
        {
            _message = message;
            // An override of createEventHandler runs here, before any subclass constructor body,
            // so it can rely on _message but not on fields that a subclass constructor assigns.
            setOperationHandler(createEventHandler());
        }

        public virtual IMessage getMessage()
        {
            return _message;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static void ClassInit()
        {
        }

        protected internal virtual OperationEventHandler createEventHandler()
        {
            return new MessageOperationEventHandler(this, _message);
        }

        public virtual void respond(global::System.Exception e, bool isCanceled)
        {
            // Cancellation counts as success, so a canceled command still replies with
            // getDefaultValue, which is "" unless overridden.
            if (isCanceled || (e == null)) replySuccess(getDefaultValue());
            else replyError(JavaThrowable.instancehelper_getMessage(e));
        }

        protected internal virtual string getDefaultValue()
        {
            return "";
        }

        public void replySuccess(params string[] messageAndArgs)
        {
            // The parts are joined with the separator, so replySuccess("a", "b") sends "a", then
            // SeparatorStr, then "b".
            _message.replySuccess(JTextUtil.join(IMessage.SeparatorStr, (object[])messageAndArgs));
        }

        public void replySuccess()
        {
            _message.replySuccess();
        }

        public void replySuccess(bool val)
        {
            // Booleans are sent in lower case, for example "true" or "false".
            _message.replySuccess(JTextUtil.toLower(global::java.lang.String.valueOf(val)));
        }

        public void replySuccess(int val)
        {
            _message.replySuccess(global::java.lang.String.valueOf(val));
        }

        public void replySuccess(long val)
        {
            _message.replySuccess(global::java.lang.String.valueOf(val));
        }

        public void replySuccess(string message)
        {
            _message.replySuccess(message);
        }

        public void replyError(params string[] errorMessageAndArgs)
        {
            _message.replyError(JTextUtil.join(IMessage.SeparatorStr, (object[])errorMessageAndArgs));
        }

        public void replyError(string errorMessage)
        {
            _message.replyError(errorMessage);
        }

        protected internal static string getParam(IMessage msg, int n)
        {
            // Out-of-range indexes and a null message both yield "", so with two params
            // getParam(msg, 2) returns "" rather than throwing.
            return ((msg != null) && (msg.getParams().Length > n)) ? msg.getParams()[n] : "";
        }

        protected internal static bool paramExists(IMessage msg, int n)
        {
            // Reports false both for a missing parameter and for one that is present but empty.
            return JTextUtil.notEmpty(MessageOperation.getParam(msg, n));
        }

        protected internal virtual string getParam(int n)
        {
            return getParam(_message, n);
        }

        protected internal virtual bool paramExists(int n)
        {
            return paramExists(_message, n);
        }

        protected internal override void onUIError(global::System.Exception e) { }

        [InnerClass(null, Modifiers.Protected | Modifiers.Static)]
        public class MessageOperationEventHandler : OperationEventHandler.Adapter
        {
            public MessageOperationEventHandler(MessageOperation msgHandler, IMessage msg)
            {
                this._msg = msg;
                this._msgOp = msgHandler;
            }

            protected internal virtual DialogHandler getDialogHandler()
            {
                // Embedded windows use the default dialog handler; otherwise dialogs are
                // reparented to the sidebar's dialogs shell through a handler that also holds the
                // message.
                if (JUIUtil.EMBEDDED_WINDOW) return DialogHandler.Default;
                return new ReparentDialogHandler(_msg, _msgOp.getSidebar().getDialogsShell());
            }

			public override void onStart(global::com.daltedor.common.OperationBase op)
			{
				// The dialog handler is set only while the message is unreplied and only on
				// SidebarOperation instances.
				if (!_msg.isReplied() && (op is SidebarOperation)) ((SidebarOperation)op).setDialogHandler(getDialogHandler());
				base.onStart(op);
			}

            public override bool onCancel(global::com.daltedor.common.OperationBase op, EclipseOperationCanceledException e)
            {
                // An unreplied cancel is answered as success and handled here by returning true
                // without calling the base; once a reply exists, the base decides.
                if (!_msg.isReplied()) _msgOp.respond(e, true);
                else return base.onCancel(op, e);
                return true;
            }

            public override bool onError(global::com.daltedor.common.OperationBase op, global::System.Exception e)
            {
                // The failure is logged before the reply, so it is recorded even when the message
                // was already answered.
                if (e != null) _Log().log(global::java.util.logging.Level.SEVERE, "Message handling failed.", e);
                if (!_msg.isReplied()) _msgOp.respond(e, false);
				else return base.onError(op, e);
				return true;
            }

            public override void onEnd(global::com.daltedor.common.OperationBase op)
            {
                // Only the last operation in a chain, the one with no next operation, sends the
                // fallback reply, passing its own cancel flag and no error.
                if ((op.getNextOperation() == null) && !_msg.isReplied()) _msgOp.respond(null, op.isCanceled());
                base.onEnd(op);
            }

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private IMessage _msg;
            private MessageOperation _msgOp;
        }
    }
}
