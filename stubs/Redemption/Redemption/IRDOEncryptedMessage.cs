// Stand-in for Redemption.IRDOEncryptedMessage (the Redemption MAPI library).
// The Outlook stand-in keeps no encrypted (S/MIME) messages, so nothing implements it.
namespace Redemption
{
    public interface IRDOEncryptedMessage : IRDOMail
    {
        RDOMail GetDecryptedMessage();
    }
}
