/*
 * Returns proposals for a contents string and an int argument.
 */
namespace com.daltedor.common.jface.fieldassist
{
    public interface IContentProposalProvider
    {
        IContentProposal[] getProposals(string str, int i);
    }
}
