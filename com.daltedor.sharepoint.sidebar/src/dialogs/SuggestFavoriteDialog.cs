/*
 * Shows a Yes/No dialog suggesting that a named location be added to favorites. Offline locations
 * get their own icon, message, checkbox text and opt-out setting, and all other locations share a
 * second set. The constructor stores the name and offline flag, and createDialogArea reads them to
 * build the content. Pressing either button applies the checkbox, stores the pressed button's id
 * as the return code and closes the dialog.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class SuggestFavoriteDialog : global::org.eclipse.jface.dialogs.Dialog
	{
		private readonly string _name;

		private com.daltedor.common.controls.SettingsButton _disableFeature;

		private bool _isOfflineLocation;

		/// <summary>Only makes sure the class is initialized (the compiled Java calls it before first use).</summary>
		public static void ensureClassInitialized()
		{
		}

		public SuggestFavoriteDialog(global::org.eclipse.swt.widgets.Shell shell, string name, bool isOfflineLocation)
			: base(shell)
		{
			_name = name;
			_isOfflineLocation = isOfflineLocation;
		}

		protected internal override void configureShell(global::org.eclipse.swt.widgets.Shell shell)
		{
			base.configureShell(shell);
			shell.setText(DialogMessages.SuggestFavoriteDialogTitle);
			// Clears any window icon set for the shell.
			shell.setImage(null);
		}

		protected internal override global::org.eclipse.swt.widgets.Control createDialogArea(global::org.eclipse.swt.widgets.Composite parent)
		{
			global::org.eclipse.swt.widgets.Composite composite = (global::org.eclipse.swt.widgets.Composite)base.createDialogArea(parent);
			// Two columns: the icon goes in the first, and the message and checkbox stack in the
			// second.
			composite.setLayout(new global::org.eclipse.swt.layout.GridLayout(2, false));
			global::org.eclipse.swt.widgets.Label label = new global::org.eclipse.swt.widgets.Label(composite, global::org.eclipse.swt.SWT.NONE);
			// A vertical span of 2 keeps the icon beside both the message row and the checkbox
			// row.
			label.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.BEGINNING, global::org.eclipse.swt.SWT.BEGINNING, false, true, 1, 2));
			if (_isOfflineLocation)
			{
				label.setImage(global::com.daltedor.common.FabricImages.__n1e07011605961505f0dfab85.getImage(32));
			}
			else
			{
				label.setImage(global::com.daltedor.common.FabricImages.__nf9cb514d5df9f596720f0019.getImage(32));
			}
			global::org.eclipse.swt.widgets.Label label2 = new global::org.eclipse.swt.widgets.Label(composite, global::org.eclipse.swt.SWT.NONE);
			// The location name is the only format argument, so it fills the message's first
			// placeholder.
			string text = com.daltedor.common.JTextUtil.format(_isOfflineLocation ? DialogMessages.SuggestOfflineFavoriteDialogMessage : DialogMessages.SuggestFavoriteDialogMessage, new object[]
			{
				_name
			});
			label2.setText(text);
			label2.setLayoutData(new global::org.eclipse.swt.layout.GridData());
			// The checkbox is bound to HideSuggestedOfflineFavorites for offline locations and to
			// HideSuggestedFavorites otherwise, so each kind of suggestion is switched off
			// separately.
			_disableFeature = new com.daltedor.common.controls.SettingsButton(composite, global::org.eclipse.swt.SWT.CHECK, (com.daltedor.settings.ISettingsEnum)((!_isOfflineLocation) ? com.daltedor.configurations.NavigationConfiguration.HideSuggestedFavorites : com.daltedor.configurations.NavigationConfiguration.HideSuggestedOfflineFavorites));
			_disableFeature.setText(_isOfflineLocation ? DialogMessages.SuggestOfflineFavoriteDialogCheckBox : DialogMessages.SuggestFavoriteDialogCheckBox);
			_disableFeature.setLayoutData(new global::org.eclipse.swt.layout.GridData());
			return composite;
		}

		protected internal override void createButtonsForButtonBar(global::org.eclipse.swt.widgets.Composite parent)
		{
			// Yes is the default button and takes focus. Ids 2 and 3 are the JFace YES_ID and
			// NO_ID values, which come back as the dialog's return code.
			createButton(parent, 2, org.eclipse.jface.dialogs.IDialogConstants.YES_LABEL, true).setFocus();
			createButton(parent, 3, org.eclipse.jface.dialogs.IDialogConstants.NO_LABEL, false);
		}

		protected internal override void buttonPressed(int buttonId)
		{
			base.buttonPressed(buttonId);
			// The checkbox is applied for both buttons, so ticking it and answering No still goes
			// through onApply.
			_disableFeature.onApply();
			// This is set before close so the caller sees which button was pressed.
			setReturnCode(buttonId);
			close();
		}
	}
}
