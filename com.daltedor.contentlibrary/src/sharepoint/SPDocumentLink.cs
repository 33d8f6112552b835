/*
 * Treats a link item as a document that stands for its target: the title is the item name without
 * a trailing .aspx, the icon is the target's file extension, and opening goes to the target URL
 * or, when that is empty, to the item's own access URL. The target URL and extension are read from
 * the "Url" metadata field on first use and cached, empty results included.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPDocumentLink : SPDocument
    {
        private readonly String _title;
        private String _targetUrl;
        private String _targetExtension;

        public SPDocumentLink(SPLibrary library, SPLazyFolderProvider parentProvider, IDocumentReader reader, Hashtable metadata) :
            base(library, parentProvider, reader, metadata)
        {
            // Computed once at construction; for example "Report.docx.aspx" becomes "Report.docx",
            // and a name override held by the metadata is used if present.
            _title = getNameNoExtension();
        }


        public override string getTitle()
        {
            return _title;
        }

        public override string getIcon()
        {
            return getTargetDocumentExtention();
        }

        public override string getString(string propName)
        {
            switch (propName)
            {
                // Link items report themselves as document links and cannot be cut.
                case "node.NoCut":
                case "document.IsDocumentLink":
                    return Boolean.TrueString;
                case "document.OpenDocumentUrl":
                    if (!String.IsNullOrEmpty(getTargetDocumentUrl()))
                      return getTargetDocumentUrl();
                    else
                      return getAccessUrl();
            }
            return base.getString(propName);
        }

        private string getTargetDocumentUrl()
        {
            // An empty result is cached as well, so a missing or non-URL "Url" field is looked up
            // only once.
            if (_targetUrl != null) return _targetUrl;

            string url = String.Empty;
            if (getMetadata() != null)
            {
                FieldValue urlFV = getMetadata().getFieldValue("Url", true);
                if (urlFV != null && urlFV is URLValue)
                {
                    url = ((URLValue)urlFV).getUrl();
                }
            }
            _targetUrl = url ?? string.Empty;
            return _targetUrl;
        }

        private string getTargetDocumentExtention()
        {
            if (_targetExtension != null) return _targetExtension;
            try
            {
                if (CultureUtils.NotEmpty(getTargetDocumentUrl()))
                {
                    // A relative or malformed URL makes the Uri constructor throw; the error is
                    // logged and an empty extension is cached.
                    Uri uri = new Uri(getTargetDocumentUrl());
                    var dotExt = com.daltedor.utils.Utils.GetExtension(uri.AbsolutePath);
                    if (CultureUtils.NotEmpty(dotExt))
                        _targetExtension = dotExt.Remove(0, 1).ToLowerInvariant();
                }
            }
            catch (Exception)
            {
                Logger.Error("Getting document file extention from URL failed for " + getTargetDocumentUrl());
            }

            if (_targetExtension == null)
                _targetExtension = string.Empty;
            return _targetExtension;
        }

        private string getNameNoExtension()
        {
            string tmpname = Regex.Replace(base.getName(), @"(\.aspx)$", "");
            return tmpname;
        }
    }
}
