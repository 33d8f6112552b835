// Stand-in for Mixpanel.IMixpanelClient (the Mixpanel analytics client library); accepts the calls and sends nothing.
namespace Mixpanel
{
    public interface IMixpanelClient
    {
        void Track(string @event, object distinctId, object properties);
        void PeopleSet(object distinctId, object properties);
        void PeopleSetOnce(object distinctId, object properties);
    }
}
