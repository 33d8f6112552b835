// Stand-in for Redemption.RDODocumentItem (the Redemption MAPI library).
// A document posted in a folder; the Outlook stand-in keeps messages only, so nothing implements it.
namespace Redemption
{
    public interface RDODocumentItem : RDOMail
    {
    }
}
