/*
 * Wraps a ContentLink as an openable view item whose name, title and tooltip come from the link's
 * title and whose URLs come from the link's URL. Equality and the hash code are delegated to the
 * wrapped link, so two items wrapping equal links are equal.
 */
using System;

using com.daltedor.common;
using com.daltedor.contentlibrary;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Represents a ContentLink view item.
	/// </summary>
    public class ContentLinkViewItem : BaseViewItem
	{

        internal readonly ContentLink _link;

        public virtual ContentLink getLink()
        {
            return _link;
        }

        public ContentLinkViewItem(ContentLink link) : base()
        {
            _link = link;
        }

        /// <summary>
        /// Reported as a container even though this class holds no children of its own.
        /// </summary>
        public override bool isContainer()
        {
            return true;
        }

        public override string getName()
        {
            return _link.getTitle();
        }

        public override string getTitle()
        {
			return _link.getTitle();
		}

		public override string getAccessUrl()
		{
			return _link.getUrl();
		}

		public override bool canOpen()
		{
			return true;
		}

		public override string getFullUrl()
		{
			return _link.getUrl();
		}

		protected internal override int protectedHashCode()
		{
			return _link.GetHashCode();
		}

		public override bool equals(Object other)
		{
			if ((other is ContentLinkViewItem) && _link.Equals(((ContentLinkViewItem)other)._link))
				return true;
			return false;
		}

		public override ViewItemType getType()
		{
			return ViewItemType.ContentLink;
		}

		/// <summary>
		/// The link's URL and id are concatenated with no separator.
		/// </summary>
		public override string getId()
		{
			return _link.getUrl() + _link.getId();
		}

		public override string getToolTipText()
		{
			return _link.getTitle();
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.ContentLink.getImage(type);
		}

	}
}
