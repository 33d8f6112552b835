/*
 * Produces marker copies of a current-location item: Creator.create checks whether the item is a
 * site, library or folder item and wraps its site, library or folder and its configuration in a
 * subclass carrying the NoSelectionItem interface. Null input and any other item type yield null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.view
{
	using Shell = org.eclipse.swt.widgets.Shell;
	using Display = org.eclipse.swt.widgets.Display;
	using CoreException = org.eclipse.core.runtime.CoreException;

	public interface NoSelectionItem
	{
		public class Creator : Object
		{
			public static ViewItem create(ViewItem viewItem)
			{
				if (viewItem == null)
				{
					return null;
				}
				if (viewItem is SiteItem)
				{
					return new NoSelectionSiteItem((SiteItem)viewItem);
				}
				if (viewItem is LibraryItem)
				{
					return new NoSelectionLibraryItem((LibraryItem)viewItem);
				}
				if (viewItem is FolderItem)
				{
					return new NoSelectionFolderItem((FolderItem)viewItem);
				}
				return null;
			}

			public Creator()
			{
			}

			internal class NoSelectionFolderItem : FolderItem, NoSelectionItem
			{
				/// <summary>
				/// Only the folder and configuration of the given item reach the base constructor.
				/// </summary>
				internal NoSelectionFolderItem(FolderItem currentLocation) : base(currentLocation.getFolder(), currentLocation.getConfiguration())
				{
				}
			}

			internal class NoSelectionLibraryItem : LibraryItem, NoSelectionItem
			{
				internal NoSelectionLibraryItem(LibraryItem currentLocation) : base(currentLocation.getLibrary(), currentLocation.getConfiguration())
				{
				}
			}

			internal class NoSelectionSiteItem : SiteItem, NoSelectionItem
			{
				internal NoSelectionSiteItem(SiteItem currentLocation) : base(currentLocation.getSite(), currentLocation.getConfiguration())
				{
				}
			}
		}
	}
}
