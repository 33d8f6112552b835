using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// Scope limited to one library; without a type it is a library search.
	/// </summary>
	public abstract class LibrarySearchScope : SearchScope.ConfigurationAdapter, SearchScope.WithLibrary
	{
		protected internal readonly ContentLibrary _library;

		public LibrarySearchScope(ContentLibrary library, ISiteConfiguration config, SearchScope.Type type)
			: base(config, (SearchScope.Type)JTextUtil.valOrDefault(type, SearchScope.Type.LibrarySearch))
		{
			_library = library;
		}

		public virtual ContentLibrary getLibrary()
		{
			return _library;
		}

		public override string getTargetLocationName()
		{
			return _library.getName();
		}
	}
}
