/*
 * Declares three small types: an immutable string key/value pair, five named authentication modes
 * on the shared enum base, and four social site kinds. The social kinds have no name or ordinal
 * and differ only by instance identity.
 */
using System;
using com.daltedor.utils;
using DisplayStrings = com.daltedor.contentlibrary.Properties.DisplayStrings;

namespace com.daltedor.contentlibrary
{
    public class KeyValue 
    {
        public readonly string key;
        public readonly string value;
        public KeyValue(string key, string val)
        {
            this.key = key;
            this.value = val;
        }
    }

    public sealed class AuthenticationType : BaseHarmonyEnum<AuthenticationType>
    {
        private AuthenticationType(String name) : base(name) { }

        public static readonly AuthenticationType NONE = new AuthenticationType("None");
        public static readonly AuthenticationType AUTO = new AuthenticationType("Auto");
        public static readonly AuthenticationType CUSTOM = new AuthenticationType("Custom");
        /// <summary>
        /// Stored under the name Windows, not INTEGRATED.
        /// </summary>
        public static readonly AuthenticationType INTEGRATED = new AuthenticationType("Windows");
        public static readonly AuthenticationType BROWSER = new AuthenticationType("Browser");

    }

    public class ContentSiteSocialType
    {
        /// <summary>
        /// Public, so new instances can be made, and they equal none of the four fields.
        /// </summary>
        public ContentSiteSocialType()
        {
        }

        public static readonly ContentSiteSocialType NONE = new ContentSiteSocialType();
        public static readonly ContentSiteSocialType SOCIAL = new ContentSiteSocialType();
        public static readonly ContentSiteSocialType MYSITE = new ContentSiteSocialType();
        public static readonly ContentSiteSocialType FOLLOWED = new ContentSiteSocialType();
    }
}
