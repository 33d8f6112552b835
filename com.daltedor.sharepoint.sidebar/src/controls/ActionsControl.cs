namespace com.daltedor.sharepoint.sidebar.controls
{
	using JUIUtil = com.daltedor.common.JUIUtil;
	using ImageKey = com.daltedor.common.ImageKey;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using IProfileAction = com.daltedor.sharepoint.sidebar.social.actions.IProfileAction;
	using IProfileActionsProvider = com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider;
	using Boolean3 = Obvaro.SDK.Social.Internal.Boolean3;
	using IActionsControl = Obvaro.SDK.Social.Internal.IActionsControl;
	using IActionsInfo = Obvaro.SDK.Social.Internal.IActionsInfo;
	using SWT = org.eclipse.swt.SWT;
	using SelectionAdapter = org.eclipse.swt.events.SelectionAdapter;
	using SelectionEvent = org.eclipse.swt.events.SelectionEvent;
	using Color = org.eclipse.swt.graphics.Color;
	using Point = org.eclipse.swt.graphics.Point;
	using GridData = org.eclipse.swt.layout.GridData;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using RowLayout = org.eclipse.swt.layout.RowLayout;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Event = org.eclipse.swt.widgets.Event;
	using Label = org.eclipse.swt.widgets.Label;
	using Menu = org.eclipse.swt.widgets.Menu;
	using MenuItem = org.eclipse.swt.widgets.MenuItem;

	/// <summary>
	/// The action strip of a profile or item card: one clickable icon per toolbar action, a
	/// "more actions" link opening a menu of the menu actions, and a status line operations
	/// write their progress to.
	/// </summary>
	public class ActionsControl : Composite, IActionsControl
	{
		private readonly BaseProfileCard _card;
		private readonly UserSelectionInfo _userInfo;
		private readonly IProfileActionsProvider.IProfileActions _provider;
		private readonly bool _showText;
		private readonly bool _showMore;
		private readonly IActionsInfo _actionsInfo;
		private readonly Composite _toolbar;
		private readonly Label _status;
		private int _actionCount;
		private Color _statusColor;
		private int _statusGeneration;

		public ActionsControl(Composite parent, BaseProfileCard card, UserSelectionInfo userInfo, IProfileActionsProvider.IProfileActions provider, bool showText)
			: this(parent, card, userInfo, provider, showText, true, false)
		{
		}

		public ActionsControl(Composite parent, BaseProfileCard card, UserSelectionInfo userInfo, IProfileActionsProvider.IProfileActions provider, bool showText, bool showMore, bool alignRight)
			: this(parent, card, userInfo, provider, showText, showMore, alignRight, true, null)
		{
		}

		public ActionsControl(Composite parent, BaseProfileCard card, UserSelectionInfo userInfo, IProfileActionsProvider.IProfileActions provider, bool showText, bool showMore, bool alignRight, bool showStatus, IActionsInfo actionsInfo)
			: base(parent, SWT.NONE)
		{
			_card = card;
			_userInfo = userInfo;
			_provider = provider;
			_showText = showText;
			_showMore = showMore;
			_actionsInfo = actionsInfo;
			GridLayout layout = new GridLayout(1, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			layout.verticalSpacing = 0;
			setLayout(layout);
			_toolbar = new Composite(this, SWT.NONE);
			RowLayout row = new RowLayout(SWT.HORIZONTAL);
			row.marginLeft = row.marginRight = row.marginTop = row.marginBottom = 0;
			row.center = true;
			_toolbar.setLayout(row);
			_toolbar.setLayoutData(new GridData(alignRight ? SWT.END : SWT.BEGINNING, SWT.CENTER, true, false));
			_status = new Label(this, SWT.NONE);
			GridData statusData = new GridData(SWT.FILL, SWT.CENTER, true, false);
			statusData.exclude = true;
			_status.setLayoutData(statusData);
			_status.setVisible(false);
			createActions();
			addDisposeListener(new StatusColorDisposer(this));
		}

		private void createActions()
		{
			if (_provider == null)
			{
				return;
			}
			java.util.List actions = new java.util.ArrayList();
			_provider.provideActions(this, actions, IProfileActionsProvider.ActionType.Toolbar, _userInfo, getShell(), _card);
			java.util.Iterator it = actions.iterator();
			while (it.hasNext())
			{
				IProfileAction action = (IProfileAction)it.next();
				if (action is IProfileAction.Adapter && ((IProfileAction.Adapter)action).isSeparator())
				{
					continue;
				}
				createActionLabel(action);
			}
			bool hasMenu = _actionsInfo != null ? _actionsInfo.hasMenuActions() != Boolean3.False : _provider.hasMenuActions();
			if (_showMore && hasMenu)
			{
				ClickableLabel more = new ClickableLabel(_toolbar, SWT.NONE);
				more.setText(getMoreActionText());
				more.setToolTipText(Messages.ProfileActionsControl_MoreActions);
				more.addSelectionListener(new MoreListener(this, more));
				_actionCount++;
			}
		}

		private void createActionLabel(IProfileAction action)
		{
			ClickableLabel label = new ClickableLabel(_toolbar, SWT.NONE);
			ImageKey image = action.getImage();
			IProfileAction.Adapter adapter = action as IProfileAction.Adapter;
			if (image != null)
			{
				label.setImage(image.getImage());
			}
			if (action.getHoverImage() != null)
			{
				label.setHoverImage(action.getHoverImage());
			}
			if (adapter != null)
			{
				if (_showText || image == null)
				{
					label.setText(com.daltedor.common.JTextUtil.nullToEmpty(adapter.getText()));
				}
				label.setToolTipText(adapter.getToolTipText());
			}
			label.setClickAllowed(action.isClickable());
			label.addSelectionListener(new ActionListener(action));
			_actionCount++;
		}

		public virtual bool hasActions()
		{
			return _actionCount > 0;
		}

		protected internal virtual string getMoreActionText()
		{
			return Messages.ProfileActionsControl_MoreActionsLabel;
		}

		/// <summary>Shows text in the status line in the given colour.</summary>
		public virtual void writeOperationStatus(string text, Color color, bool inProgress)
		{
			if (isDisposed())
			{
				return;
			}
			_statusGeneration++;
			_status.setText(com.daltedor.common.JTextUtil.nullToEmpty(text));
			_status.setForeground(color);
			_status.setToolTipText(inProgress ? text : null);
			((GridData)_status.getLayoutData()).exclude = false;
			_status.setVisible(true);
			layout(true, true);
			getParent().layout(true, true);
		}

		public virtual void writeOperationStatus(string text, int red, int green, int blue, bool inProgress)
		{
			if (_statusColor != null)
			{
				_statusColor.dispose();
			}
			_statusColor = new Color(getDisplay(), red, green, blue);
			writeOperationStatus(text, _statusColor, inProgress);
		}

		/// <summary>Hides the status line after the given time unless a newer status came meanwhile.</summary>
		public virtual void hideStatusBarWithTimeout(long timeout)
		{
			if (isDisposed())
			{
				return;
			}
			getDisplay().timerExec((int)timeout, new HideStatusRunnable(this, _statusGeneration));
		}

		internal virtual void hideStatus(int generation)
		{
			if (isDisposed() || generation != _statusGeneration)
			{
				return;
			}
			_status.setVisible(false);
			((GridData)_status.getLayoutData()).exclude = true;
			layout(true, true);
			getParent().layout(true, true);
		}

		internal virtual void showMenu(ClickableLabel anchor)
		{
			java.util.List actions = new java.util.ArrayList();
			_provider.provideActions(this, actions, IProfileActionsProvider.ActionType.Menu, _userInfo, getShell(), _card);
			Menu menu = new Menu(getShell(), SWT.POP_UP);
			java.util.Iterator it = actions.iterator();
			while (it.hasNext())
			{
				IProfileAction action = (IProfileAction)it.next();
				IProfileAction.Adapter adapter = action as IProfileAction.Adapter;
				if (adapter != null && adapter.isSeparator())
				{
					new MenuItem(menu, SWT.SEPARATOR);
					continue;
				}
				MenuItem item = new MenuItem(menu, SWT.PUSH);
				item.setText(adapter == null ? "" : com.daltedor.common.JTextUtil.nullToEmpty(adapter.getText()));
				if (action.getImage() != null)
				{
					item.setImage(action.getImage().getImage());
				}
				item.setEnabled(adapter == null || adapter.getEnabled() || action.isClickable());
				item.addSelectionListener(new MenuActionListener(action));
			}
			Point location = anchor.toDisplay(0, anchor.getSize().y);
			menu.setLocation(location);
			menu.setVisible(true);
		}

		internal class ActionListener : SelectionAdapter
		{
			private readonly IProfileAction _action;

			internal ActionListener(IProfileAction action)
			{
				_action = action;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				Event ev = new Event();
				ev.widget = e.widget;
				ev.x = e.x;
				ev.y = e.y;
				_action.run(ev);
			}
		}

		internal class MenuActionListener : SelectionAdapter
		{
			private readonly IProfileAction _action;

			internal MenuActionListener(IProfileAction action)
			{
				_action = action;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				Event ev = new Event();
				ev.widget = e.widget;
				_action.run(ev);
			}
		}

		internal class MoreListener : SelectionAdapter
		{
			private readonly ActionsControl _owner;
			private readonly ClickableLabel _anchor;

			internal MoreListener(ActionsControl owner, ClickableLabel anchor)
			{
				_owner = owner;
				_anchor = anchor;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_owner.showMenu(_anchor);
			}
		}

		internal class HideStatusRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly ActionsControl _owner;
			private readonly int _generation;

			internal HideStatusRunnable(ActionsControl owner, int generation)
			{
				_owner = owner;
				_generation = generation;
			}

			public virtual void run()
			{
				_owner.hideStatus(_generation);
			}
		}

		internal class StatusColorDisposer : java.lang.Object, org.eclipse.swt.events.DisposeListener
		{
			private readonly ActionsControl _owner;

			internal StatusColorDisposer(ActionsControl owner)
			{
				_owner = owner;
			}

			public virtual void widgetDisposed(org.eclipse.swt.events.DisposeEvent e)
			{
				if (_owner._statusColor != null)
				{
					_owner._statusColor.dispose();
				}
			}
		}
	}
}
