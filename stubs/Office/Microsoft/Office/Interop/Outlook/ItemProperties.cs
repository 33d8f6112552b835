// Stand-in for Microsoft.Office.Interop.Outlook.ItemProperties (the Outlook object model; Outlook is the host program).
// All properties of an item by name: its fields (Subject, Body ...) and its user properties.
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public interface ItemProperties : IEnumerable
    {
        int Count { get; }
        ItemProperty this[object Index] { get; }
    }

    public class ItemPropertiesClass : ItemProperties
    {
        private readonly OlItemClass _item;

        internal ItemPropertiesClass(OlItemClass item) { _item = item; }

        private ItemProperty[] All() =>
            typeof(OlItemClass).GetProperties().Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                .Select(p => (ItemProperty)new ItemPropertyClass(_item, p, null))
                .Concat(_item.UserPropertyList.List.Select(u => new ItemPropertyClass(_item, null, u))).ToArray();

        public int Count => All().Length;

        /// <summary>By 1-based position or by name; null when the item has no property of that name.</summary>
        public ItemProperty this[object Index] => Index is string name
            ? All().FirstOrDefault(p => string.Equals(p.Name, name, System.StringComparison.OrdinalIgnoreCase))
            : All()[System.Convert.ToInt32(Index) - 1];

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }
}
