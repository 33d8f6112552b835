using System;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using org.eclipse.core.runtime;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.license;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.dialogs;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
    using java.util.logging;

    /// <summary>
    /// Navigate2LocationDialog provides a modeless location dialog that allows the user to
    /// browse a SharePoint folder tree and select a location in it.
    /// </summary>
    public class Navigate2LocationDialog : SharePointPathDialog
	{
		private Control _parent;

		public virtual bool isDisposed()
		{
			return ((Widget)_explorer).isDisposed();
		}

		/// <summary>
		/// 
		/// @param initUrl - matches the folder relative url for the selected document library
		/// e.g. __ /sites/subsite1/MyFolder/ where the first segment is the folder
		/// name </summary>
		/// <param name="initSite"> - absolute path for the Share point site e.g.
		/// __ http://sharepoint.example/sites/teamsite/ </param>
		/// <param name="provider"> </param>
		public Navigate2LocationDialog(string initUrl, string initSite, Shell shell, Control parent, SidebarTreeContentProvider provider) : base(initUrl, initSite, shell, provider, false)
		{
			_parent = parent;
			// Clearing the trim and every modal bit makes the dialog a modeless popup with no
			// title bar, so the rest of the sidebar stays usable while it is open.
			setShellStyle(getShellStyle() & (~(SWT.DIALOG_TRIM | SWT.MAX | SWT.APPLICATION_MODAL | SWT.PRIMARY_MODAL | SWT.SYSTEM_MODAL)));
		}

		/// <summary>
		///  
		/// <p>
		/// Provides a dialog, which allows the user to select a path inside a
		/// given instance of Share point. </p>
		/// 
		/// <p>
		/// The current path is given as a <seealso cref="IFavorite"/> in the path
		/// argument. </p>
		/// </summary>
		/// <param name="path"> - a pointer to a share point folder. </param>
		/// <param name="shell"> - the parent shell in which to generate dialog </param>
		public Navigate2LocationDialog(IFavorite path, Shell shell, Control parent, SidebarTreeContentProvider provider) : base(path, (ISiteConfiguration)null, shell, provider, false)
		{
			_parent = parent;
			setShellStyle(getShellStyle() & (~(SWT.DIALOG_TRIM | SWT.MAX | SWT.APPLICATION_MODAL | SWT.PRIMARY_MODAL | SWT.SYSTEM_MODAL)));
		}

		protected internal override string getCaptionText()
		{
			return SideBarMessages.Navigate2LocationTitle;
		}

        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<Navigate2LocationDialog>.Value.getName());

		[Modifiers(Modifiers.Private)]
		private bool _mouseWasHere = false;

		/// <summary>
		/// The return code is set before any deferred close, so a close that waits for loading
		/// still reports the choice made here (OK for accept, CANCEL otherwise). While items are
		/// populating, closing is postponed to itemPopulated.
		/// </summary>
		public virtual void tryToClose(bool performOk)
		{
			if (!_closeWhenFinishLoading)
			{
				setReturnCode(performOk ? OK : CANCEL);
			}
			if (!_itemsPopulating)
			{
				this.close();
			}
			else
			{
				_closeWhenFinishLoading = true;
			}
		}

		[Modifiers(Modifiers.Private)]
		private bool _closeWhenFinishLoading = false;

		public override void itemPopulated(object parent, object[] childElements)
		{
            base.itemPopulated(parent, (object[])childElements);
			// The base handling runs first so the populated children are applied before a deferred
			// close disposes the dialog.
			if (_closeWhenFinishLoading)
			{
				this.close();
			}
		}

		/// <summary>
		/// The given shell is ignored; the provider is bound to the launching control's shell
		/// instead of this dialog's shell.
		/// </summary>
		protected internal override void setProviderShell(Shell sh)
		{
			_provider.setShell(_parent.getShell());
		}

		/// <summary>
		/// Only the dialog area is built and no button bar, so accepting happens through
		/// double-click or Enter.
		/// </summary>
		protected internal override Control createContents(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
            GridLayout layout = new GridLayout();
			layout.numColumns = 1;
			layout.marginTop = 0;
			layout.marginLeft = 0;
			layout.marginRight = 0;
			layout.marginBottom = 0;
			layout.verticalSpacing = 0;
			composite.setLayout(layout);

			createSubTitle(composite);

			Composite clientComposite = new Composite(composite, SWT.BORDER);

			// Focus is set asynchronously, after the shell has opened. The runnable checks for
			// disposal because the dialog may already be closed by then.
			JUIUtil.asyncExec(new FocusCompositeRunnable(clientComposite));

			GridLayout clientCompositeLayout = new GridLayout(1, false);
			clientCompositeLayout.marginWidth = 0;
			clientCompositeLayout.marginHeight = 0;
			clientComposite.setLayout(clientCompositeLayout);
			clientComposite.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
			_explorer = new SharepointFolderExplorer(clientComposite, _provider);

            _explorer.addListener(this);

			GridData gridData = new GridData();
			gridData.grabExcessVerticalSpace = true;
			gridData.grabExcessHorizontalSpace = true;
			// The minimum sizes are scaled for display density, so the tree keeps a usable size.
			gridData.minimumHeight = JUIUtil.scale(350);
			gridData.minimumWidth = JUIUtil.scale(340);
			gridData.horizontalAlignment = GridData.FILL;
			gridData.verticalAlignment = GridData.FILL;
			_explorer.setLayoutData(gridData);
			_explorer.getControl().addMouseListener(new DoubleClickCloser(this));
			_explorer.getControl().addKeyListener(new KeyCloser(this));
			_explorer.getViewer().setInput(getInput());

			// At the initial site level the tree is shown but cannot be used.
			if (isInitialSite())
			{
				_explorer.setEnabled(false);
			}

			Shell sh = getShell();
			// Losing activation, for example by clicking outside, cancels the dialog.
			sh.addListener(SWT.Deactivate, new DeactivateCloser(this));

			return composite;
		}

		/// <summary>
		/// Exactly one selected item updates the path and favorite directly. An empty, null or
		/// multiple selection is left to the base class.
		/// </summary>
		public override void itemSelected(java.util.Set selectedItems)
		{
            if (selectedItems != null && selectedItems.size() == 1)
			{
                BaseViewItem selectedItem = (BaseViewItem)selectedItems.iterator().next();
				_selectedItem = selectedItem;
				updatePath(selectedItem);
				_favorite = Favorite.getFavoriteFrom(selectedItem);
			}
			else
			{
				base.itemSelected(selectedItems);
			}
		}


		/// <summary>
		/// This dialog shows no path field (it has no top row), so there is no path to update.
		/// </summary>
		protected internal override void updatePath(BaseViewItem item)
		{
		}

		/// <summary>
		/// The dialog opens 25 pixels below the launching control's converted location. For
		/// example, a display point of (100, 200) gives (100, 225).
		/// </summary>
		protected internal override Point getInitialLocation(Point initialSize){
			SideBarViewPart part = SideBarViewPart.getSidebarForShell(_shell);
			Control parent = _parent;
			Point point = parent.toDisplay(0, 0);
			point.y += 25;
			return point;
		}

		internal class FocusCompositeRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly Composite _composite;

			internal FocusCompositeRunnable(Composite composite)
			{
				_composite = composite;
			}

			public virtual void run()
			{
				if (!_composite.isDisposed())
				{
					_composite.setFocus();
				}
			}
		}

		internal class DoubleClickCloser : MouseAdapter
		{
			private readonly Navigate2LocationDialog _dialog;

			internal DoubleClickCloser(Navigate2LocationDialog dialog)
			{
				_dialog = dialog;
			}

			public override void mouseDoubleClick(MouseEvent @event)
			{
				_dialog.tryToClose(true);
			}
		}

		internal class KeyCloser : KeyAdapter
		{
			private readonly Navigate2LocationDialog _dialog;

			internal KeyCloser(Navigate2LocationDialog dialog)
			{
				_dialog = dialog;
			}

			/// <summary>
			/// Other keys are ignored. Escape cancels, and both Enter keys accept.
			/// </summary>
			public override void keyPressed(KeyEvent e)
			{
				switch (e.keyCode)
				{
					case SWT.ESC:
						_dialog.tryToClose(false);
						break;
					case SWT.CR:
					case SWT.KEYPAD_CR:
						_dialog.tryToClose(true);
						break;
				}
			}
		}

		internal class DeactivateCloser : java.lang.Object, Listener
		{
			private readonly Navigate2LocationDialog _dialog;

			internal DeactivateCloser(Navigate2LocationDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void handleEvent(Event @event)
			{
				_dialog.tryToClose(false);
			}
		}
	}
}
