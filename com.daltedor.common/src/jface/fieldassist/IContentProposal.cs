/*
 * One proposal: the content to insert, a cursor position, a label and a description.
 */
namespace com.daltedor.common.jface.fieldassist
{
    public interface IContentProposal
    {
        string getContent();
        
        int getCursorPosition();
        
        string getLabel();
        
        string getDescription();
    }
}
