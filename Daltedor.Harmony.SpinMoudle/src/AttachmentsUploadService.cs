/*
 * Forwards attachment and message uploads to MSGWrapper, passing each call the message handle of
 * the SpinControl in the window interceptor's widget. A batch of attachments is tied together by
 * the operationKey string. StartProcessAttachments or StartProcessMessage opens the batch through
 * StartProcess, which waits for the widget to initialise and adds the version mode to the
 * location. UploadNextAttachment uploads one file, and CreateAttachmentReplacementContext turns
 * the wrapper's answer into a context. EndUploadAttachments closes the batch. UploadMessage
 * uploads a whole e-mail in one call, and both it and StartProcess rethrow native MessageException
 * as UploadingServiceException.
 */
using System;
using System.IO;
using System.Linq;
using com.daltedor.obvaro.data;
using com.daltedor.settings;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;
using Daltedor.Harmony.Preferences;
using Daltedor.Utils;
#pragma warning disable 618

namespace Daltedor.Harmony.SpinMoudle
{
    internal class AttachmentsUploadService : IAttachmentsUploadingService
    {
        #region Constants

        /// <summary>
        /// UploadMessage passes one of these two strings as the closing mode, picking "Close" when
        /// msgWillBeClosed is true.
        /// </summary>
        private const string UploadedMessageWillBeClosed = "Close";
        private const string UploadedMessageDefault = "Default";
        private readonly EmailConfiguration _emailConfiguration;
        private readonly OutlookWindowInterceptor _windowInterceptor;

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        internal AttachmentsUploadService(IHarmony addin, OutlookWindowInterceptor windowInterceptor)
        {
            _windowInterceptor = windowInterceptor;
            // The EmailConfiguration object is fetched once here, and its AddNewVersion flag is
            // read again at every upload and start call.
            _emailConfiguration = addin.ConfigurationProvider.EmailConfiguration;
        }

        public IModule Module
        {
            // Any read of Module throws.
            get { throw new NotSupportedException(); }
        }

        public void EndUploadAttachments(string operationKey)
        {
            // Widget must be non-null and its Control must be a SpinControl, or the cast and
            // member access throw before the wrapper is called.
            MSGWrapper.EndUploadAttachments(operationKey, ((SpinControl)_windowInterceptor.Widget.Control).MsgHandle);
        }

        public bool StartProcessAttachments(ILocation location, string attachmentNames, string operationKey, bool replace, bool send)
        {
            // Trim removes separators only at the ends, and then the parts are counted. For
            // example, "a.doc;b.pdf;" becomes "a.doc;b.pdf", which counts 2. "a;;b" counts 3, and
            // an empty string still counts 1.
            var attachmentCount = attachmentNames.Trim(';').Split(new[] { ';' }).Length;
            return StartProcess(location, attachmentCount, operationKey, send);
        }

        public string UploadMessage(ILocation location, IUploadable uploadable, bool msgWillBeClosed, bool openApplicationPage, bool? forceUniqueName)
        {
            try
            {
                // Returns the first item of the wrapper's result, or null when that result is
                // empty.
                return MSGWrapper.UploadEMailMessage(uploadable.PathName, uploadable.DisplayName, location.Serialize,
                    _emailConfiguration.AddNewVersion, msgWillBeClosed ? UploadedMessageWillBeClosed : UploadedMessageDefault,
                    openApplicationPage,
                    false, forceUniqueName, ((SpinControl)_windowInterceptor.Widget.Control).MsgHandle).FirstOrDefault();
            }
            catch (Daltedor.Native.MessageException e)
            {
                // Keeps the native message and attaches the original exception as the inner
                // exception.
                throw new UploadingServiceException(e.Message, e);
            }
        }

