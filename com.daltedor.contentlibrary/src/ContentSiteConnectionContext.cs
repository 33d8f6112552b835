/*
 * Holds the product name returned through ContentSiteConnection.getContext and notifies
 * ProductName subscribers on every set, even to an unchanged value.
 */
namespace com.daltedor.contentlibrary
{
	public class ContentSiteConnectionContext
	{
		private string _productName;

		public event PropertyChanged ProductName;

		public string getProductName()
		{
			return _productName;
		}

		public void setProductName(string productname)
		{
			_productName = productname;
			if (ProductName != null)
				ProductName(this);
		}

        public delegate void PropertyChanged(ContentSiteConnectionContext ctx);
	}
}
