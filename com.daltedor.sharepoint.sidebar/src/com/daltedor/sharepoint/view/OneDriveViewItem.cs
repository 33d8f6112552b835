/*
 * View item for OneDrive whose tree-root flag is fixed at construction. The flag decides whether
 * the item can open, which logo size it shows and which path key it returns.
 */
using org.eclipse.swt.graphics;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.view
{
	public class OneDriveViewItem : SiteConfigViewItem
	{
		private bool _isTreeRoot;
		
		public OneDriveViewItem(ISiteConfiguration conf, bool isTreeRoot) : base(conf)
		{
			{
				_isTreeRoot = isTreeRoot;
			}
		}
		
		public override ViewItemType getType()
		{
			return ViewItemType.ONEDRIVE;
		}
		
		public override bool canOpen()
		{
			return !_isTreeRoot;
		}
		
		public override Image getImage(ImgType type)
		{
			// The tree root uses a 24-pixel logo and other items use a 16-pixel logo.
			return FabricImages.OneDriveLogo.getImage(!_isTreeRoot?16:24, type);
		}
		
		public override object getPathKey()
		{
			// The tree root always has the fixed key "/onedrive"; other instances keep the base
			// key.
			return !_isTreeRoot?base.getPathKey():"/onedrive";
		}
	}
}
