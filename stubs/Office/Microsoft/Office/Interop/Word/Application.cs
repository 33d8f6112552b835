// Stand-in for Microsoft.Office.Interop.Word.Application (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface Application
    {
        Document ActiveDocument { get; }
        EmailOptions EmailOptions { get; }
    }

    internal class ApplicationClass : Application
    {
        internal ApplicationClass(Document active) { ActiveDocument = active; }

        public Document ActiveDocument { get; }
        public EmailOptions EmailOptions { get; } = new EmailOptionsClass();
    }
}
