// Stand-in for Microsoft.Office.Interop.Word.EmailOptions (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface EmailOptions
    {
        EmailSignature EmailSignature { get; }
    }

    internal class EmailOptionsClass : EmailOptions
    {
        public EmailSignature EmailSignature { get; } = new EmailSignatureClass();
    }
}
