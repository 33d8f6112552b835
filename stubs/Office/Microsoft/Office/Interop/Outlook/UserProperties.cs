// Stand-in for Microsoft.Office.Interop.Outlook.UserProperties (the Outlook object model; Outlook is the host program).
// The named custom properties of an item.
using System;
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public interface UserProperties : IEnumerable
    {
        int Count { get; }
        UserProperty this[object Index] { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
        UserProperty Find(string Name, object Custom = null);
        void Remove(int Index);
    }

    public class UserPropertiesClass : OlCollection<UserProperty>, UserProperties
    {
        /// <summary>By 1-based position, or by name (null when the item has no such property).</summary>
        public UserProperty this[object Index] => Index is string name ? Find(name) : base[Convert.ToInt32(Index)];

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var p = (UserProperty)Find(Name);
            if (p == null) List.Add(p = new UserPropertyClass(this, Name, Type));
            return p;
        }

        public UserProperty Find(string Name, object Custom = null) => List.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));

        public void Remove(int Index) => List.RemoveAt(Index - 1);
    }
}
