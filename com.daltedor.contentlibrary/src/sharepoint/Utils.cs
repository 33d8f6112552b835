/*
 * Turns search hits into uniform records and exposes shared-with-me drive items as search nodes.
 * SearchItem normalizes its inputs once, in its constructor: it trims the URL, derives ID from
 * that trimmed URL, and cleans the highlighted summary. ExtSearchItem builds a SearchItem from a
 * drive item using fixed placeholder values and adds creation and sharing details.
 * SharedWithMeDocument and SharedWithMeFolder read their item as an ExtSearchItem, answer the
 * sharing fields and parent flags themselves, and pass every other request to the base search
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SearchItem
    {
        /// <summary>
        /// Marker that FormatHitHighlightedSummary replaces with "..." after HTML decoding.
        /// </summary>
        private const string SN_XML_ND_NAME = "<ddd/>";

        public string Author { get; private set; }
        public string LinkFileName { get; private set; }
        public string EncodedAbsUrl { get; private set; }
        public string Description { get; private set; }
        public string HitHighlightedSummary { get; private set; }
        public double Rank { get; private set; }
        public long FileSizeDisplay { get; private set; }
        public string DocIcon { get; private set; }
        public DateTime Modified { get; private set; }
        public long ID { get; private set; }
        public int DocId { get; private set; }
        public bool IsDocument { get; private set; }
        public bool IsItem { get; private set; }
        public bool IsFolder { get; private set; }
        public string ContentClass { get; private set; }
        public string UniqueId { get; private set; }
        public string SiteCollectionUrl { get; private set; }
        public IDictionary<String, String> Metadata { get; private set; }

        internal SearchItem(string author,
                            int docId,
                            string linkFileName,
                            string encodedAbsUrl,
                            string description,
                            string hitHighlightedSummary,
                            double rank,
                            long fileSizeDisplay,
                            string docIcon,
                            DateTime modified,
                            bool isDocument,
                            bool isItem,
                            bool isFolder,
                            string contentClass,
                            string uniqueId,
                            string siteCollectionUrl,
                            IDictionary<String, String> metadata)
            : base()
        {
            this.Author = author;
            this.LinkFileName = linkFileName;
            this.EncodedAbsUrl = com.daltedor.utils.Utils.removePattern(encodedAbsUrl, @"(\/Forms\/.*\.aspx)$");
            this.Description = description;
            this.HitHighlightedSummary = FormatHitHighlightedSummary(hitHighlightedSummary);
            this.Rank = rank;
            this.FileSizeDisplay = fileSizeDisplay;
            this.DocIcon = docIcon;
            this.Modified = modified;
            this.DocId = docId;
            // Reads the EncodedAbsUrl property, so it has to run after that property is set above
            // and sees the trimmed URL.
            this.ID = ExtractId(EncodedAbsUrl);
            this.IsDocument = isDocument;
            this.IsItem = isItem;
            this.IsFolder = isFolder;
            // A null content class is stored as empty, so callers never receive null here.
            this.ContentClass = contentClass ?? string.Empty;
            this.UniqueId = ExtJson.fromJsonGuid(uniqueId);
            this.Metadata = metadata;
            this.SiteCollectionUrl = siteCollectionUrl;
        }

        private static long ExtractId(string encodedUrl)
        {
            if (string.IsNullOrEmpty(encodedUrl))
                return -1;
            var querys = System.Web.HttpUtility.ParseQueryString(new Uri(encodedUrl).Query);
            if (querys["ID"] != null)
            {
                long id;
                if (CultureUtils.InvTryParse(querys["ID"], out id))
                    return id;
            }
            return -1;
        }

        /// <summary>
        /// Null or empty input is returned as it is, and input that is only whitespace after
        /// decoding becomes empty. Otherwise the text is HTML-decoded and trimmed, the marker is
        /// replaced, and its whitespace is collapsed.
        /// </summary>
        private static string FormatHitHighlightedSummary(string msg)
        {
            if (string.IsNullOrEmpty(msg))
                return msg;

            string result = System.Web.HttpUtility.HtmlDecode(msg).Trim();
            if (string.IsNullOrEmpty(result))
                return string.Empty;

            try
            {
                result = result.Replace(SN_XML_ND_NAME, "...");
            }
            catch (Exception)
            {
                // On failure the error is only logged at debug level with the original and decoded
                // text, and processing continues on the text without the replacement.
                Logger.Debug("FormatHitHighlightedSummary {0} ### {1}", msg, result);
            }

            result = removeMultipleNewLine(result);
            // sanitize white spaces
            result = removeSpace(result);
            return result;
        }


        private static string removeMultipleNewLine(string str)
        {
            // Each run of two or more line feeds becomes one space, so "a\n\n\nb" becomes "a b". A
            // single line feed is left for removeSpace.
            Regex rgx = new Regex(@"(\n{2,})", RegexOptions.Singleline);
            return rgx.Replace(str, " ");
        }

        /// <summary>
        /// Works in two passes. Runs of two or more whitespace characters, including \r\n, collapse
        /// to one space. Then any remaining single tab or newline becomes a space. For example,
        /// "a\t\tb\nc" becomes "a b c".
        /// </summary>
        private static string removeSpace(string str)
        {
            // remove multiple white spaces
            Regex rgx = new Regex(@"(\s{2,})", RegexOptions.Singleline); // sanitize multiple spaces to one
            string mid = rgx.Replace(str, " ");

            // replace other white spaces with one regular space
            rgx = new Regex(@"\s", RegexOptions.Singleline);
            return rgx.Replace(mid, " ");
        }

        /// <summary>
        /// Returns the URL with the /Forms/…aspx suffix already removed.
        /// </summary>
        public String getSearchAccessUrl()
        {
            return this.EncodedAbsUrl;
        }
    }

    /// <summary>
    /// A search item built from a drive item. It adds who created, modified and shared the item,
    /// and when it was shared.
    /// </summary>
    class ExtSearchItem : SearchItem
    {
        public DateTime Created { get; private set; }
        public String ModifiedBy { get; private set; }
        public DateTime SharedDate { get; private set; }
        public String SharedBy { get; private set; }

        /// <summary>
        /// The URL is unescaped before the base class trims it. Fixed values are DocId -1, Rank 1
        /// and IsItem false; description, summary, content class and metadata are null. The null
        /// summary stays null and the null content class becomes empty. DocIcon is the file
        /// extension without its dot. isFile sets IsDocument and its opposite sets IsFolder. The
        /// date casts fail if a getter returns null.
        /// </summary>
        internal ExtSearchItem(com.daltedor.social.MSDriveItem item)
            : base(
           item.getCretaedBy()
           , -1
           , item.getName()
           , WebHelpers.UnescapeDataStringEx(item.getUrl())
           , null
           , null
           , 1d
           , item.getSize()
           , com.daltedor.utils.Utils.GetExtension(item.getName()).TrimStart(new char[] { '.' })
           , (DateTime)item.getLastModified()
           , item.isFile()
           , false
           , !item.isFile()
           , null
           , item.getUniqueId()
           , item.getSiteUrl()
           , null
            )
        {           
            Created = (DateTime)item.getCretaed();
            ModifiedBy = item.getModifiedBy();
            SharedBy = item.getSharedBy();
            SharedDate = (DateTime)item.getSharedDate();
        }

    }

    class SharedWithMeDocument : Search.SPEnterpriseSearchDocument
    {
        public SharedWithMeDocument(SPVirtualBaseLibrary lib, ExtSearchItem item) : base(lib, item) { }
        /// <summary>
        /// Hides the base Item and casts it to ExtSearchItem to reach the sharing fields.
        /// </summary>
        protected new ExtSearchItem Item { get { return (ExtSearchItem)base.Item; } }

        /// <summary>
        /// Key matching ignores case. For sorting, SharedDate is given in ISO 8601 form, which
        /// gives a sortable string. Otherwise it uses the display format. Any other key goes to the
        /// base class.
        /// </summary>
        public override string getFieldValue(string key, bool forSort)
        {
            if (CultureUtils.EqualsIgnoreCase(key, "SharedBy")) return Item.SharedBy;
            if (CultureUtils.EqualsIgnoreCase(key, "SharedDate")) return forSort ?
               com.daltedor.utils.Utils.formatDateTimeInISO8601(Item.SharedDate) : com.daltedor.utils.Utils.formatDateTimeString(Item.SharedDate, false);
            return base.getFieldValue(key, forSort);
        }

        public override object[] getFieldComparableValues(String fieldName)
        {
            // Gives the raw DateTime so that comparisons use the date value rather than its
            // formatted text.
            if (CultureUtils.EqualsIgnoreCase(fieldName, "SharedDate")) return new Object[] { Item.SharedDate };
            return base.getFieldComparableValues(fieldName);
        }

        public override String getString(String propertyName)
        {
            // Unlike the field-name checks, this switch matches exactly and is case-sensitive.
            // Both parent flags return "True" because shared items are reported as having no
            // navigable or containing parent.
            switch (propertyName)
            {
                case "searchnode.NoNavigableParent":
                case "searchnode.NoContainingParent":
                    return Boolean.TrueString;
            }
            return base.getString(propertyName);
        }

        /// <summary>
        /// ModifiedBy and Created come from the drive item instead of the base search data.
        /// </summary>
        public override String getModifiedBy() { return Item.ModifiedBy; }
        public override Object getCreated() { return Item.Created; }
    }

    /// <summary>
    /// Repeats the SharedWithMeDocument logic on the folder base class, so any change to one class
    /// has to be made in the other too.
    /// </summary>
    class SharedWithMeFolder : Search.SPEnterpriseSearchFolder
    {
        public SharedWithMeFolder(SPVirtualBaseLibrary lib, ExtSearchItem item) : base(lib, item) { }

        /// <summary>
        /// Casts base.Item to reach the sharing fields, the same way the document class does.
        /// </summary>
        protected new ExtSearchItem Item { get { return (ExtSearchItem)base.Item; } }

        public override string getFieldValue(string key, bool forSort)
        {
            if (CultureUtils.EqualsIgnoreCase(key, "SharedBy")) return Item.SharedBy;
            if (CultureUtils.EqualsIgnoreCase(key, "SharedDate")) return forSort ?
               com.daltedor.utils.Utils.formatDateTimeInISO8601(Item.SharedDate) : com.daltedor.utils.Utils.formatDateTimeString(Item.SharedDate, false);
            return base.getFieldValue(key, forSort);
        }

        public override object[] getFieldComparableValues(String fieldName)
        {
            if (CultureUtils.EqualsIgnoreCase(fieldName, "SharedDate")) return new Object[] { Item.SharedDate };
            return base.getFieldComparableValues(fieldName);
        }

        public override String getString(String propertyName)
        {
            switch (propertyName)
            {
                case "searchnode.NoNavigableParent":
                case "searchnode.NoContainingParent":
                    return Boolean.TrueString;
            }
            return base.getString(propertyName);
        }

        public override String getModifiedBy() { return Item.ModifiedBy; }
        public override Object getCreated() { return Item.Created; }
    }

}
