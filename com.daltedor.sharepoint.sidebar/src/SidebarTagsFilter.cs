using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Panel above the document list that shows the tags the current location is filtered by;
	/// the tags-filter action shows and hides it.
	/// </summary>
	public class SidebarTagsFilter : java.lang.Object
	{
		private readonly SideBarViewPart _sidebar;

		private readonly ActionsManager _actionsManager;

		private com.daltedor.common.controls.TightContainer _panel;

		private Label _tagsLabel;

		public SidebarTagsFilter(SideBarViewPart sidebar, ActionsManager actionsManager)
		{
			_sidebar = sidebar;
			_actionsManager = actionsManager;
		}

		public virtual void createPanelPart(Composite parent, CursorSuspender cursor)
		{
			_panel = new com.daltedor.common.controls.TightContainer(parent, SWT.NONE);
			_panel.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
			_tagsLabel = new Label(_panel, SWT.NONE);
			_tagsLabel.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
			_tagsLabel.setToolTipText(SideBarMessages.FilterByTagsTooltip);
			JUIUtil.setVisibleAndExclude(_panel, false);
			cursor.add(_panel);
		}

		/// <summary>
		/// Shows the panel with the current tags, or hides it when it is shown.
		/// </summary>
		public virtual void toggle()
		{
			if (JUIUtil.isDisposedOrNull(_panel))
			{
				return;
			}
			bool show = !_panel.getVisible();
			if (show)
			{
				_tagsLabel.setText(SideBarMessages.FilterByTags + " " + format(_sidebar.getNavigationContent().getCurrentTagsFilter()));
			}
			JUIUtil.setVisibleAndExclude(_panel, show);
			_actionsManager.getActionTagsFilter().setChecked(show);
			_panel.getParent().layout(true, true);
		}

		private static string format(ITerm[] tags)
		{
			if (tags == null || tags.Length == 0)
			{
				return "";
			}
			string[] labels = new string[tags.Length];
			for (int i = 0; i < tags.Length; i++)
			{
				labels[i] = tags[i].getLabel();
			}
			return string.Join("; ", labels);
		}
	}
}
