using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.social {

	/**
	 * The event handler called when query results are ready.
	 */
	public interface Events {
		/**
		 * Is called when new profile was created.
		 * @param up
		 */
		void onAdd(UserProfile2 up);
		
		/**
		 * Is called when profile is going to be removed from the results.
		 * @param up
		 */
		void onRemove(UserProfile2 up);
		
		/**
		 * Is called when existing the profile is going to be replaced by new one.
		 * @param up1 an old profile
		 * @param up2 a new profile
		 */
		void onModify(UserProfile2 up1, UserProfile2 up2);
		
		/**
		 * Is called when query ends as is.  
		 */
		void onEnd();
		
		/**
		 * Is called when unexpected error occurred.
		 * @param qo the query operator that failed
		 * @param t the exception thrown by query operator
		 */
		void onError(QueryOperator qo, System.Exception t);
	}
}
