namespace com.daltedor.sharepoint.sidebar.properties {

	/**
	 * This is a hook interface which is supposed to be implemented by a view part or editor
	 * that holds PropertyFormWrapper (and by that a PropertyForm) class.
	 */
	public interface PropertiesHolderViewPart {

		/**
		 * Returns if view (editor) part is allow to be detached to a separate floating window.
		 * For dialogs returns true, for side-bar false. 
		 * @return
		 */
		bool allowPropertiesSheetFloat();

	}
}
