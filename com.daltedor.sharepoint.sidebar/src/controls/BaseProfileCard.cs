namespace com.daltedor.sharepoint.sidebar.controls
{
	using JUIUtil = com.daltedor.common.JUIUtil;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using BizcardEvent = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent;
	using BizcardEventType = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType;
	using IBizcardListener = com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using CardOperation = com.daltedor.sharepoint.sidebar.operations.CardOperation;
	using SWT = org.eclipse.swt.SWT;
	using StyledText = org.eclipse.swt.custom.StyledText;
	using DisposeEvent = org.eclipse.swt.events.DisposeEvent;
	using DisposeListener = org.eclipse.swt.events.DisposeListener;
	using SelectionListener = org.eclipse.swt.events.SelectionListener;
	using Font = org.eclipse.swt.graphics.Font;
	using Point = org.eclipse.swt.graphics.Point;
	using Rectangle = org.eclipse.swt.graphics.Rectangle;
	using GridData = org.eclipse.swt.layout.GridData;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Event = org.eclipse.swt.widgets.Event;
	using Label = org.eclipse.swt.widgets.Label;
	using Listener = org.eclipse.swt.widgets.Listener;
	using Text = org.eclipse.swt.widgets.Text;

	/// <summary>
	/// A card about one person (or an item with a person behind it): the person's picture on the
	/// left and a panel with the name on the right that subclasses fill. The card passes its
	/// events to the listeners added to it and shows the progress of operations run from it.
	/// </summary>
	public abstract class BaseProfileCard : com.daltedor.common.controls.TightContainer
	{
		/// <summary>Style of the card and of the widgets it makes.</summary>
		public const int STYLE = SWT.NONE;

		protected internal readonly UserSelectionInfo _userInfo;
		protected internal readonly SelectionListener _nameSelectionListener;
		protected internal Composite _panel;
		private readonly java.util.List _bizcardListeners = new java.util.ArrayList();
		private readonly BizcardDispatcher _dispatcher;
		private Font _boldFont;

		protected BaseProfileCard(UserSelectionInfo userInfo, SelectionListener nameSelectionListener, Composite parent) : base(parent, STYLE)
		{
			_userInfo = userInfo;
			_nameSelectionListener = nameSelectionListener;
			_dispatcher = new BizcardDispatcher(this);
		}

		/// <summary>Builds the card; subclasses add their own controls after calling this.</summary>
		public virtual bool init()
		{
			GridLayout layout = new GridLayout(2, false);
			layout.marginWidth = JUIUtil.scale(3);
			layout.marginHeight = JUIUtil.scale(3);
			setLayout(layout);
			createPicture(this);
			_panel = new Composite(this, STYLE);
			GridLayout panelLayout = new GridLayout(1, false);
			panelLayout.marginWidth = 0;
			panelLayout.marginHeight = 0;
			_panel.setLayout(panelLayout);
			_panel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			createNameControl(_panel);
			return true;
		}

		protected internal virtual void createPicture(Composite c)
		{
			Label picture = new Label(c, STYLE);
			if (_userInfo != null && _userInfo.getImage() != null)
			{
				picture.setImage(_userInfo.getImage());
			}
			picture.setLayoutData(new GridData(SWT.BEGINNING, SWT.BEGINNING, false, false));
		}

		protected internal virtual void createNameControl(Composite parent)
		{
			string name = _userInfo == null ? "" : JTextUtil.nullToEmpty(_userInfo.getDisplayName());
			if (_nameSelectionListener != null)
			{
				ClickableLabel link = new ClickableLabel(parent, STYLE);
				link.setText(name);
				link.setFont(BoldFont);
				link.addSelectionListener(_nameSelectionListener);
				link.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
			}
			else
			{
				Label label = new Label(parent, STYLE);
				label.setText(name);
				label.setFont(BoldFont);
				label.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
			}
		}

		/// <summary>The card's font in bold (shared from the font cache).</summary>
		protected internal virtual Font BoldFont
		{
			get
			{
				if (_boldFont == null || _boldFont.isDisposed())
				{
					_boldFont = JUIUtil.resizeFont(getFont(), 0, SWT.BOLD);
				}
				return _boldFont;
			}
		}

		public virtual UserSelectionInfo getUserInfo()
		{
			return _userInfo;
		}

		/// <summary>The card's bottom-left corner on the display, where popups for it open.</summary>
		public virtual Point LeftBottomCorner
		{
			get
			{
				Rectangle bounds = getBounds();
				return getParent().toDisplay(bounds.x, bounds.y + bounds.height);
			}
		}

		public virtual void addBizcardListener(IBizcardListener listener)
		{
			if (!_bizcardListeners.contains(listener))
			{
				_bizcardListeners.add(listener);
			}
		}

		/// <summary>The object actions use to raise card events.</summary>
		public virtual BizcardDispatcher getBizcardDispatcher()
		{
			return _dispatcher;
		}

		public virtual void fireEvent(BizcardEventType type)
		{
			fireEvent(type, _userInfo);
		}

		public virtual void fireEvent(BizcardEventType type, object data)
		{
			BizcardEvent e = new BizcardEvent(type, data);
			foreach (IBizcardListener l in (IBizcardListener[])_bizcardListeners.toArray(new IBizcardListener[0]))
			{
				l.handleEvent(e);
			}
		}

		public virtual void operationAttempted(CardOperation op)
		{
		}

		public virtual void operationSucceeded(CardOperation op)
		{
		}

		public virtual void operationFailed(CardOperation op)
		{
		}

		protected internal override void onDispose()
		{
			_bizcardListeners.clear();
			base.onDispose();
		}

		/// <summary>Raises the card's events for actions that only hold the dispatcher.</summary>
		public class BizcardDispatcher : java.lang.Object
		{
			private readonly BaseProfileCard _card;

			internal BizcardDispatcher(BaseProfileCard card)
			{
				_card = card;
			}

			public virtual void fireEvent(BizcardEventType type, object data)
			{
				if (!_card.isDisposed())
				{
					_card.fireEvent(type, data);
				}
			}
		}

		/// <summary>
		/// Keeps at most one text selection among the text controls under a composite: pressing
		/// the mouse in one clears the selection of the others.
		/// </summary>
		public class ClearSelectionHelper : java.lang.Object, Listener
		{
			private readonly Composite _root;

			public ClearSelectionHelper(Composite root)
			{
				_root = root;
				register(root);
			}

			private void register(Control c)
			{
				if (c is Text || c is StyledText)
				{
					c.addListener(SWT.MouseDown, this);
				}
				else if (c is Composite)
				{
					foreach (Control child in ((Composite)c).getChildren())
					{
						register(child);
					}
				}
			}

			public virtual void handleEvent(Event e)
			{
				clear(_root, e.widget);
			}

			private static void clear(Control c, object keep)
			{
				if (c == keep || c.isDisposed())
				{
					return;
				}
				if (c is Text)
				{
					((Text)c).clearSelection();
				}
				else if (c is StyledText)
				{
					int caret = ((StyledText)c).getCaretOffset();
					((StyledText)c).setSelection(caret);
				}
				else if (c is Composite)
				{
					foreach (Control child in ((Composite)c).getChildren())
					{
						clear(child, keep);
					}
				}
			}
		}

	}
}
