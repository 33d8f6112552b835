using System;
using com.daltedor.configurations;
using com.daltedor.utils;
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Exception = System.Exception;

namespace Daltedor.Harmony.Utils
{
    public static partial class MailUtils
    {
        /// <summary>
        /// The decrypted copy of an S/MIME message when messages are to be uploaded unencrypted;
        /// otherwise the message itself. The copy is released with the session.
        /// </summary>
        private static RDOMail DecryptIfNecessary(RDOMail msg, RefDisposer<RDOSession> session)
        {
            var encrypted = msg as RDOEncryptedMessage;
            if (encrypted == null || SmimeBehaviorEnum.FromSettings() != SmimeBehaviorEnum.SmimeUnencryptedBehavior)
                return msg;
            return encrypted.GetDecryptedMessage().RefSave(session);
        }

        /// <summary>
        /// The message's HTML body. When MAPI gives none for a stored message, Outlook's rendering
        /// of the same item is used. Empty when it cannot be read.
        /// </summary>
        private static string FetchHTMLBody(IHarmony harmony, IRDOMail msg)
        {
            try
            {
                var html = msg.HTMLBody;
                if (html.NotEmpty() || msg.EntryID.isEmpty()) return html ?? string.Empty;
                using (var session = harmony.Application.Session.RefDisposer())
                {
                    var item = session.Item.GetItemFromID(msg.EntryID).RefSave(session) as MailItem;
                    return item != null ? item.HTMLBody ?? string.Empty : string.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Failed reading the HTML body", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// A string property of any Outlook item (mail, meeting, appointment ...), or null when it
        /// cannot be read.
        /// </summary>
        private static string SafeGetProperty(object item, string schemaName)
        {
            try
            {
                using (var accessor = new RefDisposer<PropertyAccessor>((PropertyAccessor)((dynamic)item).PropertyAccessor))
                    return GetProperty<string>(accessor.Item, schemaName);
            }
            catch (Exception ex)
            {
                Log.Debug(string.Format("Failed getting property '{0}'", schemaName), ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes an Outlook item of any kind.
        /// </summary>
        private static void DeleteItem(object item)
        {
            ((dynamic)item).Delete();
        }

        /// <summary>
        /// Opens an Outlook item of any kind in its window; returns the item.
        /// </summary>
        public static object DisplayItem(object item)
        {
            if (item != null)
                ((dynamic)item).Display();
            return item;
        }
    }
}
