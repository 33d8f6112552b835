/*
 * Fills a sort-by menu with one checkable action per sortable visible column. Running one of these
 * actions calls sidebarPart.performSort with that column. The menu is built only when a current
 * document library exists and navigation has not failed; otherwise the base class shows its
 * disabled NoneApplicable entry. An action is shown checked when its column matches the first
 * order-by field.
 */
using System.Runtime.CompilerServices;

using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;

using IKVM.Attributes;

using org.eclipse.jface.action;

namespace com.daltedor.sharepoint.sidebar.actions
{
	public class SortByMenuListener : SidebarMenuListener
	{
		/// <summary>
		/// Menu action bound to one column. It reaches the sidebar through the listener it was
		/// created by.
		/// </summary>
		internal class SortColumnAction : Action
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SortByMenuListener listener;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private TableVisibleColumn column;

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 99 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal SortColumnAction(SortByMenuListener sbml, string a, TableVisibleColumn tvc)
				: base(a)
			{
				listener = sbml;
				column = tvc;
			}

			[LineNumberTable(37)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void run()
			{
				listener.sidebarPart.performSort(column);
			}
		}

		[LineNumberTable(new byte[] { 159, 138, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortByMenuListener(SideBarViewPart sidebar)
			: base(sidebar)
		{
		}

		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool validate()
		{
			// A null document library or a failed navigation makes validate() false, so no sort
			// entries are built.
			return sidebarPart.getCurrentDocumentLibrary() != null && !sidebarPart.getNavigationContent().isNavigationFailed();
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 114, 114, 104, 101, 111, 102, 105,
			101, 105, 140, 107, 63, 16, 134, 233, 53, 237,
			77
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void setupActiveMenu(IMenuManager manager)
		{
			// The order-by fields are read once, before the loop, and compared against every
			// column.
			SortingField[] orderByFlds = sidebarPart.getNavigationContent().getOrderByFlds();
			foreach (TableVisibleColumn item in sidebarPart.getModel().getVisibleColumns())
			{
				if (!sidebarPart.isSortable(item))
				{
					continue;
				}
				string text = item.getDisplayName();
				// Columns without a display name are labelled with their field name instead.
				if (text == null)
				{
					text = item.getFieldName();
				}
				SortColumnAction sortAction = new SortColumnAction(this, text, item);
				// Only the first order-by field is compared, against both the field name and the
				// name. With sort fields [Modified, Title], the Modified column is checked and
				// Title is not. If orderByFlds has no elements, no entry is checked.
				sortAction.setChecked(JColl.hasElements(orderByFlds) && (java.lang.String.instancehelper_equals(orderByFlds[0].fieldName, item.getFieldName()) || java.lang.String.instancehelper_equals(orderByFlds[0].fieldName, item.getName())));
				manager.add(sortAction);
			}
		}
	}
}
