/*
 * Callbacks for when an adapter's proposal popup opens and when it closes.
 */
namespace com.daltedor.common.jface.fieldassist
{
    public interface IContentProposalListener2
    {
        void proposalPopupOpened(ContentProposalAdapter cpa);
        
        void proposalPopupClosed(ContentProposalAdapter cpa);
    }
}
