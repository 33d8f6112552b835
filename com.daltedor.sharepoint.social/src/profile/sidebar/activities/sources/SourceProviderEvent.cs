/*
 * Carries a SourceProviderEventType and the affected activity sources as the event data, which
 * getSource casts back to an array.
 */
using com.daltedor.sharepoint.sidebar.events;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
    public class SourceProviderEvent : Event
    {
        public SourceProviderEvent(SourceProviderEventType type, params IActivitySource[] source) : base(type, source)
        {
        }

        public virtual IActivitySource[] getSource()
        {
            return (IActivitySource[]) getData();
        }
    }
}
