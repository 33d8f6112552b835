// Stand-in for Redemption.IRDOItemsEvents_ItemAddEventHandler (the Redemption MAPI library).
namespace Redemption
{
    public delegate void IRDOItemsEvents_ItemAddEventHandler(RDOMail Item);
}
