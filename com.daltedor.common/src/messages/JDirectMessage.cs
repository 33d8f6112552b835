/*
 * Routes a text command, given as a string array, to a listener registered under a context key. A
 * single process-wide ICommonMessageListener is installed once through
 * setGlobalApplicationMessageListener. Each incoming message passes Handle, then handle, then
 * handleCommand, which looks up a DirectMessageListener in that global listener's properties by
 * the message's context key and calls its command method. Every instance also owns its own
 * PropertyBag, exposed by getProperties. The global listener must be set before messages arrive,
 * otherwise they are only logged and dropped.
 */
using System;
using System.Threading;

using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.utils;
using IKVM.Runtime;
using ikvm.@internal;
using java.util.logging;


namespace com.daltedor.common.messages
{
	public class JDirectMessage : java.lang.Object, IDirectMessage
	{
		static JDirectMessage()
		{
			globalApplicationMessageListenerLock = new java.lang.Object();
			Log = java.util.logging.Logger.getLogger(ClassLiteral<JDirectMessage>.Value.getName(), getCallerID());
		}

		public JDirectMessage()
		{
			_props = new PropertyBag();
		}

		/// <summary>
		/// Entry point for a message: delegates to the overridable handle and maps any exception to
		/// its Java-side form before passing it to getErrorResult. A msgParams with fewer than two
		/// entries fails on indexing inside handleCommand and ends up here too.
		/// </summary>
		public string Handle(string[] msgParams)
		{
			try
			{
				return handle(msgParams);
			}
			catch (Exception ex)
			{
                Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                return getErrorResult(t);
            }
        }

        public IProperties getProperties()
        {
            return _props;
        }

        public static void setGlobalApplicationMessageListener(ICommonMessageListener listener)
        {
            // Unlocked fast path: once a listener is set, later calls return at once, so the first
            // non-null listener stays for the life of the process.
            if (globalApplicationMessageListener != null)
            {
                return;
            }
            object lockObj;
            Monitor.Enter(lockObj = globalApplicationMessageListenerLock);
            // The exited flag makes the lock be released exactly once, both when the body finishes
            // and when it throws.
            bool exited = false;
            try
            {
                // Re-checked under the lock so two racing callers cannot both install a listener.
                if (globalApplicationMessageListener == null)
                {
                    globalApplicationMessageListener = listener;
                }
                Monitor.Exit(lockObj);
                exited = true;
            }
            finally
            {
                if (!exited)
                {
                    Monitor.Exit(lockObj);
                }
            }
        }

        public static ICommonMessageListener getGlobalApplicationMessageListener()
        {
            return globalApplicationMessageListener;
        }

        protected internal virtual string handle(string[] msgParams)
        {
            return handleCommand(msgParams);
        }

        /// <summary>
        /// Layout of msgParams: [0] is the command name, [1] the context key, and the rest are the
        /// command's arguments; for example {"open", "ctx1", "a", "b"} calls the listener stored
        /// under "ctx1" with command "open" and args {"a", "b"}. Exactly two entries give an empty
        /// args array.
        /// </summary>
        public static string handleCommand(string[] msgParams)
        {
            string command = msgParams[0];
            string contextKey = msgParams[1];
            string[] args = (string[])java.util.Arrays.copyOfRange(msgParams, 2, msgParams.Length);
            ICommonMessageListener commonMessageListener = JDirectMessage.getGlobalApplicationMessageListener();
            if (commonMessageListener == null)
            {
                Log.severe("JDirectMessage: global listener not initialized!");
                return "";
            }
            // The context key names a property on the global listener whose value must be a
            // DirectMessageListener; a value of another type makes the cast throw, which Handle
            // catches.
            DirectMessageListener directMessageListener = (DirectMessageListener)commonMessageListener.getProperties().getProperty(contextKey);
            if (directMessageListener == null)
            {
                Log.severe(new java.lang.StringBuilder().append("JDirectMessage failed to find listener for context: ").append(contextKey).toString());
                return "";
            }
            directMessageListener.command(command, args);
            // The result is empty on success and on both lookup failures, so callers cannot tell
            // them apart from the return value; failures show only in the log.
            return "";
        }

        protected internal virtual string getErrorResult(Exception t)
        {
            // Logs the failure, then hands the exception to Utils.rethrow; the null return is
            // reached only if that call returns.
            Log.log(Level.SEVERE, "JDirectMessage message handler failed.", t);
            Utils.rethrow(t);
            return null;
        }

        internal static CallerID getCallerID()
        {
            if (callerID == null)
            {
                callerID = new CallerIDImpl();
            }
            return callerID;
        }

        public interface DirectMessageListener
        {
            void command(string str, string[] strarr);
        }

        private sealed class CallerIDImpl : CallerID
        {
            internal CallerIDImpl()
            {
            }
        }

        private static ICommonMessageListener globalApplicationMessageListener;
        private static object globalApplicationMessageListenerLock;
        private static java.util.logging.Logger Log;
        protected internal IProperties _props;

        private static CallerID callerID;
    }
}
