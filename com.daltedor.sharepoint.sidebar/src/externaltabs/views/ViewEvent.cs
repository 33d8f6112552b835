/*
 * Carries a ViewEventType and an arbitrary data object through the shared Event base class, so
 * view notifications use the same event path as other sidebar events; the constructor only
 * forwards both values to the base.
 */
using com.daltedor.sharepoint.sidebar.events;
namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// View events
	/// </summary>
	[global::IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Lcom/daltedor/sharepoint/sidebar/externaltabs/views/ViewEventType;>;")]
	public class ViewEvent : com.daltedor.sharepoint.sidebar.events.Event
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 98, 107 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ViewEvent(com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType type, object data) : base(type, data)
		{
		}
	}
}
