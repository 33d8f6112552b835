/*
 * Displays and edits a managed metadata (taxonomy) field in the sidebar's property form. For
 * display, terms are shown as links only when the sidebar view part accepts the expected collage
 * API version and the value holds at least one term. One term yields a single link, several are
 * stacked in a vertically scrolling panel, and any other case falls back to the base field
 * rendering. Clicking a link closes the form view and sends the term's label to the collage tab as
 * a search topic, and each link reports that label as its accessible name. Editing uses a
 * read-only term-store cell editor built with the field's taxonomy definition.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.ui.widgets;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.tabs;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using View = com.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel.View;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class ManagedMetadataPropertyDescriptor : FieldPropertyDescriptor
	{
		private static Logger Log;
		private readonly TaxonomyFieldDefinition _desc;
		private const int EXPECTED_COLLAGE_API_VERSION = 4;

		public ManagedMetadataPropertyDescriptor(ManagedMetadataUIItem owner, TaxonomyFieldDefinition desc) : base(owner)
		{
			_desc = desc;
		}

		/// <summary>
		/// Reports false for every control; each tag link gives its own accessible name through
		/// TagAccessibleAdapter instead.
		/// </summary>
		protected internal override bool getAddValueToAccessible(Control source)
		{
			return false;
		}

		public static Control createValueControlWithTagsLinks(Composite parent, object objVal, View view)
		{
			// objVal must be an ArrayWrapper, so any other value type fails this cast with an
			// InvalidCastException.
			ArrayWrapper list = (ArrayWrapper)objVal;
			// A failed version check or a null or empty array returns null, which
			// createValueControlImpl treats as the signal to use the base rendering.
			if (view.getSidebarViewPart().isValidCollageApiVersion(EXPECTED_COLLAGE_API_VERSION) && !JColl.isNullOrEmpty((object[])list.arr)) {
				ITerm[] tags = (ITerm[])(object)list.arr;
				if (tags.Length == 1) {
					return createTagLink(parent, tags[0], view);
				}
				// Several tags, for example three, become three links stacked in one vertical
				// column inside a scrolling container.
				ScrolledPanel panel = new ScrolledPanel(parent, SWT.V_SCROLL);
				// Each scroll step moves by one line of text, about one tag link.
				panel.getVerticalBar().setIncrement(JUIUtil.getTextHeight(panel));
				panel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
				panel.setLayout(new FillLayout(SWT.VERTICAL));
				foreach (ITerm tag in tags) {
					createTagLink(panel, tag, view);
				}
				// The outer scrolled composite is returned rather than the inner panel, so the
				// caller places the scrolling container.
				return panel.getScrolledComposite();
			}
			return null;
		}

		protected internal override CellEditor createPropertyEditorImpl(Composite parent)
		{
			// The cast holds because the constructor only accepts a ManagedMetadataUIItem owner.
			TermStoreCellEditor editor = new TermStoreCellEditor((ManagedMetadataUIItem)this._owner, parent, SWT.READ_ONLY, this.getDisplayName(), _desc);
			if (getValidator() != null) {
				editor.setValidator(getValidator());
			}
			return editor;
		}

		public static Control createTagLink(Composite parent, ITerm tag, View view)
		{
			java.lang.Runnable linkListener = new TagLinkListener(view, tag);

			Control clickCtrl = createTagLinkHelper(parent, tag.getLabel(), linkListener);

			clickCtrl.getAccessible().addAccessibleListener(new TagAccessibleAdapter(tag));

			return clickCtrl;
		}

		public static Control createTagLinkHelper(Composite parent, string displayName, java.lang.Runnable linkListener)
		{
			// Every tag link shares one tooltip, built from a message template filled with the
			// collage tab's current name.
			string tagTooltip = JTextUtil.format(com.daltedor.sharepoint.sidebar.controls.Messages.SearchCollageTopic, new object[] { CollageTab.getCollageTabName() });
			return JUIUtil.createLink(parent, displayName, tagTooltip, linkListener);
		}

		protected internal override Control createValueControlImpl(Composite parent, object objVal, View view)
		{
			Control control = createValueControlWithTagsLinks(parent, objVal, view);
			return control != null ? control : base.createValueControlImpl(parent, objVal, view);
		}

		static ManagedMetadataPropertyDescriptor()
		{
			Log = Logger.getLogger(typeof(ManagedMetadataPropertyDescriptor).FullName);
		}

		private sealed class TagLinkListener : java.lang.Object, java.lang.Runnable
		{
			private readonly View _view;
			private readonly ITerm _tag;

			internal TagLinkListener(View view, ITerm tag)
			{
				_view = view;
				_tag = tag;
			}

			public void run()
			{
				// The view is closed first, even when no collage tab exists and nothing else
				// happens.
				_view.close(null);
				CollageTab collageTab = _view.getSidebarViewPart().getCollageTab();
				if (collageTab != null) {
					collageTab.setSearchTopic(_tag.getLabel());
					_view.getSidebarViewPart().selectCollageTab();
					Log.info("Send tag to collage tab from the Managed Metadata property: " + _tag.getLabel());
				}
			}
		}

		private sealed class TagAccessibleAdapter : AccessibleAdapter
		{
			private readonly ITerm _tag;

			internal TagAccessibleAdapter(ITerm tag)
			{
				_tag = tag;
			}

			public override void getName(AccessibleEvent e)
			{
				e.result = _tag.getLabel();
			}
		}
	}
}
