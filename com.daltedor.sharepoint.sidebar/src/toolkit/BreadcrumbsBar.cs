/*
 * Lays out a breadcrumb trail: a home drop-down button followed by a row of crumb labels, each
 * with an optional image and a separator arrow, all built from a Model. setModel schedules a
 * single redraw pass that disposes the old crumbs, rebuilds the home action and one CrumbPiece per
 * model entry, then calls update. update walks the crumbs from last to first, shortening text and
 * hiding crumbs that do not fit the width given by the ComputeWidth strategy. As IActionsProvider,
 * the bar gives the home drop-down the actions of hidden crumbs followed by those of the
 * additional providers, with separator indexes offset to match. Traverse listeners move focus
 * between crumbs by their index in _crumbs.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.ui.widgets;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;

using java.lang;
using java.util;
using java.util.logging;

using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

using IActionsProvider = com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public partial class BreadcrumbsBar : TightContainer, IActionsProvider
	{
	  // fields

		private static Logger Log;
		/// <summary>
		/// Scaled top and bottom margin of the crumb row. It is also added into the row's height
		/// hint.
		/// </summary>
		private static int CrumbsPadding;
		/// <summary>
		/// Scaled left margin between the home button and the first crumb. update subtracts it from
		/// the available width.
		/// </summary>
		private static int HomeSpacing;

		/// <summary>
		/// Composite with a RowLayout that holds every crumb's controls. getMainControl returns it,
		/// and each CrumbPiece is created inside it.
		/// </summary>
		private Composite _innerActionsParent;
		/// <summary>
		/// Home button. update subtracts its width before fitting the crumbs.
		/// </summary>
		private ClickableLabel _sitesDropDown;
		/// <summary>
		/// Action run by the home button. It is recreated on every model rebuild and disposed
		/// together with the bar.
		/// </summary>
		private DropMenuSingleButtonActionBase _sitesDropAction;
		private Model _crumbModel;
		/// <summary>
		/// CrumbPiece objects in model order. A crumb's position here is the index its
		/// CrumbTraverseListener uses.
		/// </summary>
		private java.util.List _crumbs;
		/// <summary>
		/// Strategy that gives the total width and relayouts after update. SubstructBrothers by
		/// default.
		/// </summary>
		private ComputeWidth _computeWidth;
		private Image _arrowImage;
		/// <summary>
		/// Number of crumbs that the last update hid. getSeparatorIndexes uses it as the starting
		/// offset, because hidden crumb actions come first in provideActions.
		/// </summary>
		private int _unseenCrumbsCount;
		/// <summary>
		/// Zero means unset. Only a nonzero count is passed on to the drop table.
		/// </summary>
		private int _visibleDropDownItems;
		/// <summary>
		/// Text height of the shell. Every crumb label is pinned to this height, and it is the base
		/// of the row's height hint.
		/// </summary>
		private int _crumbHeight;
		private IAction[] _actions;
		/// <summary>
		/// When non-null, replaces the model's additional providers in provideActions and
		/// getSeparatorIndexes.
		/// </summary>
		private IActionsProvider _overrideProvider;

	  // methods

		static BreadcrumbsBar()
		{
			Log = Logger.getLogger(typeof(BreadcrumbsBar).FullName);
			// Pixel values are passed through JUIUtil.scale, so spacing follows display scaling.
			CrumbsPadding = JUIUtil.scale(6);
			HomeSpacing = JUIUtil.scale(7);
		}

		public virtual Composite getMainControl()
		{
			return _innerActionsParent;
		}

		/// <summary>
		/// Only moves focus to the inner composite. Its InnerFocusListener then moves focus on,
		/// asynchronously, to the first visible enabled crumb.
		/// </summary>
		public virtual void setFocusToFirstCrumb()
		{
			_innerActionsParent.forceFocus();
		}

		/// <summary>
		/// Places the home button first, then the crumb composite that fills the remaining space. A
		/// resize of the parent triggers update, so the crumbs refit to the new width.
		/// </summary>
		public BreadcrumbsBar(Composite parent, int style) : base(parent, style, 2, false, 0, 0)
		{
			_crumbs = new ArrayList();
			JUIUtil.setCssClassName(this, "NavigationPanel");
			setRedrawOnLayout(SidebarConfiguration.UseFullRedrawMode.isTrue());
			_computeWidth = ComputeWidth.SubstructBrothers;
			parent.addListener(SWT.Resize, new ParentResizeListener(this));
			GridData data = new GridData(SWT.BEGINNING, SWT.CENTER, false, false);
			_sitesDropDown = new ClickableLabel(this);
			JUIUtil.setCssClassName(_sitesDropDown, "NavigationPanel");
			_sitesDropDown.addSelectionListener(new HomeSelectionListener(this));
			_sitesDropDown.addKeyListener(new HomeKeyListener(this));
			// Index -1 marks the home control for CrumbTraverseListener.
			addKeyboardNavigation(_sitesDropDown, -1);
			_sitesDropDown.setLayoutData(data);
			_innerActionsParent = new Composite(this, SWT.NONE);
			// Tab navigation is turned off here. Moves from crumb to crumb go through
			// CrumbTraverseListener instead.
			JUIUtil.enableTabNavigation(_innerActionsParent, false);
			_innerActionsParent.addFocusListener(new InnerFocusListener(this));
			JUIUtil.setAccessibleRole(_innerActionsParent, ACC.ROLE_TOOLBAR);
			RowLayout rowLayout = new RowLayout();
			rowLayout.center = true;
			rowLayout.marginLeft = HomeSpacing;
			rowLayout.marginRight = 0;
			rowLayout.marginTop = CrumbsPadding;
			rowLayout.marginBottom = CrumbsPadding;
			_innerActionsParent.setLayout(rowLayout);
			GridData gd = new GridData(SWT.FILL, SWT.CENTER, true, true);
			_crumbHeight = JUIUtil.getTextHeight(getShell());
			// For example, a text height of 16 with padding 6 gives a height hint of 28.
			gd.heightHint = _crumbHeight + rowLayout.marginTop + rowLayout.marginBottom;
			_innerActionsParent.setLayoutData(gd);
			_innerActionsParent.layout();
			_innerActionsParent.setBackground(JUIUtil.getCSSColor("breadcrumbs-background", null));
			// The arrow size comes from the text height. For example, a height of 15 gives
			// (15+1)/4 = 4 before scaling. The arrow points the other way in right-to-left mode.
			int scaled = JUIUtil.scale(((JUIUtil.getTextHeight(this) + 1) / 4));
			_arrowImage = new AccessibleArrowImage(getDisplay(), scaled, !Utils.IsRightToLeft()).createImage();
			// Ties the arrow image's lifetime to the bar, so the image is freed when the bar is
			// disposed.
			JUIUtil.ensureDisposed(this, _arrowImage);
			addDisposeListener(new BarDisposeListener(this));
		}

		public virtual void setHomeButtonToolTip(string tip)
		{
			_sitesDropDown.setToolTipText(tip);
		}

		/// <summary>
		/// Enables or disables each crumb label. The home button and the bar's own enabled state
		/// are not touched.
		/// </summary>
		public override void setEnabled(bool enable)
		{
			Iterator it = _crumbs.iterator();
			while (it.hasNext())
			{
				CrumbPiece c = (CrumbPiece)it.next();
				c.setEnabled(enable);
			}
		}

		/// <summary>
		/// Measures text with a GC on the shell while redraw is off, so hiding and shortening
		/// crumbs shows as one repaint. The finally block restores redraw and disposes the GC even
		/// if measuring throws.
		/// </summary>
		public override void update()
		{
			GC gc = new GC(getShell());
			try
			{
				setRedraw(false);
				update(gc);
			}
			finally
			{
				setRedraw(true);
				gc.dispose();
			}
		}

		/// <summary>
		/// Takes effect only when the home action is next rebuilt, which happens inside setModel.
		/// </summary>
		public virtual void setVisibleDropDownItems(int count)
		{
			_visibleDropDownItems = count;
		}

		/// <summary>
		/// The rebuild runs inside JUIUtil.singleRedraw, and the handler reads _crumbModel, so the
		/// model must not be null.
		/// </summary>
		public virtual void setModel(Model crumbsModel)
		{
			_crumbModel = crumbsModel;
			JUIUtil.singleRedraw(this, new CrumbsRedrawHandler(this));
		}

		/// <summary>
		/// Read on each provideActions and getSeparatorIndexes call. Passing null restores the
		/// model's providers.
		/// </summary>
		public virtual void setOverrideProvider(IActionsProvider prov)
		{
			_overrideProvider = prov;
		}

		public BreadcrumbsBar(Composite parent) : this(parent, 0)
		{
		}

		/// <summary>
		/// ctrlInd is -1 for the home button, otherwise the crumb's position in _crumbs.
		/// </summary>
		private void addKeyboardNavigation(Control thisCtrl, int ctrlInd)
		{
			thisCtrl.addTraverseListener(new CrumbTraverseListener(this, ctrlInd));
		}

		/// <summary>
		/// Restores the normal background. In high contrast, a Label's foreground is reset to its
		/// default by passing null.
		/// </summary>
		private static void disposeGradientBG(Control actCtl, Color bg, bool withImage)
		{
			actCtl.setBackground(bg);
			if (JUIUtil.isHighContrast() && actCtl is Label) actCtl.setForeground(null);
		}

		/// <summary>
		/// Walks from the last crumb backward, with i counting positions from the end starting at
		/// 1. The crumbs within getShortCrumbsCount of the end are shortened first. Example with
		/// 300 px available, spacing 3, no shortening, and crumb widths 90, 120, 100 from the end:
		/// 300-90 = 210 (shown), 210-120-3 = 87 (shown), 87-100-3 = -16 (hidden), so
		/// _unseenCrumbsCount becomes 1.
		/// </summary>
		private void update(GC gc)
		{
			GridLayout gl = (GridLayout)getLayout();
			RowLayout rl = (RowLayout)_innerActionsParent.getLayout();
			int spacing = rl.spacing;
			// Width left for crumbs: the strategy's width minus the home button, the grid's
			// horizontal spacing and the row's left margin.
			int availableWidth = _computeWidth.getWidth(this) - _sitesDropDown.getBounds().width - gl.horizontalSpacing - rl.marginLeft;
			int i = 0;
			_unseenCrumbsCount = 0;
			for (int crumbIdx = _crumbs.size() - 1; crumbIdx >= 0; crumbIdx += -1)
			{
				i += 1;
				CrumbPiece crumb = (CrumbPiece)_crumbs.get(crumbIdx);
				// The crumb measured first is the rightmost one, so it has no spacing in front of
				// it.
				int margin = (i <= 1) ? 0 : spacing;
				int width = availableWidth;
				if (i <= _crumbModel.getShortCrumbsCount())
				{
					// Only the last crumb is handed its predecessor, so that shortenText can leave
					// room for that crumb to show too.
					width = crumb.shortenText(gc, i, availableWidth - margin, (i == 1 && crumbIdx >= 1) ? (CrumbPiece)_crumbs.get(crumbIdx - 1) : null, spacing);
				}
				// The min keeps whichever is tighter: what shortenText reports is left, or the
				// running width minus this crumb's measured size.
				availableWidth = Math.min(width, availableWidth - crumb.computeWidth(spacing) - margin);
				// i == 1 keeps the last crumb shown even when it overflows.
				bool visible = availableWidth >= 0 || i == 1;
				crumb.setVisible(visible);
				if (!visible) _unseenCrumbsCount += 1;
			}
			_computeWidth.relayout(this);
		}

		/// <summary>
		/// An override provider replaces the whole list with a one-element array.
		/// </summary>
		private IActionsProvider[] getAdditionalActions()
		{
			return _overrideProvider == null? _crumbModel.getAdditionalActions() : (IActionsProvider[])JColl.capture(new IActionsProvider[]{_overrideProvider});
		}

		/// <summary>
		/// Collects the actions of crumbs whose layout data is excluded, which setVisible sets for
		/// hidden crumbs. The list is then reversed, so it runs from the deepest hidden crumb back
		/// to the first crumb.
		/// </summary>
		private java.util.List computeUnseenActions()
		{
			ArrayList unseenCrumbActions = new ArrayList();
			Iterator it = _crumbs.iterator();
			while (it.hasNext())
			{
				CrumbPiece crumb = (CrumbPiece)it.next();
				if (((RowData)crumb.label.getLayoutData()).exclude)
				{
					unseenCrumbActions.add(crumb.actionInfo.action);
				}
			}
			Collections.reverse(unseenCrumbActions);
			return unseenCrumbActions;
		}

		/// <summary>
		/// A non-clickable crumb gets no style. A clickable one gets the link or clickable style,
		/// chosen by the branding flag.
		/// </summary>
		private static CrumbStyle getCrumbStyle(bool isClickable)
		{
			if (!isClickable)
			{
				return CrumbStyle.CrumbNone;
			}
			return !BrandingProvider.UseLinkStyleCrumbs.isTrue() ? CrumbStyle.CrumbClickable : CrumbStyle.CrumbLink;
		}

		/// <summary>
		/// Resets first, then sets the hot background from CSS, falling back to a system color
		/// chosen by high-contrast mode. In high contrast, label text also switches to the
		/// selection text color.
		/// </summary>
		private static void drawGradientBG(Control actCtl, Color bg, bool withImage)
		{
			disposeGradientBG(actCtl, bg, withImage);
			Color c = JUIUtil.getCSSColor("breadcrumbs-hot-background", JUIUtil.getSystemColor(JUIUtil.isHighContrast() ? 26 : 22));
			actCtl.setBackground(c);
			if (JUIUtil.isHighContrast() && actCtl is Label) actCtl.setForeground(JUIUtil.getSystemColor(SWT.COLOR_LIST_SELECTION_TEXT));
		}

		/// <summary>
		/// Disposes each piece's controls before emptying the list, so no stale labels stay in the
		/// row.
		/// </summary>
		private void clear()
		{
			Iterator it = _crumbs.iterator();
			while (it.hasNext())
			{
				CrumbPiece cp = (CrumbPiece)it.next();
				JUIUtil.safeDispose(cp);
			}
			_crumbs.clear();
		}

		/// <summary>
		/// Disposes the previous action first. Both action kinds receive this bar as their
		/// provider, so their items come from provideActions.
		/// </summary>
		private void updateHomeButton()
		{
			JUIUtil.safeDispose(_sitesDropAction);
			if (BrandingProvider.DontHaveSiteHomeSite.isFalse())
			{
				_sitesDropAction = new DropTableSingleButtonAction(0, _crumbModel.getHomeMenuStyle(), this);
				// A count of zero leaves the drop table at its own default.
				if (_visibleDropDownItems != 0)
				{
					((DropTableSingleButtonAction)_sitesDropAction).setVisibleItemsCount(_visibleDropDownItems);
				}
				((DropTableSingleButtonAction)_sitesDropAction).setUseParentWidth(true);
			}
			else
			{
				_sitesDropAction = new DropMenuSingleButtonAction(0, _crumbModel.getHomeMenuStyle(), this);
			}
			// Guards against setting images and the width hint on a home label that is already
			// disposed.
			if (!_sitesDropDown.isDisposed())
			{
				_sitesDropDown.setHoverImage(FabricImages.NavigationPeoplePickerSelectorDropdownHover.getImage());
				_sitesDropDown.setImage(FabricImages.NavigationPeoplePickerSelectorDropdown.getImage());
				((GridData)_sitesDropDown.getLayoutData()).widthHint = _sitesDropDown.getImage().getBounds().width;
			}
		}

		/// <summary>
		/// Tries crumbs in order and stops at the first one that is visible, enabled and accepts
		/// focus, which skips hidden leading crumbs. If none qualifies, focus stays where it is.
		/// </summary>
		public virtual void setFocusToFirstCrumbInternal()
		{
			for (int i = 0; i < _crumbs.size(); i++)
			{
				Control thisCtrl = (i >= _crumbs.size())? null : ((CrumbPiece)_crumbs.get(i)).label;
				if (thisCtrl != null && thisCtrl.getVisible() && thisCtrl.isEnabled() && thisCtrl.forceFocus())
				{
					break;
				}
			}
		}

		/// <summary>
		/// Takes effect on the next update.
		/// </summary>
		public virtual void setComputeWidth(ComputeWidth computeWidth)
		{
			_computeWidth = computeWidth;
		}

		private int getMargins(RowLayout l)
		{
			return 0;
		}

		public virtual Model getModel()
		{
			return _crumbModel;
		}

		/// <summary>
		/// Offsets each provider's separators by the number of items before its block, and adds a
		/// separator just before a non-empty block when items precede it. Example: 2 unseen crumbs,
		/// provider A with 3 actions and separators [1], provider B with 2 actions: the result is
		/// [1, 3, 4].
		/// </summary>
		public virtual Integer[] getSeparatorIndexes()
		{
			ArrayList list = new ArrayList();
			int startPoint = _unseenCrumbsCount;
			IActionsProvider[] setProvider = getAdditionalActions();
			foreach (IActionsProvider p in setProvider)
			{
				int actionCount = p.provideActions().Length;
				if ((actionCount > 0) && (startPoint > 0))
				{
					list.add(Integer.valueOf(startPoint - 1));
				}
				foreach (Integer separatorIndex in p.getSeparatorIndexes())
				{
					list.add(Integer.valueOf(separatorIndex.intValue() + startPoint));
				}
				startPoint += actionCount;
			}
			return (Integer[])list.toArray(new Integer[list.size()]);
		}

		/// <summary>
		/// Hidden crumb actions come first, then each provider's actions in order. This is the same
		/// order getSeparatorIndexes assumes when it counts provideActions().Length.
		/// </summary>
		public virtual IAction[] provideActions()
		{
			java.util.List unseenActions = computeUnseenActions();
			foreach (IActionsProvider p in getAdditionalActions())
			{
				JColl.addAll(unseenActions, p.provideActions());
			}
			return (IAction[])unseenActions.toArray(new IAction[0]);
		}

		public virtual IAction[] getActions()
		{
			return _actions;
		}

	  // nested types

		private class ParentResizeListener : Object, Listener
		{
			// fields

			internal BreadcrumbsBar _bar;

			// methods

			internal ParentResizeListener(BreadcrumbsBar bb)
			{
				_bar = bb;
			}

			/// <summary>
			/// Refits the crumbs on every resize of the parent.
			/// </summary>
			public virtual void handleEvent(Event e)
			{
				_bar.update();
			}
		}

		private class HomeSelectionListener : SelectionAdapter
		{
			// fields

			internal BreadcrumbsBar _bar;

			// methods

			internal HomeSelectionListener(BreadcrumbsBar bb)
			{
				_bar = bb;
			}

			/// <summary>
			/// Repackages the click into a plain Event carrying the widget and coordinates, which
			/// runWithEvent takes.
			/// </summary>
			public override void widgetSelected(SelectionEvent e)
			{
				Event e1 = new Event();
				e1.widget = e.widget;
				e1.x = e.x;
				e1.y = e.y;
				_bar._sitesDropAction.runWithEvent(e1);
			}
		}

		private class HomeKeyListener : KeyAdapter
		{
			// fields

			internal BreadcrumbsBar _bar;

			// methods

			internal HomeKeyListener(BreadcrumbsBar bb)
			{
				_bar = bb;
			}

			public override void keyReleased(KeyEvent e)
			{
				// Up and down arrows on the home button open its drop-down by simulating a click
				// at its location.
				if (e.keyCode == SWT.ARROW_DOWN || e.keyCode == SWT.ARROW_UP) _bar._sitesDropDown.click(_bar._sitesDropDown.getLocation());
			}
		}

		private class InnerFocusListener : Object, FocusListener
		{
			// fields
			internal BreadcrumbsBar _bar;

			// methods

			internal InnerFocusListener(BreadcrumbsBar bb)
			{
				_bar = bb;
			}

			public virtual void focusLost(FocusEvent e)
			{
			}

			public virtual void focusGained(FocusEvent e)
			{
				// Deferred with asyncExec, so focus is moved after the current focus event has
				// been handled.
				JUIUtil.asyncExec(new FocusFirstCrumbTask(this));
			}

			private class FocusFirstCrumbTask : Object, Runnable
			{
				// fields
				internal InnerFocusListener _listener;

				// methods

				internal FocusFirstCrumbTask(InnerFocusListener listener)
				{
					_listener = listener;
				}

				public virtual void run()
				{
					// Notifies accessibility clients before focus is moved onto a crumb.
					_listener._bar._innerActionsParent.getAccessible().selectionChanged();
					_listener._bar.setFocusToFirstCrumbInternal();
				}
			}
		}

		private class BarDisposeListener : Object, DisposeListener
		{
			// fields

			internal BreadcrumbsBar _bar;

			// methods

			internal BarDisposeListener(BreadcrumbsBar bb)
			{
				_bar = bb;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				// Only the home drop action is disposed here. The crumb controls are children of
				// the bar.
				JUIUtil.safeDispose(_bar._sitesDropAction);
			}
		}

		private class CrumbTraverseListener : Object, TraverseListener
		{
			// fields

			internal BreadcrumbsBar _bar;
			private int _index;

			// methods

			internal CrumbTraverseListener(BreadcrumbsBar bb, int i)
			{
				_bar = bb;
				_index = i;
			}

			/// <summary>
			/// On the home button, Tab-next jumps into the crumbs and cancels the default
			/// traversal. On a crumb, the arrow keys step to the next or previous usable crumb. For
			/// Tab-previous, ind 0 with inc -1 makes the loop start at -1 and not run, so the
			/// default traversal proceeds.
			/// </summary>
			public virtual void keyTraversed(TraverseEvent e)
			{
				bool isHome = _index == -1;
				if (isHome)
				{
					if (e.detail == SWT.TRAVERSE_TAB_NEXT)
					{
						_bar.setFocusToFirstCrumb();
						e.doit = false;
					}
				}
				else
				{
					int inc = 1;
					int ind = _index;
					switch (e.detail)
					{
					case SWT.TRAVERSE_TAB_PREVIOUS:
					{
						ind = 0;
						inc = -1;
						break;
					}
					case SWT.TRAVERSE_ARROW_PREVIOUS:
					{
						inc = -1;
						break;
					}
					case SWT.TRAVERSE_ARROW_NEXT:
						break;
					default:
						// Any other traversal detail keeps SWT's default handling.
						return;
					}
					// Skips hidden, disabled or unfocusable crumbs. Example: at index 1,
					// arrow-next tries 2, then 3 if 2 is hidden. Running off either end leaves
					// e.doit true.
					for (int i = ind + inc; i >= 0 && i < _bar._crumbs.size(); i += inc)
					{
						Control thisCtrl = (i >= 0 && i < _bar._crumbs.size())? ((CrumbPiece)_bar._crumbs.get(i)).label : null;
						if (thisCtrl != null && thisCtrl.getVisible() && thisCtrl.isEnabled() && thisCtrl.forceFocus())
						{
							// Stops SWT's own traversal once focus has been moved here.
							e.doit = false;
							break;
						}
					}
				}
			}
		}

		private class CrumbsRedrawHandler : Object, IOnSingleRedraw
		{
			// fields

			internal BreadcrumbsBar _bar;

			// methods

			internal CrumbsRedrawHandler(BreadcrumbsBar bb)
			{
				_bar = bb;
			}

			/// <summary>
			/// Rebuild order: clear the old pieces, rebuild the home action, then create one piece
			/// per model entry and refit with update. The last entry gets no arrow. Under
			/// no-home-site branding it is also made non-clickable, which changes the model's own
			/// info object. Each piece's navigation index is its position in _crumbs.
			/// </summary>
			public virtual void onSetRedraw(Control ctrl)
			{
				_bar.clear();
				_bar.updateHomeButton();
				CrumbActionInfo[] crumbs = _bar._crumbModel.getCrumbActions();
				for (int j = 0; j < crumbs.Length; j++)
				{
					CrumbActionInfo info = crumbs[j];
					if (BrandingProvider.DontHaveSiteHomeSite.isTrue() && j == crumbs.Length - 1)
					{
						info.crumbStyle = CrumbStyle.CrumbNone;
					}
					// Pieces are only created while the crumb composite is still alive.
					if (JUIUtil.notDisposed(_bar.getMainControl()))
					{
						// Every crumb except the last gets the separator arrow.
						CrumbPiece createdCrumb = new CrumbPiece(_bar.getMainControl(), info, ((j >= crumbs.Length - 1)? null : _bar._arrowImage), _bar._crumbHeight);
						if (createdCrumb.label != null) _bar.getMainControl().getAccessible().addRelation(12, createdCrumb.label.getAccessible());
						_bar._crumbs.add(createdCrumb);
						_bar.addKeyboardNavigation(createdCrumb.label, _bar._crumbs.size() - 1);
					}
				}
				_bar.update();
			}
		}

	  // abstract nested types

		[System.Serializable]
		public abstract class ComputeWidth : Enum
		{
			// fields
			public static readonly ComputeWidth UseParentBounds = new UseParentBoundsWidth("UseParentBounds", 0);
			/// <summary>
			/// Default strategy set by the constructor.
			/// </summary>
			public static readonly ComputeWidth SubstructBrothers = new SubstructBrothersWidth("SubstructBrothers", 1);
			private static readonly ComputeWidth[] _values = { UseParentBounds, SubstructBrothers };

			// methods
			public abstract int getWidth(Control c);
			/// <summary>
			/// Called at the end of update so that visibility changes take effect.
			/// </summary>
			public abstract void relayout(Composite c);

			public static ComputeWidth[] values()
			{
				// Returns a copy, so callers cannot change the shared array.
				return (ComputeWidth[])_values.Clone();
			}

			public static ComputeWidth valueOf(string str)
			{
			    // Lookup by constant name. Java's Enum.valueOf throws on an unknown name.
			    return (ComputeWidth)Enum.valueOf(ikvm.@internal.ClassLiteral<ComputeWidth>.Value, str);
			}

			private ComputeWidth(string str, int i) : base(str, i)
			{
			}

			[System.Serializable]
			private class UseParentBoundsWidth : ComputeWidth
			{
				// setups

				internal UseParentBoundsWidth(string str, int i) : base(str, i)
				{
				}

				// methods

				public override int getWidth(Control control)
				{
					// The parent's width minus the border on both sides. For example, 500 with
					// border 1 gives 498.
					return control.getParent().getBounds().width - 2 * control.getBorderWidth();
				}

				public override void relayout(Composite control)
				{
					// Lays out the bar and all of its descendants.
					control.layout(true, true);
				}
			}

			[System.Serializable]
			private class SubstructBrothersWidth : ComputeWidth
			{
				// setups

				internal SubstructBrothersWidth(string str, int i) : base(str, i)
				{
				}

				// methods

				public override int getWidth(Control control)
				{
					// The parent's width minus its layout margin, minus each other visible
					// sibling's width plus 3. Example: 600 - 10 - (100+3) - (50+3) = 434.
					Composite parent = control.getParent();
					int width = parent.getBounds().width - JUIUtil.getHorizontalMargin(parent.getLayout());
					foreach (Control brother in parent.getChildren())
					{
						if (brother != control && brother.getVisible())
						{
							width -= brother.getBounds().width + 3;
						}
					}
					return width;
				}

				public override void relayout(Composite control)
				{
					// Lays out the parent, since sibling widths decide how much room the bar has.
					control.getParent().layout(true, true);
				}
			}
		}

	  // types

		public interface Model
		{
		  // methods

			CrumbActionInfo[] getCrumbActions();

			/// <summary>
			/// How many crumbs, counted from the end, update passes through shortenText.
			/// </summary>
			int getShortCrumbsCount();

			Image getHomeImage(int i);

			/// <summary>
			/// Passed to the home drop action's constructor.
			/// </summary>
			int getHomeMenuStyle();

			/// <summary>
			/// Used unless an override provider is set.
			/// </summary>
			IActionsProvider[] getAdditionalActions();
		}

		public class CrumbActionInfo : Object
		{
		  // fields

			private IAction _action;
			/// <summary>
			/// CrumbNone yields a plain Label, and any other style a clickable HoverLabel.
			/// onSetRedraw may overwrite it for the last crumb.
			/// </summary>
			public CrumbStyle crumbStyle;
			/// <summary>
			/// When non-null, used instead of the parent's background.
			/// </summary>
			public Color backgroundColor;
			public Image image;
			/// <summary>
			/// Set as the image's tooltip when it has text.
			/// </summary>
			public string imageAltText;

		  // constructors

			public CrumbActionInfo(IAction action, CrumbStyle crumbStyle, Image image)
			{
				_action = action;
				this.crumbStyle = crumbStyle;
				this.image = image;
			}

			/// <summary>
			/// Hook called with the crumb's label right after it is created. It does nothing here.
			/// </summary>
			public virtual void onActionCreated(Control c)
			{
			}

			public CrumbActionInfo(IAction action, CrumbStyle crumbStyle) : this(action, crumbStyle, null)
			{
			}

			/// <summary>A clickable crumb gets the branding's link or clickable style, others none.</summary>
			public CrumbActionInfo(IAction action, bool isClickable) : this(action, getCrumbStyle(isClickable), null)
			{
			}

			public CrumbActionInfo(IAction action, bool isClickable, Image image) : this(action, getCrumbStyle(isClickable), image)
			{
			}

			/// <summary>The crumb's action, under the name some models read it by.</summary>
			public IAction mAction => _action;

		  // properties

			public IAction action
			{
				get
				{
					return _action;
				}
				private set
				{
					_action = value;
				}
			}
		}

		internal partial class CrumbPiece : DisposableBase
		{
		  // fields

			private static int MinCrumbLen;
			/// <summary>
			/// Divisor for how much of the remaining width a crumb may reserve for the crumb before
			/// it.
			/// </summary>
			private const int NextCrumbFactor = 4;

			private Label _image;
			private Label _arrow;
			/// <summary>
			/// A HoverLabel for clickable styles, otherwise a plain Label.
			/// </summary>
			public Control label;
			public CrumbActionInfo actionInfo;

		  // methods

			public virtual void setEnabled(bool enable)
			{
				label.setEnabled(enable);
			}

			/// <summary>
			/// Returns the width still free after this crumb, or -1 when there is too little room.
			/// Reserving for next, with average char width 7: minNextCrumbLen = 8*5 = 40. With
			/// next's images at 10 and spacing 3, the minimum is 53. At width 400, (400-40)/4 = 90
			/// &gt; 53, so up to next's full width is reserved, capped at 90.
			/// </summary>
			public virtual int shortenText(GC gc, int actCnt, int availableWidth, CrumbPiece next, int spacing)
			{
				IAction a = actionInfo.action;
				int width = availableWidth - getImagesWidth(spacing);
				gc.setFont(label.getFont());
				int averageCharWidth = gc.getFontMetrics().getAverageCharWidth();
				if (next != null)
				{
					int minNextCrumbLen = (averageCharWidth + 1) * MinCrumbLen;
					int minNextCrumbWidth = next.getImagesWidth(spacing) + minNextCrumbLen + spacing;
					if (width >= minNextCrumbLen + minNextCrumbWidth)
					{
						int factorWidth = (width - minNextCrumbLen) / NextCrumbFactor;
						if (factorWidth > minNextCrumbWidth)
						{
							minNextCrumbWidth = next.getImagesWidth(spacing) + spacing + gc.textExtent(next.actionInfo.action.getText()).x;
							minNextCrumbWidth = Math.min(factorWidth, minNextCrumbWidth);
						}
						width -= minNextCrumbWidth;
					}
				}
				else
				{
					// With no predecessor to reserve for, fewer than MinCrumbLen average
					// characters of room means this crumb keeps its default 30-character text and
					// reports no space left.
					if (width < averageCharWidth * MinCrumbLen)
					{
						setText(a.getText(), 30);
						return -1;
					}
				}
				string text = a.getText();
				// Text is capped at 65 characters before measuring.
				int maxLength = Math.min(text.Length, 65);
				int len = maxLength;
				int size = gc.textExtent(JTextUtil.shorten(text, len)).x;
				if (size > width)
				{
					// Starts from an estimate: maxLength minus the overflow in average characters,
					// plus 1. Example: 40 characters, 300 px wide in 230 px, average 7 gives
					// 40-10+1 = 31. It scans up until the text no longer fits, then down to the
					// longest length that fits, possibly 0.
					for (len = Math.max(0, maxLength - ((averageCharWidth == -1)? -(size - width) : ((size - width) / averageCharWidth))) + 1; len < maxLength; len++)
					{
						if (gc.textExtent(JTextUtil.shorten(text, len)).x > width) break;
					}
					for (len += -1; len > 0; len += -1)
					{
						if (gc.textExtent(JTextUtil.shorten(text, len)).x <= width) break;
					}
				}
				setText(text, len);
				// Example: available 400, no images, text measuring 200 within the allowed width
				// gives 400-200 = 200 left.
				return availableWidth - Math.min(width, size) - getImagesWidth(spacing);
			}

			public virtual int computeWidth(int spacing)
			{
				// Measured after any setText, so it reflects the shortened text.
				return getImagesWidth(spacing) + label.computeSize(SWT.DEFAULT, SWT.DEFAULT).x;
			}

			public virtual void setVisible(bool visible)
			{
				// All three controls are hidden and excluded, so a hidden crumb takes no row
				// space. computeUnseenActions reads the exclude flag.
				if (_image != null) JUIUtil.setVisibleAndExclude(_image, visible);
				if (_arrow != null) JUIUtil.setVisibleAndExclude(_arrow, visible);
				JUIUtil.setVisibleAndExclude(label, visible);
			}

			public CrumbPiece(Composite parent, CrumbActionInfo actInfo, Image arrowImage, int height)
			{
				actionInfo = actInfo;
				IAction action = actionInfo.action;
				int hasImage = ((actionInfo.image == null)? 0 : 1);
				if (hasImage != 0)
				{
					_image = createImage(parent, actionInfo.image);
					if (JTextUtil.hasText(actionInfo.imageAltText)) _image.setToolTipText(actionInfo.imageAltText);
				}
				Color bg = parent.getBackground();
				if (!actionInfo.crumbStyle.equals(CrumbStyle.CrumbNone))
				{
					ClickableLabel cl = new HoverLabel(this, parent, SWT.CENTER | SWT.VERTICAL, 0, false, bg, hasImage != 0);
					// Keeps the clickable label at the fixed crumb height.
					cl.addListener(SWT.Resize, new CrumbResizeListener(this, cl, height));
					// Restores the background when the label is disposed.
					cl.addDisposeListener(new CrumbDisposeListener(this, cl, bg, hasImage != 0));
					setLabelFont(cl, actionInfo, false);
					// Takes the parent's foreground only when there is a home site.
					if (BrandingProvider.DontHaveSiteHomeSite.isFalse()) cl.setForeground(parent.getForeground());
					cl.addSelectionListener(new CrumbSelectionListener(this, action));
					label = cl;
					cl.pack();
				}
				else
				{
					label = new Label(parent, SWT.NONE);
				}
				actionInfo.onActionCreated(label);
				// The initial text is capped at 30 characters. update may shorten it further.
				setText(action.getText(), 30);
				// The tooltip falls back to the action's text when there is no tooltip.
				if (JTextUtil.notEmpty(action.getToolTipText()))
				{
					label.setToolTipText(JTextUtil.escapeUI(action.getToolTipText()));
				}
				else
				{
					label.setToolTipText(JTextUtil.escapeUI(action.getText()));
				}
				// RowData is required, since computeUnseenActions casts the layout data to it.
				label.setLayoutData(new RowData());
				JUIUtil.setAccessibleRole(label, ACC.ROLE_TOOLBAR);
				if (label is Label) label.getAccessible().addRelation(11, parent.getAccessible());
				if (actionInfo.backgroundColor != null)
				{
					label.setBackground(actionInfo.backgroundColor);
				}
				else
				{
					label.setBackground(bg);
				}
				JUIUtil.setCssClassName(label, "NavigationPanel");
				// Created after the label, so the arrow follows it in the row.
				if (arrowImage != null) _arrow = createImage(parent, arrowImage);
			}

			private Label createImage(Composite parent, Image img)
			{
				Label image = new Label(parent, SWT.CENTER);
				image.setImage(img);
				image.setLayoutData(new RowData());
				JUIUtil.setCssClassName(image, "NavigationPanel");
				return image;
			}

			private void setLabelFont(Label l, CrumbActionInfo actionInfo, bool bold)
			{
				// The link style sets the font's link flag. Bold is always false at this call.
				l.setFont(JUIUtil.createFont(l, bold, actionInfo.crumbStyle.equals(CrumbStyle.CrumbLink)));
			}

			/// <summary>
			/// Text is unescaped before shortening, so the shortened result is what gets displayed.
			/// </summary>
			private void setText(string txt, int maxLength)
			{
				JUIUtil.setText(label, JTextUtil.shorten(JTextUtil.unescapeUI(txt), maxLength));
			}

			private int getImagesWidth(int spacing)
			{
				// Each present image adds its width plus one spacing. Example: arrow 8, image 16,
				// spacing 3 gives 11 + 19 = 30.
				int width = (_arrow == null)? 0 : _arrow.getImage().getBounds().width + spacing;
				if (_image != null)
				{
					width += spacing + _image.getImage().getBounds().width;
				}
				return width;
			}

			public virtual Accessible getAccessible()
			{
				if (label != null)
				{
					return label.getAccessible();
				}
				return null;
			}

			public virtual bool gotFocus()
			{
				// True only when the label exists and currently holds focus.
				if (label != null && label.isFocusControl()) return true; else return false;
			}

		  // methods

			protected internal override void disposeInternal()
			{
				// Disposes all three controls of the piece.
				JUIUtil.safeDispose(_arrow);
				JUIUtil.safeDispose(label);
				JUIUtil.safeDispose(_image);
			}

			private partial class HoverLabel : ClickableLabel
			{
				// fields

				internal CrumbPiece _piece;
				private Color _background;
				private bool _withImage;

				internal HoverLabel(CrumbPiece piece, Composite parent, int style, int ancestryClickLevel, bool isTabStop, Color background, bool withImage)
					: base(parent, style, ancestryClickLevel, isTabStop)
				{
					_piece = piece;
					_background = background;
					_withImage = withImage;
				}

				// methods

				protected internal override void onHoverStart()
				{
					// Hover shading is applied only when there is a home site.
					if (BrandingProvider.DontHaveSiteHomeSite.isFalse()) BreadcrumbsBar.drawGradientBG(this, _background, _withImage);
				}

				protected internal override void onHoverEnd()
				{
					if (BrandingProvider.DontHaveSiteHomeSite.isFalse()) BreadcrumbsBar.disposeGradientBG(this, _background, _withImage);
				}
			}

			private class CrumbResizeListener : Object, Listener
			{
				// fields

				internal CrumbPiece _piece;
				private ClickableLabel _label;
				private int _height;

				// methods

				internal CrumbResizeListener(CrumbPiece bbcp, ClickableLabel cl, int i)
				{
					_piece = bbcp;
					_label = cl;
					_height = i;
				}

				public virtual void handleEvent(Event e)
				{
					// Width is computed for the fixed height, then the height is forced back to
					// _height.
					Point size = _label.computeSize(SWT.DEFAULT, _height, false);
					_label.setSize(size.x, _height);
				}
			}

			private class CrumbDisposeListener : Object, DisposeListener
			{
				// fields

				internal CrumbPiece _piece;
				private ClickableLabel _label;
				private Color _background;
				private bool _withImage;

				// methods

				internal CrumbDisposeListener(CrumbPiece bbcp, ClickableLabel cl, Color c, bool b)
				{
					_piece = bbcp;
					_label = cl;
					_background = c;
					_withImage = b;
				}

				public virtual void widgetDisposed(DisposeEvent e)
				{
					// Restores the background that was passed in at creation.
					BreadcrumbsBar.disposeGradientBG(_label, _background, _withImage);
				}
			}

			private class CrumbSelectionListener : SelectionAdapter
			{
				// fields

				internal CrumbPiece _piece;
				private IAction _action;

				// methods

				internal CrumbSelectionListener(CrumbPiece bbcp, IAction ia)
				{
					_piece = bbcp;
					_action = ia;
				}

				public override void widgetSelected(SelectionEvent e)
				{
					// A click runs the crumb's action directly.
					_action.run();
				}
			}

		  // static fields

			static CrumbPiece()
			{
				// Evaluates to 5.
				MinCrumbLen = 2 + "...".Length;
			}
		}

		[System.Serializable]
		public sealed class CrumbStyle : Enum
		{
			// fields
			public static readonly CrumbStyle CrumbNone = new CrumbStyle("CrumbNone", 0);
			public static readonly CrumbStyle CrumbLink = new CrumbStyle("CrumbLink", 1);
			public static readonly CrumbStyle CrumbClickable = new CrumbStyle("CrumbClickable", 2);
			private static readonly CrumbStyle[] _values = { CrumbNone, CrumbLink, CrumbClickable };

			public static CrumbStyle[] values()
			{
				// Returns a copy, so callers cannot change the shared array.
				return (CrumbStyle[])_values.Clone();
			}

			public static CrumbStyle valueOf(string str)
			{
			    return (CrumbStyle)Enum.valueOf(ikvm.@internal.ClassLiteral<CrumbStyle>.Value, str);
			}

			private CrumbStyle(string str, int i) : base(str, i)
			{
			}
		}
	}
}
