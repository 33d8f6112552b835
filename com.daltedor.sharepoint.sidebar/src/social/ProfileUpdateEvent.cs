/*
 * An Event that carries a UserProfile2 as its data, tagged with a ProfileEventType.
 */
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;

namespace com.daltedor.sharepoint.sidebar.social
{
    public class ProfileUpdateEvent : Event
    {
        public ProfileUpdateEvent(ProfileEventType type, UserProfile2 data) : base(type, data)
        {
        }

        public virtual UserProfile2 getProfile()
        {
            // The cast works because the constructor passes a UserProfile2 as the data.
            return (UserProfile2) getData();
        }
    }
}
