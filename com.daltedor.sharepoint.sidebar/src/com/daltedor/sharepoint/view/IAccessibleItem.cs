namespace com.daltedor.sharepoint.view {

	/// <summary>
	/// Access URLs differ by audience: pass true to getAccessUrl for the external form.
	/// </summary>
	public interface IAccessibleItem {
		/**
		 * Return document full url
		 * @return
		 */
		string getFullUrl();
		
		/**
		 * Return document name
		 * @return
		 */
		string getName();
		
		/**
		 * Return document URL to open (internal or external)
		 * @param external true for external URLs
		 * @return
		 */
		string getAccessUrl(bool external);
	}
}
