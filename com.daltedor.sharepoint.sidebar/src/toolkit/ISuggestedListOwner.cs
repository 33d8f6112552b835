namespace com.daltedor.sharepoint.sidebar.toolkit {

	public interface ISuggestedListOwner {
		
		/**
		 * Called when the content of the control was modified.
		 * @param reason @link {@link #APPLY_REASON_ENTER_KEYPRESSED}, {@link #APPLY_REASON_UPDATE}.
		 */
		void applyValue(int reason);
		
		/**
		 * Called when list has lost focus
		 */
		void onFocusLost();
		
		/**
		 * Called when user selects Escape key 
		 */
		void onCancel();

		/// <summary>
		/// Reason codes passed to applyValue: UPDATE is 0 and ENTER_KEYPRESSED is 1.
		/// </summary>
		public const int APPLY_REASON_UPDATE = 0;
		public const int APPLY_REASON_ENTER_KEYPRESSED = 1;
	}
}
