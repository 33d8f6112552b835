// Stand-in for Mixpanel.MixpanelNameAttribute (the Mixpanel analytics client library): the name a property is sent under.
using System;

namespace Mixpanel
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MixpanelNameAttribute : Attribute
    {
        public MixpanelNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
