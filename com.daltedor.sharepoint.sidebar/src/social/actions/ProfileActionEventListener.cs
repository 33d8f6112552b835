namespace com.daltedor.sharepoint.sidebar.social.actions {

	/**
	 * Provides action events API.
	 *
	 */
	public interface ProfileActionEventListener {
		
		/**
		 * Is called when the action properties change.
		 * @param ipa an action that is fired this event. Some listeners may be registered to specific  action instance  
		 */
		void actionChanged(IProfileAction ipa);
	}
}
