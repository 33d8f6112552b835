// Stand-in for Microsoft.Office.Interop.Outlook.Account (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface Account
    {
        NameSpace Session { get; }
    }

    public class AccountClass : Account
    {
        internal AccountClass(NameSpaceClass session, string name, AddressEntryClass user)
        {
            Owner = session;
            DisplayName = name;
            User = user;
        }

        internal NameSpaceClass Owner { get; }
        internal AddressEntryClass User { get; }
        internal string ID { get; } = NameSpaceClass.NewEntryId();

        public NameSpace Session => Owner;
        public string DisplayName { get; }
    }
}
