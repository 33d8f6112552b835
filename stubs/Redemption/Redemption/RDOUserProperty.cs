// Stand-in for Redemption.RDOUserProperty (the Redemption MAPI library).
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOUserProperty
    {
        bool Printable { get; set; }
        object Value { get; set; }
    }

    public class RDOUserPropertyClass : RDOUserProperty
    {
        private readonly UserProperty _property;

        internal RDOUserPropertyClass(UserProperty property) { _property = property; }

        /// <summary>Whether the property shows when the message is printed; the stand-in prints nothing.</summary>
        public bool Printable { get; set; }

        public object Value { get => _property.Value; set => _property.Value = value; }
    }
}
