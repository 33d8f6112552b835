/*
 * Exposes a list item's attachments as a field value. Attachment URLs are loaded on demand from
 * the lists service and cached. Attachments can be uploaded in one of two ways, depending on a
 * site setting, and can be deleted. Presence checks prefer a cheap flag on custom list items over
 * a service round trip. Comparison and filtering look only at whether attachments exist, not at
 * their names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.frontpage;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPAttachmentsListValue : SPValue, AttachmentsListValue
    {
        #region members

        /// <summary>
        /// Cached attachment URLs. This stays null until the first load succeeds. A failed reload
        /// keeps the previous list, because the field is assigned only after the fetch completes.
        /// </summary>
        private List<String> _attachments;

        #endregion

        #region ctor

        public SPAttachmentsListValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        #endregion

        #region public methods

        public SharePointConnection getConnection()
        {
            return ((SPSite)_impl.getLibrary().getSite()).getConnection(true);
        }

        #endregion

        #region private methods

        private void init(bool refresh)
        {
            if (_attachments == null || refresh)
            {
                IEnumerable<String> urls = getItemAttachmentsUrls();
                _attachments = new List<String>(urls);
            }
        }

        private IEnumerable<String> getItemAttachmentsUrls()
        {
            // The service returns an XML node whose element children each carry one attachment URL
            // as inner text. Empty elements and non-element nodes are skipped.
            XmlNode doc = getConnection().Lists.GetAttachmentCollection(_impl.getLibrary().getId(), _impl.getContentNode().getId());
            XmlNodeList nodes = doc.ChildNodes;
            List<string> res = new List<String>();

            foreach (XmlNode node in nodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.InnerText.NotEmpty())
                {
                    res.Add(node.InnerText);
                }
            }
            return res.ToArray();
        }

        #endregion

        #region AttachmentsListValue Members

        /// <summary>
        /// For CustomListItem nodes the item's own flag answers the question. Other nodes trigger a
        /// one-time load of the full URL list.
        /// </summary>
        public override bool hasValue()
        {
            // this is a performance improvement
            if (_impl != null && _impl.getContentNode() is CustomListItem)
            {
                return ((CustomListItem)_impl.getContentNode()).hasAttachments();
            }

            init(false);
            return _attachments != null && _attachments.Count > 0;
        }

        protected override int compareToInternal(Object other)
        {
            if (!(other is AttachmentsListValue))
                throw new ArgumentException("The value to compare must be of type " + GetType());

            // Only presence counts. Two values that both have attachments, or both lack them, are
            // equal. Otherwise the one with attachments sorts higher. Each hasValue call may reach
            // the service for nodes that are not custom list items.
            if (hasValue() && ((FieldValue)other).hasValue())
                return 0;
            if (!hasValue() && !((FieldValue)other).hasValue())
                return 0;

            return hasValue() ? 1 : -1;
        }

        public override Object[] getComparableValues()
        {
            return new object[] { hasValue() };
        }

        public virtual String[] getAttachmentsList(bool refresh, ContentTaskProgress monitor)
        {
            // A null monitor is replaced by a no-op progress, so the calls below need no null
            // checks.
            monitor = monitor ?? new NullContentTaskProgress();
            monitor.beginTask(-1);
            monitor.testCanceled();
            try
            {
                init(refresh);
            }
            catch (JobCanceledException)
            {
                // Cancellation propagates, and monitor.done is not reached on that path. Any other
                // failure is only logged. The caller then gets the previous cache, or an empty
                // array if nothing was ever loaded.
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(e, "getting attachments list of {0} failed", _impl.getContentNode().getName());
            }
            monitor.done();
            return _attachments != null ? _attachments.ToArray() : new String[0];
        }

        public void addAttachment(String fileName, ContentInputStream content)
        {
            // The name is made legal for the library first, so the same name is used for upload
            // and for cleanup.
            string name = _impl.getLibrary().createLegalName(fileName);
            // When the site disables HTTP PUT, the whole file is sent as bytes through the lists
            // service in a single call.
            if (_impl.getLibrary().getSite().isTrue("site.PutHttpMethodDisabled"))
            {
                try
                {
                    getConnection().Lists.AddAttachment(_impl.getLibrary().getId(), _impl.getContentNode().getId(), name, getContentInputStreamBytes(content));
                }
                catch (Exception e)
                {
                    //Delete the empty attachment which was created.
                    try
                    {
                        // Cleanup builds the attachment URL from the library access URL. For
                        // example, an access URL ending in "Tasks", item id 7 and name "a.txt"
                        // give "Tasks/Attachments/7/a.txt".
                        var strnormalized = _impl.getLibrary().getAccessUrl();
                        if (!strnormalized.EndsWith("/")) strnormalized += "/";
                        strnormalized += "Attachments/" + _impl.getContentNode().getId() + "/" + name;
                        deleteAttachment(strnormalized);
                    }
                    catch (Exception)
                    { }
                    // Errors from the cleanup are swallowed so the original upload exception is
                    // the one rethrown.
                    throw;
                }
            }
            else
            {
                // Otherwise a one-byte attachment is created first to obtain its relative path.
                // The real content is then written over it with a FrontPage PUT. An empty path
                // skips the upload silently.
                string fileRelativePath = getConnection().Lists.AddAttachment(_impl.getLibrary().getId(), _impl.getContentNode().getId(), name, new byte[] { 241 });
                if (!string.IsNullOrEmpty(fileRelativePath))
                {
                    try
                    {
                        using (Stream fileContentStream = new FileHttpTransferHelper.StreamAdapter(content))
                        {
                            FrontPageHelper helper = new FrontPageHelper(getConnection(), System.Text.Encoding.UTF8);
                            FrontPageStatus status = helper.PutDocument(fileRelativePath, fileContentStream, true, _impl.getLibrary().allowSpecialCharacters());
                            if (status.IsError) throw new ContentLibraryException(status.getMessage());
                        }
                    }
                    catch (Exception e)
                    {
                        // Here the site access URL, not the library URL, is the base, since the
                        // service returned a site-relative path. The URL is normalized before
                        // deletion.
                        var strnormalized = _impl.getLibrary().getSite().getAccessUrl();
                        if (!strnormalized.EndsWith("/")) strnormalized += "/";
                        var fileUrl = strnormalized + fileRelativePath;
                        try
                        {
                            deleteAttachment(WebHelpers.normalizeUrl(fileUrl, false, false, false));
                        }
                        catch (Exception)
                        { }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes by full attachment URL. A SharePointException is rethrown as an item-not-found
        /// error carrying the URL. Other exceptions pass through unchanged.
        /// </summary>
        public void deleteAttachment(string url)
        {
            try
            {
                getConnection().Lists.DeleteAttachment(_impl.getLibrary().getId(), _impl.getContentNode().getId(), url);
            }
            catch (SharePointException e)
            {
                throw ContentLibraryError.ItemNotFound.create(url, e);
            }
        }

        /// <summary>
        /// Reads the whole stream from position 0, repeating reads until it is complete. Returns
        /// null when fewer bytes arrive than getSize() reports.
        /// </summary>
        private byte[] getContentInputStreamBytes(ContentInputStream content)
        {
            int size = (int)content.getSize();
            content.setPosition(0);
            byte[] bytes = new byte[size];
            int readCount = 0;
            while (readCount < size)
            {
                int n = content.read(bytes, readCount, size - readCount);
                if (n <= 0) break;
                readCount += n;
            }
            return size == readCount ? bytes : null;
        }

        #endregion
    }
}
