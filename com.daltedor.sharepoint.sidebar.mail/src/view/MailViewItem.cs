/*
 * Builds the sidebar entry for a stored mail item: it picks an icon from the item's message class
 * and renders a preview of the mail as a temporary HTML file. When the host asks getData for
 * "extraArgs", the item reads the first non-empty configured preview field, decompresses it,
 * splits it into name/value pairs and writes a header table plus the HTML body to a temp file
 * whose path is returned. Any missing data or failure leads instead to a message page built from
 * one of two resource templates. canPreview decides once per instance whether this path is
 * offered, and MailItemType maps message-class strings to icons.
 */
using System;
using System.Text;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.settings;
using com.daltedor.configurations;
using com.daltedor.common;
using Obvaro.SDK;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.mail.view
{
    /// <summary>
    /// Adds mail-specific icons and preview rendering on top of DocumentItem; the preview output is
    /// a file path, not HTML text.
    /// </summary>
    public class MailViewItem : DocumentItem
    {
        /// <summary>
        /// Filled from the mail integration configuration when the item is constructed.
        /// </summary>
        private MailIntegrationConfiguration _config;

        /// <summary>
        /// Cached answer of canPreview; null means it has not been computed yet for this item.
        /// </summary>
        private java.lang.Boolean _canPreview;

        /// <summary>
        /// Prepended to each MailItemType text to form the message-class prefix that fromString
        /// matches against.
        /// </summary>
        private const string Prefix = "IPM.";

        internal static string[] _previewColumns = new string[] { "From", "To", "CC", "Subject", "HTML", "Received", "Date", "Categories" };

        /// <summary>
        /// Order of this array is the order of the rows in the preview header table; "Date" is
        /// shown with the label "Sent".
        /// </summary>
        internal static string[] _previewColumnsForMailHeader = new string[] { "From", "Date", "To", "CC", "Categories", "Attachments", "Subject" };

        public static string[] PreviewColumns
        {
            get { return _previewColumns; }
        }

        public static string[] PreviewColumnsForMailHeader
        {
            get { return _previewColumnsForMailHeader; }
        }

        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(
                 ikvm.runtime.Util.getClassFromTypeHandle(typeof(MailViewItem).TypeHandle).getName());

        /// <summary>
        /// Loaded once when the class is initialised; its {0} to {3} placeholders are filled by
        /// getHtmlFileWithMessage for users who may edit or check out.
        /// </summary>
        private static String PreviewTemplatePositive = JTextUtil.convertStreamToString(
                 ikvm.runtime.Util.getClassFromTypeHandle(typeof(MailViewItem).TypeHandle).getResourceAsStream("/files/regular_preview.html"));

        /// <summary>
        /// Variant used by getHtmlFileWithMessage for users who can neither edit properties nor
        /// check out.
        /// </summary>
        private static String PreviewTemplateNegative = JTextUtil.convertStreamToString(
                 ikvm.runtime.Util.getClassFromTypeHandle(typeof(MailViewItem).TypeHandle).getResourceAsStream("/files/disabled_preview.html"));

        public MailViewItem(com.daltedor.contentlibrary.Document doc, ISiteConfiguration configuration)
            : base(doc, configuration)
        {
            _config = MailIntegrationConfiguration.getMailIntegrationConfiguration();
        }

        public virtual Image getAttachmentImg()
        {
            return FabricImages.MailAttachment.getImage();
        }

        /// <summary>
        /// Type-specific icons are used only when the setting is not false and the MessageClass
        /// field maps to a known MailItemType; otherwise the base document icon is kept.
        /// </summary>
        public override Image getImage(ImgType type)
        {
            if (EmailConfiguration2.UseMailTypesIcons.isFalse())
            {
                return base.getImage(type);
            }

            MailItemType messageClass = MailItemType.fromString(getValueForField("MessageClass"));
            if (messageClass == null)
            {
                return base.getImage(type);
            }
            return messageClass.toImage().getImage(type);
        }

        /// <summary>
        /// "extraArgs" is answered with the path of a freshly written preview file, so each such
        /// call writes a new temp file; every other property goes to the base class.
        /// </summary>
        public override object getData(System.String propertyName)
        {
            if ("extraArgs".Equals(propertyName))
            {
                return getHtmlFileWithPreviewData();
            }

            return base.getData(propertyName);
        }

        public override bool canPreview()
        {
            // The conditions short-circuit in order, so the field lookups and getPreviewType run
            // only when enterprise content is shown; the result is stored and later field or
            // configuration changes do not affect this item.
            if (_canPreview == null)
                _canPreview = new java.lang.Boolean(
                    JUIUtil.showEnterpriseContent() &&
                            previewFieldExistsInLibrary() &&
                            previewFieldExistsInContentType() &&
                            getPreviewType() != "previewtype_notsupported");
            return _canPreview.booleanValue();
        }

        public override bool supportsOWAPreview()
        {
            return false;
        }

        /// <summary>
        /// Produces the path of an HTML preview file; it falls back to the message page when no
        /// preview value exists, decompression yields nothing, no pieces remain after splitting, or
        /// building the HTML throws.
        /// </summary>
        private string getHtmlFileWithPreviewData()
        {
            string previewFieldValue = "";

            // Get value of the fist non empty preview field value
            java.util.Iterator it = getRealPreviewColumnNames().iterator();
            // Columns are visited in library field order, and the first one holding a non-empty
            // value wins; later columns are not read.
            while (it.hasNext())
            {
                string previewColumnName = (string)it.next();
                previewFieldValue = getValueForField(previewColumnName);
                if (JTextUtil.notEmpty(previewFieldValue))
                    break;
            }

            if (JTextUtil.IsNullOrEmpty(previewFieldValue))
                return getHtmlFileWithMessage();

            // The stored value is compressed; an empty result after decompression is handled like
            // a missing value.
            string sourceString = JTextUtil.decompressString(previewFieldValue);

            if (JTextUtil.IsNullOrEmpty(sourceString))
            {
                return getHtmlFileWithMessage();
            }

            // The decompressed text is a flat list alternating key and value, e.g.
            // "From___argsDelimiter___a@b___argsDelimiter___" splits into ["From", "a@b", ""].
            string[] previewTabs = sourceString.Split(new string[] { "___argsDelimiter___" }, StringSplitOptions.None);
            int tabCount = previewTabs.Length;
            // Trailing empty pieces are dropped from the count, so in the example tabCount falls
            // from 3 to 2 and the pair loop still sees one complete pair.
            while (tabCount > 0 && previewTabs[tabCount - 1].Length == 0)
                tabCount--;

            if (previewTabs == null || tabCount == 0)
            {
                return getHtmlFileWithMessage();
            }

            java.util.HashMap values = new java.util.HashMap(tabCount);
            // Pairs are read two at a time; with an odd count such as 3 only index 0 and 1 form a
            // pair and the last key is ignored. A repeated key keeps the later value.
            for (int i = 0; i < tabCount - 1; i += 2)
            {
                values.put(previewTabs[i], previewTabs[i + 1]);
            }

            System.String val;
            try
            {
                val = "";
                // Colours come from the current CSS theme, so the preview follows the active look;
                // each is turned into a #rrggbb string by toHTMLColor.
                var previewTextColor = toHTMLColor(JUIUtil.getCSSColor("email-preview-text-color"));
                var titleTextColor = toHTMLColor(JUIUtil.getCSSColor("email-preview-filed-title-color"));
                var previewBorderColor = toHTMLColor(JUIUtil.getCSSColor("email-preview-border-color"));
                // {0} receives the row label and {1} the HTML-encoded value; JTextUtil.format
                // fills the placeholders.
                String rowTemplate = "<tr><td style='padding-bottom: 5px; padding-top: 5px; color: " + titleTextColor + "; word-wrap: normal; width: 150px; font-family: verdana;font-size: 8pt; font-weight: bold'>{0}:</td>"
                        + "<td style='padding-bottom: 5px; padding-top: 5px; color: " + previewTextColor + "; word-wrap: normal; font-family: verdana; font-size:9pt'>{1}</td></tr>";

                // Same two cells as rowTemplate, but top-aligned with a bottom border and extra
                // padding, used only for the Subject row to separate the header from the body.
                String rowTemplateForLongField = "<tr><td valign='top' style='border-bottom-color: " + previewBorderColor + ";"
                        + "border-bottom-style: solid; border-bottom-width: 1px; padding-bottom: 15px;padding-top: 5px; color:"
                        + titleTextColor + " ;overflow: hidden; word-wrap: normal; width:150px; font-family: verdana; font-size: 8pt;"
                        + "font-weight: bold'>{0}:</td>" + "<td style='border-bottom-color: " + previewBorderColor
                        + "; " + "border-bottom-style:solid; border-bottom-width: 1px; padding-bottom: 15px; padding-top: 5px;"
                        + "color: " + previewTextColor + "; overflow:hidden;word-wrap: normal; font-family:verdana; font-size: 9pt; font-weight: bold'>{1}</td></tr>";

                StringBuilder sb = new StringBuilder();

                sb.Append("<html><body style='overflow-x:hidden;" +
                    "overflow-y:hidden;margin-top:5px;" +
                    "margin-bottom:10px;margin-left:10px;" +
                    "margin-right:10px;" +
                    "display:flex;flex-direction:column;" +
                    "height:100%;" +
                    "'>" + // !!!Set this style, so that the preview shows...well the preview. SPO05-10124
                    "<table border='0' cellpadding='0' cellspacing='0' " +
                    "style='table-layout:fixed;width:100%'>");
                // Keys absent from the decoded pairs or with empty values produce no row, so the
                // table shows only what was stored.
                foreach (string key in PreviewColumnsForMailHeader)
                {
                    val = (System.String)values.get(key);
                    if (JTextUtil.notEmpty(val))
                    {

                        // The stored date text is parsed and reformatted for display, then shown
                        // under the label "Sent" rather than "Date".
                        if (key.Equals("Date"))
                        {
                            var date = DateTimeConverter.parseDate(val);
                            val = DateTimeConverter.formatDate(date, false);

                            sb.Append(JTextUtil.format(rowTemplate, new object[] { "Sent", System.Net.WebUtility.HtmlEncode(val) }));
                        }
                        else if (key.Equals("Subject"))
                        {
                            sb.Append(JTextUtil.format(rowTemplateForLongField, new object[] { "Subject", System.Net.WebUtility.HtmlEncode(val) }));
                        }
                        else
                        {
                            // Recipient fields may hold HTML; they are reduced to text and each
                            // ";" becomes ": " before encoding, e.g. "a@b;c@d" becomes "a@b: c@d".
                            if (key.Equals("To") ||
                                key.Equals("From") ||
                                key.Equals("CC"))
                            {
                                val = JTextUtil.htmlToText(val)
                                    .Replace(";", ": ");
                            }

                            sb.Append(JTextUtil.format(rowTemplate, new object[] { key, System.Net.WebUtility.HtmlEncode(val) }));
                        }
                    }    
                }

                sb.Append("</table>");
                sb.Append("<br>");
                sb.Append("<br>");
                // The body is not encoded like the header values; it is placed whole into the
                // srcdoc attribute of an iframe so its own doctype and tags are kept.
                val = (System.String)values.get("HTML");
                // This is done for bug SPO05-6899 supporting all HTML doctype tags and such
                if (JTextUtil.notEmpty(val))
                {
                    sb.Append("<div style=\"align-items:stretch;flex:1\"><iframe " +
                        "width=\"100%\" height=\"100%\" sandbox=\"\" style=\"border:none;background:white;\"" +
                        " srcdoc=\"");
                    // Inline images referenced through cid: are removed first; this check must run
                    // before quotes are escaped, because it looks for a literal quote after src=.
                    if (val!=null && val.Contains("src=\"cid:image"))
                        val = JWebUtil.removeImageTags(val);
                    // Every double quote becomes &quot; so the body cannot end the srcdoc
                    // attribute early.
                    val = val.Replace("\"", "&quot;");
                    sb.Append(val);
                    sb.Append("\" />");
                }

                sb.Append("</body></html>");

                // Returns the temp file path, or "" if the file could not be created.
                return getHtmlFileForPreview(sb.ToString());

            }
            catch (Exception ex)
            {
                // Only the message text is logged here; the user sees the message page instead of
                // a partial preview.
                Log.severe("Exception in getHtmlFileWithPreviewData: " + ex.Message);
                return getHtmlFileWithMessage();
            }
        }

        /// <summary>
        /// True when the library has an unlimited-length multi-line field named in the preview
        /// mapping.
        /// </summary>
        private bool previewFieldExistsInLibrary()
        {
            return previewFieldExists(getLibrary().getFieldsDefinition());
        }

        private bool previewFieldExistsInContentType()
        {
            // A missing content type is treated as having no fields, so the check returns false
            // instead of failing.
            FieldDefinition[] fields = getContentType() != null ? getContentType().getFieldsDefinition() : new FieldDefinition[0];

            return previewFieldExists(fields);
        }

        /// <summary>
        /// Reads the "MailPreviewData" header mapping each time it is called; with no mapping list
        /// or no such mapping, the empty string is what gets split.
        /// </summary>
        private string[] getPreviewColumnNames()
        {
            var value = "";
            var provisionedMailHeaderMapping = MailIntegrationConfiguration.getMailIntegrationConfiguration()
                .getMailHeaderMappingList();
            if (provisionedMailHeaderMapping != null)
            {
                var mapping = provisionedMailHeaderMapping
                    .getMappingForHeader("MailPreviewData");
                if (mapping != null)
                {
                    value = mapping.getFields();
                }
            }

            // The mapping's field list is separated by ";" and each entry is trimmed, e.g.
            // "Preview; MailPreview" gives "Preview" and "MailPreview".
            return JTextUtil.splitAndTrim(value, ";");

        }

        /// <summary>
        /// Matches a configured column against a field's name, display name or internal name, but
        /// only for multi-line fields with unlimited line length; the first match returns true.
        /// </summary>
        private bool previewFieldExists(FieldDefinition[] fields)
        {
            foreach (FieldDefinition field in fields)
                foreach (string previewColumn in getPreviewColumnNames())
                {
                    if (field is MultiLineFieldDefinition)
                    {
                        if (((MultiLineFieldDefinition)field).unlimitedLineLength()
                        && (
                            previewColumn.Equals(field.getName()) ||
                            previewColumn.Equals(field.getDisplayName()) ||
                            previewColumn.Equals(field.getInternalName())))
                        {
                            return true;
                        }
                    }
                }
            return false;
        }

        /// <summary>
        /// Writes the content as UTF-8 to a new temp file marked for deletion on exit and returns
        /// its absolute path.
        /// </summary>
        private string getHtmlFileForPreview(System.String fileContent)
        {
            java.io.File file;
            try
            {
                file = java.io.File.createTempFile("mail_preview", ".html");

                // An empty path tells the caller there is no file to show.
                if (file == null || !file.exists())
                {
                    return "";
                }

                JFileUtil.deleteOnExit(file);

                java.io.OutputStreamWriter o = null;
                try
                {
                    o = new java.io.OutputStreamWriter(new java.io.FileOutputStream(file), "UTF-8");
                    o.write(fileContent);
                    o.flush();
                }
                catch (Exception e)
                {
                    // A write failure is logged but the path is still returned, so the caller may
                    // get a file with partial or no content.
                    Log.log(java.util.logging.Level.SEVERE, "Exception getHtmlFileForPreview", e);
                }
                finally
                {
                    if (o != null)
                    {
                        o.close();
                    }
                }

                return file.getAbsolutePath();
            }
            catch (java.io.IOException io)
            {
                // Failure to create the temp file ends with an empty path.
                System.String msg = "Exception 1 in getHtmlFileForPreview: " + io.getMessage();
                Log.severe(msg);
                return "";
            }
        }

        /// <summary>
        /// Turns configured column names into the library's own field names, matching on name or
        /// display name; the list follows library field order and a field matched by two configured
        /// names is added twice.
        /// </summary>
        private java.util.List getRealPreviewColumnNames()
        {
            java.util.List realPreviewColumnNames = new java.util.ArrayList();

            string[] possibleFieldNames = getPreviewColumnNames();

            foreach (FieldDefinition field in getLibrary().getFieldsDefinition())
            {
                foreach (string possibleFieldName in possibleFieldNames)
                {
                    if (possibleFieldName.Equals(field.getName()) ||
                        possibleFieldName.Equals(field.getDisplayName()))
                    {
                        realPreviewColumnNames.add(field.getName());
                    }
                }
            }
            return realPreviewColumnNames;
        }

        /// <summary>
        /// Writes a page telling the user there is no preview data and returns its path; which
        /// template is used depends on the user's rights.
        /// </summary>
        private string getHtmlFileWithMessage()
        {
            System.String htmlSource;
            // Users who can edit properties or check out get the positive template with the
            // preview URL in {2} and the current time in milliseconds in {3}; others get the
            // negative template with a reason in {2} and {3} cleared.
            if (canEditProperties() || canCheckOut())
            {
                htmlSource = PreviewTemplatePositive.Replace("{0}", MailMessages.MailPreviewDataNotFound)
                                                    .Replace("{1}", MailMessages.CreateMailPreview)
                                                    .Replace("{2}", getPreviewUrl())
                                                    .Replace("{3}", java.lang.System.currentTimeMillis().ToString());
            }
            else
            {
                htmlSource = PreviewTemplateNegative.Replace("{0}", MailMessages.MailPreviewDataNotFound)
                                                    .Replace("{1}", MailMessages.CreateMailPreview)
                                                    .Replace("{2}", MailMessages.CannotCreatePreviewMessage)
                                                    .Replace("{3}", "");
            }

            return getHtmlFileForPreview(htmlSource);
        }

        /// <summary>
        /// Formats each channel as two lowercase hex digits, e.g. red 255, green 128, blue 0 gives
        /// "#ff8000".
        /// </summary>
        private static string toHTMLColor(Color clr)
        {
            return java.lang.String.format("#%02x%02x%02x",
                new java.lang.Integer(clr.getRed()),
                new java.lang.Integer(clr.getGreen()),
                new java.lang.Integer(clr.getBlue()));
        }

        /// <summary>
        /// Only mail upload items carry preview data; it is the value stored under
        /// "MailPreviewData" in the item's fields, and anything else gives null.
        /// </summary>
        public override MetaDataValue getPreviewData(Obvaro.SDK.IUploadItemData item)
        {
            if (!(item is IUploadMailData))
            {
                return null;
            }

            java.util.Map mapFields = item.Fields.GetJavaWrappedMap();

            return (MetaDataValue)mapFields.get("MailPreviewData");
        }

        /// <summary>
        /// Enum-style type built on java.lang.Enum; each constant's ordinal matches its position in
        /// Kind, which toString and toImage switch on.
        /// </summary>
        [Serializable]
        public sealed class MailItemType : java.lang.Enum
        {
            private static MailItemType _activity;
            private static MailItemType _appointment;
            private static MailItemType _contact;
            private static MailItemType _distList;
            private static MailItemType _document;
            private static MailItemType _note;
            private static MailItemType _post;
            private static MailItemType _report;
            private static MailItemType _resend;
            private static MailItemType _schedule;
            private static MailItemType _stickyNote;
            private static MailItemType _task;

            /// <summary>
            /// Holds every constant in ordinal order for values(); filled last in the static
            /// constructor.
            /// </summary>
            private static MailItemType[] _values;

            public static MailItemType Activity { get { return _activity; } }
            public static MailItemType Appointment { get { return _appointment; } }
            public static MailItemType Contact { get { return _contact; } }
            public static MailItemType DistList { get { return _distList; } }
            public static MailItemType Document { get { return _document; } }
            public static MailItemType Note { get { return _note; } }
            public static MailItemType Post { get { return _post; } }
            public static MailItemType Report { get { return _report; } }
            public static MailItemType Resend { get { return _resend; } }
            public static MailItemType Schedule { get { return _schedule; } }
            public static MailItemType StickyNote { get { return _stickyNote; } }
            public static MailItemType Task { get { return _task; } }

            /// <summary>
            /// Positions here must equal the ordinals passed to the constructors, or toString and
            /// toImage would answer for the wrong constant.
            /// </summary>
            private enum Kind
            {
                Activity,
                Appointment,
                Contact,
                DistList,
                Document,
                Note,
                Post,
                Report,
                Resend,
                Schedule,
                StickyNote,
                Task,
            }

            /// <summary>
            /// Returns the message-class text of the constant, which fromString combines with the
            /// "IPM." prefix; an unknown ordinal falls back to the Java enum name.
            /// </summary>
            override public string toString()
            {
                switch (ordinal())
                {
                    case (int)Kind.Activity:
                        return SideBarMessages_DoNotTranslate.MailItem_Activity;
                    case (int)Kind.Appointment:
                        return SideBarMessages_DoNotTranslate.MailItem_Appointment;
                    case (int)Kind.Contact:
                        return SideBarMessages_DoNotTranslate.MailItem_Contact;
                    case (int)Kind.DistList:
                        return SideBarMessages_DoNotTranslate.MailItem_DistList;
                    case (int)Kind.Document:
                        return SideBarMessages_DoNotTranslate.MailItem_Document;
                    case (int)Kind.Note:
                        return SideBarMessages_DoNotTranslate.MailItem_Note;
                    case (int)Kind.Post:
                        return SideBarMessages_DoNotTranslate.MailItem_Post;
                    case (int)Kind.Report:
                        return SideBarMessages_DoNotTranslate.MailItem_Report;
                    case (int)Kind.Resend:
                        return SideBarMessages_DoNotTranslate.MailItem_Resend;
                    case (int)Kind.Schedule:
                        return SideBarMessages_DoNotTranslate.MailItem_Schedule;
                    case (int)Kind.StickyNote:
                        return SideBarMessages_DoNotTranslate.MailItem_StickyNote;
                    case (int)Kind.Task:
                        return SideBarMessages_DoNotTranslate.MailItem_Task;
                    default:
                        return base.toString();
                }
            }

            /// <summary>
            /// Creates the twelve constants with ordinals 0 to 11 in Kind order before the values
            /// array is built from them.
            /// </summary>
            static MailItemType()
            {
                _activity = new MailItemType("Activity", 0);
                _appointment = new MailItemType("Appointment", 1);
                _contact = new MailItemType("Contact", 2);
                _distList = new MailItemType("DistList", 3);
                _document = new MailItemType("Document", 4);
                _note = new MailItemType("Note", 5);
                _post = new MailItemType("Post", 6);
                _report = new MailItemType("Report", 7);
                _resend = new MailItemType("Resend", 8);
                _schedule = new MailItemType("Schedule", 9);
                _stickyNote = new MailItemType("StickyNote", 10);
                _task = new MailItemType("Task", 11);
                _values = new MailItemType[]
                {
                    _activity,
                    _appointment,
                    _contact,
                    _distList,
                    _document,
                    _note,
                    _post,
                    _report,
                    _resend,
                    _schedule,
                    _stickyNote,
                    _task
                };
            }

            /// <summary>
            /// Picks the icon for the constant; Schedule shares the appointment image and Note uses
            /// the same generic mail image as the default case.
            /// </summary>
            public FabricImages toImage()
            {
                switch (ordinal())
                {
                    case (int)Kind.Activity:
                        return FabricImages.MailItemActivity;
                    case (int)Kind.Appointment:
                        return FabricImages.MailItemAppointment;
                    case (int)Kind.Contact:
                        return FabricImages.MailItemContact;
                    case (int)Kind.DistList:
                        return FabricImages.MailItemDistlist;
                    case (int)Kind.Document:
                        return FabricImages.MailItemDocument;
                    case (int)Kind.Note:
                        return FabricImages.TypeMailItem;
                    case (int)Kind.Post:
                        return FabricImages.MailItemPost;
                    case (int)Kind.Report:
                        return FabricImages.MailItemReport;
                    case (int)Kind.Resend:
                        return FabricImages.MailItemResend;
                    case (int)Kind.Schedule:
                        return FabricImages.MailItemAppointment;
                    case (int)Kind.StickyNote:
                        return FabricImages.MailItemStickyNote;
                    case (int)Kind.Task:
                        return FabricImages.MailItemTask;
                    default:
                        return FabricImages.TypeMailItem;
                }
            }

            /// <summary>
            /// Matches case-insensitively on "IPM." plus each constant's text, testing in
            /// declaration order and returning the first hit; null or empty input, or no match,
            /// gives null, which getImage treats as use the default icon.
            /// </summary>
            public static MailItemType fromString(string type)
            {
                if (JTextUtil.notEmpty(type))
                {
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Activity.toString()))
                        return Activity;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Appointment.toString()))
                        return Appointment;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Contact.toString()))
                        return Contact;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + DistList.toString()))
                        return DistList;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Document.toString()))
                        return Document;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Note.toString()))
                        return Note;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Post.toString()))
                        return Post;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Report.toString()))
                        return Report;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Resend.toString()))
                        return Resend;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Schedule.toString()))
                        return Schedule;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + StickyNote.toString()))
                        return StickyNote;
                    if (JTextUtil.startsWithIgnoreCase(type, MailViewItem.Prefix + Task.toString()))
                        return Task;
                }
                return null;
            }

            /// <summary>
            /// Returns a copy, so changes made by callers do not alter the stored array.
            /// </summary>
            public static MailItemType[] values()
            {
                return (MailItemType[])_values.Clone();
            }

            /// <summary>
            /// Looks up by the constructor name such as "Activity", not by the text toString
            /// returns.
            /// </summary>
            public static MailItemType valueOf(string str)
            {
                return (MailItemType)java.lang.Enum.valueOf(
                    ikvm.runtime.Util.getClassFromTypeHandle(typeof(MailItemType).TypeHandle), str);
            }

            /// <summary>
            /// Passes the name and ordinal to java.lang.Enum; only the static constructor creates
            /// instances.
            /// </summary>
            private MailItemType(string str, int i)
                : base(str, i)
            {
            }
        }
    }

}
