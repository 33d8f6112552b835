/*
 * Creates a sidebar for a given widget host and exposes a custom task pane factory.
 */
using Daltedor.Harmony.OutlookSidebar;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;

namespace Daltedor.Harmony.AddIn
{
	internal interface ISidebarFactory
	{
		ISidebar CreateSidebar(IWidgetHost host);
		ICTPFactory CTPFactory { get; }
	}
}
