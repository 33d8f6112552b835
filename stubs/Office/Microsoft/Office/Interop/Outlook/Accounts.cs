// Stand-in for Microsoft.Office.Interop.Outlook.Accounts (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Accounts : IEnumerable
    {
        int Count { get; }
        Account this[int Index] { get; }
    }

    public class AccountsClass : OlCollection<Account>, Accounts
    {
    }
}
