// Stand-in for Microsoft.Office.Interop.Outlook.Selection (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Selection : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    public class SelectionClass : OlCollection<object>, Selection
    {
        internal SelectionClass(object[] items) { List.AddRange(items); }

        public object this[object Index] => base[System.Convert.ToInt32(Index)];
    }
}
