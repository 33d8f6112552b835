// Stand-in for Microsoft.Office.Interop.Outlook.AddressEntries (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface AddressEntries : IEnumerable
    {
        int Count { get; }
        AddressEntry this[int Index] { get; }
    }
}
