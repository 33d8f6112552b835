/*
 * Mail callbacks are handed to one background worker so the caller never waits. The constructor
 * queues a lookup of the mail repository from the global service registry. Each message batch is
 * then persisted through that repository and announced to subscribers as a MessageEvent. A
 * done-collecting signal becomes a final event queued behind earlier batches. Because every task
 * shares one worker queue, _repository is assigned before any batch reads it, and events fire on
 * that worker thread in submission order.
 */
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.obvaro.bridge;
using com.daltedor.common;
using com.daltedor.obvaro.data;
using java.lang;
using java.util.concurrent;
using java.util.logging;
namespace com.daltedor.sharepoint.sidebar.providers.mail{
    public class MailListener : EventDispatcher, IMailListener
    {


        /// <summary>
        /// Uses the base constructor without a logger, unlike MessageProcessor, and only fills in
        /// the listener's repository field.
        /// </summary>
        internal class RepositoryLoader : LocalizedRunnable
        {


            internal MailListener listener;

            internal RepositoryLoader(MailListener ml)
            {
                listener = ml;
            }

            protected internal override void doRun()
            {
                // Runs on the worker thread, and the field is read only by MessageProcessor on
                // that same thread, so no lock guards it.
                listener._repository = (IMailRepository)IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<IMailRepository>.Value);
            }
        }

        internal class MessageProcessor : LocalizedRunnable
        {


            internal MailListener listener;

            private IContact[] contacts;

            private int messageSourceType;

            internal MessageProcessor(MailListener ml, Logger logger, IContact[] icarr, int sourceType)
            : base(logger)
            {
                listener = ml;
                contacts = icarr;
                messageSourceType = sourceType;
            }

            protected internal override void doRun()
            {
                MailListener.Log.fine(JTextUtil.format("Got message with {0} contacts", new object[1]
        {
            Integer.valueOf(contacts.Length)
        }));
                // The value returned by persistData becomes the event payload; subscribers run on
                // the worker thread, so a slow one delays every later queued message.
                listener.fireEvent(new MessageEvent(messageSourceType, listener._repository.persistData(contacts)));
            }
        }

        /// <summary>
        /// Fires a prebuilt event unchanged, letting the event be built on the caller's thread
        /// while firing waits its turn in the queue.
        /// </summary>
        private class DoneNotifier : LocalizedRunnable
        {
            private MailListener listener;

            private MessageEvent messageEvent;

            internal DoneNotifier(MailListener ml, MessageEvent me)
            {
                listener = ml;
                messageEvent = me;
            }

            protected internal override void doRun()
            {
                listener.fireEvent(messageEvent);
            }
        }
        private static Logger Log;

        /// <summary>
        /// Owns all repository access and event firing for this listener.
        /// </summary>
        private ExecutorService _syncronizer;

        private IMailRepository _repository;

        public MailListener()
        {
            // A single worker runs tasks one at a time in submission order, so the repository
            // lookup queued next runs before any message is persisted.
            this._syncronizer = Executors.newSingleThreadExecutor();
            this._syncronizer.submit(new MailListener.RepositoryLoader(this));
        }

        static MailListener()
        {
            // Named after the class's full name so log output can be filtered per class.
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<MailListener>.Value.getName());
        }

        public virtual void onDoneCollecting()
        {
            // This is queued on the worker, so it reaches subscribers only after messages
            // submitted before it have been processed.
            MessageEvent messageEvent = new MessageEvent(4);
            this._syncronizer.submit(new MailListener.DoneNotifier(this, messageEvent));
        }

        public virtual void onMessage(int messageSourceType, IContact[] contacts)
        {
            // Returns at once. The contacts are persisted and the event is fired later on the
            // worker thread, in arrival order.
            this._syncronizer.submit(new MailListener.MessageProcessor(this, MailListener.Log, contacts, messageSourceType));
        }
    }
}