        public AttachmentReplacementContext UploadNextAttachment(string operationKey, ILocation location, IUploadable uploadable)
        {
            // The wrapper writes its HTML output into the system temp folder and returns either a
            // file path or a short status code.
            var htmlFolder = Path.GetTempPath();
            var fileNameStr = MSGWrapper.UploadNextAttachmentAsHtml2(uploadable.PathName, uploadable.DisplayName,
                    location.Serialize, htmlFolder, operationKey, ((SpinControl) _windowInterceptor.Widget.Control).MsgHandle);
            return CreateAttachmentReplacementContext(uploadable, fileNameStr, _windowInterceptor.IsO2K13, _windowInterceptor.SkipIcons);
        }

        public bool StartProcessMessage(string operationKey, ILocation location, int attachmentCount)
        {
            return StartProcess(location, attachmentCount, operationKey, true);
        }

        #region Private methods

        internal static AttachmentReplacementContext CreateAttachmentReplacementContext(IUploadable uploadable, string fileNameStr, bool isO2K13, bool skipIcons)
        {
            // The wrapper answers with a null or empty string, "2" for failure, "1" for a skipped
            // file, or otherwise the path of an HTML file.
            if (string.IsNullOrEmpty(fileNameStr) || fileNameStr == "2")
            {
                return new AttachmentReplacementContext(AttachmentUploadStatus.Failed);
            }
            if (fileNameStr == "1")
            {
                return new AttachmentReplacementContext(uploadable, AttachmentUploadStatus.Skiped);
            }

            // A missing or unreadable file raises an I/O exception, which is not caught here.
            var text = File.ReadAllText(fileNameStr);
            // When the HTML names the file differently, the uploadable is renamed before the icon
            // is chosen, so the icon follows the new extension.
            var replaceName = GetReplacementName(text);
            if (replaceName != null)
                uploadable.RenameTo(replaceName);

            var icon = CreateImageIcon(FileTypeProvider.getFileExtension(uploadable.FileName));
            return new AttachmentReplacementContext(uploadable, text, icon, isO2K13, skipIcons);
        }

        private static string GetReplacementName(string html)
        {
            try
            {
                const string originalText = " alt=\"";
                // Only the first ` alt="` is used. A match must start after position 0, and the
                // name runs up to the next double quote. For example, `<img alt="r.pdf">` gives
                // "r.pdf".
                var index = html.IndexOf(originalText);
                if (index > 0)
                {
                    var name = html.Substring(index + originalText.Length);
                    var fileNameEnd = name.IndexOf("\"");
                    // An empty alt value (quote at offset 0) gives null, so no rename happens.
                    if (fileNameEnd > 0)
                    {
                        return com.daltedor.utils.Utils.HtmlDecode(name.Substring(0, fileNameEnd));
                    }
                }
            }
            catch { }

            return null;
        }

        private static string CreateImageIcon(string extension)
        {
            var image = FabricIconsManager.getFileExtensionImage(extension);

            // An empty string is returned when there is no image for the extension.
            string iconPath = string.Empty;
            if (image != null)
            {
                // The icon is saved to a new temp file with the same extension, and this method
                // never deletes it.
                iconPath = PathMethods.GetTempFileNameWithExtension(extension);
                Log.DebugFormat("Saving icon to '{0}'", iconPath);
                image.Save(iconPath);
            }
            return iconPath;
        }

        private bool StartProcess(ILocation location, int attachmentCount, string operationKey, bool send)
        {
            var widget = (SpinControl) _windowInterceptor.Widget.Control;
            // Blocks until the widget is initialised, because the native call below needs its
            // message handle.
            widget.WaitInitialized();
            try
            {
                // The mode is appended to the serialized location after a comma. For example, with
                // AddNewVersion false the string is "<location>,CreateNew".
                var ktype = _emailConfiguration.AddNewVersion ? "OverwriteExisting" : "CreateNew";
                var serialize = string.Format("{0},{1}", location.Serialize, ktype);
                return MSGWrapper.StartProcessAttachments(serialize,
                    attachmentCount, operationKey, true, send, widget.MsgHandle);
            }
            catch (Daltedor.Native.MessageException e)
            {
                throw new UploadingServiceException(e.Message, e);
            }
        }
        #endregion
    }
}
