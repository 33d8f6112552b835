using System;
using System.Reflection;
using log4net;
using Microsoft.Office.Interop.Outlook;
using Daltedor.Harmony.Properties;
using Daltedor.Native;
using Exception = System.Exception;

namespace Daltedor.Harmony.SaveAttachments
{
    /// <summary>
    /// Saves an Outlook window's attachments (or, for the message type, the message itself) through
    /// the add-in's save-attachments invoker for that window.
    /// </summary>
    public class SaveAttachmentsSupport : ISaveAttachmentsSupport
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IHarmony _harmony;

        public SaveAttachmentsSupport(IHarmony harmony, UploadableType type)
        {
            _harmony = harmony;
            Type = type;
        }

        public UploadableType Type { get; private set; }

        public string Label
        {
            get
            {
                var bconf = _harmony.ConfigurationProvider.BrandingConfiguration;
                return Type == UploadableType.Msg
                           ? bconf.SaveMessageLabel ?? string.Format(DisplayStrings.SaveMessageTo, bconf.ProductName)
                           : bconf.SaveAttachmentLabel ?? string.Format(DisplayStrings.SaveAttachmentsTo, bconf.ProductName);
            }
        }

        public void Action(object activeWindow, bool selectAllAttachments)
        {
            Action(activeWindow, selectAllAttachments, false, null, null);
        }

        /// <param name="canSaveForcefully">Whether the message may go straight to the location.</param>
        /// <param name="location">The location to offer first, or null.</param>
        /// <param name="forceUnique">Unique message naming; null leaves it to the configuration.</param>
        public void Action(object activeWindow, bool selectAllAttachments, bool canSaveForcefully, ILocation location, bool? forceUnique)
        {
            Prompt(_harmony.GetSaveAttachmentsInvoker(activeWindow, null), selectAllAttachments, canSaveForcefully, location, forceUnique);
        }

        /// <summary>
        /// Saves the attachments selected in the active window.
        /// </summary>
        public void Action(AttachmentSelection selection, bool selectAllAttachments)
        {
            using (var window = _harmony.Application.ActiveWindow().RefDisposer())
                Prompt(_harmony.GetSaveAttachmentsInvoker(window.Item, selection), selectAllAttachments, false, null, null);
        }

        private void Prompt(ISaveAttachmentsInvoker invoker, bool selectAllAttachments, bool canSaveForcefully, ILocation location, bool? forceUnique)
        {
            // No invoker means the window refused (e.g. it cannot close now) or is not intercepted.
            if (invoker == null)
            {
                Log.Warn("No save-attachments invoker for the window, nothing saved");
                return;
            }
            try
            {
                invoker.ForceUniqueEmailname = forceUnique;
                invoker.PromptAndConvert(selectAllAttachments, Type == UploadableType.Msg, canSaveForcefully, invoker.ReplaceWithLinks, location);
            }
            catch (Exception ex)
            {
                Log.Error("Saving failed", ex);
            }
        }

        /// <summary>
        /// The window's item has something this type saves, and the add-in is not blocked.
        /// </summary>
        public bool Enable(object activeWindow)
        {
            return !_harmony.IsBlocked && _harmony.HasSupportedAttachments(activeWindow, Type == UploadableType.Msg);
        }

        public bool Visible(AttachmentSelection selection)
        {
            return selection != null && selection.Count > 0;
        }

        /// <summary>
        /// Shown for items already sent or received, not for a message being composed.
        /// </summary>
        public bool Visible(object activeWindow)
        {
            IOutlookWindow window = null;
            if (activeWindow is Inspector) window = _harmony.GetOutlookWindow((Inspector)activeWindow);
            else if (activeWindow is Explorer) window = _harmony.GetOutlookWindow((Explorer)activeWindow);
            return window != null && window.OutlookItem != null && !window.OutlookItem.IsNew;
        }
    }
}
