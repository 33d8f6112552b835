// Stand-in for Mixpanel.MixpanelConfig (the Mixpanel analytics client library).
using System;

namespace Mixpanel
{
    public class MixpanelConfig
    {
        /// <summary>Posts (url, form data) and tells whether the service took it.</summary>
        public Func<string, string, bool> HttpPostFn { get; set; }
    }
}
