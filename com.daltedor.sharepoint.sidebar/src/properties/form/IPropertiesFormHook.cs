namespace com.daltedor.sharepoint.sidebar.properties.form {

	/// <summary>
	/// Runs after the form opens and before the user can edit. Anything that must be in place
	/// before the first edit belongs here.
	/// </summary>
	public interface IPropertiesFormHook {
		
		/**
		 * This hook is called after Properties Form window is opened.
		 * At this point it is: 
		 * 1. the UI controls are ready and properties can be started to be filled;
		 * 2. the properties from the table has been co-powered with control;
		 * Note that this method is called BEFORE user can edit the controls.  
		 * @param pf
		 */
		void onPropertiesFormOpen(PropertiesForm pf);
	}
}
