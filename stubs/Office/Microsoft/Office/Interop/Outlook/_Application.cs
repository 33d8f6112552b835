// Stand-in for Microsoft.Office.Interop.Outlook._Application (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        Application Application { get; }
        string Version { get; }
        NameSpace Session { get; }
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        Microsoft.Office.Core.COMAddIns COMAddIns { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        object ActiveWindow();
    }
}
