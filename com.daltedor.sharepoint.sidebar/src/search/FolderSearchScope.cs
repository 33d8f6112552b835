using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// Scope limited to one folder; without a type it is a folder search.
	/// </summary>
	public abstract class FolderSearchScope : SearchScope.ConfigurationAdapter
	{
		protected internal readonly Folder _folder;

		public FolderSearchScope(Folder folder, ISiteConfiguration config, SearchScope.Type type)
			: base(config, (SearchScope.Type)JTextUtil.valOrDefault(type, SearchScope.Type.FolderSearch))
		{
			_folder = folder;
		}

		public override string getTargetLocationName()
		{
			return _folder.getName();
		}
	}
}
