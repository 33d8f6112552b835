namespace com.daltedor.sharepoint.view {

	/**
	 * Simple event handler interface.
	 *
	 */
	public interface EventHandler {
		/**
		 * Invokes handler. 
		 * @param sender the object that fired an event 
		 * @param args and optional event arguments
		 */
		void invoke(object sender, object args);
	}
}
