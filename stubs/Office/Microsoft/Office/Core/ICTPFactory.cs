// Stand-in for Microsoft.Office.Core.ICTPFactory (the Office shared object model; Office is the host program).
// CTPFactoryClass makes a task pane: it creates the ActiveX control named by its ProgId (a ComVisible
// UserControl of a loaded assembly, found by its [ProgId] or its full name) and docks it in the host window.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    public interface ICTPFactory
    {
        CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow = null);
    }

    public class CTPFactoryClass : ICTPFactory
    {
        private readonly Func<IWin32Window> _defaultWindow;

        /// <summary>defaultWindow gives the window a pane goes to when none is named.</summary>
        public CTPFactoryClass(Func<IWin32Window> defaultWindow) { _defaultWindow = defaultWindow; }

        public CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow = null)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == CTPAxID) || t.FullName == CTPAxID)
                ?? throw new COMException("The ActiveX control " + CTPAxID + " is not registered.");
            var window = (CTPParentWindow as IWin32Window ?? _defaultWindow())
                ?? throw new COMException("There is no window to put the task pane in.");
            var host = Control.FromHandle(window.Handle) as Form ?? throw new COMException("The parent window is not an Office window.");
            return new CustomTaskPaneClass(host, (Control)Activator.CreateInstance(type), CTPTitle);
        }
    }
}
