namespace com.daltedor.sharepoint.sidebar.toolkit {

	/**
	 * An event handler for a search scope. At this moment only Enter
	 * event is handled.
	 *
	 */
	public interface SearchScopeEvents {

		/**
		 * An addition to an Enter event fired at search scope. At this moment scope can
		 * either confirmed by triggering the second parameter, or cancelled.
		 * 
		 * 
		 * When user activated the search in "search in progress". You can either continue 
		 * by triggering the 2nd param, or you can cancel.
		 * Once search is in progress, you only going to get 1st param as trigger for false
		 * 
		 * One one search at a time rule can be circumvented by the search profile.
		 * When your search profile doesn't use the core obvaro manager, you wouldn't need to do elaborate to pass this rule.
		 * 
		 * @param ss is the search scope calling this event
		 * @param the text that is currently active in the search text box
		 * @param if true, was triggered. Granted, only be ispsed, it can never be null anyway
		 */
		void onEnter(SearchScope ss, string text, bool b);

	}
}
