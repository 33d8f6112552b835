// Stand-in for Microsoft.Office.Interop.Word.OLEFormat (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface OLEFormat
    {
        string ProgID { get; }
    }

    internal class OLEFormatClass : OLEFormat
    {
        internal OLEFormatClass(string progId) { ProgID = progId; }

        public string ProgID { get; }
    }
}
