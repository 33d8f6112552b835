namespace com.daltedor.sharepoint.view {

	/**
	 * Interface which is used when the table columns one by one copied to the header context menu,
	 * or to the result table on host search. This class is intended to hide some columns from view based on your logic.
	 * For instance, hide category on text metadata result, hide the sign-up links on sites search etc.
	 * 
	 * For the given TableVisibleColumn, return TRUE to allow its addition to the filter or FALSE so NOT to allow it.
	 * 
	 */
	public interface ListColumnFilter {
		/// <summary>
		/// Return true to include the column and false to hide it. This applies both to the header
		/// context menu and to the host search result table.
		/// </summary>
		bool accept(TableVisibleColumn tvc);
	}
}
