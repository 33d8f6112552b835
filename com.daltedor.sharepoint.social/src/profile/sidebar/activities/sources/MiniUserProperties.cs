/*
 * Holds a user's display name, account name, email, SIP address and site, and adds a photo
 * address. A lookup of the PictureURL property is answered here from that stored address, and
 * every other property name is passed to the base class.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
    using System.Runtime.CompilerServices;
    
    using global::com.daltedor.contentlibrary;
    using global::IKVM.Runtime;
    using global::IKVM.Attributes;
    using global::System;
    using global::System.Collections.Generic;
    
    using global::java.lang;
    
    public class MiniUserProperties : DummyUserProperties
    {
        /// <summary>
        /// Stored exactly as given to the constructor, so it may be null; the PictureURL lookup
        /// hands it out as a String-typed property.
        /// </summary>
        private string _photoUrl;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 139, 130, 112, 105})]
        public MiniUserProperties(string displayName, 
                                  string accountName, 
                                  string email, 
                                  string sip, 
                                  string photoUrl, 
                                  global::com.daltedor.contentlibrary.ContentSite site) : 
                base(displayName, accountName, email, sip, site)
        {
            _photoUrl = photoUrl;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 137, 66, 99, 110, 149, 105})]
        public override global::com.daltedor.contentlibrary.UserProperty getUserProperty(string name)
        {
            global::com.daltedor.contentlibrary.UserProperty res = null;
            // The match ignores case, so "pictureurl" also hits, and the created property keeps
            // the caller's own spelling as its name.
            if (global::java.lang.String.instancehelper_equalsIgnoreCase("PictureURL", name))
            {
                res = global::com.daltedor.contentlibrary.UserProperty.create(name, ((object) _photoUrl), global::com.daltedor.contentlibrary.UserPropertyType.String);
            }
            else
            {
                // Any other name goes to the base lookup, and so does a null name, because
                // equalsIgnoreCase returns false for null.
                res = base.getUserProperty(name);
            }
            return res;
        }
    }
}
