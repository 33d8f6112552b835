/*
 * A callback interface for social server changes, with one notice when a change starts and another
 * that carries the change's properties.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.social
{
    public interface SocialServerListener
    {
        void onSocialServerChangeStart();
        void onSocialServerChange(IProperties ip);

        /// <summary>
        /// The adapter gives every callback an empty body, so a subclass overrides only the ones it
        /// needs.
        /// </summary>
        public abstract class Adapter : Object, SocialServerListener
        {
            public Adapter()
            {
            }

            public virtual void onSocialServerChange(IProperties prms)
            {
            }

            public virtual void onSocialServerChangeStart()
            {
            }
        }
    }
}
