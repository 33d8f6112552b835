/*
 * Handles a new choice in the scopes combo. It updates the dialog's search scope and the
 * suggestion provider's scope, and then adjusts the permissions combo and the recent-people button
 * for that scope.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class ScopeSelectionListener : org.eclipse.swt.events.SelectionAdapter
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Combo scopesCombo;

		private org.eclipse.swt.widgets.Combo permissionsCombo;

		internal ScopeSelectionListener(ShareDialogBase owner, org.eclipse.swt.widgets.Combo scopesCombo, org.eclipse.swt.widgets.Combo permissionsCombo)
		{
			this.owner = owner;
			this.scopesCombo = scopesCombo;
			this.permissionsCombo = permissionsCombo;
		}

		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			// The search text and suggestion list are cleared only when the chosen scope differs
			// by reference from the current one. Reselecting the same scope keeps them.
			if ((object)ShareDialogBase.accessSearchScope(owner) != ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getAvailableScopes()[scopesCombo.getSelectionIndex()])
			{
				ShareDialogBase.accessClearSearchPeopleOrCommunityControl(owner);
			}
			ShareDialogBase.accessSetSearchScope(owner, ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getAvailableScopes()[scopesCombo.getSelectionIndex()]);
			owner.suggestedLabelsProvider.setSearchScope(ShareDialogBase.accessSearchScope(owner));
			// When limitPermissions returns true, the permissions combo is reset to its first
			// entry. For the TENANT scope it is also disabled. In every other case it is enabled.
			bool flag = ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).limitPermissions(scopesCombo.getSelectionIndex());
			if (flag)
			{
				permissionsCombo.select(0);
			}
			org.eclipse.swt.widgets.Combo combo = permissionsCombo;
			bool enabled;
			if ((object)ShareDialogBase.accessSearchScope(owner) == ShareDialogBaseViewModel.ShareWithScope.TENANT && flag)
			{
				enabled = false;
			}
			else
			{
				enabled = true;
			}
			combo.setEnabled(enabled);
			// The recent-people button exists only when branding shows it. It is enabled only for
			// the EXTERNAL scope.
			if (null != ShareDialogBase.accessRecentPeopleBtn(owner))
			{
				ShareDialogBase.accessRecentPeopleBtn(owner).setEnabled((object)ShareDialogBase.accessSearchScope(owner) == ShareDialogBaseViewModel.ShareWithScope.EXTERNAL);
			}
		}
	}
}
