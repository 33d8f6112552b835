// Stand-in for Mixpanel.MixpanelClient (the Mixpanel analytics client library); accepts the calls and sends nothing.
namespace Mixpanel
{
    public class MixpanelClient : IMixpanelClient
    {
        private readonly string _token;
        private readonly MixpanelConfig _config;
        private readonly object _superProperties;

        public MixpanelClient(string token, MixpanelConfig config, object superProperties)
        {
            _token = token;
            _config = config;
            _superProperties = superProperties;
        }

        public void Track(string @event, object distinctId, object properties) { }

        public void PeopleSet(object distinctId, object properties) { }

        public void PeopleSetOnce(object distinctId, object properties) { }
    }
}
