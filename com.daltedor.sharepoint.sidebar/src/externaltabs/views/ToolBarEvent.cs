/*
 * Carries a ToolBarEventType and an arbitrary data object through the shared Event base class, so
 * toolbar notifications use the same event path as other sidebar events; the constructor only
 * forwards both values to the base.
 */
using com.daltedor.sharepoint.sidebar.events;
namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// ToolBar events
	/// </summary>
	[global::IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Lcom/daltedor/sharepoint/sidebar/externaltabs/views/ToolBarEventType;>;")]
	public class ToolBarEvent : com.daltedor.sharepoint.sidebar.events.Event
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 98, 107 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ToolBarEvent(com.daltedor.sharepoint.sidebar.externaltabs.views.ToolBarEventType type, object data) : base(type, data)
		{
		}
	}
}
