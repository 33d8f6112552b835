/*
 * Supplies lock, record and link overlay icons for document entries in the view. The static
 * constructor loads five image descriptors once, from icons packaged beside the class, and passes
 * each through JUIUtil scaling. It exposes them as public static fields for other code to pick
 * from. When an element is decorated, getOverlayImage ignores anything that is not a DocumentItem
 * and hands document items to the ResourceProvider looked up for that item, which decides the
 * actual overlay.
 */
using ca.beq.util.win32.registry;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using ikvm.@internal;
using java.io;
using java.lang;

namespace com.daltedor.sharepoint.view
{
	public class DocumentItemDecorator : LabelDecoratorAdapter
	{
		static DocumentItemDecorator()
		{
			LOCK_BLUE = JUIUtil.createScaledImageDescriptor(org.eclipse.jface.resource.ImageDescriptor.createFromFile((global::java.lang.Class)ClassLiteral<DocumentItemDecorator>.Value, "/icons/checkout_overlay.png"));
			LOCK_BROWN = JUIUtil.createScaledImageDescriptor(org.eclipse.jface.resource.ImageDescriptor.createFromFile((global::java.lang.Class)ClassLiteral<DocumentItemDecorator>.Value, "/icons/lock_brown.png"));
			LOCK_RECORD = JUIUtil.createScaledImageDescriptor(org.eclipse.jface.resource.ImageDescriptor.createFromFile((global::java.lang.Class)ClassLiteral<DocumentItemDecorator>.Value, "/icons/Lock.png"));
			VIRTUAL_LOCK_RECORD = JUIUtil.createScaledImageDescriptor(org.eclipse.jface.resource.ImageDescriptor.createFromFile((global::java.lang.Class)ClassLiteral<DocumentItemDecorator>.Value, "/icons/VirtualLock.png"));
			DOCLINK = JUIUtil.createScaledImageDescriptor(org.eclipse.jface.resource.ImageDescriptor.createFromFile((global::java.lang.Class)ClassLiteral<DocumentItemDecorator>.Value, "/icons/doclink_overlay.png"));
		}

		public static org.eclipse.jface.resource.ImageDescriptor LOCK_RECORD;

		public static org.eclipse.jface.resource.ImageDescriptor VIRTUAL_LOCK_RECORD;

		public static org.eclipse.jface.resource.ImageDescriptor LOCK_BROWN;

		public static org.eclipse.jface.resource.ImageDescriptor LOCK_BLUE;

		public static org.eclipse.jface.resource.ImageDescriptor DOCLINK;

		public DocumentItemDecorator() : base()
		{
		}

		protected internal override org.eclipse.jface.resource.ImageDescriptor getOverlayImage(object element)
		{
			// Returning null means no overlay is drawn, so every other element type stays
			// undecorated.
			if (!(element is DocumentItem))
			{
				return null;
			}
			DocumentItem documentItem = (DocumentItem)element;
			return ResourceProvider.instance((ViewItem)documentItem).getOverlayImage(documentItem);
		}
	}
}
