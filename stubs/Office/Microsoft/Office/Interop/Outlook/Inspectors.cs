// Stand-in for Microsoft.Office.Interop.Outlook.Inspectors (the Outlook object model; Outlook is the host program).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Inspectors : IEnumerable
    {
        int Count { get; }
        Inspector this[int Index] { get; }
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }

    public class InspectorsClass : OlCollection<Inspector>, Inspectors
    {
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        /// <summary>Opens the item window: raises NewInspector the first time, then shows it (modal when asked).</summary>
        internal void Open(InspectorClass inspector, bool modal)
        {
            if (!List.Contains(inspector))
            {
                List.Add(inspector);
                NewInspector?.Invoke(inspector);
            }
            inspector.Activate();
            if (modal) inspector.Window.ShowDialog();
            else inspector.Window.Show();
        }
    }
}
