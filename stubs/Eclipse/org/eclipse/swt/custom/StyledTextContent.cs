// Stand-in for org.eclipse.swt.custom.StyledTextContent (the text model behind StyledText).
namespace org.eclipse.swt.custom
{
    public interface StyledTextContent
    {
        int getCharCount();
        string getLine(int lineIndex);
        int getLineAtOffset(int offset);
        int getLineCount();
        string getLineDelimiter();
        int getOffsetAtLine(int lineIndex);
        string getTextRange(int start, int length);
        void replaceTextRange(int start, int replaceLength, string text);
        void setText(string text);
    }
}
