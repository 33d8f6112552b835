using java.util;

using org.eclipse.ui.services;

using com.daltedor.common;
using com.daltedor.obvaro.data;

namespace com.daltedor.sharepoint.sidebar.providers.mail {

	/// <summary>
	/// Local store for contacts. It is both Disposable and IDisposable, so callers can release it
	/// through either contract.
	/// </summary>
	public interface IMailRepository : Disposable, IDisposable {

		/**
		 * returns all recent contacts that have last interaction after date c
		 * 
		 * @param c
		 * @return
		 */
		IContact[] getRecent(Calendar c);

		/**
		 * persist contacts in IMailRepository, Contacts will be updated or inserted
		 * 
		 * @param icarr
		 */
		IContact[] persistData(params IContact[] icarr);

		/**
		 * returns a list of contacts that match the query, or all contacts in case
		 * that strarr is not specified
		 * 
		 * @param strarr
		 * @return
		 */
		IContact[] getContacts(params string[] strarr);

		/**
		 * returns suggestedColleagues
		 * 
		 * @return
		 */
		IContact[] getSuggestedColleagues(int limit, Calendar earliestDate);

		/**
		 * Writes information about the fact that we have just shown a recommendation for a given contact ("you collaborate with ...").
		 * We'll use this data later (see getSuggestedColleagues() method) so our repository won't suggest the same person too many times.
		 * 
		 * @param contact
		 */
		void hideRecommendation(string contact);

		/// <summary>
		/// Deletes the stored contacts. The signature takes no filter argument.
		/// </summary>
		void deleteContacts();

	}
}
