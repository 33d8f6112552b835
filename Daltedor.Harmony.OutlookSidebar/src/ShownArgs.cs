/*
 * Event arguments that carry a Sidebar, fixed when the arguments are constructed.
 */
using System;

namespace Daltedor.Harmony.OutlookSidebar
{
	public class ShownArgs : EventArgs
	{
		private Sidebar sidebar;
		public ShownArgs(Sidebar sidebar)
		{
			this.Sidebar = sidebar;
		}

		public Sidebar Sidebar { 
			get {
				return sidebar; 
			}
			// Private, so only the constructor assigns the sidebar.
			private set { 
				sidebar = value; 
			}
		}

	}
}
