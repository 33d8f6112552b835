using System;
using System.IO;
using System.Text.RegularExpressions;
using Word = Microsoft.Office.Interop.Word;

namespace Daltedor.Harmony
{
    /// <summary>
    /// The result of uploading one attachment, as the mail converters need it to replace the
    /// attachment with links. The sidebar describes an upload as an HTML fragment:
    /// <c>&lt;a href="doc"&gt;&lt;img ... src="icon" alt="name"/&gt;&lt;/a&gt;</c>, optionally followed
    /// by <c>(&lt;a href="owa"&gt;title&lt;/a&gt;)</c> for the Office Online link.
    /// </summary>
    public class AttachmentReplacementContext
    {
        private static readonly Regex Anchor = new Regex("<a href=\"([^\"]*)\">(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex ImageSource = new Regex("src=\"[^\"]*\"", RegexOptions.IgnoreCase);

        private readonly IUploadable _uploadable;

        public AttachmentReplacementContext(AttachmentUploadStatus status)
            : this(null, status)
        {
        }

        public AttachmentReplacementContext(IUploadable uploadable, AttachmentUploadStatus status)
        {
            _uploadable = uploadable;
            Status = status;
            HtmlLink = TextLink = OWALink = OWATextLink = OWATextTitle = LinkFilePath = CID = string.Empty;
        }

        /// <param name="html">The sidebar's HTML fragment for the uploaded document.</param>
        /// <param name="iconPath">The file-type icon shown beside the link, or empty for none.</param>
        /// <param name="isO2K13">
        /// Outlook 2013 or later, where the icon attachment gets its content id set explicitly;
        /// older versions resolve the icon by its file name.
        /// </param>
        /// <param name="skipIcons">Links without icons.</param>
        public AttachmentReplacementContext(IUploadable uploadable, string html, string iconPath, bool isO2K13, bool skipIcons)
            : this(uploadable, AttachmentUploadStatus.OK)
        {
            LinkFilePath = skipIcons || string.IsNullOrEmpty(iconPath) ? string.Empty : iconPath;
            if (LinkFilePath.Length > 0)
                CID = isO2K13 ? Guid.NewGuid().ToString("N") : Path.GetFileName(LinkFilePath);

            var anchors = Anchor.Matches(html ?? string.Empty);
            if (anchors.Count == 0) return;

            var document = anchors[0];
            TextLink = com.daltedor.utils.Utils.HtmlDecode(document.Groups[1].Value);
            if (LinkFilePath.Length > 0)
                HtmlLink = ImageSource.Replace(document.Value, "src=\"cid:" + CID + "\"", 1);
            OWALink = html.Substring(document.Index + document.Length).Trim();
            if (anchors.Count > 1)
            {
                OWATextLink = com.daltedor.utils.Utils.HtmlDecode(anchors[1].Groups[1].Value);
                OWATextTitle = com.daltedor.utils.Utils.HtmlDecode(anchors[1].Groups[2].Value);
            }
        }

        public AttachmentUploadStatus Status { get; private set; }

        /// <summary>
        /// The uploaded attachment's index among the item's attachments, or -1 when unknown.
        /// </summary>
        public int Index
        {
            get { return _uploadable != null ? _uploadable.Index : -1; }
        }

        public string FileName
        {
            get { return _uploadable != null ? _uploadable.FileName : null; }
        }

        /// <summary>
        /// The address of the uploaded document.
        /// </summary>
        public string TextLink { get; private set; }

        /// <summary>
        /// The icon linked to the document, its image taken from the attachment with content id
        /// <see cref="CID"/>; empty when links have no icons.
        /// </summary>
        public string HtmlLink { get; private set; }

        /// <summary>
        /// The icon image file, or empty when links have no icons.
        /// </summary>
        public string LinkFilePath { get; private set; }

        public string CID { get; private set; }

        /// <summary>
        /// The HTML of the Office Online link, or empty.
        /// </summary>
        public string OWALink { get; private set; }

        public string OWATextLink { get; private set; }

        public string OWATextTitle { get; private set; }

        /// <summary>
        /// The attachment's embedded shape in a rich-text body, when it has one.
        /// </summary>
        public Word.InlineShape RTFShape { get; set; }

        /// <summary>
        /// Removes the original attachment from the item.
        /// </summary>
        public void DeleteAttachment()
        {
            if (_uploadable != null)
                _uploadable.Delete();
        }
    }
}
