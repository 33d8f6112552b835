/*
 * Builds a static array of list columns from the configured mail header mappings and hands it out
 * only when enterprise content is shown. The static constructor loads the configuration, fills the
 * columns, registers the global message handlers on the application listener if one exists, and
 * subscribes to mapping changes so the array is rebuilt whenever the mappings change. On each
 * sidebar init, an instance may enable locations in the configuration, then registers the sidebar
 * handlers and the global handlers on that sidebar's listener. Each handler binds a message name
 * to an operation class, either as a direct handler or as a message handler.
 */
using System;
using System.Collections;
using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.messaging;
using ikvm.runtime;
using com.daltedor.sharepoint.sidebar.mail.messaging;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.mail;

namespace com.daltedor.sharepoint.sidebar.mail.extensions
{
    public class MailSidebarPlugin : com.daltedor.sharepoint.sidebar.plugins.SidebarPlugin.Adapter
    {

        /// <summary>
        /// Header titles whose built columns start visible and get version 2; every other mapped
        /// column gets version 1.
        /// </summary>
        private static String[] VisibleColumns = new String[] { "From", "To", "Subject", "CC" };

        public override ListColumn[] extendedVisibleColumns()
        {
            // Returns null rather than an empty array when enterprise content is hidden, so
            // callers must handle null.
            if (!JUIUtil.showEnterpriseContent())
            {
                return null;
            }
            return _extendedColumns;
        }


        /// <summary>
        /// Runs once per type, before first use, so the columns exist and the change listener is
        /// attached before any instance asks for them.
        /// </summary>
        static MailSidebarPlugin()
        {
            MailIntegrationConfiguration configuration = MailIntegrationConfiguration
                    .getMailIntegrationConfiguration();
            ProvisionedMailHeaderMappingList headerMappings = configuration.getMailHeaderMappingList();
            fillMapping(headerMappings);
            // If there is no application listener at this point, the global names are registered
            // only later, per sidebar, through registerSidebarMessages.
            if (SideBarViewPart.getApplicationListener() != null)
            {
                registerGlobalMessages(SideBarViewPart.getApplicationListener());
            }

            // Added after the first fill, so only later changes reach fillMapping through this
            // listener.
            configuration.addListener(new MappingChangeListener());

        }
        /// <summary>
        /// Static field initializers run before the static constructor body, so this null is set
        /// first and fillMapping's assignment stays in place.
        /// </summary>
        private static ListColumn[] _extendedColumns = null;
        /// <summary>
        /// Collects the columns in a local list and publishes them with a single assignment at the
        /// end, so readers keep seeing the previous array until the rebuild finishes.
        /// </summary>
        internal static void fillMapping(ProvisionedMailHeaderMappingList headerMappings)
        {
            java.util.Iterator entries = headerMappings.iterator();
            ArrayList ret = new ArrayList();
            while (entries.hasNext())
            {
                IMailHeaderMapping mapping = (IMailHeaderMapping)entries.next();

                string title = mapping.getHeader();
                string fields = mapping.getFields();
                string tooltip = JTextUtil.format(VisibleColumnsMessages.EmailHeaderDescription, new object[] { title });
                // A trailing separator is dropped before splitting, so "A;B;" gives ["A", "B"].
                // Null fields give null types.
                string[] types = fields == null ? null : fields.TrimEnd(';').Split(';');
                // The column name is the encoded header title, while the display name and tooltip
                // come from the mapping and its header text.
                ListColumn column = new ListColumn(Utils.EncodeMetadataItem(title), types, mapping.getDisplayName(), tooltip, false, false);
                column.setOptional(true);
                // The Attachments header gets a different description and an attachment icon.
                if (title.Equals("Attachments"))
                {
                    tooltip = JTextUtil.format(VisibleColumnsMessages.EmailHeaderOrListItemDescription, new object[] { title });
                    column.setDescription(tooltip);
                    column.setImg(FabricImages.attachment.getImage(16));
                }
                // These two headers still become columns but are hidden in the dialog.
                if (title.Equals("EvaultDownloadUrl") ||
                    title.Equals("MailPreviewData"))
                {
                    column.setDialogHidden(true);
                }
                // Compares the encoded name against the plain titles in VisibleColumns.
                if (JColl.contains(VisibleColumns, column.getName()))
                {
                    column.setVisible(true);
                    column.setVersion(2);
                }
                else
                {
                    column.setVersion(1);
                }

                ret.Add(column);
            }

            // The typed ToArray makes the cast valid. An empty mapping list yields an empty array,
            // not null.
            _extendedColumns = (ListColumn[])ret.ToArray(typeof(ListColumn));
        }



