/*
 * Loads the SSPILib native library once when the type initializes and hands out a single, lazily
 * created instance whose invoke methods forward to the matching prepareNTLMRequest,
 * prepareNTLMSubmit, clientNegotiate and getUserNamesForSite calls. A failed load is only logged,
 * and the failure surfaces when getInstance is called.
 */
using java.lang;
using java.util.logging;
using Throwable = java.lang.Throwable;

namespace com.daltedor.common.sspi
{
    public partial class SSPIJNIClient : Object
    {
        private static SSPIJNIClient thisInstance;
        /// <summary>
        /// Static field initializers run before the static constructor body, so Log already exists
        /// when the catch block below uses it.
        /// </summary>
        private static readonly Logger Log = Logger.getLogger(typeof (SSPIJNIClient).FullName, getCallerID());
        private static bool libraryLoaded;
        private static ikvm.@internal.CallerID callerID;

        private SSPIJNIClient()
        {
        }

        static SSPIJNIClient()
        {
            try
            {
                java.lang.System.loadLibrary("SSPILib", getCallerID());
                // Stays false if loadLibrary throws, which makes getInstance refuse to create an
                // instance.
                libraryLoaded = true;
            }
            catch (UnsatisfiedLinkError exception)
            {
                // Logging instead of rethrowing lets the type finish initializing, so the error
                // reaches callers through getInstance.
                Log.log(Level.SEVERE, "Failed to load native SSPI library", exception);
            }
        }

        public static SSPIJNIClient getInstance()
        {
            if (thisInstance == null)
            {
                // Checked only while no instance exists yet.
                if (!libraryLoaded)
                    throw new Throwable(
                        "Native SSPI library not loaded. Check the java.library.path system property.");
                thisInstance = new SSPIJNIClient();
            }
            return thisInstance;
        }

        public virtual byte[] invokePrepareNTLMRequest()
        {
            return prepareNTLMRequest();
        }

        public virtual byte[] invokePrepareNTLMSubmit(byte[] buf)
        {
            // The whole array length is passed, and a null buf throws on .Length.
            return prepareNTLMSubmit(buf, buf.Length);
        }

        public virtual byte[] invokeClientNegotiate(byte[] serverToken, string spn)
        {
            return clientNegotiate(serverToken, serverToken.Length, spn);
        }

        public virtual string invokeGetUserNamesForSite(string site)
        {
            return getUserNamesForSite(site);
        }

        internal static ikvm.@internal.CallerID getCallerID()
        {
            // Created on first request and reused afterwards.
            if (callerID == null)
                callerID = new LocalCallerID();
            return callerID;
        }

        private sealed class LocalCallerID : ikvm.@internal.CallerID
        {
            internal LocalCallerID()
            {
            }
        }
    }
}
