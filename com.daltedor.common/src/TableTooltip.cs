/*
 * Shows a custom pop-up tooltip for items of an SWT control, with an optional clickable link below
 * the text. A HoverListener asks the adapter which item is under the mouse. When that item
 * changes, it pulls text and link from the subclass's getTooltipText and getTooltipLink and pushes
 * them into the adapter. ControlTableTooltipAdapter stores them in a shared CustomTooltipData and
 * switches its CustomTooltip on or off. The CustomTooltip takes a clone of that data when it
 * decides to open and builds the pop-up from it, while a focus-out anywhere on the display records
 * a cancel time that hides a pop-up about to show.
 */
using java.lang;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common.jface;


namespace com.daltedor.common
{
	public abstract class TableTooltip : Object
	{
		private TableToolTipAdapder _adapter;
		/// <summary>
		/// Upper bound, in unscaled pixels, for the label width; createToolTipContentArea scales
		/// it, and longer text wraps.
		/// </summary>
		private const int MaxWidth = 700;

		/// <summary>
		/// Called only when the hovered item changes; returning null switches the tooltip off
		/// through setToolTipText.
		/// </summary>
		protected internal abstract string getTooltipText(Item item, Point point);

		internal static TableToolTipAdapder accessAdapter(TableTooltip tt)
		{
			return tt._adapter;
		}

		/// <summary>
		/// The default gives no link; an override adds a Link row to the pop-up that runs the
		/// returned action.
		/// </summary>
		protected internal virtual RunnableWithText getTooltipLink(Item item, Point pt)
		{
			return null;
		}


		public TableTooltip(TableToolTipAdapder adapter)
		{
			_adapter = adapter;
			// One-element array shared with the listener, holding the item the tooltip was last
			// set for.
			Item[] item = new Item[1];
			Listener l = new HoverListener(this, item);
			// Also listening to MouseEnter resets the last item, so re-entering the control shows
			// the tooltip again even over the same item.
			adapter.addListener(SWT.MouseHover, l);
			adapter.addListener(SWT.MouseEnter, l);
		}

		internal class HoverListener : Object, Listener
		{
			internal TableTooltip owner;

			private Item[] lastItem;

			internal HoverListener(TableTooltip tt, Item[] iarr)
			{
				owner = tt;
				lastItem = iarr;
			}

			public virtual void handleEvent(Event e)
			{
				var point = new Point(e.x, e.y);
				switch (e.type)
				{
					case SWT.MouseEnter:
					case SWT.MouseExit:
						accessAdapter(owner).setToolTipText(null);
						lastItem[0] = null;
						break;
					case SWT.MouseHover:
						{
							// A tooltip is offered only when the focused window and the control
							// share a top-level window; otherwise it is cleared.
							if (JTextUtil.notEquals(JUIUtil.getTopLevelWindow(accessAdapter(owner).getHandle()),
								JUIUtil.getTopLevelWindow(new LONG(OS.GetFocus()))))
							{
								accessAdapter(owner).setToolTipText(null);
								lastItem[0] = null;
							}
							else
							{
								Item item = accessAdapter(owner).getItem(new Point(e.x, e.y));
								if (item == null)
								{
									accessAdapter(owner).setToolTipText(null);
									lastItem[0] = null;
								}
								else if (item != lastItem[0])
								{
									// Reached only for a new item; hovering again over the same
									// item leaves the current text and link untouched.
									lastItem[0] = item;
									accessAdapter(owner).setToolTipText(owner.getTooltipText(item, point));
									accessAdapter(owner).setTooltipLink(owner.getTooltipLink(item, point));
								}
							}

							break;
						}
				}
			}
		}

		public abstract class ControlTableTooltipAdapter : Object, TableToolTipAdapder
		{
			public abstract Item getItem(Point point);

			/// <summary>
			/// Only records the cancel time; HideTooltipListener then hides a pop-up that shows
			/// within the popup delay.
			/// </summary>
			public virtual void hide()
			{
				customTooltip.cancelTooltip();
			}

			public ControlTableTooltipAdapter(Control ctrl)
			{
				_data = new CustomTooltipData();
				_ctrl = ctrl;
				_customToolTip = new CustomTooltip(ctrl, this);
				Listener focusOutListener = new FocusOutListener(this);
				Display display = ctrl.getDisplay();
				// The filter is on the whole display, so focus leaving any control cancels; the
				// dispose listener removes it again.
				display.addFilter(SWT.FocusOut, focusOutListener);
				_ctrl.addDisposeListener(new ControlDisposeListener(this, display, focusOutListener));
			}

