// Stand-in for Microsoft.Office.Interop.Outlook.Stores (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Stores : IEnumerable
    {
        int Count { get; }
        Store this[int Index] { get; }
    }

    public class StoresClass : OlCollection<Store>, Stores
    {
    }
}
