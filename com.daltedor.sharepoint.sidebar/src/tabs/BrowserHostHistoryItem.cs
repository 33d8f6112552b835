/*
 * Records a visit to a browser-hosted sidebar tab so navigation history can return to it. Each
 * entry holds the tab title, icon and URL, and navigating to it re-selects the tab whose name
 * matches the stored title. Identity rests on the URL alone, so hashCode and equals both ignore
 * title and icon.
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
    
    
    public class BrowserHostHistoryItem : com.daltedor.sharepoint.sidebar.IHistoryItem.Adapter {
        
        private string _title;
        
        private org.eclipse.swt.graphics.Image _icon;
        
        /// <summary>
        /// This is the only field used for equality and hashing. The constructor stores it without
        /// checks, so it may be null.
        /// </summary>
        private string _browseUrl;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BrowserHostHistoryItem(string title, org.eclipse.swt.graphics.Image icon, string browseUrl) : 
                base() {
            this._title = title;
            this._icon = icon;
            this._browseUrl = browseUrl;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void navigate(com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart, org.eclipse.core.runtime.IProgressMonitor monitor) {
            // The base navigation runs first, then the stored title is the key handed to getTab.
            // BrowserHostTab fills the title with its tab name, which lets the lookup find the
            // same tab again.
            base.navigate(viewPart, monitor);
            viewPart.selectTab(viewPart.getTab(this._title), true);
        }
        
        public override org.eclipse.swt.graphics.Image getIcon() {
            return _icon;
        }
        
        public override string getTitle() {
            return _title;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode() {
            // Only the URL is hashed, which keeps this consistent with equals. Two entries for the
            // same URL but with different titles get the same hash.
            return com.daltedor.common.JTextUtil.getHashCode(new object[] { _browseUrl });
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj) {
            if (((object)this == obj)) {
                return true;
            }
            if ((obj == null)) {
                return false;
            }
            // The exact runtime types are compared, so an instance of a subclass never equals a
            // plain BrowserHostHistoryItem, even with the same URL.
            if ((this.GetType() != obj.GetType())) {
                return false;
            }
            // Only the URL decides equality; title and icon are not compared.
            return com.daltedor.common.JTextUtil.nullEquals(((com.daltedor.sharepoint.sidebar.tabs.BrowserHostHistoryItem)(obj))._browseUrl, this._browseUrl);
        }
        
        /// <summary>
        /// Reports that this entry does not depend on the social server.
        /// </summary>
        public override bool isSocialServerRelated() {
            return false;
        }
    }
}
