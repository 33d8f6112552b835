/*
 * Plugs mail handling into the sidebar by supplying a label provider, a view-item handler and an
 * events handler that decides which drag-and-drop formats the sidebar accepts and how drops become
 * uploads. The "UPLOADEMAILMESSAGE" message is mapped to UploadEMailMessageOperation twice: once
 * when the class is first loaded, if the application listener already exists, and again in
 * onSidebarInit through the context's listener. The nested OutlookEventsHandler keeps a back
 * reference to the plugin and inspects DropTargetEvent data. A URL drop becomes a one-entry upload
 * list, and file-descriptor drops are scanned for .msg items.
 */
using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.mail.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;
using org.eclipse.swt.dnd;

namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
    public class OutlookMailSidebarPlugin : com.daltedor.sharepoint.sidebar.plugins.SidebarPlugin.Adapter
    {
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<OutlookMailSidebarPlugin>.Value.getName());

        /// <summary>
        /// Created once in the constructor and returned by getViewItemHandler, so every caller
        /// shares this instance for the plugin's lifetime.
        /// </summary>
        private MailOutlookViewItemHandler _handler = null;

        private SidebarPluginEventsHandler _eventsHandler = null;

        static OutlookMailSidebarPlugin()
        {
            // The application listener may not exist yet when the class loads; the null check
            // skips registration then, and onSidebarInit registers the same handler later.
            if ((object)SideBarViewPart.getApplicationListener() != null)
            {
                ((MessageListener)SideBarViewPart.getApplicationListener()).registerMessageHandler("UPLOADEMAILMESSAGE", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.mail.messaging.UploadEMailMessageOperation>.Value);
            }
        }

        public OutlookMailSidebarPlugin()
        {
            this._handler = new MailOutlookViewItemHandler();
            this._eventsHandler = new OutlookEventsHandler(this);
        }

        public override ITableLabelProvider createLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer viewer)
        {
            return new MailPluginTableLabelProvider(model);
        }

        public override SidebarPluginEventsHandler getEventsHandler()
        {
            return _eventsHandler;
        }

        public override SidebarPluginViewItemHandler getViewItemHandler()
        {
            return _handler;
        }

        public override void onSidebarInit(SidebarPluginContext ctx)
        {
            // Registers through the context's listener, so registration does not depend on the
            // static application listener having been present at class load.
            MessageListener ml = ctx.getMessageListener();
            ml.registerMessageHandler("UPLOADEMAILMESSAGE", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.mail.messaging.UploadEMailMessageOperation>.Value);
        }

        /// <summary>
        /// Icon columns are exactly the columns the label provider maps to attachments, so this and
        /// isMappedToAttachment share one static check.
        /// </summary>
        public override bool isIconColumn(TableVisibleColumn col)
        {
            return MailPluginTableLabelProvider.isMappedToAttachment(col);
        }

        public override bool isMappedToAttachment(TableVisibleColumn col)
        {
            return MailPluginTableLabelProvider.isMappedToAttachment(col);
        }

        internal class OutlookEventsHandler : SidebarPluginEventsHandlerImpl
        {
            internal OutlookMailSidebarPlugin _plugin;

            internal OutlookEventsHandler(OutlookMailSidebarPlugin omsp)
            {
                _plugin = omsp;
            }

            private bool isMail(string fileName)
            {
                // The suffix test is ordinal and case-sensitive: "a.msg" matches but "a.MSG" does
                // not. A null or empty name is rejected by notEmpty before EndsWith runs.
                if (JTextUtil.notEmpty(fileName) && fileName.EndsWith(".msg", System.StringComparison.Ordinal))
                    return true;
                return false;
            }

            private bool isMail(DnDFileProvider p)
            {
                // A provider counts as mail only if its name ends in .msg and it carries no
                // internal data; a .msg entry with internalData set is not mail here.
                if (isMail(p.fileName) && (object)p.internalData == null)
                    return true;
                return false;
            }

            public override java.util.List handleDropEvent(DropTargetEvent @event, ViewItem target, SideBarViewPart targetView, bool emulate)
            {
                // Only URL drops with data are handled here; every other type returns null.
                if (URLTransfer.getInstance().isSupportedType(@event.currentDataType) && (object)@event.data != null)
                {
                    // The URL string is wrapped in a one-element array so it follows the file-list
                    // upload path, tagged with the DragDrop method.
                    string[] files = new string[] { (string)(object)@event.data };
                    return UploadFileData.createUploadFileData(files, target, Obvaro.SDK.UploadMethod.DragDrop);
                }
                return null;
            }

            public override Transfer[] getDropFormats()
            {
                java.util.ArrayList transferType = new java.util.ArrayList();
                // File and descriptor transfers are always offered, while URLTransfer is added
                // only when the branding check returns true. Without it, SWT delivers no URL data,
                // so the URL branches elsewhere in this handler stay unused.
                transferType.add(FileTransfer.getInstance());
                transferType.add(FileDescriptorTransfer.getInstance());
                if (com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.__n8a7fad81ceaa400fca1fd952.isTrue(new object[0]))
                {
                    transferType.add(URLTransfer.getInstance());
                }
                // Passing a zero-length Transfer[] makes toArray allocate a correctly typed array
                // of the list's size.
                return (Transfer[])transferType.toArray(new Transfer[0]);
            }

            [IKVM.Attributes.Throws(new string[] { "com.daltedor.sharepoint.sidebar.plugins.UnsupportedDropSourceException" })]
            public override java.util.List getDraggedFolderNamesIfAny(DropTargetEvent @event)
            {
                if (URLTransfer.getInstance().isSupportedType(@event.currentDataType) && (object)@event.data != null)
                {
                    java.util.ArrayList res = new java.util.ArrayList(1);
                    // The dropped URL string is returned as the only name; non-URL drops give
                    // null.
                    res.add((string)(object)@event.data);
                    return res;
                }
                else
                {
                    return null;
                }
            }

            public override bool isOutlookItem(DropTargetEvent @event)
            {
                // Returns true at the first mail descriptor. An empty array or one with no
                // qualifying .msg entry falls through to false.
                if (FileDescriptorTransfer.getInstance().isSupportedType(@event.currentDataType) && (object)@event.data != null)
                {
                    DnDFileProvider[] tt = (DnDFileProvider[])(object)@event.data;
                    for (int i = 0; i < tt.Length; i++)
                    {
                        DnDFileProvider p = tt[i];
                        if (isMail(p))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