			public virtual void addListener(int eventType, Listener listener)
			{
				_ctrl.addListener(eventType, listener);
			}

			public virtual LONG getHandle()
			{
				return new LONG(_ctrl.handle);
			}

			public virtual void setToolTipText(string text)
			{
				// Resets the delay to 1000 ms on each call and clears the control's native tooltip
				// so only the custom pop-up appears.
				_customToolTip.setPopupDelay(1000);
				_ctrl.setToolTipText(null);
				_data.text = text;
				if (_data.text == null)
				{
					_customToolTip.deactivate();
				}
				else
				{
					_customToolTip.activate();
				}
			}

			public virtual void setTooltipLink(RunnableWithText tooltipLink)
			{
				_data.tooltipLink = tooltipLink;
			}

			public virtual CustomTooltipData getToolTipData(Event @event)
			{
				// Returns a clone of the shared data rather than the instance the setters write
				// to.
				return (CustomTooltipData) _data.clone();
			}

			private readonly Control _ctrl;

			internal CustomTooltip customTooltip;

			protected internal CustomTooltipData _data;

			protected internal CustomTooltip _customToolTip
			{
				get => customTooltip;
				private set => customTooltip = value;
			}

			internal class FocusOutListener : Object, Listener
			{
				internal FocusOutListener(ControlTableTooltipAdapter ttctta)
				{
					owner = ttctta;
				}

				public virtual void handleEvent(Event e)
				{
					owner.hide();
				}

				internal ControlTableTooltipAdapter owner;
			}

			internal class ControlDisposeListener : Object, DisposeListener, SWTEventListener, EventListener
			{
				internal ControlDisposeListener(ControlTableTooltipAdapter ttctta, Display d, Listener l)
				{
					owner = ttctta;
					display = d;
					focusOutListener = l;
				}

				public virtual void widgetDisposed(DisposeEvent e)
				{
					// Hides any open pop-up and removes the display-wide filter registered in the
					// adapter's constructor.
					owner.customTooltip.hide();
					display.removeFilter(SWT.FocusOut, focusOutListener);
				}

				internal ControlTableTooltipAdapter owner;

				private readonly Display display;

				private readonly Listener focusOutListener;
			}
		}

		public class CustomTooltip : jface.window.ToolTip
		{
			public CustomTooltip(Control control, ControlTableTooltipAdapter controlTableTooltipAdapter
			) : base(control, 2049, false)
			{
				// Starting at zero means the first pop-up is not suppressed, since the elapsed
				// time far exceeds any delay.
				lastCancelledTime = 0L;
				_hideTooltipListener = new HideTooltipListener(this);
				_ctrl = control;
				_toolTipAdapter = controlTableTooltipAdapter;
				control.setToolTipText(null);
			}

			public virtual void cancelTooltip()
			{
				lastCancelledTime = java.lang.System.currentTimeMillis();
			}

			public override void setPopupDelay(int delay)
			{
				// Cached because HideTooltipListener compares the time since the last cancel
				// against it.
				popuDelay = delay;
				base.setPopupDelay(delay);
			}

			internal static long accessLastCancelledTime(CustomTooltip ttct)
			{
				return ttct.lastCancelledTime;
			}

			internal static int accessPopupDelay(CustomTooltip ttct)
			{
				return ttct.popuDelay;
			}

			private void checkCursor(Control comp)
			{
				var bounds = comp.getShell().getBounds();
				// Grows the shell bounds by 5 px on each side: a shell at (100,100) sized 200x50
				// becomes (95,95) sized 210x60, so a cursor just past the edge keeps the pop-up
				// open.
				bounds.x -= 5;
				bounds.y -= 5;
				bounds.width += 10;
				bounds.height += 10;
				if (!bounds.contains(comp.getDisplay().getCursorLocation()))
				{
					hide();
				}
			}

			protected internal override object shouldCreateToolTip(Event @event)
			{
				// A refusal from the base wins; otherwise the pop-up opens only for non-empty
				// text, and the returned data becomes createState below.
				if (base.shouldCreateToolTip(@event) == null)
				{
					return null;
				}

				CustomTooltipData toolTipData =  _toolTipAdapter.getToolTipData(@event);
				if (JTextUtil.notEmpty(toolTipData.text))
				{
					return toolTipData;
				}
				else return null;
			}

