/*
 * Builds and shows a pop-up menu on each click of the recent-people button. The menu has one
 * cascade item, and its submenu lists the view model's recently shared-with assignments sorted by
 * their search-field labels. Choosing an entry goes through RecentPersonSelectionListener, which
 * applies the owner check and adds the person with the permission selected in the permissions
 * combo. Only the latest menu is kept in recentMenu, so it can be disposed on the next click.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class RecentPeopleSelectionListener : org.eclipse.swt.events.SelectionAdapter
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Combo permissionsCombo;

		private org.eclipse.swt.widgets.Menu recentMenu;

		internal RecentPeopleSelectionListener(ShareDialogBase owner, org.eclipse.swt.widgets.Combo permissionsCombo)
		{
			this.owner = owner;
			this.permissionsCombo = permissionsCombo;
		}

		internal static ShareDialogBase getDialog(RecentPeopleSelectionListener listener)
		{
			return listener.owner;
		}

		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			// The menu from the previous click is disposed before a new one takes its place, so
			// the menu list never grows.
			if (recentMenu != null && !recentMenu.isDisposed())
			{
				recentMenu.dispose();
			}
			global::org.eclipse.swt.widgets.Menu menu = new org.eclipse.swt.widgets.Menu((org.eclipse.swt.widgets.Control)ShareDialogBase.accessRecentPeopleBtn(owner));
			recentMenu = menu;
			org.eclipse.swt.widgets.MenuItem menuItem = new org.eclipse.swt.widgets.MenuItem(menu, org.eclipse.swt.SWT.CASCADE);
			menuItem.setText(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.ShareFilesDialog_RecentPeople);
			org.eclipse.swt.widgets.Menu menu2 = new org.eclipse.swt.widgets.Menu(menu);
			menuItem.setMenu(menu2);
			com.daltedor.social.ISharingAssignment[] recentSharedWith = ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getRecentSharedWith();
			// An empty recent list gets a single no-entries item and is not sorted.
			if (0 < recentSharedWith.Length)
			{
				// Sorting the Arrays.asList view reorders the recentSharedWith array itself, so
				// the loop below walks the entries in label order.
				global::java.util.Collections.sort(global::java.util.Arrays.asList((object[])recentSharedWith), new RecentPeopleComparator(this));
				com.daltedor.social.ISharingAssignment[] array = recentSharedWith;
				foreach (com.daltedor.social.ISharingAssignment isa in array)
				{
					// An entry is listed when its isExternal property does not parse as true,
					// which includes a missing property. It is also listed whenever the view model
					// reports no internal entries. For example, an entry with isExternal "true" is
					// hidden while hasInternal() returns true.
					int num = (global::java.lang.Boolean.parseBoolean(((com.daltedor.utils.IPropertiesBase)isa.Properties).getString("isExternal")) ? 1 : 0);
					if (0 == num || !((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).hasInternal())
					{
						org.eclipse.swt.widgets.MenuItem menuItem2 = new org.eclipse.swt.widgets.MenuItem(menu2, org.eclipse.swt.SWT.PUSH);
						menuItem2.setText(ShareDialogBase.accessSearchPeopleOrCommunityControl(owner).getLabel(isa));
						menuItem2.addSelectionListener(new RecentPersonSelectionListener(this, isa, permissionsCombo));
					}
				}
				// Filtering can leave the submenu empty even though recent entries exist, so the
				// same no-entries placeholder is added. It has no listener.
				if (0 == menu2.getItemCount())
				{
					org.eclipse.swt.widgets.MenuItem menuItem3 = new org.eclipse.swt.widgets.MenuItem(menu2, org.eclipse.swt.SWT.PUSH);
					menuItem3.setText(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.ShareFilesDialog_NoEntries);
				}
			}
			else
			{
				org.eclipse.swt.widgets.MenuItem menuItem4 = new org.eclipse.swt.widgets.MenuItem(menu2, org.eclipse.swt.SWT.PUSH);
				menuItem4.setText(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.ShareFilesDialog_NoEntries);
			}
			menu.setVisible(true);
		}

		/// <summary>
		/// Orders assignments by the label the dialog's search field shows for them, so the menu
		/// order matches the visible text.
		/// </summary>
		internal class RecentPeopleComparator : java.lang.Object, java.util.Comparator
		{
			internal RecentPeopleSelectionListener owner;

			public virtual int compare(com.daltedor.social.ISharingAssignment o1, com.daltedor.social.ISharingAssignment o2)
			{
				return com.daltedor.utils.Utils.compareStrings(ShareDialogBase.accessSearchPeopleOrCommunityControl(RecentPeopleSelectionListener.getDialog(owner)).getLabel(o1), ShareDialogBase.accessSearchPeopleOrCommunityControl(RecentPeopleSelectionListener.getDialog(owner)).getLabel(o2), true);
			}

			internal RecentPeopleComparator(RecentPeopleSelectionListener owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Untyped Comparator entry point. It casts both arguments and uses the typed overload.
			/// </summary>
			public virtual int compare(object obj1, object obj2)
			{
				return compare((com.daltedor.social.ISharingAssignment)obj1, (com.daltedor.social.ISharingAssignment)obj2);
			}

			/// <summary>
			/// These members forward to the Comparator default-method helpers so that the full
			/// interface is implemented.
			/// </summary>
			public virtual java.util.Comparator thenComparing(java.util.Comparator a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			}

			public virtual java.util.Comparator reversed()
			{
				return global::java.util.Comparator.__DefaultMethods.reversed(this);
			}

			public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
			}

			public virtual java.util.Comparator thenComparing(java.util.function.Function a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			}

			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
			}

			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
			}

			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
			}

			bool java.util.Comparator.equals(object a)
			{
				return global::java.lang.Object.instancehelper_equals(this, a);
			}
		}

		/// <summary>
		/// Handles a click on one recent person. If the person is the item's author,
		/// checkShareWithOwner shows an error and clears the search field. Otherwise the person is
		/// added to the model with the current permission.
		/// </summary>
		internal class RecentPersonSelectionListener : org.eclipse.swt.events.SelectionAdapter
		{
			internal RecentPeopleSelectionListener owner;

			private com.daltedor.social.ISharingAssignment person;

			private org.eclipse.swt.widgets.Combo permissionsCombo;

			internal RecentPersonSelectionListener(RecentPeopleSelectionListener owner, com.daltedor.social.ISharingAssignment person, org.eclipse.swt.widgets.Combo permissionsCombo)
			{
				this.owner = owner;
				this.person = person;
				this.permissionsCombo = permissionsCombo;
			}

			public override void widgetSelected(org.eclipse.swt.events.SelectionEvent se)
			{
				if (ShareDialogBase.accessCheckShareWithOwner(RecentPeopleSelectionListener.getDialog(owner), person))
				{
					// The combo lists permissions in getAvailablePermissions order, so the
					// selected index picks the access value from that array. For example, with
					// permissions {3, 5} and the second item selected, access is 5. Without a
					// permissions combo, access is 0.
					int selectionIndex = ((null == permissionsCombo) ? 0 : ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(RecentPeopleSelectionListener.getDialog(owner))).getAvailablePermissions()[permissionsCombo.getSelectionIndex()]);
					ShareDialogBase.accessApplySelection(RecentPeopleSelectionListener.getDialog(owner), person, selectionIndex);
				}
			}
		}
	}
}
