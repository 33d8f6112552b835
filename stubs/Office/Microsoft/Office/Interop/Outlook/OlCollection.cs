// Helper of the Outlook stand-in (no Outlook type): a 1-based list behind the stand-in collections.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public class OlCollection<T> : IEnumerable where T : class
    {
        internal readonly List<T> List = new List<T>();

        public int Count => List.Count;

        // Outlook collections count from 1.
        public T this[int index] => index >= 1 && index <= List.Count ? List[index - 1] : throw new System.IndexOutOfRangeException("Index " + index + " is out of range.");

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }
}
