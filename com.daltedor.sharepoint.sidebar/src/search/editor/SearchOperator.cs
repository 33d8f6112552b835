using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	/// <summary>
	/// An operator offered in the search box. Without field types it applies to every field.
	/// </summary>
	public class SearchOperator : java.lang.Object, ISearchOperator
	{
		private readonly string _name;
		private readonly string _friendlyName;
		private readonly string[] _fieldTypes;

		public SearchOperator(string name, string friendlyName, string[] fieldTypes)
		{
			_name = name;
			_friendlyName = friendlyName;
			_fieldTypes = fieldTypes;
		}

		public virtual string getName()
		{
			return _name;
		}

		public virtual string getFriendlyName()
		{
			return _friendlyName;
		}

		public virtual bool isFieldSupported(SearchMetadata field)
		{
			if (_fieldTypes == null)
			{
				return true;
			}
			foreach (string type in _fieldTypes)
			{
				if (java.lang.String.instancehelper_equals(type, field.type))
				{
					return true;
				}
			}
			return false;
		}
	}
}
