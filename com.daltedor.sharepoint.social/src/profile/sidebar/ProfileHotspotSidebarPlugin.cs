/*
 * Supplies the sidebar with a label provider for profile hotspots by overriding only the adapter's
 * label-provider factory. All other plugin behaviour is inherited from the adapter base.
 */
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
	public class ProfileHotspotSidebarPlugin : SidebarPlugin.Adapter
	{
		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProfileHotspotSidebarPlugin()
		{
		}

		[LineNumberTable(new byte[] { 159, 139, 161, 67 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ITableLabelProvider createLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer viewer)
		{
			// The arguments are passed in a different order than this override receives them: the
			// viewer comes before the hrrView flag.
			return new ProfileHotspotLabelProvider(model, viewer, hrrView);
		}
	}
}
