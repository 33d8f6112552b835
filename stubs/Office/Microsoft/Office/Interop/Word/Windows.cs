// Stand-in for Microsoft.Office.Interop.Word.Windows (the Word object model, the editor of Outlook mail windows).
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Windows : IEnumerable
    {
        int Count { get; }
        Window this[object Index] { get; }
    }

    /// <summary>The editor of an Outlook item has one window.</summary>
    internal class WindowsClass : Windows
    {
        private readonly Window _window;

        internal WindowsClass(Window window) { _window = window; }

        public int Count => 1;
        public Window this[object Index] => System.Convert.ToInt32(Index) == 1 ? _window : throw new System.IndexOutOfRangeException();
        public IEnumerator GetEnumerator() => new[] { _window }.GetEnumerator();
    }
}
