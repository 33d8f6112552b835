/*
 * Answers a direct message with the sidebar's location as a Base64-encoded favorite, optionally
 * only if that location accepts uploads. On the home location it first reads the single selected
 * explorer item through SelectedItemRunnable. If that yields null, it falls back to the sidebar's
 * current location favorite and site configuration. An unsuitable selected item gives null, while
 * an unsuitable current location gives an empty string.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{

	public class GetCurrentLocationOperation : com.daltedor.sharepoint.sidebar.messaging.DirectMessage
	{
		/// <summary>
		/// Wraps the selection read so JUIUtil.syncExec can run it and hand back its result.
		/// </summary>
		internal class SelectedItemRunnable : com.daltedor.common.RunnableWithResult
		{
			internal global::com.daltedor.sharepoint.sidebar.mail.messaging.GetCurrentLocationOperation owner;

			internal SelectedItemRunnable(global::com.daltedor.sharepoint.sidebar.mail.messaging.GetCurrentLocationOperation gclo)
			{
				this.owner = gclo;
			}

			public virtual object run()
			{
				// Casts the explorer to SharepointTableExplorer and reduces its selected items to
				// a single element with JColl.getSingleElement.
				return (com.daltedor.sharepoint.view.BaseViewItem)com.daltedor.common.collections.JColl.getSingleElement((object[])((global::com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer)owner._sidebar.getSharepointExplorer()).getSelectedBaseItems());
			}
		}

		static GetCurrentLocationOperation()
		{
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<GetCurrentLocationOperation>.Value.getName());
		}

		protected internal override string handle(string[] msgParams)
		{
			// The first parameter, read with isTrue, decides whether the location must allow
			// uploads.
			bool forUpload = global::com.daltedor.common.JTextUtil.isTrue(msgParams[0]);
			if (_sidebar.getNavigationContent().isTrue("IsHomeLocation"))
			{
				var baseViewItem = (com.daltedor.sharepoint.view.BaseViewItem)com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.sharepoint.sidebar.mail.messaging.GetCurrentLocationOperation.SelectedItemRunnable(this));
				if (baseViewItem != null)
				{
					var favoriteFrom = com.daltedor.sharepoint.sidebar.favorites.Favorite.getFavoriteFrom(baseViewItem);
					// A selected favorite qualifies only with a non-empty full URL and, when
					// uploading, a type that allows upload. Otherwise the method returns null
					// without trying the fallback below.
					if ((favoriteFrom != null) && com.daltedor.common.JTextUtil.notEmpty(favoriteFrom.getFullUrl()) && (!forUpload || favoriteFrom.getType().canUpload(favoriteFrom)))
						return global::com.daltedor.sharepoint.sidebar.SiteHelper.toBase64(favoriteFrom);
					else
						return null;
				}
			}

			com.daltedor.sharepoint.sidebar.favorites.IFavorite currentLocationFavorite = _sidebar.getCurrentLocationFavorite();
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration currentSiteConfiguration = _sidebar.getCurrentSiteConfiguration();
			com.daltedor.sharepoint.view.ViewItem currentLocation = _sidebar.getCurrentLocation();
			if (currentLocationFavorite != null && currentSiteConfiguration != null)
			{
				if (!forUpload || !currentSiteConfiguration.getSiteUrl().StartsWith("file:///", StringComparison.Ordinal) && global::com.daltedor.sharepoint.sidebar.@internal.actions.PasteDocumentsAction.canUpload(currentLocation) && currentLocation.isFalse("folder.NoFileUpload"))
				{
					return global::com.daltedor.sharepoint.sidebar.SiteHelper.toBase64(currentLocationFavorite);
				}
			}

			// Reached when either value is missing or an upload check fails.
			return "";
		}

		internal static java.util.logging.Logger Log;

		public GetCurrentLocationOperation()
		{
		}
	}

}
