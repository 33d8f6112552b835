/*
 * Abstract BaseView subclass that hands its image manager, toolbar, SWT parent composite and
 * repeater control type to BaseView unchanged.
 */
namespace __WorkaroundBaseClass__.com.daltedor.sharepoint.social.profile.sidebar.activities
{

	using ImageManager = global::com.daltedor.common.ImageManager;
	using BaseToolBar = global::com.daltedor.sharepoint.sidebar.externaltabs.views.BaseToolBar;
	using BaseView = global::com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView;
	using Repeater = global::com.daltedor.sharepoint.sidebar.controls.repeater.Repeater;

	public abstract class GenericView : BaseView
	{
		internal GenericView(ImageManager imageManager, BaseToolBar toolBar, org.eclipse.swt.widgets.Composite parent, Repeater.RepeaterControlType controlType) : base(imageManager, toolBar, parent, controlType)
		{
		}

		/// <summary>
		/// Declared as override abstract, so any concrete subclass has to provide its own results
		/// control.
		/// </summary>
		protected internal override abstract void createResultsControl();
	}

}
