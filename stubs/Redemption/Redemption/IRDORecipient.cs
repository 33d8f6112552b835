// Stand-in for Redemption.IRDORecipient (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDORecipient
    {
        string Name { get; }
        string Address { get; }
        string SMTPAddress { get; }
        string EntryID { get; }
        int Type { get; set; }
        int DisplayType { get; }
        RDOAddressEntry AddressEntry { get; }
        void Delete();
    }
}
