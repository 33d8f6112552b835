#pragma warning disable 109


namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : global::org.eclipse.ui.part.ViewPart, global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, global::com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, global::com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, global::com.daltedor.common.Disposable, global::org.eclipse.ui.services.IDisposable, global::com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, global::com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, global::com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, global::com.daltedor.sharepoint.sidebar.ILicenseChanged, global::org.eclipse.ui.ISizeProvider, global::com.daltedor.sharepoint.sidebar.IUIWidgetsHandler, global::com.daltedor.sharepoint.sidebar.FocusHandler
	{
		internal partial class UploadItemDnDDataTransformer : global::java.lang.Object, global::com.daltedor.common.collections.Transformer
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1545)]
			public virtual global::com.daltedor.common.InternalDnDData transform(global::Obvaro.SDK.IUploadItemData val)
{
 		// Only UploadFileData carries provider internal data; every other upload item maps to
 		// null, so callers must expect null entries.
 		return val is global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData ? ((global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData)val).getProviderInternalData() : null; 						 
			}
			
			[global::IKVM.Attributes.HideFromJava]
			object global::com.daltedor.common.collections.Transformer.transform(object obj)
{
return transform((global::Obvaro.SDK.IUploadItemData) obj);
}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "getDialogsShell", "()Lorg.eclipse.swt.widgets.Shell;")]
		internal partial class DialogsShellRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Private)]
			private global::org.eclipse.swt.widgets.Shell[] shellHolder;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 239, 166, 142 })]
			internal DialogsShellRunnable(SideBarViewPart sbvp, global::org.eclipse.swt.widgets.Shell[] sarr)
			{
				this.sideBarViewPart = sbvp;
				// A one-element array lets this runnable hand the chosen shell back to the code
				// that ran it.
				this.shellHolder = sarr;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 234, 98, 115, 116, 130, 121, 107, 110 })]
			public virtual void run()
{
 	// The stored shell is used while it is alive. Otherwise the view site's shell is tried, then
 	// the active shell, so dialogs still get a parent after the stored one is disposed.
 	if (global::com.daltedor.common.JUIUtil.notDisposed(SideBarViewPart.accessEmbeddedShell(this.sideBarViewPart)))
			        this.shellHolder[0] = SideBarViewPart.accessEmbeddedShell(this.sideBarViewPart);
 	else
			    {
			        this.shellHolder[0] = this.sideBarViewPart.getViewSite().getShell();
			        if (this.shellHolder[0] == null)
			            this.shellHolder[0] = global::com.daltedor.common.JUIUtil.getActiveShell();
 	} 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "getFoldersFromClipboardIfExist", "()Ljava.util.List;")]
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Ljava/lang/String;>;")]
		internal partial class DirectoryPredicate : global::java.lang.Object, global::com.daltedor.common.collections.Predicate
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 166, 163 })]
			internal DirectoryPredicate(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1703)]
			public virtual bool evaluate(string path)
{
 	// Paths that do not exist also count as not being directories.
 	return new global::java.io.File(path).isDirectory(); 						 
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.HideFromJava]
			bool global::com.daltedor.common.collections.Predicate.evaluate(object obj)
{
return evaluate((global::System.String) obj);
}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "createPartControl", "(Lorg.eclipse.swt.widgets.Composite;)V")]
		internal partial class TopmostContainerResizeListener : global::org.eclipse.swt.events.ControlAdapter
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 167, 61 })]
			internal TopmostContainerResizeListener(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(1854)]
			internal static SideBarViewPart getSideBarViewPart(SideBarViewPart.TopmostContainerResizeListener sbvp)
{
 	return sbvp.sideBarViewPart; 						 
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 190, 66, 142 })]
			public override void controlResized(global::org.eclipse.swt.events.ControlEvent e)
{
 	// The redraw is posted for later rather than done inside the resize event, and the posted
 	// runnable checks again that the control was not disposed in the meantime.
 	global::com.daltedor.common.JUIUtil.asyncExec(new SideBarViewPart.TopmostContainerResizeListener.RedrawRunnable(this)); 						 
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			[global::IKVM.Attributes.InnerClassAttribute(null, 0)]
			[global::IKVM.Attributes.EnclosingMethodAttribute(null, "controlResized", "(Lorg.eclipse.swt.events.ControlEvent;)V")]
			internal partial class RedrawRunnable : global::java.lang.Object, global::java.lang.Runnable
			{
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				internal SideBarViewPart.TopmostContainerResizeListener listener;
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 167, 63 })]
				internal RedrawRunnable(SideBarViewPart.TopmostContainerResizeListener sbvp)
				{
					this.listener = sbvp;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(1857)]
				public virtual void run()
{
 	if (global::com.daltedor.common.JUIUtil.notDisposed(SideBarViewPart.accessTopmostContainer(SideBarViewPart.TopmostContainerResizeListener.getSideBarViewPart(this.listener)))) global::com.daltedor.common.JUIUtil.redraw(SideBarViewPart.accessTopmostContainer(SideBarViewPart.TopmostContainerResizeListener.getSideBarViewPart(this.listener)), true); 						 
				}
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "createPartControl", "(Lorg.eclipse.swt.widgets.Composite;)V")]
		internal partial class SocialServerChangeListener : global::com.daltedor.sharepoint.sidebar.social.SocialServerListener.Adapter
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 167, 131 })]
			internal SocialServerChangeListener(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1925)]
			public override void onSocialServerChange(global::com.daltedor.utils.IProperties prms)
{
 	// A change of social server is handled as a drill-down tab change with the flag set to true.
 	this.sideBarViewPart.onDrilldownTabChange(true); 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "addAccelerators", "()V")]
		internal partial class ShortcutKeysListener : global::java.lang.Object, global::org.eclipse.swt.widgets.Listener
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 167, 195 })]
			internal ShortcutKeysListener(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 157, 130, 127, 20, 127, 9, 130, 114, 159, 17, 110, 123, 150, 110, 123,
				148, 110, 115, 147, 107, 110, 107, 140, 104, 134, 117, 147, 134, 159, 9, 127, 12, 113, 138, 104, 118, 232, 69 })]
			public virtual void handleEvent(global::org.eclipse.swt.widgets.Event e)
{
 	// Shortcuts act only when the main explorer view is the top control and the key came from a
 	// control in this workbench window's shell; keys from dialogs, other shells or non-control
 	// widgets are ignored.
 	if (SideBarViewPart.accessTopmostContainer(this.sideBarViewPart).getTopControl() != SideBarViewPart.accessWrap(this.sideBarViewPart) || 
		        e.widget == null || 
		        !(e.widget is global::org.eclipse.swt.widgets.Control) ||
		        ((global::org.eclipse.swt.widgets.Control)e.widget).getShell() != this.sideBarViewPart.getViewSite().getWorkbenchWindow().getShell())
		        return;
		    
			// The selected tab sees every accepted key first, whatever the modifier state, so it
			// can react before the panel-wide shortcuts below.
			this.sideBarViewPart.getSelectedTab().onKeyEvent(e);
		    // The switch matches the whole modifier mask exactly, so Ctrl+Shift+F or
		    // Alt+Ctrl+arrow falls through with no action here.
		    switch(e.stateMask)
		    {
		        case 0:
		            switch (e.keyCode)
		            {
		                case global::org.eclipse.swt.SWT.F5:
		                    {
		                        // The returned explorer is not used; only the call's side effects
		                        // matter here.
		                        this.sideBarViewPart.getSharepointExplorer();
		                        // F5 refreshes the document tab only when full key handling is on
		                        // and the current location is not the home location. The event is
		                        // consumed either way, so F5 never reaches other handlers.
		                        if (global::com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer.getFullKeyPressHandling() && global::com.daltedor.common.JTextUtil.isFalse(this.sideBarViewPart.getNavigationContent(), "IsHomeLocation"))
		                            this.sideBarViewPart.getDocumentTab().refresh();
		                        e.doit = false;
		                        break;
		                    }
		                case global::org.eclipse.swt.SWT.F9:
		                    // F9 is handled only outside the embedded window mode. There the event
		                    // stays live, so the host window still gets the key.
		                    if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
		                    {
		                        this.sideBarViewPart.getUserOperations().refresh(RefreshLevel.SchemaRefresh);
		                        e.doit = false;
		                    }
		                    break;
		            }
		            break;
		        case global::org.eclipse.swt.SWT.ALT:
		            if (e.keyCode == global::org.eclipse.swt.SWT.ARROW_RIGHT)
		            {
		                // Forward and back are checked against the navigation history first, so
		                // pressing them at either end of the history does nothing.
		                if (this.sideBarViewPart.getModel().getNavigationHistory().hasForward())
		                    this.sideBarViewPart.getUserOperations().navigateForward();
		            }
		            else if (e.keyCode == global::org.eclipse.swt.SWT.ARROW_LEFT)
		            {
		                if (this.sideBarViewPart.getModel().getNavigationHistory().hasBack())
		                    this.sideBarViewPart.getUserOperations().navigateBack();
		            }
		            else if (e.keyCode == global::org.eclipse.swt.SWT.ARROW_UP)
		            {
		                // Up is offered only when the current content has a back link, which is
		                // null at a top-level location.
		                if (this.sideBarViewPart.getNavigationContent().getBackLink() != null)
		                    this.sideBarViewPart.getUserOperations().navigateUp();
		            }
		            else if (e.keyCode == 'd')
		                this.sideBarViewPart.selectDocumentTab();
		            else if (e.keyCode == 'p')
		                this.sideBarViewPart.selectPeopleTab();
		
		            // Every Alt combination is consumed, including keys that matched none of the
		            // branches above.
		            e.doit = false;
		            break;
		        case global::org.eclipse.swt.SWT.CTRL:
		            switch (e.keyCode)
		            {
		                // Only Ctrl+F is consumed; other Ctrl keys pass through to the focused
		                // control.
		                case 'f':
		                    this.sideBarViewPart.openSearch();
		                    e.doit = false;
		                    break;
		            }
		            break;
		    }
 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "createPartControl1", "(Lorg.eclipse.swt.widgets.Composite;)V")]
		internal partial class PlaceHolderAccessibleAdapter : global::org.eclipse.swt.accessibility.AccessibleAdapter
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 26 })]
			internal PlaceHolderAccessibleAdapter(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(2076)]
			public override void getName(global::org.eclipse.swt.accessibility.AccessibleEvent e)
{
 		// The accessible name is the panel title formatted with the branding's short product name,
 		// so screen readers follow the branding.
 		e.result = global::com.daltedor.common.JTextUtil.format(SideBarMessages.ObvaroSidebar, new object[] { global::com.daltedor.sharepoint.sidebar.extensions.BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName() }); 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "registerErroHandlers", "()V")]
		internal partial class ExplorerErrorHandler : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 82 })]
			internal ExplorerErrorHandler(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 121, 98, 159, 4, 113, 146 })]
			public virtual bool handleError(string title, string msg, global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle style, global::System.Exception ex, bool moreDetails)
{
 	// Errors of style fda or fdd leave the list as it is. For other styles the explorer is emptied
 	// and re-enabled so a failed load does not leave stale rows or a locked table. Returning false
 	// every time lets later handlers still report the error.
 	if (style != global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle.fda && style != global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle.fdd && global::com.daltedor.common.JUIUtil.notDisposed(SideBarViewPart.accessSharepointTableExplorer(this.sideBarViewPart)))
		        {
		            SideBarViewPart.accessSharepointTableExplorer(this.sideBarViewPart).clearItems();
		            ((global::com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer)SideBarViewPart.accessSharepointTableExplorer(this.sideBarViewPart)).setEnabled(true);
		        }
		        return false; 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "initOnBoardingIfEnabled", "()V")]
		internal partial class OnBoardingNavigationListener : global::com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener.Adapter
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 116 })]
			internal OnBoardingNavigationListener(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 113, 162, 110, 119 })]
			public override void navigationContextChanged(global::com.daltedor.sharepoint.sidebar.model.INavigationData newCtx, global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason reason)
{
 	// The first navigation change while accessShouldShowOnBoarding is false disposes the guide's publisher, which closes
 	// the first-run guide.
 	if (!SideBarViewPart.accessShouldShowOnBoarding(this.sideBarViewPart))
		            ((global::org.eclipse.ui.services.IDisposable)SideBarViewPart.accessOnBoardingDisposeListeners().getPublisher()).dispose(); 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "init", "(Lorg.eclipse.ui.IViewSite;)V")]
		internal partial class ViewConfigurationChangeListener : global::com.daltedor.settings.SettingChangeListener, global::java.beans.PropertyChangeListener
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 163, 122 })]
			internal ViewConfigurationChangeListener(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 175, 162, 121, 125, 113, 115, 115, 38, 190, 98, 135 })]
			protected override void safeOnChange(global::com.daltedor.settings.ISettingsEnum elem)
{
 		try
		        {
		            // These view options change only how loaded items are grouped or shown, so the
		            // current content is refreshed with the changed setting passed in.
		            if (elem == global::com.daltedor.configurations.ViewConfiguration.ExcludeFoldersFromEmptyGroup || elem == global::com.daltedor.configurations.ViewConfiguration.ShowGroupFieldName || elem == global::com.daltedor.configurations.ViewConfiguration.UseDefaultView)
		            {
		                this.sideBarViewPart.getNavigationContent().refresh(RefreshLevel.ConfigurationChange, elem, false, (global::org.eclipse.core.runtime.IProgressMonitor)new global::org.eclipse.core.runtime.NullProgressMonitor());
		            }

		            // Page size and load order need the items fetched again, which makes sense
		            // only inside a document library.
		            if (elem == global::com.daltedor.configurations.ViewConfiguration.ViewPageSize || elem == global::com.daltedor.configurations.ViewConfiguration.LoadItemsByDateModified)
		            {
		                if (this.sideBarViewPart.getNavigationContent().getCurrentDocumentLibrary() != null)
		                    this.sideBarViewPart.getNavigationContent().refresh(RefreshLevel.ItemsFullRefresh, (global::com.daltedor.settings.ISettingsEnum)null, false, (global::org.eclipse.core.runtime.IProgressMonitor)new global::org.eclipse.core.runtime.NullProgressMonitor());
		            }
		        }
		        catch (global::com.daltedor.sharepoint.sidebar.model.NavigationFailedException e)
		        {
		            // A failed navigation is passed on to the caller rather than swallowed.
		            global::com.daltedor.utils.Utils.rethrow(e);
		        }
 						 
			}

			// The configuration provider's changes: the columns chosen in the visible columns dialog reach this window's
			// listing.
			public virtual void propertyChange(global::java.beans.PropertyChangeEvent evt)
			{
				if (global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.EVENT_VISIBLE_COLUMNS_CHANGED.Equals(evt.getPropertyName()))
				{
					this.sideBarViewPart.getModel().visibleColumnsConfigurationChanged();
					this.sideBarViewPart.getNavigationContent().refresh(RefreshLevel.ConfigurationChange, (global::com.daltedor.settings.ISettingsEnum)null, false, (global::org.eclipse.core.runtime.IProgressMonitor)new global::org.eclipse.core.runtime.NullProgressMonitor());
				}
				// A changed site list drops this window's history of the sites no longer in it; the window goes home when
				// the site it is at went from the list and none took its place (it is left at no location), and the
				// listing is shown again when the site went for another (or was changed there). The changes are taken one at a
				// time: a second change beside a first would go home too, and the two would read the administrator's sites
				// beside each other.
				else if (global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.EVENT_CONFIGURATIONS_LIST_CHANGED.Equals(evt.getPropertyName()))
				lock (this)
				{
					global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration site = this.sideBarViewPart.getModel().getSiteConfiguration();
					this.sideBarViewPart.getNavigationContent().siteConfigurationChanged(global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.VisibleSites));
					if (site != null && this.sideBarViewPart.getModel().getSiteConfiguration() == null)
						this.sideBarViewPart.getUserOperations().navigateHome();
					else if (this.sideBarViewPart.getModel().getSiteConfiguration() != site)
						this.sideBarViewPart.getNavigationContent().refresh(RefreshLevel.ConfigurationChange, (global::com.daltedor.settings.ISettingsEnum)null, false, (global::org.eclipse.core.runtime.IProgressMonitor)new global::org.eclipse.core.runtime.NullProgressMonitor());
				}
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "initOnBoardingIfEnabled", "()V")]
		internal partial class OnBoardingDisposer : global::java.lang.Object, global::org.eclipse.ui.services.IDisposable
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 121 })]
			internal OnBoardingDisposer(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 111, 66, 115, 130, 126, 125, 113, 109, 127, 11, 114 })]
			public virtual void dispose()
{
 		// The guide control may already be gone, so repeated dispose calls are no-ops.
 		if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(SideBarViewPart.accessOnBoardContainer(this.sideBarViewPart)))
		            return;
		        // If the guide is on top, the explorer view is brought forward before the guide is
		        // disposed, so the stack never shows a disposed control.
		        if (SideBarViewPart.accessTopmostContainer(this.sideBarViewPart).getTopControl() == SideBarViewPart.accessOnBoardContainer(this.sideBarViewPart))
		            SideBarViewPart.accessTopmostContainer(this.sideBarViewPart).setTopControl(SideBarViewPart.accessWrap(this.sideBarViewPart), true);
		        SideBarViewPart.accessOnBoardContainer(this.sideBarViewPart).dispose();
		        // The reference is cleared so later checks see null rather than a disposed widget.
		        SideBarViewPart.accessSetOnBoardContainer(this.sideBarViewPart, null);
		        // After the guide closes, the panel goes home if the last navigation failed or the
		        // current location is not home.
		        if (this.sideBarViewPart.getNavigationContent().isNavigationFailed() || global::com.daltedor.common.JTextUtil.isFalse(this.sideBarViewPart.getNavigationContent(), "IsHomeLocation"))
		            this.sideBarViewPart.getUserOperations().navigateHome(); 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "onPropertiesTabClose", "(Lcom.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer;Lcom.daltedor.sharepoint.sidebar.properties.form.PropertiesForm;Lcom.daltedor.common.OperationBase;)V")]
		internal partial class PropertiesTabCloseFocusRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 169 })]
			internal PropertiesTabCloseFocusRunnable(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 99, 66, 110, 162, 110, 180, 115, 142 })]
			public virtual void run()
{
 	// This runs later, so the part may already be disposed.
 	if (this.sideBarViewPart.isDisposed()) return;
		        // When the UI is enabled, focus goes to the explorer; otherwise it goes to the
		        // container, and rememberDisabledFocus handles the disabled state.
		        if (this.sideBarViewPart.isUIEnabled())
		            this.sideBarViewPart.getSharepointExplorer().focusControl();
		        else
		        {
		            global::com.daltedor.common.JUIUtil.setFocus(SideBarViewPart.accessTopmostContainer(this.sideBarViewPart), true);
		            SideBarViewPart.rememberDisabledFocus(this.sideBarViewPart);
		        } 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "licenseChanged", "()V")]
		internal partial class PeopleTabModeRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 216 })]
			internal PeopleTabModeRunnable(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(2266)]
			public virtual void run()
{
 		SideBarViewPart.accessSetPeopleTabMode(this.sideBarViewPart); 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "licenseChanged", "()V")]
		internal partial class InitialNavigateRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 168, 221 })]
			internal InitialNavigateRunnable(SideBarViewPart sbvp)
			{
				this.sideBarViewPart = sbvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 86, 66, 110, 100, 104 })]
			public virtual void run()
{
 		// initialNavigate may return null, meaning there is no operation to start.
 		global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation sidebarOperation = this.sideBarViewPart.initialNavigate(true);
		        if (sidebarOperation != null)
		            sidebarOperation.start(); 						 
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, "initialNavigate", "(Z)Lcom.daltedor.sharepoint.sidebar.operations.SidebarOperation;")]
		internal partial class InitialOfflineRefreshOperation : global::com.daltedor.sharepoint.sidebar.operations.OfflineRefreshOperation
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal SideBarViewPart sideBarViewPart;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void ClassInit()
{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 169, 17 })]
			internal InitialOfflineRefreshOperation(SideBarViewPart sbvp, SideBarViewPart a) : 
					base(a)
			{
				this.sideBarViewPart = sbvp;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 73, 66, 103, 110 })]
			protected internal override void onUIFinally()
{
 	// The base cleanup runs first, then accessSetInitialized.
 	base.onUIFinally();
		            SideBarViewPart.accessSetInitialized(this.sideBarViewPart); 						 
			}
			
			[global::IKVM.Attributes.HideFromJava]
			static InitialOfflineRefreshOperation()  { global::com.daltedor.sharepoint.sidebar.operations.OfflineRefreshOperation.ClassInit(); }
		}
	}

}
