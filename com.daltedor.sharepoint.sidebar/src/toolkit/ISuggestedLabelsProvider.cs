using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.toolkit {

	public interface ISuggestedLabelsProvider {
		
		/// <summary>
		/// done may run several times for a single request, so receivers must merge results rather
		/// than replace them.
		/// </summary>
		public interface Callback
		{
			/*
			 * this methods may be called multiple times, usually as a result of async calls done by getStartsWithLables
			 */
			void done(object[] tarr);
		}

		/**
		 * called once, after all ui components of suggested list are ready.
		 * This method is intended to allow for synchronous init for the type of stuff the provider will desire such as connecting to db, reading some essential stuff, loading images and such
		 * @return true if init is successfull, false if failed
		 */
		bool initialize();
		
		/**
		 * use callback to provide async items
		 * @param s
		 * @param callback
		 * @return
		 */
		object[] getStartWithLabels(string s, Callback callback);

		/**
		 * returns the list of possible values for the given match...
		 * Expected to offer synchronous response (while the above method might develop results in the background)
		 */
		object[] getMatchLabels(string s);

		/**
		 * Can the suggested label refer to multiple items, or only one?
		 */
		bool isSingleLabel();

		/**
		 * when using the suggested list (which might refer to different pieces of text) a request arrives to convert a stripped down given text to a full text.
		 * Expected of the source to provide the full text
		 */
		string getLabel(object t, string s, bool bl);

		/**
		 * provides the text to display when Label (or item) is not a temporary holder of some text. You will get this result when you register as sginl Label 
		 */
		string getLabel(object t);

		/**
		 * do images even exist ih this ui?
		 */
		bool hasImages();
		
		/**
		 * for given items, provides an image.
		 */
		Image getImage(object t);

		/**
		 * Given a piece of text, returns an item that can represent this piece of text.
		 * The itme is assumed to have a tempoarry wrapper. In case the item had false return from isDummy (see next function), these items may be used to render, in some cases they should be stripped down
		 * in case some or all wrappers had true return from isDummy upon call to them, they should be transformed to full labels via the getLabel(...) method
		 */
		object getDummyItem(string s);
		
		/**
		 * given an arbitraty item, tells you if it can be thought of as wrapper for some text.
		 */
		bool isDummy(object t);

		/**
		 * converts list to array
		 */
		object[] toArray(java.util.List l);
	}
}
