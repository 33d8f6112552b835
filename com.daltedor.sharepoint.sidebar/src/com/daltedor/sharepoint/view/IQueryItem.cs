namespace com.daltedor.sharepoint.view {
	/**
	 * An extension for IViewItem, should be used on viewITems that need to provide query information
	 *
	 */

	public interface IQueryItem {
		/**
		 * @return query Title
		 */
		string getQueryTitle();
		
		/**
		 * @return query URL
		 */
		string getQueryText();
	}
}