        private static void registerGlobalMessages(MessageListener listener)
        {
            listener.registerDirectHandler("GETMESSAGE", ikvm.@internal.ClassLiteral<GetMessageOperation>.Value);
            listener.registerDirectHandler(
                    "SENDUSAGELOGS", ikvm.@internal.ClassLiteral<SendUsageLogOperation>.Value);
            listener.registerMessageHandler("GETLOCATION",
                    ikvm.@internal.ClassLiteral<SPGetLocationDialogOperation>.Value);
            listener.registerDirectHandler(
                    "GETFAVORITEFIELD", ikvm.@internal.ClassLiteral<GetFavoriteFieldOperation>.Value);

            listener.registerDirectHandler("GETBRANDINGPROPETY",
                    ikvm.@internal.ClassLiteral<GetBrandingPropertyOperation>.Value);
            listener.registerDirectHandler("GETREPLACEMENTATTACHMENTSSETTINGS",
                    ikvm.@internal.ClassLiteral<GetReplacedAttachmentsSettingsOperation>.Value);
            listener.registerDirectHandler("GETREPLACELOCATIONS",
                    ikvm.@internal.ClassLiteral<GetReplaceLocations>.Value);

            listener.registerDirectHandler("EDITHEADERMAPPING",
                    ikvm.@internal.ClassLiteral<EditHeaderMapping>.Value);
            listener.registerDirectHandler("EDITSAVEATTACHMENTSSETTINGS",
                    ikvm.@internal.ClassLiteral<EditSaveAttachmentsSettingsOperation>.Value);

            listener.registerDirectHandler("SHOULDAUTOSHARELINKS",
                    ikvm.@internal.ClassLiteral<ProcessLinksOperation.AutoShareLinks.Should>.Value);
            listener.registerMessageHandler("AUTOSHARELINKS",
                    ikvm.@internal.ClassLiteral<ProcessLinksOperation.AutoShareLinks>.Value);

            listener.registerMessageHandler("VERIFYLOCATION",
                    ikvm.@internal.ClassLiteral<VerifyLocationOperation>.Value);
            listener.registerDirectHandler("SHOULDVERIFYLINKSACCESS",
                    ikvm.@internal.ClassLiteral<VerifyLinksAccessOperation.Should>.Value);
            listener.registerMessageHandler("VERIFYLINKSACCESS",
                    ikvm.@internal.ClassLiteral<VerifyLinksAccessOperation>.Value);

        }

        /// <summary>
        /// Enables locations and saves the configuration only when setAttachmentActionUsable(true)
        /// returns false.
        /// </summary>
        private void initLocationPreferences()
        {
            MailIntegrationConfiguration configuration = MailIntegrationConfiguration
                    .getMailIntegrationConfiguration();
            if (!configuration.setAttachmentActionUsable(true))
            {
                configuration.enableLocations();
                MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);
            }
        }

        /// <summary>
        /// Called for each sidebar. Preferences are set up before any handler on that sidebar's
        /// listener is registered.
        /// </summary>
        public override void onSidebarInit(SidebarPluginContext ctx)
        {
            initLocationPreferences();
            registerSidebarMessages(ctx.getMessageListener());
        }

        /// <summary>
        /// Registers the sidebar-scoped names on the given listener, then the global names on the
        /// same listener.
        /// </summary>
        private static void registerSidebarMessages(MessageListener listener)
        {
            listener.registerDirectHandler("GETWINDOW",
                    ikvm.@internal.ClassLiteral<GetWindowOperation>.Value);
            listener.registerMessageHandler("PREFERENCES",
                    ikvm.@internal.ClassLiteral<ShowPreferenceOperation>.Value);
            listener.registerMessageHandler("PREFERENCES2",
                    ikvm.@internal.ClassLiteral<ShowPreferences2Operation>.Value);
            listener.registerDirectHandler("GETCURRENTLOCATION",
                    ikvm.@internal.ClassLiteral<GetCurrentLocationOperation>.Value);
            listener.registerDirectHandler("GETRESOLVEDLOCATION",
                    ikvm.@internal.ClassLiteral<GetResolvedLocationOperation>.Value);
            listener.registerMessageHandler("ISSELECTIONCHANGEDALLOWED",
                    ikvm.@internal.ClassLiteral<IsSelectionChangeAllowedOperation>.Value);

            // Four upload operations nested in UploadAttachmentsContext cover the start,
            // per-attachment, next-as-HTML and end steps of an upload.
            listener.registerMessageHandler("UPLOADATTACHMENT",
                    ikvm.@internal.ClassLiteral<UploadAttachmentsContext.UploadAttachmentOperation_1_5>.Value);
            listener.registerMessageHandler("UPLOADNEXTATTACHMENTASHTML",
                    ikvm.@internal.ClassLiteral<UploadAttachmentsContext.UploadNextAttachmentOperation>.Value);
            listener.registerMessageHandler("ENDUPLOADATTACHMENTS",
                    ikvm.@internal.ClassLiteral<UploadAttachmentsContext.EndUploadAttachmentsOperation>.Value);
            listener.registerMessageHandler("STARTUPLOADATTACHMENTS",
                    ikvm.@internal.ClassLiteral<UploadAttachmentsContext.StartUploadAttachmentsOperation>.Value);

            // Makes the global names available on each sidebar's listener, even when no
            // application listener existed during static initialization.
            registerGlobalMessages(listener);
        }

        /// <summary>
        /// Derives from java.lang.Object so it can implement the Java-side ConfigChangeListener
        /// interface. The configuration calls it with the new mapping list, and it replaces the
        /// shared columns.
        /// </summary>
        internal class MappingChangeListener : java.lang.Object, ConfigChangeListener
        {
            public virtual void mappingChanged(ProvisionedMailHeaderMappingList mappingList)
            {
                fillMapping(mappingList);
            }
        }

    }
}
