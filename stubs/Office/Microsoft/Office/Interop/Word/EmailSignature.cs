// Stand-in for Microsoft.Office.Interop.Word.EmailSignature (the Word object model, the editor of Outlook mail windows).
// The user's signatures are the .htm files of the Signatures folder; with a single one, it is the signature of new mail.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public interface EmailSignature
    {
        EmailSignatureEntries EmailSignatureEntries { get; }
        string NewMessageSignature { get; }
    }

    internal class EmailSignatureClass : EmailSignature
    {
        internal static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Signatures");

        public EmailSignatureEntries EmailSignatureEntries => new EmailSignatureEntriesClass(
            Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.htm").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray() : new string[0]);

        public string NewMessageSignature => EmailSignatureEntries.Count == 1 ? EmailSignatureEntries.Cast<EmailSignatureEntry>().First().Name : string.Empty;
    }
}
