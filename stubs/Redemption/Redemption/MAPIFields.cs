// Helper of the Redemption stand-in (no Redemption type): the Fields[...] of a MAPI object, by schema name or by
// property tag; it reads and writes the properties the Outlook stand-in keeps for the object.
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public class MAPIFields
    {
        private readonly PropertyAccessorClass _props;

        internal MAPIFields(PropertyAccessorClass props) { _props = props; }

        /// <summary>Null when the object has no such property.</summary>
        public object this[object PropTag]
        {
            get => _props.Get(PropertyAccessorClass.NameOf(PropTag));
            set => _props.SetProperty(PropertyAccessorClass.NameOf(PropTag), value);
        }
    }
}
