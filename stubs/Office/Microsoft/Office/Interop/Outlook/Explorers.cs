// Stand-in for Microsoft.Office.Interop.Outlook.Explorers (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Explorers : IEnumerable
    {
        int Count { get; }
        Explorer this[int Index] { get; }
        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }

    public class ExplorersClass : OlCollection<Explorer>, Explorers
    {
        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        /// <summary>Adds the window, raises NewExplorer, then shows it.</summary>
        internal void Open(ExplorerClass explorer)
        {
            List.Add(explorer);
            NewExplorer?.Invoke(explorer);
            explorer.Window.Show();
            explorer.Activate();
        }
    }
}
