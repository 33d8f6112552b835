/*
 * Builds the actions for a sidebar's library-views drop-down menu, grouped in a fixed order:
 * create and delete view operations, standard entries, personal views and shared views. Separator
 * positions between those groups are recorded as the menu is built. provideActions wraps
 * intProvideActions and turns any exception into a logged, empty result. intProvideActions
 * replaces the stored separator array on each successful build, so getSeparatorIndexes reflects
 * the latest call. ChangeViewActionFactory makes one action per view and tracks whether any entry
 * was marked selected, which decides whether a disabled placeholder for the current view is
 * appended. Running such an action asks the sidebar's user operations to switch to its view.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using org.eclipse.jface.action;


namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	
	/// <summary>
	/// Supplies menu actions through DropMenuSingleButtonActionBase.IActionsProvider; each instance
	/// keeps its sidebar and the separator positions from its last build.
	/// </summary>
	public class ViewsActionsFactory : global::System.Object, DropMenuSingleButtonActionBase.IActionsProvider
	{
		
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SideBarViewPart _sidebar;
		
		/// <summary>
		/// Positions in the last built action array after which a separator belongs; starts empty,
		/// so getSeparatorIndexes before any build returns an empty array.
		/// </summary>
		private global::java.lang.Integer[] _seperatorsIndexes;
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static ikvm.@internal.CallerID callerId;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void initializeClass()
		{
		}
		
		/// <summary>
		/// Returns null when the current library does not support view actions; otherwise one
		/// create-view action, set up the same way as the first operation in intProvideActions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 109, 
			115, 131, 109, 105, 
			47, 130, 127, 3, 
			127, 0, 50
		})]
		public virtual ContextMenuAction.WithFabricImage getCreateViewAction()
		{
			NavigationContent navigationContent = _sidebar.getNavigationContent();
			if (JTextUtil.isFalse(navigationContent.getCurrentDocumentLibrary(), "library.SupportsViewActions"))
			{
				return null;
			}
			LibraryViewFactory viewFactory = navigationContent.getCurrentDocumentLibrary().getViewFactory();
			// When getNewTopLevelFolder is null the base view counts as current, otherwise the
			// current library view does.
			LibraryView currentView = ((global::System.Object)navigationContent.getNewTopLevelFolder() == null) ? navigationContent.getBaseView() : navigationContent.getCurrentLibraryView();
			// True only when hasModifiedViewQuery holds and the isFalse check on the virtual-view
			// flag passes; its third argument is whether currentView is non-null.
			bool isViewModified = navigationContent.hasModifiedViewQuery() && JTextUtil.isFalse(currentView, "library.view.IsVirtualView", (global::System.Object)currentView != null);
			CreateViewOperation.ClassInit();
			// The operation receives the current library view with recent-items views filtered
			// out, not currentView chosen above.
			return new CreateViewOperation(_sidebar, viewFactory, filterRecentView(navigationContent.getCurrentLibraryView()), isViewModified).createAction(SharepointTableExplorer.ColumnMenuGroup.dgj.toString());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 98, 9, 
			205, 104
		})]
		public ViewsActionsFactory(SideBarViewPart viewPart)
		{
			_seperatorsIndexes = new global::java.lang.Integer[0];
			_sidebar = viewPart;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(148)]
		private LibraryView filterRecentView(LibraryView view)
		{
			// Applies a filter whose isFilteredIn rejects views flagged as recent-items views.
			return view.applyFilter(new NonRecentViewFilter(this));
		}

		
		/// <summary>
		/// Builds the full menu; when view actions are unsupported it returns an empty array and
		/// leaves the stored separator indexes from the previous build in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 130, 141, 
			115, 136, 104, 105, 
			47, 130, 127, 3, 
			110, 142, 138, 105, 
			127, 4, 22, 195, 
			104, 117, 48, 141, 
			104, 115, 106, 101, 
			116, 106, 104, 104, 
			116, 120, 107, 115, 
			150, 244, 59, 240, 
			70, 106, 109, 105, 
			171, 104, 105, 108, 
			108, 108, 108, 121
		})]
		private IAction[] intProvideActions()
		{
			NavigationContent navigationContent = _sidebar.getNavigationContent();
			if (JTextUtil.isFalse(navigationContent.getCurrentDocumentLibrary(), "library.SupportsViewActions"))
			{
				return new Action[0];
			}
			Folder currentDocumentsFolder = navigationContent.getCurrentDocumentsFolder();
			LibraryView currentView = ((global::System.Object)navigationContent.getNewTopLevelFolder() == null) ? navigationContent.getBaseView() : navigationContent.getCurrentLibraryView();
			bool isViewModified = navigationContent.hasModifiedViewQuery() && JTextUtil.isFalse(currentView, "library.view.IsVirtualView", (global::System.Object)currentView != null);
			LibraryViewFactory viewFactory = navigationContent.getCurrentDocumentLibrary().getViewFactory();
			// The job only calls getViews in the background; the same call is also made
			// synchronously further down.
			JUIUtil.execJob(new PreloadViewsJob(this, viewFactory));
			// The null second argument selects the constructor that forwards to the owner-only
			// one.
			ChangeViewActionFactory cavf = new ViewsActionsFactory.ChangeViewActionFactory(this, null);
			OperationMenuAction.ContextMenuOperation[] operations = new OperationMenuAction.ContextMenuOperation[2];
			CreateViewOperation.ClassInit();
			operations[0] = new CreateViewOperation(_sidebar, viewFactory, filterRecentView(navigationContent.getCurrentLibraryView()), isViewModified);
			DeleteViewOperation.ClassInit();
			operations[1] = new DeleteViewOperation(_sidebar, viewFactory, currentView, isViewModified);
			java.util.List operationActions = (java.util.List)new java.util.ArrayList();
			int i = 0;
			int operationCount = operations.Length;
			while (i < operationCount)
			{
				OperationMenuAction.ContextMenuOperation contextMenuOperation = operations[i];
				operationActions.add(contextMenuOperation.createAction());
				i++;
			}
			java.util.List standardViewActions = (java.util.List)new java.util.ArrayList();
			// A null view is listed first, labelled with SideBarMessages.ViewsNoView; its checked
			// state comes from comparing currentView with null.
			standardViewActions.add(cavf.create(null, currentView, isViewModified));
			LibraryView myCheckedOutItemsView = viewFactory.getMyCheckedOutItemsView();
			if ((global::System.Object)myCheckedOutItemsView != null)
			{
				standardViewActions.add(cavf.create(myCheckedOutItemsView, currentView, isViewModified));
			}
			LibraryView[] views = viewFactory.getViews();
			java.util.List personalViewActions = (java.util.List)new java.util.ArrayList();
			java.util.List sharedViewActions = (java.util.List)new java.util.ArrayList();
			// Personal views get their own group only when the library sets this flag; otherwise
			// every compatible view lands in the shared group.
			bool supportsPersonalViews = viewFactory.getLibrary().isTrue("library.FullySupportsPersonalViews");
			int j = 0;
			int viewCount = views.Length;
			while (j < viewCount)
			{
				LibraryView libraryView = views[j];
				// Views incompatible with the current documents folder are left out of the menu
				// entirely.
				if (libraryView.isCompatibleWith(currentDocumentsFolder))
				{
					if (supportsPersonalViews && libraryView.isTrue("library.view.IsPersonalView"))
					{
						personalViewActions.add(cavf.create(libraryView, currentView, isViewModified));
					}
					else
					{
						sharedViewActions.add(cavf.create(libraryView, currentView, isViewModified));
					}
				}
				j++;
			}
			// If no entry was marked selected, currentView is appended as a checked but disabled
			// entry. When isViewModified is true, every create(view, currentView, ...) call yields
			// unselected, so this entry is always added, and its label ends in "*".
			if (!cavf.isAnyViewSelected())
			{
				IAction action = cavf.create(currentView, true, isViewModified);
				action.setEnabled(false);
				standardViewActions.add(action);
			}
			java.util.List actions = (java.util.List)new java.util.ArrayList();
			// Sized for a few separators; only the three group boundaries after the first can add
			// one.
			java.util.List separators = (java.util.List)new java.util.ArrayList(5);
			add(operationActions, actions, separators);
			add(standardViewActions, actions, separators);
			add(personalViewActions, actions, separators);
			add(sharedViewActions, actions, separators);
			// Example: 2 operations, 3 standard entries, no personal views and 4 shared views give
			// 9 actions and separators [1, 4]. Before the standard group, target holds 2 items, so
			// index 1 is recorded. The empty personal group adds nothing. Before the shared group,
			// target holds 5 items, so index 4 is recorded.
			_seperatorsIndexes = (global::java.lang.Integer[])separators.toArray(new global::java.lang.Integer[0]);
			return (IAction[])actions.toArray(new Action[actions.size()]);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Lorg/eclipse/jface/action/IAction;>;Ljava/util/List<Lorg/eclipse/jface/action/IAction;>;Ljava/util/List<Ljava/lang/Integer;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 108, 66, 113, 
			117, 105
		})]
		private static void add(java.util.List src, java.util.List target, java.util.List separators)
		{
			// Records the index of the last item already in target, so the separator falls between
			// groups; an empty src or empty target records nothing, which avoids leading or
			// doubled separators.
			if (JColl.hasElements(src) && JColl.hasElements(target))
			{
				separators.add(global::java.lang.Integer.valueOf(target.size() - 1));
			}
			target.addAll(src);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 131, 66, 26
		})]
		static ViewsActionsFactory()
		{
			// The logger is named after this class.
			Log = global::java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ViewsActionsFactory>.Value.getName(), getCallerId());
		}
		
		/// <summary>
		/// Any exception from building is logged at SEVERE with the library name, or "no lib" when
		/// there is no current library, and an empty array is returned; the separator indexes then
		/// stay as they were.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 157, 
			98, 109, 127, 21
		})]
		public virtual IAction[] provideActions()
		{
			IAction[] array;
			try
			{
				array = intProvideActions();
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception ex2 = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				ContentLibrary obj = _sidebar.getCurrentDocumentLibrary();
				Log.log(global::java.util.logging.Level.SEVERE, JTextUtil.format("Failed to get Views from library '{0}'", new global::System.Object[]
				{
					(obj != null) ? obj.getName() : "no lib"
				}), ex2);
				return new Action[0];
			}
			return array;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(143)]
		public virtual global::java.lang.Integer[] getSeparatorIndexes()
		{
			// Returns a copy of the array so callers cannot rearrange the stored positions.
			return (global::java.lang.Integer[])this._seperatorsIndexes.Clone();
		}
		
		/// <summary>
		/// Static accessor through which ChangeViewAction reaches the sidebar.
		/// </summary>
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(46)]
		internal static SideBarViewPart getSidebar(ViewsActionsFactory vaf)
		{
			return vaf._sidebar;
		}
		
		internal static ikvm.@internal.CallerID getCallerId()
		{
			// Created lazily on first call and then reused.
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}
		
		/// <summary>
		/// Background job whose run only calls getViews on the given view factory and discards the
		/// result.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[EnclosingMethod(null, "intProvideActions", "()[Lorg.eclipse.jface.action.IAction;")]
		internal class PreloadViewsJob : SecondJob
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ViewsActionsFactory _factory;
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
			private LibraryViewFactory _viewFactory;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void initializeClass()
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 239, 
				160, 91
			})]
			internal PreloadViewsJob(ViewsActionsFactory vaf, LibraryViewFactory lvf)
			{
				
				_factory = vaf;
				_viewFactory = lvf;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(93)]
			protected internal override void run()
			{
				_viewFactory.getViews();
			}
			
			[HideFromJava]
			static PreloadViewsJob()
			{
				SecondJob.__n3f1040d18b54b1c2cd1e4b5e();
			}
		}
		
		/// <summary>
		/// Admits a view unless it is flagged as a recent-items view.
		/// </summary>
		[EnclosingMethod(null, "filterRecentView", "(Lcom.daltedor.contentlibrary.LibraryView;)Lcom.daltedor.contentlibrary.LibraryView;")]
		[global::System.Runtime.CompilerServices.SpecialName]
		internal class NonRecentViewFilter : global::System.Object, LibraryViewFilter
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ViewsActionsFactory _factory;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 
				160, 147
			})]
			internal NonRecentViewFilter(ViewsActionsFactory vaf)
			{
				
				this._factory = vaf;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(149)]
			public virtual bool isFilteredIn(LibraryView view)
			{
				return JTextUtil.isFalse(view, "library.view.IsRecentItemsView");
			}
		}
		
		/// <summary>
		/// Creates change-view actions for one menu build and remembers whether any of them was
		/// marked selected.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		internal class ChangeViewActionFactory : global::System.Object
		{
			
			/// <summary>
			/// Only ever goes from false to true, because create ORs in each isSelected;
			/// intProvideActions makes a new factory per build, so the flag starts false each time.
			/// </summary>
			private bool _isAnyViewSelected;
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ViewsActionsFactory _owner;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(152)]
			internal ChangeViewActionFactory(ViewsActionsFactory vaf, ViewsActionsFactory.ChangeViewActionFactory vafcvaf)
				: this(vaf)
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 103, 161, 67
			})]
			public virtual IAction create(LibraryView view, LibraryView currentView, bool isViewModified)
			{
				bool isViewModifiedClosed = isViewModified;
				// An entry is selected only when the view is unmodified and sameViewAndTags
				// matches currentView with view. The conditional yields the same value as that
				// condition.
				return create(view, (!isViewModifiedClosed && SidebarModel.LibraryViewComparer.sameViewAndTags(currentView, null, view, null)) ? true : false, isViewModifiedClosed);
			}
			
			[LineNumberTable(156)]
			public virtual bool isAnyViewSelected()
			{
				return _isAnyViewSelected;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 101, 65, 69, 
				111, 114, 103, 124, 
				213, 248, 60
			})]
			public virtual IAction create(LibraryView view, bool isSelected, bool isViewModified)
			{
				bool isSelectedClosed = isSelected;
				bool isViewModifiedClosed = isViewModified;
				_isAnyViewSelected = (_isAnyViewSelected || isSelectedClosed);
				// A null view gets the ViewsNoView label, as for the first standard entry.
				global::System.String label = (view != null) ? view.getDisplayName() : SideBarMessages.ViewsNoView;
				if (isSelectedClosed && isViewModifiedClosed)
				{
					// Marks the selected view whose query was modified, e.g. "All Documents"
					// becomes "All Documents*"; unselected entries never get the mark.
					label = label + "*";
				}
				ChangeViewAction.initializeClass();
				// The label is passed through JTextUtil.escapeUI before display.
				ChangeViewAction changeViewAction = new ChangeViewAction(this, JTextUtil.escapeUI(label), 8, view, isSelectedClosed);
				// The action returned is the result of track, not changeViewAction itself.
				return changeViewAction.track(ActionInformation.ActionNames.ckn, ActionInformation.ActionType.clo, ActionInformation.ItemType.cmv, true);
			}
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(152)]
			internal static ViewsActionsFactory getOwner(ViewsActionsFactory.ChangeViewActionFactory vafcvaf)
			{
				return vafcvaf._owner;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(152)]
			private ChangeViewActionFactory(ViewsActionsFactory vaf)
			{
				
				_owner = vaf;
			}
			
			/// <summary>
			/// Menu entry for one view; its checked state is fixed when it is created, and running
			/// it switches the sidebar to that view.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[EnclosingMethod(null, "create", "(Lcom.daltedor.contentlibrary.LibraryView;ZZ)Lorg.eclipse.jface.action.IAction;")]
			internal class ChangeViewAction : TrackableAction
			{
				
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal ViewsActionsFactory.ChangeViewActionFactory _owner;
				
				[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
				private LibraryView _view;
				
				[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
				private bool _isSelected;
				
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::System.Runtime.CompilerServices.SpecialName]
				public static void initializeClass()
				{
				}
				
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[]
				{
					159, 142, 97, 68, 
					247, 160, 167
				})]
				internal ChangeViewAction(ViewsActionsFactory.ChangeViewActionFactory vafcvaf, global::System.String text, int style, LibraryView lv, bool isSelected)
					: base(text, style)
				{
					
					_owner = vafcvaf;
					_view = lv;
					_isSelected = isSelected;
				}
				
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(170)]
				protected internal override void trackedRun()
				{
					// Reaches the sidebar through the owning factory and then the outer
					// ViewsActionsFactory via their static accessors.
					ViewsActionsFactory.getSidebar(ViewsActionsFactory.ChangeViewActionFactory.getOwner(_owner)).getUserOperations().changeView(_view);
				}
				
				[LineNumberTable(171)]
				public override bool isChecked()
				{
					// Reports the selection computed when the entry was created, not the sidebar's
					// state at the time of asking.
					return _isSelected;
				}
				
				[HideFromJava]
				static ChangeViewAction()
				{
					TrackableAction.ClassInit();
				}
			}
		}
		
		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
