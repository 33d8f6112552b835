/*
 * Represents the ".." back-link entry of a sidebar view. Its name, id and title are all "..", its
 * type is BrowseUp, and it can be opened but is not a container. An instance wraps a content node
 * with its site configuration, a virtual view item, or nothing. The URL getters read only the node
 * and return empty strings when there is none. Equality compares full URLs, while the hash comes
 * from the constant name.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using ikvm.lang;
using java.lang;
using org.eclipse.swt.graphics;
using System;

namespace com.daltedor.sharepoint.view
{

	public class BrowseUpItem : BaseViewItem
	{
		public const string BACKLINK_NAME = "..";

		/// <summary>
		/// Makes sure the class is initialized.
		/// </summary>
		internal static void isOverrideAtSearchResult()
		{
		}

		/// <summary>
		/// Each constructor fills at most one source, either the node with this configuration or
		/// the virtual item, and leaves the rest null.
		/// </summary>
		private ISiteConfiguration _config;

		private ContentNode _node;

		private VirtualBaseViewItem _virtualItem;

		public virtual ViewItem toViewItem()
		{
			// Builds a new ViewItem from the stored node and configuration on every call instead
			// of keeping one.
			return ViewItem.createViewItem(_node, _config);
		}

		public virtual BaseViewItem.VirtualBaseViewItem toVirtualBaseViewItem()
		{
			return _virtualItem;
		}

		public BrowseUpItem()
		{
			_node = null;
			_config = null;
			_virtualItem = null;
		}

		public BrowseUpItem(VirtualBaseViewItem item)
		{
			_node = null;
			_config = null;
			_virtualItem = item;
		}

		public BrowseUpItem(ContentNode node, ISiteConfiguration config)
		{
			_node = node;
			_config = config;
			_virtualItem = null;
		}

		public override string getFullUrl()
		{
			if (_node == null)
			{
				// Returns empty rather than null, so every node-less item, virtual or default,
				// reports the same full URL "" and these items compare equal.
				return "";
			}
			else
			{
				return _node.getUrl();
			}
		}

		public override string getName()
		{
			return BACKLINK_NAME;
		}

		public override string getToolTipText()
		{
			return SideBarMessages.BrowseUpTooltip;
		}

		public override bool isContainer()
		{
			return false;
		}

		public override string getId()
		{
			return BACKLINK_NAME;
		}

		public override string getAccessUrl()
		{
			if (_node == null)
			{
				return "";
			}
			else
			{
				return _node.getAccessUrl();
			}
		}

		public override bool canOpen()
		{
			return true;
		}

		public virtual ISiteConfiguration getConfig()
		{
			return _config;
		}

		public override string getTitle()
		{
			return BACKLINK_NAME;
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.BrowseUp.getImage(type);
		}

		public override ViewItemType getType()
		{
			return ViewItemType.BrowseUp;
		}

		public override bool equals(object obj)
		{
			if (obj is BrowseUpItem && JTextUtil.nullEquals((object)((BrowseUpItem)obj).getFullUrl(), (object)getFullUrl()))
			{
				return true;
			}
			return false;
		}

		protected internal override int protectedHashCode()
		{
			// Every instance shares one hash because the name is constant, which still agrees with
			// equals since equal items always hash alike.
			return java.lang.String.instancehelper_hashCode(getName());
		}

		public override string getTextDesc()
		{
			return getToolTipText();
		}
	}
}
