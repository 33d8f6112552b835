/*
 * Gives calendar libraries a view item that behaves like LibraryItem, passing the library and
 * configuration through unchanged.
 */
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.view
{
	public class CalendarLibraryViewItem : LibraryItem
	{
		public CalendarLibraryViewItem(CalendarLibrary lib, ISiteConfiguration configuration) : base((ContentLibrary)lib, configuration)
		{
		}
	}
}
