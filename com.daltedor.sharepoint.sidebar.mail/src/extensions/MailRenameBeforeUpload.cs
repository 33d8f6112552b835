/*
 * Before an e-mail item is uploaded, this adds a suffix to its destination name so that stored
 * mails get distinct file names. onBeforeUpload first calls isEnabled, which copies an explicit
 * per-item "false" from the metadata onto the item's properties. It then accepts only mail items
 * that are not attachments, and the item property falls back to the global UniqueEmailName
 * setting. The suffix comes from the mail's date and sender, or from a UTC timestamp when either
 * is missing, and it goes before the file extension. Every path ends by returning the base
 * adapter's result.
 */
using System;

using IKVM;

using Obvaro.SDK;

using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;

namespace com.daltedor.sharepoint.sidebar.mail.extensions
{
    public class MailRenameBeforeUpload : UploadFilesAdapter
    {
        /// <summary>
        /// Serves both as a metadata field name and as an item property name, and a false value
        /// turns renaming off for that item.
        /// </summary>
        public const String EnableUniqueEmailNameKey = "--enable--unique-key--";
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(MailRenameBeforeUpload).FullName);

        /// <summary>
        /// Only an explicit false is copied, so a missing or true metadata value leaves the
        /// configured default in charge.
        /// </summary>
        private void checkIfEnableUniqueEmailNameEnabled(IUploadItemData single)
        {
            var fields = single.Fields.GetJavaWrappedMap();
            var metaValue = (MetaDataValue)fields.get(EnableUniqueEmailNameKey);
            if (metaValue != null && JTextUtil.isFalse(metaValue.Value) && single is UploadFileData)
            {
                ((UploadFileData)single).setString(EnableUniqueEmailNameKey, "false");
            }
        }

        private bool isEnabled(IUploadItemData single)
        {
            checkIfEnableUniqueEmailNameEnabled(single);

            // Currently only for mails, but not for attachments
            return single is IUploadMailData && single is UploadFileData && !((IUploadMailData)single).IsAttachment &&
                    JTextUtil.isTrue((IPropertiesBase) (UploadFileData) single, EnableUniqueEmailNameKey, EmailConfiguration2.UniqueEmailName.isTrue());
        }

        /// <summary>
        /// Falls back from the Date header to Received. It returns null when neither is present or
        /// parsing fails, and parse errors are logged rather than thrown.
        /// </summary>
        private string getDate(IUploadItemData item)
        {
            var date = getMetaDataValue(item, "Date");
            String sDate = (date == null) ? null : date.Value;
            if (sDate == null)
            {
                date = getMetaDataValue(item, "Received");
                sDate = (date == null) ? null : date.Value;
            }
            if (sDate != null)
            {
                try
                {
                    return com.daltedor.utils.Utils.formatDateTime(com.daltedor.utils.Utils.parseDateTime(sDate, true), "yyyy-MM-dd_HH-mm-ss");
                }
                catch (Exception ex)
                {
                    Log.log(java.util.logging.Level.SEVERE, "", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the trimmed display-name text before '&lt;'. A value that starts with '&lt;'
        /// (index 0) is kept whole. Outside the standalone window, anything from the first '/'
        /// onward is also dropped.
        /// </summary>
        private string getSender(IUploadItemData item)
        {
            var from = getMetaDataValue(item, "From");
            var sFrom = (from == null) ? null : from.Value;
            if (sFrom != null)
            {
                int nPos = java.lang.String.instancehelper_indexOf(sFrom, "<");
                if (nPos > 0)
                {

                    sFrom = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(sFrom, 0, nPos));
                }

                if (!JUIUtil.STANDALONE_WINDOW)
                {
                    if (java.lang.String.instancehelper_indexOf(sFrom, '/') != -1)
                    {
                        sFrom = java.lang.String.instancehelper_substring(sFrom, 0, java.lang.String.instancehelper_indexOf(sFrom, '/'));
                    }
                }

                return (string)sFrom;
            }
            return null;
        }

        /// <summary>
        /// With hashing on, the suffix is "_" plus the uppercase hex of the Java string hash of
        /// date+sender, and a negative hash prints as eight two's-complement hex digits. Otherwise
        /// it is "_date_sender".
        /// </summary>
        private string getUnique(string date, string sender)
        {
            if (EmailConfiguration2.UniqueEmailNameHash.isTrue())
            {
                return "_" + java.lang.String.instancehelper_toUpperCase(Convert.ToString(java.lang.String.instancehelper_hashCode(date + sender), 16));
            }
            return "_" + date + "_" + sender;
        }

        private string getTimeStamp()
        {
            java.text.SimpleDateFormat df = new java.text.SimpleDateFormat("yyyy-MM-dd_HH-mm-ss.SSS");
            df.setTimeZone(java.util.TimeZone.getTimeZone("UTC"));
            String sTimeStamp = "_" + df.format(java.lang.Long.valueOf(java.lang.System.currentTimeMillis()));
            return sTimeStamp;
        }

        /// <summary>
        /// Compares the raw name with the folder's legal form to shorten only the prefix and keep
        /// the suffix intact. For example, a 10-character prefix with a legal name 3 characters
        /// shorter gives the first 7 prefix characters plus the suffix.
        /// </summary>
        private string verifyNewName(Folder target, String prefix, String suffix)
        {
            String nn = prefix + suffix;
            String name = target.createLegalFolderName(nn);
            int nn_length_diff = nn.Length - name.Length;
            if (nn_length_diff > 0 && nn_length_diff < prefix.Length)
            {
                // we have problem in name !!!!
                return prefix.Substring(0, prefix.Length - nn_length_diff) + suffix;
            }
            return prefix + suffix;
        }



        public override UploadAction onBeforeUpload(IUploadItemData single)
        {
            if (isEnabled(single))
            {
                string dn = single.DestinationName;
                String date = getDate(single);
                String sender = getSender(single);
                // Without a sender, renaming happens only when the draft setting is on, and then
                // the timestamp suffix is used.
                if (EmailConfiguration2.UniqueDraftEmailName.isTrue() || JTextUtil.notEmpty(sender))
                {
                    String unique = (date != null && sender != null ? getUnique(date, sender) : getTimeStamp());
                    Log.finer(JTextUtil.format("Creating unique name for '{0}': date='{1}' sender='{2}' unique='{3}'", dn, date, sender, unique));
                    // The suffix goes before the last extension, so "report.msg" becomes "report"
                    // + unique + ".msg". A name with no dot simply gets the suffix appended.
                    int pos = dn.LastIndexOf('.');
                    if (pos >= 0)
                    {
                        unique += dn.Substring(pos);
                        dn = dn.Substring(0, pos);
                    }
                    single.DestinationName = verifyNewName(UploadFilesAdapter.getDestinationFolder(single), dn, unique);
                }
            }
            return base.onBeforeUpload(single);


        }

    }
}
