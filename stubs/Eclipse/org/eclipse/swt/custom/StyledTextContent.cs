// Stand-in for org.eclipse.swt.custom.StyledTextContent (the text model behind StyledText).
namespace org.eclipse.swt.custom
{
    public interface StyledTextContent
    {
        int getCharCount();
        int getLineAtOffset(int offset);
    }
}
