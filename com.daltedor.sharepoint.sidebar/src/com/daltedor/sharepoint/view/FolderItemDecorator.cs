/*
 * Adds overlay icons to folder items in a view by asking each FolderItem for its own overlay; a
 * FolderItem returns the lock overlay only when it is held as a record.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.license;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.view
{
	public class FolderItemDecorator : LabelDecoratorAdapter
	{
		[SpecialName]
		public static void ClassInit()
		{
		}
		[LineNumberTable(7)]
		public FolderItemDecorator()
		{
		}
		[LineNumberTable(new byte[]
		{
			159,
			139,
			66,
			105,
			99,
			104
		})]
		protected internal override ImageDescriptor getOverlayImage(object element)
		{
			ImageDescriptor result;
			// Non-folder elements get no overlay. Folders choose their own overlay through
			// getOverlayImage.
			if (!(element is FolderItem))
			{
				result = null;
			}
			else
			{
				FolderItem folderItem = (FolderItem)element;
				// A null result here means no overlay, the same outcome as for non-folder
				// elements.
				result = folderItem.getOverlayImage();
			}
			return result;
		}
		[HideFromJava]
		static FolderItemDecorator()
		{
			LabelDecoratorAdapter.ClassInit();
		}
	}
}
