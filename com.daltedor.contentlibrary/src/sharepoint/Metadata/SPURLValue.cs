/*
 * Splits a stored "URL, description" field into its URL and description. The workspace variant
 * reads the Workspace field, from the master item for recurring instances, and appends the
 * instance date to the URL.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPHyperlinkOrPictureValue : SPStringValue, URLValue
    {
        public SPHyperlinkOrPictureValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        public override bool hasValue()
        {
            return getUrl().NotEmpty();
        }

        public override object getQueryValue()
        {
            // Queries match against the description part, not the URL.
            return getDescription();
        }

        public virtual string getUrl()
        {
            string urlValue = _impl.getStringValue(_name);
            return splitUrl(urlValue);
        }

        public virtual string getDescription()
        {
            string urlValue = _impl.getStringValue(_name);
            return splitDescription(urlValue);
        }

        protected string splitUrl(string urlValue)
        {
            if (string.IsNullOrEmpty(urlValue))
                return string.Empty;
            // The URL is everything before the first comma that is followed by a space.
            string[] parts = urlValue.Split(new[] { ", " }, StringSplitOptions.None);
            // For "a, b, c" the URL is "a"; a value without ", " is returned whole.
            return parts.Length > 0 ? parts[0] : string.Empty;
        }
        protected string splitDescription(string urlValue)
        {
            if (string.IsNullOrEmpty(urlValue)) return string.Empty;
            int comma = urlValue.IndexOf(", ");
            // Only the first ", " separates the parts, so "a, b, c" gives "b, c", and a value
            // without a separator has no description.
            if (comma < 0) return string.Empty;
            return urlValue.Substring(comma + 2);
        }
    }

    internal class SPWorkspaceLinkValue : SPHyperlinkOrPictureValue
    {
        /// <summary>
        /// Recurrence id of the occurrence last read from a series. It is set only in getUrlValue
        /// and never reset there.
        /// </summary>
        private object _instanceDate;

        public SPWorkspaceLinkValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        private string getUrlValue()
        {
            Field workspaceField;
            var calendarItem = _impl.getContentNode() as CalendarItem;
            if (calendarItem != null && calendarItem.getMasterItem() != null)
            {
                workspaceField = calendarItem.getMasterItem().getMetadata().getField("Workspace");
                // For an occurrence of a recurring series, the workspace link lives on the master
                // item. The occurrence's recurrence id is kept so the link can point at that
                // instance.
                _instanceDate = _impl.getValue("RecurrenceID");
            }
            else
            {
                workspaceField = _impl.getField("Workspace", false);
            }
            if (workspaceField == null) return string.Empty;
            // The Workspace field's value is cast to a hyperlink value, and its combined text from
            // getValue is split by the callers.
            var worksapceField = (SPHyperlinkOrPictureValue)workspaceField.getValue();
            return worksapceField.getValue();
        }

        public override string getUrl()
        {
            // getUrlValue runs before _instanceDate is tested, so the check sees the date from
            // this same read. The suffix is the date as year, month and day digits.
            string urlValue = splitUrl(this.getUrlValue());
            if (urlValue.NotEmpty() && _instanceDate != null)
                urlValue = urlValue + "&InstanceID=" + ((DateTime)_instanceDate).ToString("yyyyMMdd");
            return urlValue;
        }

        public override string getDescription()
        {
            return splitDescription(this.getUrlValue());
        }

        public override string getValue()
        {
            return this.getUrl();
        }

        public override void setValue(string val)
        {
            //do nothing
        }

        /// <summary>
        /// Always reported as present, even when no workspace link is found.
        /// </summary>
        public override bool hasValue()
        {
            return true;
        }
    }
}
