using org.eclipse.jface.action;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public abstract partial class GenericView
	{
		/// <summary>
		/// Check-box entry of the filter menu for one activity type; choosing it turns the type
		/// on or off in the view.
		/// </summary>
		internal class FilterAction : Action
		{
			private readonly GenericView _view;

			private readonly string _type;

			internal FilterAction(GenericView view, string text, string type, string iconName) : base(text, IAction.AS_CHECK_BOX)
			{
				_view = view;
				_type = type;
				if (iconName != null)
				{
					setImageDescriptor(SocialImages.getDescriptorOrFabric(iconName, true));
				}
			}

			public override void run()
			{
				accessToggleFilter(_view, _type);
			}
		}
	}
}
