/*
 * Single-method callback that receives the ActionsControl passed to MenuOpening.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar
{
	using ActionsControl = com.daltedor.sharepoint.sidebar.controls.ActionsControl;

	public interface IActionsMenuOpeningListener
	{
		void MenuOpening(ActionsControl ac);
	}

}
