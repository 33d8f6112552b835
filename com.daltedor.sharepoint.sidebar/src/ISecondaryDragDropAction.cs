/*
 * Describes an extra drop action offered during SWT drag and drop. shouldAppear decides for a
 * given DropTargetEvent whether it is offered, and getDelay, the tooltip text, header and image
 * describe it. onDrop performs it on the dropped upload items and returns a boolean.
 */
using IKVM.Attributes;
using ikvm.lang;
using java.lang;
using java.util;
using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar
{
	public interface ISecondaryDragDropAction
	{
		int getDelay();

		bool shouldAppear(DropTargetEvent dropEvent);

		string getToolTipText();

		string getToolTipHeaderText();

		Image getToolTipImage();

		global::com.daltedor.sharepoint.view.BaseViewItem getItem();

		/// <summary>
		/// The Signature attribute types the raw java.util.List as a list of
		/// Obvaro.SDK.IUploadItemData, which the .NET parameter does not show.
		/// </summary>
		[Signature("(Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;Lorg/eclipse/swt/dnd/DropTargetEvent;Ljava/util/List<LObvaro/SDK/IUploadItemData;>;)Z")]
		bool onDrop(SideBarViewPart viewPart, DropTargetEvent dropEvent, List items);
	}
}
