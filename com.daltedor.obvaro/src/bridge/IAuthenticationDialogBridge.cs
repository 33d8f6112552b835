/*
 * Declares the authentication bridge contract, which also inherits IPropertiesBase. A static class
 * next to it holds string keys, each made by joining the "IAuthenticationDialogBridge." prefix to
 * a name.
 */
using com.daltedor.utils;

namespace com.daltedor.obvaro.bridge
{
    public interface IAuthenticationDialogBridge : IPropertiesBase
    {
        void openAuthenticationDialog(data.AuthenticationContext ctx);

        /// <summary>
        /// The cookies and the parent window handle are passed as strings, and the width and height
        /// are each fixed by their own flag.
        /// </summary>
        void openBrowserWindow(string url, string title, int width, int height, string cookies, string parentHandle,
                               bool fixedWidth,
                               bool fixedHeight);
        string getCookies(string url);
    }

    public static class IAuthenticationDialogBridgeProperties
    {
        public const string Prefix = "IAuthenticationDialogBridge.";

        /// <summary>
        /// For example, this key evaluates to "IAuthenticationDialogBridge.Supports365Preview".
        /// </summary>
        public const string Supports365Preview = Prefix + "Supports365Preview";
        public const string LoginSupports365Only = Prefix + "LoginSupports365Only";
        public const string BrowserType = Prefix + "BrowserType";
        public const string BrowserVersion = Prefix + "BrowserVersion";
    }
}