			protected internal override Composite createToolTipContentArea(Event @event, Composite parent, object createState)
			{
				var customTooltipData = (CustomTooltipData) createState;
				Composite composite = new Composite(parent, SWT.NONE);
				composite.setLayout(new RowLayout {justify = true, fill = true, type = 512});
				Label label = new Label(composite, SWT.LEFT | SWT.WRAP);
				label.setText(JTextUtil.escapeUI(customTooltipData.text));
				// Width is the smaller of the label's natural width and the scaled maximum; a
				// natural 1200 px at scale 1 gives 700, and the text wraps.
				label.setLayoutData(new RowData(Math.min(label.computeSize(SWT.DEFAULT, SWT.DEFAULT).x, JUIUtil.scaleRaw(MaxWidth)), SWT.DEFAULT));
				JUIUtil.setBackroundRecurse(composite, JUIUtil.getSystemColor(SWT.COLOR_LIST_BACKGROUND), JUIUtil.getSystemColor(SWT.COLOR_LIST_FOREGROUND));
				// A text-only pop-up closes on mouse down; with a link it stays open so the link
				// can be clicked.
				this.setHideOnMouseDown(true);
				if (customTooltipData.tooltipLink != null)
				{
					this.setHideOnMouseDown(false);
					Link link = new Link(composite, 16384);
					link.setBackground(JUIUtil.getSystemColor(SWT.COLOR_LIST_BACKGROUND));
					link.setText(" " + JTextUtil.buildHtmlLink("", customTooltipData.tooltipLink.getText(), false));
					link.addListener(SWT.Selection, new LinkSelectionListener(this, customTooltipData));
					var rowData = new RowData();
					link.setLayoutData(rowData);
				}


				composite.moveAbove(null);
				// Removing before adding keeps a single listener registered when the same shell is
				// reused.
				composite.getShell().removeListener(SWT.Show, _hideTooltipListener);
				composite.getShell().addListener(SWT.Show, _hideTooltipListener);
				// After one second the cursor is checked once, and the pop-up hides if the cursor
				// has moved away from it.
				JUIUtil.asyncExec(1000L, new CheckCursorRunnable(this, composite));
				JUIUtil.setCssClassName(composite, "CustomToolTip", true);

				return composite;
			}

			internal static Control accessControl(CustomTooltip ttct)
			{
				return ttct._ctrl;
			}

			internal static void accessCheckCursor(CustomTooltip ttct, Control c)
			{
				ttct.checkCursor(c);
			}

			private readonly Control _ctrl;

			private long lastCancelledTime;

			private int popuDelay;

			private ControlTableTooltipAdapter _toolTipAdapter;

			private Listener _hideTooltipListener;

			internal class HideTooltipListener : Object, Listener
			{
				internal HideTooltipListener(CustomTooltip ttct)
				{
					owner = ttct;
				}

				public virtual void handleEvent(Event e)
				{
					// Hides a pop-up shown less than one popup delay after the last cancel: delay
					// 1000, cancel at 5000 ms and show at 5600 ms gives 600 < 1000, so it hides.
					if (java.lang.System.currentTimeMillis() - CustomTooltip.accessLastCancelledTime(owner) < CustomTooltip.accessPopupDelay(owner))
					{
						owner.hide();
					}
				}

				internal CustomTooltip owner;
			}

			internal class LinkSelectionListener : Object, Listener
			{
				internal LinkSelectionListener(CustomTooltip ttct, CustomTooltipData ctd)
				{
					this.owner = ttct;
					this.data = ctd;
				}

				public virtual void handleEvent(Event @event)
				{
					// Hides first, then runs the link action from the data the pop-up was built
					// from.
					owner.hide();
					data.tooltipLink.run();
				}

				internal CustomTooltip owner;

				private readonly CustomTooltipData data;
			}

			internal class CheckCursorRunnable : Object, Runnable
			{
				internal CheckCursorRunnable(CustomTooltip ttct, Composite c)
				{
					this.owner = ttct;
					this.composite = c;
				}

				public virtual void run()
				{
					// Runs a second after creation, so either widget may already be disposed.
					if (!composite.isDisposed() && !accessControl(owner).isDisposed())
					{
						accessCheckCursor(owner, accessControl(owner));
					}
				}

				internal CustomTooltip owner;

				private readonly Composite composite;
			}
		}

		/// <summary>
		/// The link shown in the pop-up: getText supplies its label, and run is called when it is
		/// clicked.
		/// </summary>
		public interface RunnableWithText
		{
			string getText();

			void run();
		}

		/// <summary>
		/// Connects the hover logic to a concrete control; ControlTableTooltipAdapter implements it
		/// for any Control once getItem is supplied.
		/// </summary>
		public interface TableToolTipAdapder
		{
			void setToolTipText(string str);

			LONG getHandle();

			Item getItem(Point p);

			void setTooltipLink(RunnableWithText ttrwt);

			void addListener(int i, Listener l);

			CustomTooltipData getToolTipData(Event e);
		}
	}
}
