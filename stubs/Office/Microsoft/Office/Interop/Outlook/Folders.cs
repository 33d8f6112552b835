// Stand-in for Microsoft.Office.Interop.Outlook.Folders (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Folders : IEnumerable
    {
        int Count { get; }
        MAPIFolder this[int Index] { get; }
    }

    public class FoldersClass : OlCollection<MAPIFolder>, Folders
    {
    }
}
