/*
 * Callback that receives the proposal that was accepted.
 */
namespace com.daltedor.common.jface.fieldassist
{
    public interface IContentProposalListener
    {
        void proposalAccepted(IContentProposal icp);
    }
}
