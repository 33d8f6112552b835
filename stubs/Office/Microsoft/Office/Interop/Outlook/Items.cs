// Stand-in for Microsoft.Office.Interop.Outlook.Items (the Outlook object model; Outlook is the host program).
// The items of one folder; ItemAdd is raised for every item that lands in it (saved, moved, copied or delivered).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Items : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
        event ItemsEvents_ItemAddEventHandler ItemAdd;
    }

    public class ItemsClass : OlCollection<object>, Items
    {
        internal ItemsClass(FolderClass folder) { Folder = folder; }

        internal FolderClass Folder { get; }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public object this[object Index] => base[System.Convert.ToInt32(Index)];

        internal void Add(OlItemClass item)
        {
            List.Add(item);
            ItemAdd?.Invoke(item);
        }

        internal void Remove(OlItemClass item) => List.Remove(item);
    }
}
