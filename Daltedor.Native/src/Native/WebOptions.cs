/*
 * Declares a reference-count contract and a mutable set of web view options with a field-by-field
 * equality check.
 */
namespace Daltedor.Native {
	public interface IObjectWithRefCount {
		int AddRef();
		int Release();
	}

	public class WebOptions {

		/// <summary>
		/// A shared, settable field; changing it or its properties affects every user of Default.
		/// </summary>
		public static WebOptions Default = new WebOptions();

		public WebOptions() {
			AccessLocalFiles = false;
			CleanWebViewFilesOnStartup = false;
			PrivateProfileSuffix = null;
		}

		bool _accessLocalFiles;
		public bool AccessLocalFiles { get { return _accessLocalFiles; } set { _accessLocalFiles = value; } }

		bool _cleanOnStartup;
		public bool CleanWebViewFilesOnStartup { get { return _cleanOnStartup; } set { _cleanOnStartup = value; } }

		string _privateProfileSuffix;
		public string PrivateProfileSuffix { get { return _privateProfileSuffix; } set { _privateProfileSuffix = value; } }

		public bool isSame(WebOptions options) {
			// string.Compare treats two nulls as equal, so an unset suffix matches only another
			// unset one.
			return AccessLocalFiles == options.AccessLocalFiles && CleanWebViewFilesOnStartup == options.CleanWebViewFilesOnStartup && string.Compare(PrivateProfileSuffix, options.PrivateProfileSuffix) == 0;
		}
	}
}
