// Stand-in for Redemption.RDOUserProperties (the Redemption MAPI library).
// The named custom properties of a message: those of the Outlook stand-in's item.
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOUserProperties
    {
        RDOUserProperty Find(string Name, object Custom = null);
        RDOUserProperty Add(string Name, rdoUserPropertyType Type, object AddToFolder = null, object DisplayFormat = null);
    }

    public class RDOUserPropertiesClass : RDOUserProperties
    {
        private readonly UserPropertiesClass _properties;

        internal RDOUserPropertiesClass(UserPropertiesClass properties) { _properties = properties; }

        public RDOUserProperty Find(string Name, object Custom = null)
        {
            var p = _properties.Find(Name);
            return p == null ? null : new RDOUserPropertyClass(p);
        }

        public RDOUserProperty Add(string Name, rdoUserPropertyType Type, object AddToFolder = null, object DisplayFormat = null) =>
            new RDOUserPropertyClass(_properties.Add(Name, (OlUserPropertyType)(int)Type));
    }
}
