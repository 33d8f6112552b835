namespace com.daltedor.sharepoint.sidebar.toolkit {

	public interface IRatingProvider {

		/// <summary>
		/// Rating reads and writes finish through this callback, so results may arrive after the
		/// call returns.
		/// </summary>
		public interface Callback
		{
			void done(object result);
		}
		
		/// <summary>
		/// Check this before calling setPersonalRating.
		/// </summary>
		bool isEditable();

		/**
		 * what this method does: it resubmits the rating score for the current logged in user
		 */
		void setPersonalRating(int rating, Callback callback);

		/// <summary>
		/// The average is returned directly, while the personal rating arrives only through the
		/// callback.
		/// </summary>
		double getAverageRating();


		void getPersonalRating(Callback callback);

		/**
		 * returns the id of the believed to be unique source of rating information. This can be either server url (in case of a Share point rating provider, or some other Id
		 */
		string getId();

		/**
		 * invalidates the rating of the given item.
		 * This is needed in case the rating has changed since the loading of this item.
		 * Note that this item will try to mark himself as invalid, if (and only if) the change it notices is in average rating.
		 * Thus, if your modification doesn't effect the average rating (ex. deleting the exact same rating), call this function to cause revalidation 
		 */
		void invalidate();

		/// <summary>
		/// Notified when invalidate is called on the provider.
		/// </summary>
		public interface InvalidateListener
		{
			/**
			 * An invalidation happend
			 */
			void invalidated();
			
		}
		
		/**
		 * an invalidation listener can register itself, so to notify listeners the importanyt data was chsnaged.
		 */
		void addInvlidateListener(InvalidateListener invalidateListener);
		
		/// <summary>
		/// Spelled differently from addInvlidateListener, so keep each name exactly as declared.
		/// </summary>
		void removeInvalidateListener(InvalidateListener invalidateListener);

	}
}
