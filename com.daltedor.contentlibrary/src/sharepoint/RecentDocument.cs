/*
 * Presents a search hit as a recent document whose name, modifier and creation value are read from
 * the ExtSearchItem passed in.
 */
namespace com.daltedor.contentlibrary.sharepoint
{
	using com.daltedor.contentlibrary.sharepoint.Search;
	internal class RecentDocument : SPEnterpriseSearchDocument
	{
		public RecentDocument(SPVirtualBaseLibrary lib, ExtSearchItem item)
			: base(lib, item)
		{
		}
		/// <summary>
		/// Hides the base Item with a cast, which succeeds only while base.Item holds an
		/// ExtSearchItem.
		/// </summary>
		protected new ExtSearchItem Item
		{
			get
			{
				return (ExtSearchItem)base.Item;
			}
		}
		public override string getName()
		{
			return this.Item.LinkFileName;
		}
		public override string getModifiedBy()
		{
			return this.Item.ModifiedBy;
		}
		public override object getCreated()
		{
			return this.Item.Created;
		}
	}
}
