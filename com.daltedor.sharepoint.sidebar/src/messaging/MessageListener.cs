/*
 * Routes incoming messages by command name to handlers kept in a map, and builds outgoing message
 * strings joined by a separator character. Operation classes are built for each message from the
 * current sidebar and the message, then started. Direct message classes yield an IDirectMessage,
 * and the result of its Handle becomes the success reply; classes carrying AsyncOnMessage run that
 * work in a scheduled job instead of on the caller's thread. Both paths go through replyIfErr,
 * which logs a failure and sends an error reply unless a reply was already sent. Handlers read
 * whatever sidebar is set at the moment they build an instance, so it may be null if setSidebar
 * has not been called.
 */
using System;
using java.lang;
using java.util;
using java.util.logging;

using com.daltedor.common;
using com.daltedor.utils;
using com.daltedor.common.messages;
using com.daltedor.obvaro.bridge.outlook;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.messaging {
    public abstract partial class MessageListener : DisposableBase, ISidebarMessageBridge, ICommonMessageListener {
        /// <summary>
        /// Shared by all instances and assigned once in the static constructor, keyed by the class
        /// name.
        /// </summary>
        private static Logger Log;
        /// <summary>
        /// Created in the constructor; setSidebar adds further sources to it, and getProperties
        /// returns this same object rather than a copy.
        /// </summary>
        private IProperties _properties;
        /// <summary>
        /// Maps a command name to its handler; put overwrites, so registering a second handler
        /// under the same name replaces the first.
        /// </summary>
        private Map _namedEventHandlers;
        private SideBarViewPart _sidebar;

        public abstract void startListening();
        public abstract void startMainListener();
        public abstract string getListenerId();
        public abstract string sendToOutlook(string msg, params object[] arguments);

        public virtual void setSidebar(SideBarViewPart sidebar) {
            _sidebar = sidebar;
            // Passing null only clears the reference; otherwise the properties of the sidebar's
            // own message listener become an extra source of this listener's property bag.
            if (sidebar != null) {
                _properties.addPropertySource(_sidebar.getMessageListener().getProperties());
            }
        }

        /// <summary>
        /// The operation class needs a public constructor taking a SideBarViewPart and an IMessage;
        /// if the lookup fails, the error is logged and nothing is registered.
        /// </summary>
        public virtual void registerMessageHandler(string messageName, Class handler) {
            try {
                registerMessageHandler((NamedMessageHandler) new MessageOperationHandler(messageName, handler, this));
            }
            catch (SecurityException e) {
                Log.log(Level.SEVERE, "Message handler registration failed.", (Throwable) e);
            }
            catch (NoSuchMethodException m) {
                Log.log(Level.SEVERE, "Message handler registration failed.", (Throwable) m);
            }
        }

        /// <summary>
        /// The class needs a parameterless constructor, which may be non-public; the annotation
        /// check picks asynchronous or synchronous handling, and lookup failures are logged rather
        /// than thrown.
        /// </summary>
        public virtual void registerDirectHandler(string messageName, Class handler) {
            try {
                
            if(handler.getAnnotation(ClassLiteral<MessageListener.AsyncOnMessage>.Value) != null) {
                registerMessageHandler((NamedMessageHandler) new AsyncDirectMessageHandler(messageName, handler, this));
            } else {
                registerMessageHandler((NamedMessageHandler) new DirectMessageHandler(messageName, handler, this));
                return;
            }
            }
            catch (SecurityException e) {
                Log.log(Level.SEVERE, "Message handler registration failed.", (Throwable) e);
            }
            catch (NoSuchMethodException m) {
                Log.log(Level.SEVERE, "Message handler registration failed.", (Throwable) m);
            }
        }

        public virtual IProperties getProperties() {
            return _properties;
        }

        public virtual void registerMessageHandler(MessageListener.NamedMessageHandler handler) {
            _namedEventHandlers.put(handler.getMessageName(), handler);
        }

        /// <summary>
        /// Any exception from the actions is logged and turned into an error reply, so callers of
        /// onMessage do not see it.
        /// </summary>
        private static void replyIfErr(IMessage msg, SRunnable actions) {
            try {
                actions.unsafeRun();
            }
            catch (System.Exception e) {
                Log.log(Level.SEVERE, "MessageListener.running task failed.", e);
                // Walks down the cause chain while the current message is null or empty and a
                // cause exists; for example, a wrapper with no message around a cause saying
                // "timeout" yields "timeout" in the reply.
                for (; JTextUtil.IsNullOrEmpty(Throwable.instancehelper_getMessage(e)) && Throwable.instancehelper_getCause(e) != null; e = Throwable.instancehelper_getCause(e)) ;
                // Skips the error reply when the handler already replied, so a message is never
                // answered twice.
                if (!msg.isReplied()) {
                    msg.replyError(JTextUtil.format("An unexpected error occurred. More details: {0}",
                        new object[] {(object) Throwable.instancehelper_getMessage(e)}));
                }
            }
        }

        static MessageListener() {
            MessageListener.Log = Logger.getLogger(ClassLiteral<MessageListener>.Value.getName());
        }

        public MessageListener() {
            this._properties = (IProperties) new PropertyBag();
            this._namedEventHandlers = (Map) new Hashtable();
        }

        public virtual SideBarViewPart getSidebar() {
            return _sidebar;
        }

        /// <summary>
        /// Returns true only when a handler was found and called; an unknown command returns false
        /// and gets no reply here.
        /// </summary>
        public virtual bool onMessageHandlers(IMessage message) {
            MessageHandler messageHandler = (MessageHandler) this._namedEventHandlers.get(message.getCommandName());
            if (messageHandler != null)
                messageHandler.onMessage(message);
            if (messageHandler != null)
                return true;
            return false;
        }

        protected internal virtual void unregisterMessageHandler(MessageListener.NamedMessageHandler handler) {
            this._namedEventHandlers.remove(handler.getMessageName());
        }

        /// <summary>
        /// Once the handlers are cleared, later messages find none and onMessageHandlers returns
        /// false for them.
        /// </summary>
        protected internal override void disposeInternal() {
            this._sidebar = (SideBarViewPart) null;
            this._namedEventHandlers.clear();
        }

        public virtual bool isMessageHandlerRegistered(string msgName) {
            return this._namedEventHandlers.containsKey(msgName);
        }

        /// <summary>
        /// Returns an instance only for direct handlers; unknown names, operation handlers and
        /// constructors that throw (logged) all give null.
        /// </summary>
        public virtual IDirectMessage GetDirectMessageHandler(string msgName) {
            MessageHandler messageHandler = (MessageHandler) this._namedEventHandlers.get(msgName);
            if (messageHandler is MessageListener.DirectMessageHandlerBase) {
                MessageListener.DirectMessageHandlerBase messageHandlerBase = (MessageListener.DirectMessageHandlerBase) messageHandler;
                try {
                    return messageHandlerBase.createInstance();
                }
                catch (System.Exception e) {
                    Log.log(Level.SEVERE, JTextUtil.format("Failed to create instance of class {0}.",
                            new object[] {(object) messageHandlerBase}), e);
                }
            }
            return (IDirectMessage) null;
        }

        /// <summary>
        /// Appends U+FFF1 after the command and after each argument, then cuts the final separator;
        /// for example, ("open", 3, "x") gives open, 3 and x joined by U+FFF1. An empty command is
        /// left out, so the string starts with the first argument.
        /// </summary>
        public static string createMessage(string cmd, params object[] arguments) {
            StringBuilder stringBuilder = new StringBuilder();
            if (JTextUtil.notEmpty(cmd))
                stringBuilder.append(cmd).append('\uFFF1');
            foreach (object obj in arguments)
                stringBuilder.append(obj).append('\uFFF1');
            return stringBuilder.substring(0, stringBuilder.length() - 1);
        }

        /// <summary>
        /// onMessage returns at once after scheduling a job; the job calls the base onMessage, so
        /// errors still go through replyIfErr, but on the job's thread.
        /// </summary>
        public class AsyncDirectMessageHandler : DirectMessageHandler {

            public AsyncDirectMessageHandler(string messageName, Class operationClass, MessageListener listener)
              : base(messageName, operationClass, listener) {
            }

            /// <summary>
            /// Lets the job reach the base onMessage, which the override below would otherwise
            /// bypass.
            /// </summary>
            internal virtual void superOnMessage(IMessage msg) {
                base.onMessage(msg);
            }

            public override void onMessage(IMessage msg) {
                (new OnMessageJob(this, msg)).schedule();
            }

            /// <summary>
            /// Keeps the handler and message until the scheduled job runs.
            /// </summary>
            internal class OnMessageJob : SecondJob {
                internal AsyncDirectMessageHandler _handler;
                private IMessage _message;

                internal OnMessageJob(AsyncDirectMessageHandler asyncDirectMessageHandler, IMessage msg) {
                    _handler = asyncDirectMessageHandler;
                    _message = msg;
                }

                protected internal override void run() {
                    _handler.superOnMessage(_message);
                }
            }
        }

        public class DirectMessageHandler : DirectMessageHandlerBase {
            private java.lang.reflect.Constructor _operationCtor;

            public DirectMessageHandler(string messageName, Class operationClass, MessageListener listener)
              : base(messageName, listener) {
                // getDeclaredConstructor also finds non-public constructors, and setAccessible
                // allows calling them; a missing constructor throws NoSuchMethodException, which
                // registerDirectHandler catches.
                this._operationCtor = operationClass.getDeclaredConstructor(new Class[0]);
                this._operationCtor.setAccessible(true);
            }

            public virtual Class getMessageClass() {
                return this._operationCtor.getDeclaringClass();
            }

            /// <summary>
            /// Builds a fresh instance for every call; a DirectMessage also receives the owning
            /// listener's current sidebar.
            /// </summary>
            public override IDirectMessage createInstance() {
                IDirectMessage directMessage = (IDirectMessage) this._operationCtor.newInstance(new object[0]);
                if (directMessage is DirectMessage)
                    ((DirectMessage) directMessage).setSideBar(this._ownerListener.getSidebar());
                return directMessage;
            }
        }

        /// <summary>
        /// Base for handlers that answer with the result of IDirectMessage.Handle; subclasses
        /// decide whether each message gets a new instance or a shared one.
        /// </summary>
        public abstract class DirectMessageHandlerBase : java.lang.Object, MessageListener.NamedMessageHandler, MessageHandler {
            private string _messageName { get; set; }
            public abstract IDirectMessage createInstance();
            public virtual string getMessageName() {
                return _messageName;
            }

            public DirectMessageHandlerBase(string messageName, MessageListener listener) {
                this._messageName = messageName;
                this._ownerListener = listener;
            }

            public virtual void onMessage(IMessage msg) {
                MessageListener.replyIfErr(msg, (SRunnable) new HandleMessageRunnable(this, msg));
            }
            protected internal MessageListener _ownerListener { get; private set; }

            internal class HandleMessageRunnable : SRunnable {
                internal DirectMessageHandlerBase _handler;
                private IMessage _message;

                internal HandleMessageRunnable(DirectMessageHandlerBase directMessageHandlerBase, IMessage msg) {
                    _handler = directMessageHandlerBase;
                    _message = msg;
                }

                public override void unsafeRun() {
                    // Passes the message parameters to Handle and sends its result as the success
                    // reply; any exception propagates to replyIfErr.
                    _message.replySuccess(_handler.createInstance().Handle(_message.getParams()));
                }
            }
        }

        /// <summary>
        /// Wraps one existing IDirectMessage, so the same object handles every message under this
        /// name.
        /// </summary>
        public class DirectMessageInstanceHandler : DirectMessageHandlerBase {
            private readonly IDirectMessage _theMessage;

            public DirectMessageInstanceHandler(MessageListener msgListener, string messageName, IDirectMessage theMessage)
              : base(messageName, msgListener) {
                this._theMessage = theMessage;
                // Registers itself during construction, so creating the object is enough to
                // install it.
                msgListener.registerMessageHandler((MessageListener.NamedMessageHandler) this);
            }

            public override IDirectMessage createInstance() {
                return this._theMessage;
            }
        }

        internal class MessageOperationHandler : java.lang.Object, MessageListener.NamedMessageHandler, MessageHandler {
            private java.lang.reflect.Constructor _operationCtor;
            private MessageListener _ownerListener;
            private string _messageName;

            public MessageOperationHandler(string messageName, Class operationClass, MessageListener listener) {
                this._messageName = messageName;
                // getConstructor finds only public constructors, and the parameter types must
                // match exactly and in this order.
                this._operationCtor = operationClass.getConstructor(new Class[2] {ClassLiteral<SideBarViewPart>.Value, ClassLiteral<IMessage>.Value});
                this._operationCtor.setAccessible(true);
                this._ownerListener = listener;
            }

            public virtual string getMessageName() {
                return this._messageName;
            }

            public virtual void onMessage(IMessage msg) {
                MessageListener.replyIfErr(msg, (SRunnable) new RunOperationRunnable(this, msg));
            }

            internal class RunOperationRunnable : SRunnable {
                internal MessageListener.MessageOperationHandler _handler;
                private IMessage _message;

                internal RunOperationRunnable(MessageListener.MessageOperationHandler handler, IMessage msg) {
                    this._handler = handler;
                    this._message = msg;
                }

                public override void unsafeRun() {
                    object[] initargs = new object[2]{(object) this._handler._ownerListener.getSidebar(), (object) this._message};
                    MessageOperation messageOperation = (MessageOperation) this._handler._operationCtor.newInstance(initargs);
                    // If start returns false and no reply has been sent yet, responds with null
                    // and false so the sender still gets an answer.
                    if (!((OperationBase) messageOperation).start() && !this._message.isReplied())
                        messageOperation.respond(null, false);
                }
            }
        }

        /// <summary>
        /// The name returned here is the key under which the listener stores and looks up the
        /// handler.
        /// </summary>
        public interface NamedMessageHandler : MessageHandler {
            string getMessageName();
        }

        /// <summary>
        /// Marks a direct message class whose messages are handled in a background job.
        /// </summary>
        public interface AsyncOnMessage : java.lang.annotation.Annotation {
        }
    }
}
