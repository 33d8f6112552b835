/*
 * Keeps Collage in step with favorites by listening both to Collage events and to favorite list
 * changes. Whenever a relevant change occurs and the tab reports Collage as ready, it starts a
 * SyncWithCollageOperation on the tab's browser host. A successful handshake triggers a sync,
 * logout starts a clearing operation, and per-favorite sync responses are written back onto the
 * matching favorite's status. Removals and reordering trigger nothing.
 */
namespace com.daltedor.sharepoint.sidebar.tabs {
    using System.Runtime.CompilerServices;
    using com.daltedor.common;
    using com.daltedor.obvaro.bridge;
    using com.daltedor.license;
    using com.daltedor.settings;
    using com.daltedor.sharepoint;
    using com.daltedor.sharepoint.services;
    using com.daltedor.sharepoint.sidebar.adapters;
    using com.daltedor.sharepoint.sidebar.controls;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.favorites;
    using com.daltedor.sharepoint.sidebar.messaging;
    using com.daltedor.sharepoint.sidebar.model;
    using com.daltedor.sharepoint.sidebar.operations;
    using com.daltedor.sharepoint.sidebar.social;
    using com.daltedor.sharepoint.sidebar.tabs;
    using com.daltedor.utils;
    using ikvm.runtime;
    using java.lang;
    using java.util;
    using org.eclipse.core.commands;
    using org.eclipse.core.runtime;
    using org.eclipse.jface.action;
    using org.eclipse.jface.dialogs;
    using org.eclipse.jface.viewers;
    using org.eclipse.nebula.widgets.grid;
    using org.eclipse.swt;
    using org.eclipse.swt.dnd;
    using org.eclipse.swt.events;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.program;
    using org.eclipse.swt.widgets;
    using org.eclipse.ui;
    using org.eclipse.ui.forms.widgets;
    
    
    public class CollageFavoriteSyncEventHandler : com.daltedor.sharepoint.sidebar.tabs.ICollageEventHandler.CollageEventHandlerAdapter, com.daltedor.sharepoint.sidebar.favorites.IFavoritesEventListener {
        
        /// <summary>
        /// Each sync operation runs against this host; the tab is used only for the readiness
        /// check.
        /// </summary>
        private readonly com.daltedor.sharepoint.sidebar.controls.BrowserHost _browserHost;
        
        private readonly com.daltedor.sharepoint.sidebar.tabs.BaseCollageTab _tab;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CollageFavoriteSyncEventHandler(com.daltedor.sharepoint.sidebar.controls.BrowserHost browserHost, com.daltedor.sharepoint.sidebar.tabs.BaseCollageTab tab) : 
                base() {
            this._browserHost = browserHost;
            this._tab = tab;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void syncWithCollage() {
            if (this._tab.isCollageReady()) {
                new com.daltedor.sharepoint.sidebar.operations.SyncWithCollageOperation(this._browserHost).start();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void onHandshakeDone(string status) {
            // Only a status that isTrue accepts starts a sync; any other handshake result is
            // ignored.
            if (com.daltedor.common.JTextUtil.isTrue(status)) {
                this.syncWithCollage();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void onLogout() {
            // The clearing operation runs without the readiness check that syncWithCollage
            // applies.
            new com.daltedor.sharepoint.sidebar.operations.ClearSyncWithCollageOperation().start();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void onFavoriteSyncResponse(string favId, string state) {
            com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite;
            // A response whose id matches no favorite is ignored.
            favorite = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getFavoriteList().getFavoriteById(favId);
            if ((favorite != null)) {
                // The state string is mapped to a sync status through fromName.
                favorite.setCollageSyncStatus(com.daltedor.sharepoint.sidebar.favorites.IFavorite.CollageSyncStatus.fromName(state));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void added(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder parent, com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite) {
            this.syncWithCollage();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void added(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder parent, com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder child) {
            this.syncWithCollage();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void modified(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder parent, com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite, string changeType) {
            // Only a FollowedModified change that leaves the favorite followed triggers a sync.
            // Unfollowing and other change types on a favorite do not, and a null changeType
            // simply fails the test.
            if ("FollowedModified".Equals(changeType) && favorite.isFollow()) {
                this.syncWithCollage();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void modified(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder parent, com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder child, string changeType) {
            // Folder changes trigger a sync for any change type.
            this.syncWithCollage();
        }
        
        /// <summary>
        /// Removals trigger no sync.
        /// </summary>
        public virtual void removed(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder parent, com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite, bool isLast) {
        }
        
        public virtual void removed(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder parent, com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder child, bool isLast) {
        }
        
        /// <summary>
        /// Reordering is ignored as well.
        /// </summary>
        public virtual void orderChanged(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder folder) {
        }
    }
}
