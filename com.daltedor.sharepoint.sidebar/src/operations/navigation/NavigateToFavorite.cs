/*
 * Navigates the sidebar to a saved favorite and can also serve as a context-menu entry. onUIStart
 * runs on the UI side first. A favorite that is not initialized but has a link origin is sent
 * through the sidebar's add-favorite dialog, and when no explicit site configuration was given the
 * sidebar is asked to add the favorite's site. Any false or null result there stops the operation.
 * run then navigates the content to the favorite and, if it names a document, selects that
 * document on the UI thread. After a successful run, onGetNextOperation checks the favorite and
 * syncs it offline, unless the dialog already handled it.
 */
using ikvm.@internal;
using java.lang;
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	[com.daltedor.sharepoint.sidebar.actions.ActionInformation(marketing = true, type = com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.__Enum.Read
		, item = com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.__Enum.Favorite, name = com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.__Enum
		.Navigate)]
	public class NavigateToFavorite : BaseNavigateOperation, OperationMenuAction.ContextMenuOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		private com.daltedor.sharepoint.sidebar.favorites.IFavorite _fav;

		private com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _conf;

		/// <summary>
		/// Set only when onUIStart sends the favorite through the add-favorite dialog, so that
		/// onGetNextOperation skips its check-and-sync step.
		/// </summary>
		private bool _favoriteResolutionUIAlreadyShown;

		private string _actionName;

		/// <summary>
		/// Passed to checkFavoriteAndSyncToOffline after a successful run. This class never assigns
		/// it, so it keeps its default of false here.
		/// </summary>
		protected internal bool _findFavByLocation;

		public NavigateToFavorite(SideBarViewPart sidebar, com.daltedor.sharepoint.sidebar.favorites.IFavorite
			 fav, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration conf)
			: this(sidebar, fav, conf, null)
		{
		}

		public NavigateToFavorite(SideBarViewPart sidebar, com.daltedor.sharepoint.sidebar.favorites.IFavorite
			 fav)
			: this(sidebar, fav, null)
		{
		}

		/// <summary>
		/// fav must not be null, because its title is read to build the task name before any other
		/// step.
		/// </summary>
		public NavigateToFavorite(SideBarViewPart sidebar, com.daltedor.sharepoint.sidebar.favorites.IFavorite
			 fav, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration conf, string
			 actionName)
			: base(JTextUtil.format(SideBarMessages.NavigateToLocationTaskName, fav.getTitle(
				)), sidebar)
		{
			this._fav = fav;
			this._conf = conf;
			// The two shorter constructors pass a null actionName, so the menu label falls back to
			// the operation's name.
			this._actionName = JTextUtil.valOrDefault(actionName, this.getName());
		}

		public virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction createAction
			()
		{
			return new OperationMenuAction(this, "favorites", this._actionName, com.daltedor.sharepoint.sidebar.favorites.Favorite
				.getImageDescriptor(this._fav));
		}

		private string getFavoriteUrl()
		{
			// Prefers the site URL and uses the full URL when there is none. The same value feeds
			// addSiteIfNeeded and findSiteConfiguration, so both act on one URL.
			return JTextUtil.valOrDefault(this._fav.getSiteUrl(), this._fav.getFullUrl());
		}

		public virtual bool isEnabled()
		{
			return this._fav != null;
		}

		protected internal override bool onUIStart()
		{
			// The dialog's result replaces _fav, and a null result makes the return expression
			// below false.
			if (!this._fav.isInitialized(false) && this._fav.getLinkOrigin() != null)
			{
				this._favoriteResolutionUIAlreadyShown = true;
				this._fav = this._sidebar.addFavorite(this._fav, com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog.FavoriteDialogMode
					.dwr);
			}
			// Short-circuit order matters here: an explicit _conf skips adding the site, and
			// base.onUIStart runs only after both earlier checks pass.
			return this._fav != null && (this._conf != null || this._sidebar.addSiteIfNeeded(JFileUtil
				.normalizeUrl(this.getFavoriteUrl(), false), this._fav.getType())) && base.onUIStart
				();
		}

		/// <exception cref="java.lang.Throwable"/>
		protected internal override void run()
		{
			base.run();
			this.getNavigationContent().gotoFavorite(this._fav, true, this._conf, this.getMonitor
				());
			if (JTextUtil.notEmpty(this._fav.getDocumentName()))
			{
				// Navigation runs with the operation's monitor, but selecting the document touches
				// the explorer, so that step is passed to syncExec.
				JUIUtil.syncExec(new SelectDocumentRunnable(this));
			}
		}

		private sealed class SelectDocumentRunnable : java.lang.Object, Runnable
		{
			public SelectDocumentRunnable(NavigateToFavorite _enclosing)
			{
				this._enclosing = _enclosing;
			}

			public void run()
			{
				// Selects the favorite's document name, passing the favorite's full URL as the
				// location.
				this._enclosing._sidebar.getSharepointExplorer().select(new string[] { this._enclosing._fav.getDocumentName(
					) }, null, new string[] { this._enclosing._fav.getFullUrl() });
			}

			private readonly NavigateToFavorite _enclosing;
		}

		protected internal override com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration
			 getTargetSiteConfiguration()
		{
			// An explicit configuration wins; otherwise it is looked up from the same URL that
			// onUIStart used.
			return this._conf == null ? com.daltedor.sharepoint.sidebar.SiteHelper
				.findSiteConfiguration(this.getFavoriteUrl()) : this._conf;
		}

		protected internal override com.daltedor.common.OperationBase onGetNextOperation
			()
		{
			// Skipped when the run failed or when the dialog already resolved the favorite.
			if (!this._favoriteResolutionUIAlreadyShown && this.isSuccess())
			{
				this._sidebar.checkFavoriteAndSyncToOffline(this._fav, this._findFavByLocation);
			}
			return base.onGetNextOperation();
		}
	}
}
