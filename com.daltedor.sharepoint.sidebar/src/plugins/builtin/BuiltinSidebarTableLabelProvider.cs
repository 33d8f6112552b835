/*
 * Supplies cell text, images and styled ranges for the rows of a documents tree viewer, mapping
 * each visible column of the sidebar model to a tree column. The constructor notes whether this is
 * the hrr view and whether it shows the all-favorites location. It also finds the group-by column
 * (the first non-icon visible column) and turns on owner drawing for it and for the built-in icon
 * columns. update sets image offsets for Type cells or attaches a rating control to Rating cells,
 * then hands the tree column index to the base class. getColumnText indents group-by labels by
 * tree depth and shifts their style ranges to match, while the nested classes lay out and dispose
 * the rating editors.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.jface.viewers.@internal;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.view;
using java.lang;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using TableVisibleColumn = com.daltedor.sharepoint.view.TableVisibleColumn;
using Log = java.util.logging.Logger;
using Integer = java.lang.Integer;
using StyleRange = org.eclipse.swt.custom.StyleRange;
using TreeEditor = org.eclipse.swt.custom.TreeEditor;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	public class BuiltinSidebarTableLabelProvider : com.daltedor.common.jface.viewers.StyledCellLabelProvider, ITableLabelProvider
	{

		/// <summary>
		/// The image column offset in pixels - child items
		/// </summary>
		private static int CHILD_IMAGE_OFFSET_VALUE;

		/// <summary>
		/// The image column offset in pixels - top level items
		/// </summary>
		private static int TOPLEVEL_IMAGE_OFFSET_VALUE;

		private const int GROUP_IMAGE_OFFSET_VALUE = 0;

		/// <summary>
		/// The image column offset in pixels - childs are channels
		/// </summary>
		private static int CHANNEL_IMAGE_OFFSET_VALUE;

		/// <summary>
		/// Indentation distance - for folder children
		/// </summary>
		private static int NOT_TOP_LEVEL_IDENT;

		private static Log Log;

		private SidebarModel _model;

		private bool _hrrView;

		private DocumentsViewer _documentsViewer = null;

		/// <summary>
		/// Tree column index of the group-by column; stays -1 outside the hrr view.
		/// </summary>
		private int _groupByColIdx = -1;

		/// <summary>
		/// True only in the hrr view when the model's navigation content is the all-favorites
		/// location; there, labels are not indented and only BrowseUpItem rows get an image offset.
		/// </summary>
		private bool _allFavoritesView;

		/// <summary>
		/// Reads the Java assertion status of this class once, so the checks in
		/// getStyleRangesPushedBy and update throw AssertionError only when assertions are enabled.
		/// </summary>
		internal static bool assertionsDisabled = !Class.forName("com.daltedor.sharepoint.sidebar.plugins.builtin.BuiltinSidebarTableLabelProvider").desiredAssertionStatus();

		static BuiltinSidebarTableLabelProvider()
		{
			// The offsets are passed through JUIUtil.scale once at class load, so every instance
			// shares the same pixel values.
			Log = Log.getLogger(typeof(BuiltinSidebarTableLabelProvider).FullName);
			CHILD_IMAGE_OFFSET_VALUE = JUIUtil.scale(-22);
			TOPLEVEL_IMAGE_OFFSET_VALUE = JUIUtil.scale(-15);
			CHANNEL_IMAGE_OFFSET_VALUE = JUIUtil.scale(-8);
			NOT_TOP_LEVEL_IDENT = JUIUtil.scale(2);
		}

		internal BuiltinSidebarTableLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer documentsViewer)
		:base(3, documentsViewer)
		{
			_groupByColIdx = -1;
			this._model = model;
			this._hrrView = hrrView;
			this._documentsViewer = documentsViewer;
			this._allFavoritesView = _hrrView && _model != null && _model.getNavigationContent() != null && _model.getNavigationContent().isAllFavoritesLocation();
			// Requires a non-null model and viewer in the hrr view, since both are dereferenced
			// here.
			_groupByColIdx = _hrrView ? _documentsViewer.getTreeColumnIndex(SidebarModel.ListTableVisibleColumns.getFirstNonIconColumn(_model.getVisibleColumns())) : -1;
			// Must run after _groupByColIdx is set, because registration compares each column
			// against it.
			this.registerOwnerDrawColumns();
		}

		private void registerOwnerDrawColumns()
		{
			this.setOwnerDrawEnabled(-1, true);
			int index = 0;
			TableVisibleColumn[] visibleColumns;
			int count = (visibleColumns = this._model.getVisibleColumns()).Length;
			while (index < count)
			{
				TableVisibleColumn tableVisibleColumn = visibleColumns[index];
				int treeColumnIndex = this._documentsViewer.getTreeColumnIndex(tableVisibleColumn.getName(true));
				// Only the group-by column and the Type, Attachments and hrmAppIcon columns get
				// owner drawing; other columns keep the base class behaviour.
				if (treeColumnIndex == this._groupByColIdx || isBuiltinIconColumn(tableVisibleColumn.getName(true)))
				{
					this.setOwnerDrawEnabled(treeColumnIndex, true);
				}
				index++;
			}
		}

		/// <summary>
		/// Returns null for an index past the end instead of throwing, and callers treat null as
		/// "no column".
		/// </summary>
		private TableVisibleColumn getVisibleColumn(int index)
		{
			TableVisibleColumn[] visibleColumns = this._model.getVisibleColumns();
			if (index < visibleColumns.Length)
			{
				return visibleColumns[index];
			}
			return null;
		}

		/// <summary>
		/// Makes room for a text prefix of prefixLen characters: the first range must start at 0
		/// and is lengthened to cover the prefix, and every later range moves right. For example,
		/// with prefixLen 4, ranges (start 0, length 5) and (start 7, length 3) become (0, 9) and
		/// (11, 3). A null or empty array is returned as is.
		/// </summary>
		public static StyleRange[] getStyleRangesPushedBy(BaseViewItem baseItem, string columnName, int prefixLen)
		{
			StyleRange[] array = baseItem.getStyleRanges(columnName);
			if (!JColl.isNullOrEmpty(array))
			{
				// The shifts are applied to a clone of the array returned by the item.
				array = (array.Clone() as StyleRange[]);
				StyleRange styleRange = array[0];
				if (!assertionsDisabled && styleRange.start != 0)
				{
					throw new AssertionError();
				}
				styleRange.length += prefixLen;
				for (int i = 1; i < array.Length; i++)
				{
					array[i].start += prefixLen;
				}
			}
			return array;
		}

		public override void update(object element, int visibleColumnIndex)
		{
			if (!(element is BaseViewItem))
			{
				return;
			}
			BaseViewItem baseViewItem = (BaseViewItem)element;
			TableVisibleColumn visibleColumn = this.getVisibleColumn(visibleColumnIndex);
			// Visible and tree column indexes differ depending on the hrr layout, so the tree
			// index is used for every tree call below and for the base update.
			int value = DocumentsViewer.getTreeColumnIndexFromVisibleColumnIndex(visibleColumnIndex, _hrrView);
			if (visibleColumn != null)
			{
				if (this._allFavoritesView)
				{
					TreeItem treeItem = this._documentsViewer.findControlItem(element);
					if (baseViewItem is BrowseUpItem)
					{
						JFaceHelpers.setImageOffset(treeItem, value, Integer.valueOf(TOPLEVEL_IMAGE_OFFSET_VALUE));
					}
				}
				else if (this._hrrView && value == 0 && "Type".Equals(visibleColumn.getName(true)))
				{
					// Picks the Type image offset by item kind: groups get 0, team channels the
					// channel offset, and browse-up items or one-segment (top-level) paths the
					// top-level offset. Anything else, such as an item two segments deep, gets the
					// child offset.
					TreePath path = this._documentsViewer.getPath(baseViewItem);
					TreeItem treeItem2 = this._documentsViewer.findControlItem(element);
					int imageOffset = CHILD_IMAGE_OFFSET_VALUE;
					if (baseViewItem is Office365GroupViewItem)
					{
						imageOffset = 0;
					}
					else if (baseViewItem is Office365TeamChannelViewItem)
					{
						imageOffset = CHANNEL_IMAGE_OFFSET_VALUE;
					}
					else if (baseViewItem is BrowseUpItem || (path != null && path.getSegmentCount() == 1))
					{
						imageOffset = TOPLEVEL_IMAGE_OFFSET_VALUE;
					}
					JFaceHelpers.setImageOffset(treeItem2, value, Integer.valueOf(imageOffset));
				}
				else if ("Rating".Equals(visibleColumn.getName(true)))
				{
					// The rating control is created once per tree item; the "Editor" data key
					// marks items that already have one, so later updates skip them.
					TreeItem i = _documentsViewer.findControlItem(element);

					if (!assertionsDisabled && i == null)
					{
						throw new AssertionError();
					}

					if (i.getData() is ViewItem && i.getData("Editor") == null)
					{
						ViewItem j = (ViewItem)i.getData();
						RatedSocialData ratedSocialData = j.getRatedSocialData();
						if (ratedSocialData != null)
						{
							// Clears the cell text so only the rating control shows in that cell.
							i.setText(value, "");
							TreeEditor te = new TreeEditor(_documentsViewer.getTree());
							// The layout is queued with asyncExec, so it runs later rather than
							// during this update.
							JUIUtil.asyncExec(new EditorLayoutRunnable(te));
							te.horizontalAlignment = SWT.LEFT;
							te.grabHorizontal = true;
							DocumentRatingProvider irp = new DocumentRatingProvider(j, ratedSocialData);
							BaseRatingControl baseRatingControl = BaseRatingControl.getRatingControl(irp, _documentsViewer.getTree());
							// Ties the editor and rating provider to the tree item's lifetime, so
							// both are released when the row goes away.
							i.addDisposeListener(new EditorDisposeListener(te, irp));
							te.setEditor(baseRatingControl, i, value);
							i.setData("Editor", baseRatingControl);
						}
					}
				}
			}
			// The base class receives the tree column index, not the visible index it was called
			// with.
			base.update(element, value);
		}

		/// <summary>
		/// Returns the image for the given column of the given element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="visibleColumnIndex">The table column index.</param>
		/// <returns>The image, or {@code null} if there is no image for the given object. </returns>
		public virtual Image getColumnImage(object element, int visibleColumnIndex)
		{
			TableVisibleColumn visibleColumn = this.getVisibleColumn(visibleColumnIndex);
			if (!(element is BaseViewItem) || visibleColumn == null)
			{
				return null;
			}
			BaseViewItem baseViewItem = (BaseViewItem)element;
			// With a single visible column, the general image is used whatever that column is
			// named.
			if (this._model.getVisibleColumns().Length == 1)
			{
				return baseViewItem.getImage(ImgType.General);
			}
			string name = visibleColumn.getName(true);
			return baseViewItem.getImageForColumn(name);
		}

		/// <summary>
		/// Returns the text for the given column of the given element.
		/// </summary>
		/// <param name="element">The element representing a row in the table.</param>
		/// <param name="visibleColumnIndex">The visibleColumnIndex.</param>
		/// <returns>The text, or an empty string if there is no text for the given object at the given column. </returns>
		public virtual string getColumnText(object element, int visibleColumnIndex)
		{
			if (!(element is BaseViewItem))
			{
				return null;
			}
			TableVisibleColumn[] visibleColumns = this._model.getVisibleColumns();
			TableVisibleColumn visibleColumn = this.getVisibleColumn(visibleColumnIndex);
			BaseViewItem baseViewItem = (BaseViewItem)element;
			int treeColumnIndex = DocumentsViewer.getTreeColumnIndexFromVisibleColumnIndex(visibleColumnIndex, this._hrrView);
			if (visibleColumn == null)
			{
				return "";
			}
			if (visibleColumnIndex < visibleColumns.Length)
			{
				string name = visibleColumn.getName(true);
				// Icon and rating columns show images or a rating control instead of text, so
				// their text is blank.
				if (isBuiltinIconColumn(name) || "Rating".Equals(name))
				{
					return "";
				}
				try
				{
					string label = baseViewItem.getValueForColumn(visibleColumns[visibleColumnIndex]);
					StyleRange[] styleRanges = baseViewItem.getStyleRanges(name);
					// Group-by labels get NOT_TOP_LEVEL_IDENT spaces for each level below the top.
					// If that value is 2, a three-segment path gets 2 * 2 = 4 leading spaces.
					if (treeColumnIndex == this._groupByColIdx && !this._allFavoritesView)
					{
						TreePath path = this._documentsViewer.getPath(baseViewItem);
						if (path != null && path.getSegmentCount() > 1)
						{
							int indent = NOT_TOP_LEVEL_IDENT * (path.getSegmentCount() - 1);
							StringBuffer stringBuffer = new StringBuffer(indent + label.Length);
							for (int i = 0; i < indent; i++)
							{
								stringBuffer.append(" ");
							}
							stringBuffer.append(label);
							label = stringBuffer.ToString();
							// The style ranges are shifted by the same indent so highlighting
							// still lines up with the original text.
							styleRanges = getStyleRangesPushedBy(baseViewItem, name, indent);
						}
					}
					TreeItem treeItem = this._documentsViewer.findControlItem(element);
					// Style ranges are pushed only to existing, undisposed tree items.
					if (treeItem != null && !treeItem.isDisposed())
					{
						JFaceHelpers.setStyleRanges(treeItem, treeColumnIndex, styleRanges);
					}
					// Only the Name column is wrapped with left-to-right embedding.
					return (!"Name".Equals(name)) ? label : JTextUtil.useLeftToRightEmbedding(label);
				}
				catch (System.Exception ex)
				{
					// Any failure while building the label is logged, and the cell falls back to
					// an empty string.
					Log.log(java.util.logging.Level.SEVERE, "getColumnText:Accessing invalid index", ex);
				}
			}
			else
			{
				Log.log(java.util.logging.Level.SEVERE, "getColumnText:Accessing invalid index");
			}
			return "";
		}

		/// <summary>
		/// Listeners are not stored, so this provider never notifies anyone of label changes.
		/// </summary>
		public virtual void addListener(ILabelProviderListener listener)
		{
		}

		public virtual bool isLabelProperty(object arg0, string arg1)
		{
			// Returning false tells JFace that no property change requires relabelling an element.
			return false;
		}

		public virtual void removeListener(ILabelProviderListener listener)
		{
		}

		/// <summary>
		/// Returns true if sharepoint icon/link column. They have their own LabelProvider
		/// and TreeViewerColumn.
		/// </summary>
		/// <param name="colName"></param>
		/// <returns></returns>
		public static bool isBuiltinIconColumn(string colName)
		{
			// Type, Attachments and hrmAppIcon are the built-in icon columns: their text stays
			// blank, and their cells are owner drawn.
			if ("Type".Equals(colName) || "Attachments".Equals(colName)
			    || "hrmAppIcon".Equals(colName))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Deferred task that lays out a rating editor once the UI thread gets to it.
		/// </summary>
		private sealed class EditorLayoutRunnable : java.lang.Object, Runnable
		{
			private readonly TreeEditor _editor;

			internal EditorLayoutRunnable(TreeEditor editor)
			{
				this._editor = editor;
			}

			public void run()
			{
				this._editor.layout();
			}
		}

		/// <summary>
		/// Cleans up a rating editor when its tree item is disposed.
		/// </summary>
		private sealed class EditorDisposeListener : java.lang.Object, DisposeListener
		{
			private readonly TreeEditor _editor;

			private readonly IRatingProvider _ratingProvider;

			internal EditorDisposeListener(TreeEditor editor, IRatingProvider ratingProvider)
			{
				this._editor = editor;
				this._ratingProvider = ratingProvider;
			}

			public void widgetDisposed(DisposeEvent e)
			{
				// The editor's control is disposed first, then the editor itself, and finally the
				// rating provider is invalidated.
				if (this._editor.getEditor() != null)
				{
					this._editor.getEditor().dispose();
				}
				this._editor.dispose();
				this._ratingProvider.invalidate();
			}
		}
	}
}
