/*
 * Declares what a plugin gets from the sidebar: the model, navigation content, current location,
 * view part, a shell for dialogs, the progress UI host, the message listener and the people
 * selection provider, plus a way to report failures.
 */
using System;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.plugins {
    public interface SidebarPluginContext
    {
        SidebarModel getModel();
        com.daltedor.sharepoint.sidebar.model.NavigationContent getNavigationContent();
        Shell getDialogsShell();
        SideBarViewPart getSideBarViewPart();
        com.daltedor.sharepoint.sidebar.extensions.JobProgressUI getProgressUIHost();
        com.daltedor.sharepoint.sidebar.messaging.MessageListener getMessageListener();
        com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionProvider getPeopleSelectionProvider();
        com.daltedor.sharepoint.view.ViewItem getCurrentLocation();
        void informOnFailure(System.Exception arg0, string arg1);
        /// <summary>
        /// This overload adds the view item the failure concerns to the exception and message.
        /// </summary>
        void informOnFailure(System.Exception arg0, string arg1, com.daltedor.sharepoint.view.ViewItem arg2);
    }
}
