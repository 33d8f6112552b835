/*
 * Follows a move only when at least one file was placed in the target folder. getItems turns the
 * moved files into view items from the target's listing, and onGetNextOperation hands those items
 * to a check-in on the target. It reads the moved files and the target through the enclosing
 * operation's static accessors.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.operations
{
	[EnclosingMethod(null, "onGetNextOperation", "()Lcom.daltedor.common.OperationBase;")]
	[SourceFile("LocallyMoveFilesOperation.java")]
	[Modifiers(Modifiers.Super)]
	internal class LocallyMoveFilesOperation_NavigateAndSelectFilesOperation : NavigateAndSelectOperation
	{
		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal LocallyMoveFilesOperation _enclosing;

		[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LocallyMoveFilesOperation_NavigateAndSelectFilesOperation(LocallyMoveFilesOperation lmfo, SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem target)
			: base(sidebar, target)
		{
			_enclosing = lmfo;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 130, 103, 121, 127, 0, 101, 234, 61,
			233, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override com.daltedor.sharepoint.view.ViewItem[] getItems()
		{
			ArrayList viewsItems = new ArrayList();
			UploadFileData[] uploadFileData;
			// The array is non-null here because the enclosing operation creates this step only
			// for a non-empty result.
			int length = (uploadFileData=LocallyMoveFilesOperation.accessActuallyMovedFiles(_enclosing)).Length;
			for (int i = 0; i<length; i++)
			{
				UploadFileData data = uploadFileData[i];
				// Matches by item name in the current navigation content. A name not present there
				// is skipped rather than causing a failure.
				com.daltedor.sharepoint.view.ViewItem item = getNavigationContent().getViewItems().getViewItemByName(data.getProviderInternalData().getItemName());
				if (item != null)
				{
					viewsItems.add(item);
				}
			}
			return (com.daltedor.sharepoint.view.ViewItem[])viewsItems.toArray(new com.daltedor.sharepoint.view.ViewItem[0]);
		}

		[LineNumberTable(133)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override OperationBase onGetNextOperation()
		{
			// getItems runs again here, so the check-in covers whichever moved names are found in
			// the listing at that moment.
			return new CheckInOperation(_sidebar, LocallyMoveFilesOperation.accessTarget(_enclosing), ViewItem.toDocuments(getItems()));
		}
	}
}
