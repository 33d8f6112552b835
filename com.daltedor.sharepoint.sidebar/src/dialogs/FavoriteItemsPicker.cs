/*
 * A modal, multi-selection dialog that lets the user pick items to add as favorites, either Teams
 * or SharePoint site collections. The constructor picks a FavoritePickerProvider by FavoriteType,
 * and the dialog's overrides pass work to that provider: it supplies the title, description,
 * labels, list filter, item filter and items, and it receives the items added when OK is pressed.
 * The view menu lists the site configurations whose far property is true, and choosing one
 * switches the picker to that site and refreshes the list. If the static hook is set, it is
 * scheduled when the dialog opens.
 */
using java.util.logging;

using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.core.runtime;

using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.providers;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class FavoriteItemsPicker : FilteredItemsMultiSelectionDialog
	{

		/// <summary>
		/// Shared by every picker instance; when null, open() schedules nothing.
		/// </summary>
		public static IDialogHook _hook;

		private static Logger Log = Logger.getLogger(typeof(FavoriteItemsPicker).FullName);

		/// <summary>
		/// May be null when built with the shell-only constructor; SiteAction.run replaces it with
		/// the chosen site.
		/// </summary>
		private ISiteConfiguration _config;
		public enum FavoriteType
		{
			Teams,
			SharePoint
		}


		/// <summary>
		/// Defaults to a Teams picker with no site configuration.
		/// </summary>
		public FavoriteItemsPicker(Shell shell) : this(shell, null, FavoriteType.Teams)
		{
		}

		public override int open()
		{
			if (_hook != null)
			{
				// The hook is queued through JUIUtil.asyncExec with 3000L before base.open() is
				// called; DialogOpenRunnable reads _hook again when it runs.
				JUIUtil.asyncExec(3000L, new DialogOpenRunnable(this));

			}
			return base.open();
		}
		/**
		 * Constructor
		 * 
		 * @param shell
		 *            shell used for this dialog
		 */
		public FavoriteItemsPicker(Shell shell, ISiteConfiguration config, FavoriteType type) : base(shell)
		{
			// Must be assigned before getProvider, because the site-collection provider is built
			// with _config; the provider in turn must exist before the title, labels and filter
			// are taken from it.
			_config = config;
			_provider = getProvider(type);
			setTitle(_provider.getTitle());
			setListLabelProvider(_provider);
			addListFilter(_provider.getListFilter(_config));
		}

		/// <summary>
		/// Only Teams gets a Teams provider; any other value, SharePoint included, gets a
		/// site-collection provider bound to the current _config.
		/// </summary>
		private FavoritePickerProvider getProvider(FavoriteType type)
		{
			if (type == FavoriteType.Teams)
			{
				return new TeamsFavoritePickerProvider(this);
			}
			else if (type == FavoriteType.SharePoint)
			{
				return new SiteCollectionFavoritePickerProvider(this, _config);
			}
			else
			{
				return new SiteCollectionFavoritePickerProvider(this, _config);
			}
		}

		/*
		 * @see org.eclipse.ui.dialogs.SelectionDialog#fillViewMenu(org.eclipse.jface.action.IMenuManager)
		 */
		protected internal override void fillViewMenu(IMenuManager menuManager)
		{
			base.fillViewMenu(menuManager);
			// Everything the base class added is dropped, so the menu holds only the site entries
			// added below.
			menuManager.removeAll();
			java.util.Iterator iterator = SiteHelper.getSitesConfigurationList().iterator();
			while (iterator.hasNext())
			{
				ISiteConfiguration sc = (ISiteConfiguration)iterator.next();
				// A configuration gets an entry only when its far property is true; if none
				// qualify, the menu stays empty.
				if (ISiteConfiguration.Properties.far.isTrue(sc))
					menuManager.add(new SiteAction(this, sc));
			}
		}

		/*
		 * @see org.eclipse.ui.dialogs.SelectionDialog#createExtendedContentArea(org.eclipse.swt.widgets.Composite)
		 */
		protected internal override Control createExtendedContentArea(Composite parent)
		{
			return null;
		}

		/*
		 * @see FilteredItemsMultiSelectionDialog#getDialogSettings()
		 */
		protected internal override IDialogSettings getDialogSettings()
		{
			// A new settings object is created on each call, so nothing stored in it carries over
			// from one call to the next.
			return new DialogSettings("collectionSection");//$NON-NLS-1$
		}

		/*
		 * @see FilteredItemsMultiSelectionDialog#createFilter()
		 */
		protected internal override ItemsFilter createFilter()
		{
			return _provider.getFilter();
		}

		/*
		 * @see FilteredItemsMultiSelectionDialog#getItemsComparator()
		 */
		protected internal override java.util.Comparator getItemsComparator()
		{
			// Items are sorted as strings; compare(object, object) casts both items to string.
			return new StringComparator();
		}

		/*
		 * @see FilteredItemsMultiSelectionDialog#fillContentProvider(AbstractContentProvider,
		 *      ItemsFilter, org.eclipse.core.runtime.IProgressMonitor)
		 */
		protected internal override void fillContentProvider(AbstractContentProvider contentProvider, ItemsFilter itemsFilter,
				IProgressMonitor progressMonitor)
		{
			try
			{
				_provider.fillItems(contentProvider, itemsFilter);
			}
			catch (System.Exception e)
			{
				// Any failure from the provider becomes a single list entry holding the exception
				// message formatted into FailureMessage, and search is then turned off
				// synchronously on the UI thread.
				contentProvider.add(JTextUtil.format(SideBarMessages.FailureMessage, new object[] { java.lang.Throwable.instancehelper_getMessage(e) }), itemsFilter);
				JUIUtil.syncExec(new DisableSearchRunnable(this));
			}
		}

		internal override string getDescriptionText()
		{
			return _provider.getDescription();
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(_provider.getTitle());
			newShell.setImage(null);
			// The minimum size is the same scaled 625 by 550 that getInitialSize returns, so the
			// dialog can grow but never shrink below its opening size.
			newShell.setMinimumSize(JUIUtil.scale(625), JUIUtil.scale(550));
		}
		protected internal override void setShellStyle(int newShellStyle)
		{
			// The requested style is ignored; the shell always gets dialog trim and
			// application-modal style.
			base.setShellStyle(SWT.DIALOG_TRIM | SWT.APPLICATION_MODAL);
		}

		protected internal override Point getInitialSize()
		{
			return new Point(JUIUtil.scale(625), JUIUtil.scale(550));
		}

		protected internal override void okPressed()
		{
			// The provider receives the added items before the dialog closes and before
			// base.okPressed runs.
			_provider.onSelectedItems(getAddedItems());
			close();
			base.okPressed();
		}

		internal override string getDropDownText()
		{
			// No drop-down text is supplied, and showToolBar below hides the toolbar.
			return "";
		}

		internal override bool showToolBar()
		{
			return false;
		}

		public override string getElementName(object item)
		{
			return _provider.getElementName(item);
		}

		protected internal override IStatus validateItem(object item)
		{
			// Every item gets an EmptyStatus: isOK is false, the severity is 0, and there is no
			// message or exception.
			return new EmptyStatus();

		}

		/// <summary>
		/// A view-menu entry for one site configuration, labelled with its friendly name and shown
		/// with the collection-site image.
		/// </summary>
		internal class SiteAction : Action
		{
			private readonly FavoriteItemsPicker _picker;
			private readonly ISiteConfiguration _site;

			internal SiteAction(FavoriteItemsPicker picker, ISiteConfiguration site)
			{
				_picker = picker;
				_site = site;
			}

			public override string getText()
			{
				return _site.getFriendlyName();
			}

			public override ImageDescriptor getImageDescriptor()
			{
				return FabricImages.CollectionSite.getDescriptor();
			}

			public override void run()
			{
				// The site is stored even when the provider is a Teams provider, which keeps its
				// provider and only gets the cache clear and the refilter.
				_picker._config = _site;
				// A site-collection picker lists, labels, filters and adds the chosen site's
				// collections: its provider and list filter are made again for that site, as the
				// constructor makes them, and the title names it.
				if (_picker._provider is SiteCollectionFavoritePickerProvider)
				{
					_picker._provider = _picker.getProvider(FavoriteType.SharePoint);
					_picker.getShell().setText(_picker._provider.getTitle());
					_picker.setListLabelProvider(_picker._provider);
					_picker.addListFilter(_picker._provider.getListFilter(_site));
				}
				// Cached items are cleared before the filter is reapplied, so the list is rebuilt
				// for the chosen site instead of reusing the previous site's items.
				_picker.clearCache();
				_picker.applyFilter();
			}

		}

		/// <summary>
		/// Carries the picker to the static hook so that the hook can act on the open dialog.
		/// </summary>
		internal class DialogOpenRunnable : java.lang.Runnable
		{
			private readonly FavoriteItemsPicker _picker;

			internal DialogOpenRunnable(FavoriteItemsPicker picker)
			{
				_picker = picker;
			}

			public virtual void run()
			{
				_hook.onDialogOpen(_picker);
			}
		}

		/// <summary>
		/// Orders strings with Java String.compareTo, which is case-sensitive and compares UTF-16
		/// code units, so "B" sorts before "a". The remaining Comparator methods delegate to the
		/// interface's default implementations.
		/// </summary>
		internal class StringComparator : java.util.Comparator
		{
			public virtual int compare(string s1, string s2)
			{
				return java.lang.String.instancehelper_compareTo(s1, s2);
			}

			public virtual int compare(object obj1, object obj2)
			{
				return compare((string)obj1, (string)obj2);
			}

			public virtual java.util.Comparator thenComparing(java.util.Comparator other)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public virtual java.util.Comparator reversed()
			{
				return java.util.Comparator.__DefaultMethods.reversed(this);
			}

			public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			/// <summary>
			/// Falls back to object equality, so two comparator instances are equal only if they
			/// are the same object.
			/// </summary>
			bool java.util.Comparator.equals(object obj)
			{
				return Equals(obj);
			}
		}

		/// <summary>
		/// Used from fillContentProvider through syncExec, so disableSearch runs on the UI thread
		/// after a failed load.
		/// </summary>
		internal class DisableSearchRunnable : java.lang.Runnable
		{
			private readonly FavoriteItemsPicker _picker;

			internal DisableSearchRunnable(FavoriteItemsPicker picker)
			{
				_picker = picker;
			}

			public virtual void run()
			{
				_picker.disableSearch();
			}
		}

		internal class EmptyStatus : IStatus
		{

			public virtual bool matches(int severityMask)
			{
				return false;
			}

			public virtual bool isOK()
			{
				return false;
			}

			public virtual bool isMultiStatus()
			{
				return false;
			}

			public virtual int getSeverity()
			{
				return 0;
			}

			public virtual string getPlugin()
			{
				return null;
			}

			public virtual string getMessage()
			{
				return null;
			}

			public virtual System.Exception getException()
			{
				return null;
			}

			public virtual int getCode()
			{
				return 0;
			}

			public virtual IStatus[] getChildren()
			{
				return null;
			}

		}

	}
}
