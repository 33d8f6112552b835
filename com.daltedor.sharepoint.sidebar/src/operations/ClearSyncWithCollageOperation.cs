/*
 * Resets the collage sync status of favorites to CollageSyncStatus.fmw. The favorite list is
 * fetched once, when the operation is created, from the extensions configuration provider. run
 * then walks the favorites that the list returns for its Visible filter and sets each one's
 * status. Any failure is only logged as a warning.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class ClearSyncWithCollageOperation : com.daltedor.common.OperationBase
	{
		private static java.util.logging.Logger Log;

		/// <summary>
		/// Captured in the constructor, so later changes to the configured provider do not affect
		/// an existing instance.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList _favoriteList;

		[LineNumberTable(new byte[] { 159, 138, 103, 26 })]
		static ClearSyncWithCollageOperation()
		{
			Log = java.util.logging.Logger.getLogger(ClassLiteral<ClearSyncWithCollageOperation>.Value.getName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 130, 110, 113 })]
		public ClearSyncWithCollageOperation()
			: base("ClearSyncWithCollageOperation")
		{
			_favoriteList = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getFavoriteList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 66, 127, 6, 44, 137 })]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			// Only favorites returned for ProvisionedFavoriteList.Visible are reset; any others
			// keep their status.
			Iterator iterator = _favoriteList.getFavorites(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList.Visible).iterator();
			while (iterator.hasNext())
			{
				com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = (com.daltedor.sharepoint.sidebar.favorites.IFavorite)iterator.next();
				// Each favorite is updated one at a time, so a failure partway leaves the earlier
				// favorites already changed.
				favorite.setCollageSyncStatus(com.daltedor.sharepoint.sidebar.favorites.IFavorite.CollageSyncStatus.fmw);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 130, 120 })]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void onError(global::System.Exception e)
		{
			// Errors are logged as warnings and not rethrown from here.
			Log.log(java.util.logging.Level.WARNING, "Failed clear collage sync status", e);
		}
	}
}
