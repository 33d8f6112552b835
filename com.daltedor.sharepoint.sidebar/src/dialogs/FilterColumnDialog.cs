/*
 * Base dialog for choosing a filter on one table column. It keeps the column, the set of values to
 * offer and the filter already in force, and getFilter hands back whatever _newFilter holds. The
 * shell title is built from the column's display name, and the shell style is fixed whatever style
 * is requested.
 */
using System;
using System.Runtime;
using java = global::java;
using global::IKVM.Attributes;
using global::System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public abstract partial class FilterColumnDialog : global::org.eclipse.jface.dialogs.Dialog
	{
		protected internal global::com.daltedor.sharepoint.view.TableVisibleColumn _column;
		
		protected internal global::com.daltedor.sharepoint.sidebar.controls.ColumnViewerFilter _newFilter;
		
		/// <summary>
		/// Filter in force when the dialog opened, kept separate from the result in _newFilter.
		/// </summary>
		protected internal global::com.daltedor.sharepoint.sidebar.controls.ColumnViewerFilter _initialFilter;
		
		[Signature("Ljava/util/Set<Ljava/lang/Object;>;")]
		protected internal global::java.util.Set _data;
		
		[LineNumberTable(new byte[] { 159, 136, 66, 106, 104, 104, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lorg/eclipse/swt/widgets/Shell;Lcom/daltedor/sharepoint/view/TableVisibleColumn;Ljava/util/Set<Ljava/lang/Object;>;Lorg/eclipse/jface/viewers/ViewerFilter;)V")]
		public FilterColumnDialog(global::org.eclipse.swt.widgets.Shell parent, global::com.daltedor.sharepoint.view.TableVisibleColumn column, global::java.util.Set data
								  , global::org.eclipse.jface.viewers.ViewerFilter currentFilter)
			: base(parent)
		{
			this._column = column;
			this._data = data;
			// currentFilter may be null, but any non-null value that is not a ColumnViewerFilter
			// throws InvalidCastException here.
			this._initialFilter = (global::com.daltedor.sharepoint.sidebar.controls.ColumnViewerFilter)(object)currentFilter;
		}
		
		[LineNumberTable(29)]
		public virtual global::com.daltedor.sharepoint.sidebar.controls.ColumnViewerFilter getFilter()
		{
			// The constructor leaves _newFilter unset, so this returns null until it is assigned.
			return this._newFilter;
		}
		
		[LineNumberTable(new byte[] { 159, 134, 98, 104, 127, 6, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void configureShell(global::org.eclipse.swt.widgets.Shell newShell)
		{
			base.configureShell(newShell);
			// The column's display name is substituted into the title message, so each column's
			// dialog names its own column.
			newShell.setText(global::com.daltedor.common.JTextUtil.format(VisibleColumnsMessages.FilterColumnDialogTitle, new object[] { this._column.getDisplayName() }));
			newShell.setImage(global::com.daltedor.common.FabricImages.FOLDER_ALLFILES.getImage());
		}
		
		[LineNumberTable(new byte[] { 159, 132, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void setShellStyle(int style)
		{
			// The style argument is ignored and this fixed value is always passed on instead.
			base.setShellStyle(67680);
		}
	}
}
