namespace com.daltedor.sharepoint.sidebar.externaltabs.actions
{
	/// <summary>
	/// Shows the filter actions of the active view of a views tab.
	/// </summary>
	public interface IActionsManager
	{
		void setActions(org.eclipse.jface.action.IContributionItem[] items, bool noHide);
	}
}
