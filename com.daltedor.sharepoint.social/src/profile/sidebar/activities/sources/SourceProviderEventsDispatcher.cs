/*
 * Dispatches source-provider events: the fire methods wrap the given sources in a
 * SourceProviderEvent of the matching type and pass it to fireEvent, while hasSameAuthentication
 * lets subclasses compare the credentials of two site configurations.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
    [IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/sources/SourceProviderEvent;Lcom/daltedor/sharepoint/social/profile/sidebar/activities/sources/SourceProviderEventListener;>;")]
    public class SourceProviderEventsDispatcher : EventDispatcher
    {
        /// <summary>
        /// Treats a null or empty value on either side as a match: ("", "x") gives true, ("a", "b")
        /// gives false.
        /// </summary>
        private static bool EqualsOrEmpty(string s1, string s2)
        {
            return JTextUtil.IsNullOrEmpty(s1) || JTextUtil.IsNullOrEmpty(s2) || s1.Equals(s2);
        }

        public virtual void fireSourceAdded(params IActivitySource[] source)
        {
            fireEvent(new SourceProviderEvent(SourceProviderEventType.SourceAdded, source));
        }

        public virtual void fireSourceRemoved(params IActivitySource[] source)
        {
            fireEvent(new SourceProviderEvent(SourceProviderEventType.SourceRemoved, source));
        }

        public virtual void fireSourceModified(params IActivitySource[] source)
        {
            fireEvent(new SourceProviderEvent(SourceProviderEventType.SourceModified, source));
        }

        /// <summary>
        /// Null on either side, or differing authentication types, give false. For CUSTOM the
        /// usernames must match through nullEquals while the passwords only need EqualsOrEmpty, so
        /// a missing password on either side still matches. Any other shared type gives true
        /// without looking at credentials.
        /// </summary>
        protected internal virtual bool hasSameAuthentication(ISiteConfiguration config1, ISiteConfiguration config2)
        {
            if (config1 == null || config2 == null)
            {
                return false;
            }
            else if (config1.getAuthenticationType() == config2.getAuthenticationType())
            {
                if (config1.getAuthenticationType() == AuthenticationType.CUSTOM)
                {
                    return JTextUtil.nullEquals(config1.getUsername(), config2.getUsername()) && EqualsOrEmpty(config1.getPassword(), config2.getPassword());
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
