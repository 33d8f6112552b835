// Stand-in for Mixpanel.IMixpanelClient (the Mixpanel analytics client library): what the project calls on the client.
namespace Mixpanel
{
    public interface IMixpanelClient
    {
        void Track(string @event, object distinctId, object properties);
        void PeopleSet(object distinctId, object properties);
        void PeopleSetOnce(object distinctId, object properties);
    }
}
