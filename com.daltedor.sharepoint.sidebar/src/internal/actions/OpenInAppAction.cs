/*
 * A sidebar action opens an item outside the tree: offline items open their local file-system
 * location, and all other items open a web URL in the browser. The constructor picks the label,
 * images and tracked attribute from the item kind. The static isEnabled decides availability, and
 * isSingleHandled reuses it. getOpenInBrowserUrl builds the URL from the item kind and the
 * navigation state, then stores it in a field.
 */
using System;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using java.lang;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;


namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	using System.Runtime.CompilerServices;
	using LibraryView = com.daltedor.contentlibrary.LibraryView;
	using Folder = com.daltedor.contentlibrary.Folder;

	[ActionInformation(typeof(ActionInformation.ActionNames), "OpenInApp", typeof(ActionInformation.ActionType), "Read", "marketing", true)]
	public class OpenInAppAction : SidebarItemAction
	{
		/// <summary>
		/// Holds the URL from the latest getOpenInBrowserUrl call and is overwritten on every call,
		/// including with null.
		/// </summary>
		private string _openInBrowserURL;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OpenInAppAction(SideBarViewPart sidebar, BaseViewItem item) : base(sidebar, "open", item)
		{
			// The offline check comes first, so an offline Teams channel still gets the local
			// file-system label.
			if (ViewItem.ItemsAreOffline(new IAccessibleItem[] { item }))
			{
				setText(SideBarMessages.OpenLocalFs);
				trackAttribute(ActionInformation.ActionAttribute.OpenLocalFileSystem);
			}
			else if (item is Office365TeamChannelViewItem)
			{
				setText(SideBarMessages.OpenChannel);
				setImageDescriptor(FabricImages.TeamsChannel.getDescriptor(ImgType.General));
				setDisabledImageDescriptor(FabricImages.TeamsChannel.getDisabledDescriptor(ImgType.General));
				trackAttribute(ActionInformation.ActionAttribute.OpenChannel);
			}
			else
			{
				// Documents are labelled as opening their properties page in the browser; other
				// online items get the plain open-in-browser label.
				if (item is DocumentItem)
				{
					setText(SideBarMessages.OpenPropertiesInBrowser);
				}
				else
				{
					setText(SideBarMessages.OpenInBrowser);
				}
				setImageDescriptor(FabricImages.OpenInBrowser.getDescriptor(ImgType.General));
				setDisabledImageDescriptor(FabricImages.OpenInBrowser.getDisabledDescriptor(ImgType.General));
				trackAttribute(ActionInformation.ActionAttribute.OpenInBrowser);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isEnabled(BaseViewItem item)
		{
			// Requires a non-null item, a non-empty access URL and the HideOpenInBrowser setting
			// being false; documents must also carry a non-null document.OpenDocumentInBrowserUrl
			// value.
			if (item != null && JTextUtil.notEmpty(item.getAccessUrl()) && NavigationConfiguration.HideOpenInBrowser.isFalse())
			{
				if (!(item is DocumentItem) || ((DocumentItem)item).getString("document.OpenDocumentInBrowserUrl") != null)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getOpenInBrowserUrl()
		{
			// Teams channels return their deep link at once, skipping the ShowWebPart trimming
			// below.
			if (currentItem is Office365TeamChannelViewItem)
			{
				return ((Office365TeamChannelViewItem)currentItem).getDeeplinkUrl();
			}

			string url = currentItem.getAccessUrl();
			if (isViewItem())
			{
				if (isDocument())
				{
					// For documents the access URL is replaced by this stored value, which can be
					// null.
					url = getViewItem().getString("document.OpenDocumentInBrowserUrl");
				}
				else if (getViewItem().getContentNode() is Folder && !sidebarPart.getNavigationContent().isQueryCurrent())
				{
					LibraryView currentLibView = sidebarPart.getNavigationContent().getCurrentLibraryView();
					if (currentLibView != null)
					{
						url = currentLibView.getAccessUrl((Folder)getViewItem().getContentNode());
					}
				}
			}

			if (url != null)
			{
				// The cut starts one character before the match so the separator goes too: for
				// "page.aspx?ShowWebPart=1" the index is 10 and Substring(0, 9) yields
				// "page.aspx". A match at index 0 is left untouched.
				int showWebPartIndex = url.LastIndexOf("ShowWebPart", StringComparison.Ordinal);
				if (showWebPartIndex > 0)
				{
					//remove query part
					url = url.Substring(0, showWebPartIndex - 1);
				}
			}

			_openInBrowserURL = url;

			return _openInBrowserURL;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doRun()
		{
			// Offline items never reach the browser branch; their local location opens instead.
			if (ViewItem.ItemsAreOffline(new IAccessibleItem[] { currentItem }))
			{
				OpenDocumentOperation.openFileSystemLocation(currentItem);
				return;
			}
			WebUtils.browseTo(getOpenInBrowserUrl(), currentItem.getName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool isSingleHandled()
		{
			// Uses the same rules as the static isEnabled, so offline state does not affect
			// availability.
			return isEnabled(currentItem);
		}
	}
}
