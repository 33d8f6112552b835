using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.social {

	/**
	 * Query common API.
	 */
	public interface UserProfileQuery {
		/**
		 * Run query.
		 * The implementation can use background execution.
		 * The query results are passed by operator callbacks.
		 * @param uparr a set of user profiles to constrain query
		 * @param qo an operator to receive results
		 */
		void runQuery(UserProfile2[] uparr, QueryOperator qo);
	}

	/**
	 * Query results reporting API.
	 */
	public interface QueryOperator {
		/**
		 * Must be called when results are ready to pass
		 * @param ups
		 */
		void runOperator(UserProfileSet ups);
		
		/**
		 * Adds new user profile to query results.
		 * May only be called from {@link UserProfileQuery#runQuery(UserProfile2[], QueryOperator)} method.
		 * @param up
		 */
		void addProfile(UserProfile2 up);
		
		/**
		 * The same as {@link #addProfile(UserProfile2)} but accepts {@link UserProperties} instance only.
		 * @param up
		 */
		void addProfile(UserProperties up);
	}
}
