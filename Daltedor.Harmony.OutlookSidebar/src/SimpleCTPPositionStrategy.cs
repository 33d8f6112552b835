/*
 * Task pane strategy that always reports CTP mode and hosts the sidebar's content control inside
 * the pane's own content control.
 */
using System.Reflection;
using log4net;
using Microsoft.Office.Core;

namespace Daltedor.Harmony.OutlookSidebar
{
    public class SimpleCTPPositionStrategy : BaseCTPPositionStrategy
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal SimpleCTPPositionStrategy(Sidebar sidebar, CustomTaskPane ctp, MsoCTPDockPosition dockPos)
            : base(sidebar, ctp, dockPos)
        {
        }

        public override bool IsCtpMode
        {
            get { return true; }
        }

        /// <summary>
        /// Runs base.Attach first so that handlers and the initial pane state are in place, then
        /// puts the sidebar's content directly inside the task pane's content control.
        /// </summary>
        public override void Attach(SidebarMode mode)
        {
            base.Attach(mode);
            ContentControl.Controls.Add(_sidebar.ContentControl);
        }
    }
}
