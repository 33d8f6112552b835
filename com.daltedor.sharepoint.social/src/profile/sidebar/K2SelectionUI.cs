namespace com.daltedor.sharepoint.social.profile.sidebar
{
	using ikvm.@internal;

	using K2Exception = com.daltedor.sharepoint.sidebar.K2Exception;
	using Constants = com.daltedor.sharepoint.sidebar.Constants;
	using K2Configuration = com.daltedor.configurations.K2Configuration;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using FabricImages = com.daltedor.common.FabricImages;
	using SecondJob = com.daltedor.common.SecondJob;
	using SideBarMessages = com.daltedor.sharepoint.sidebar.SideBarMessages;
	using StyledLabel = com.daltedor.common.controls.StyledLabel;
	using AdvancedLoadingLabel = com.daltedor.sharepoint.sidebar.toolkit.AdvancedLoadingLabel;

	using HyperlinkEvent = org.eclipse.ui.forms.events.HyperlinkEvent;
	using HyperlinkAdapter = org.eclipse.ui.forms.events.HyperlinkAdapter;
	using FormToolkit = org.eclipse.ui.forms.widgets.FormToolkit;
	using SWT = org.eclipse.swt.SWT;
	using Composite = org.eclipse.swt.widgets.Composite;
	using GridData = org.eclipse.swt.layout.GridData;
	using MenuItem = org.eclipse.swt.widgets.MenuItem;
	using RowLayout = org.eclipse.swt.layout.RowLayout;
	using Menu = org.eclipse.swt.widgets.Menu;
	using AutoEllipsisListener = com.daltedor.sharepoint.sidebar.toolkit.AutoEllipsisListener;
	using K2Data = com.daltedor.sharepoint.sidebar.extensions.K2Data;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using OutlookItemSelectionEvent = com.daltedor.sharepoint.sidebar.messaging.OutlookItemSelectionEvent;
	using K2SelectionEvent = com.daltedor.sharepoint.sidebar.messaging.K2SelectionEvent;
	using ShellExecute = com.daltedor.common.win32.ShellExecute;
	using ICommand = com.daltedor.sharepoint.view.ICommand;
	using GridLayout = org.eclipse.swt.layout.GridLayout;

	using FocusAdapter = org.eclipse.swt.events.FocusAdapter;
	using FocusEvent = org.eclipse.swt.events.FocusEvent;
	using MouseAdapter = org.eclipse.swt.events.MouseAdapter;
	using MouseEvent = org.eclipse.swt.events.MouseEvent;
	using SelectionAdapter = org.eclipse.swt.events.SelectionAdapter;
	using SelectionEvent = org.eclipse.swt.events.SelectionEvent;
	using Color = org.eclipse.swt.graphics.Color;
	using Font = org.eclipse.swt.graphics.Font;
	using Image = org.eclipse.swt.graphics.Image;
	using Button = org.eclipse.swt.widgets.Button;
	using Control = org.eclipse.swt.widgets.Control;
	using Label = org.eclipse.swt.widgets.Label;
	using ISelection = org.eclipse.jface.viewers.ISelection;
	using Form = org.eclipse.ui.forms.widgets.Form;
	using Hyperlink = org.eclipse.ui.forms.widgets.Hyperlink;
	using Runnable = java.lang.Runnable;
	using List = java.util.List;
	using Map = java.util.Map;
	using HashMap = java.util.HashMap;
	using Iterator = java.util.Iterator;
	using Logger = java.util.logging.Logger;

	public partial class K2SelectionUI : BaseSelectionUI
	{
		private static Logger Log = Logger.getLogger(typeof(K2SelectionUI).FullName);

		private const int MAX_TEXT_CHARS = 30;

		// UI Component to show the state of the K2 task
		private K2FullComposite _k2Full = null;
		// the toolbar title of the K2 task
		private K2TitleComposite _k2Title = null;
		// the k2 data that is being represented in the view, may be null
		private K2Data _currentData = null;
		// the current K2 selection event
		private K2SelectionEvent _currentSelectionEvent = null;

		// Holds K2Data for currently existing links 
		// K2 serial number -> K2 data
		private static Map _k2ActionsCach = java.util.Collections.synchronizedMap(new HashMap());

		/// <summary>
		/// a job that runs on a different thread and not on the ui thread so that the ui will not freeze
		/// while getting the K2 data.
		/// </summary>
		internal partial class LoadDataJob : SecondJob
		{
			internal K2SelectionUI _owner;

			private K2SelectionEvent _selectionEvent;

			/// <summary>
			/// Runs on a background thread. Every widget access from here goes through
			/// JUIUtil.syncExec.
			/// </summary>
			protected internal override void run()
			{
			    // while waiting for the k2 data to return, shows a progress bar in the sidebar
			    // to notify the user that something is happening.
			    JUIUtil.syncExec(new ShowLoadingRunnable(this));

			    try
			    {
					// The event is stored before the cache lookup, so after a successful action
					// the cache entry and the category use its serial number and message id. It
					// stays set even when loading fails.
					_owner._currentSelectionEvent = _selectionEvent;

					// try get cached K2 data.
					// k2 tasks with the same sn that were already opened in this session will have cached data.
					// this is just for optimization reasons, in order to show the user the k2 data as soon as possible.
					K2Data k2dataFromCache = (K2Data)_k2ActionsCach.@get(_selectionEvent.getSerialNumber());

					// Writes the whole cache contents to the log at fine level on every load.
					Log.fine(java.lang.String.valueOf(_k2ActionsCach));

					// Only tasks on which an action succeeded are ever put in the cache, and they
					// are always marked completed, so a cache hit shows the task with its actions
					// disabled.
					if (k2dataFromCache != null)
					{
						_owner._currentData = k2dataFromCache;
						_owner.updateUi(k2dataFromCache);
					}
					else
					{
						// we have no k2 data in the cache for this k2 task, show the data of the selection
						K2Data metadataFromAdapter = _selectionEvent.getSelectionData();
						_owner._currentData = metadataFromAdapter;
						_owner.updateUi(metadataFromAdapter);
					}
			    }
			    catch (K2Exception.K2ConnectionException e)
			    {
					// the k2 service was crashed or disconnected while we were connecting to it.
					// regards this is a connection issue,
					// show the related message
					_owner._currentData = null;
					// Because the current data was cleared above, a later successful action caches
					// nothing for this selection.
					Log.fine("Failed to connect K2:" + _selectionEvent.getSerialNumber());
					_owner.showConnectionError(e.getMessage());
			    }
			    catch (System.Exception t)
			    {
					// update the ui to show that the task was not found
					_owner._currentData = null;
					Log.fine("Failed getting task:" + _selectionEvent.getSerialNumber());
					_owner.showNotFoundError(t.Message);
			    }
				finally
				{
					// The indicator is hidden on a cache hit, a fresh load and either error alike.
					JUIUtil.syncExec(new HideLoadingRunnable(this));
				}
			}

			internal class ShowLoadingRunnable : Runnable
			{
				internal LoadDataJob _job;

				internal ShowLoadingRunnable(LoadDataJob job)
				{
					_job = job;
				}

				public virtual void run()
				{
					_job._owner.showLoadingIndicator(true);
				}
			}

			internal class HideLoadingRunnable : Runnable
			{
				internal LoadDataJob _job;

				internal HideLoadingRunnable(LoadDataJob job)
				{
					_job = job;
				}

				public virtual void run()
				{
					_job._owner.showLoadingIndicator(false);
				}
			}
		}

		/// <summary>
		/// update the ui to show the data for a specific k2 task.
		/// </summary>
		private void updateUi(K2Data selectionData)
		{
			// syncExec blocks the job thread until the runnable has run on the UI thread, so
			// widgets are only touched there and the job goes on only after the view is updated.
			com.daltedor.common.JUIUtil.syncExec(new UpdateUiRunnable(this, selectionData));
		}

		/// <summary>
		/// show the connection error message as the title and reset the task details
		/// </summary>
		private void showConnectionError(string errorMessage)
		{
			com.daltedor.common.JUIUtil.syncExec(new ConnectionErrorRunnable(this, errorMessage));
		}

		/// <summary>
		/// show the not found error message as the title and reset the task details
		/// </summary>
		private void showNotFoundError(string errorMessage)
		{
			com.daltedor.common.JUIUtil.syncExec(new NotFoundErrorRunnable(this, errorMessage));
		}

		internal class UpdateUiRunnable : Runnable
		{
			internal K2SelectionUI _owner;
			private K2Data _data;

			internal UpdateUiRunnable(K2SelectionUI owner, K2Data data)
			{
				_owner = owner;
				_data = data;
			}

			public virtual void run()
			{
				// Undoes the cleared foreground and italic font that a connection error leaves on
				// the title.
				_owner._k2Title.resetUi();
				_owner._k2Title.setText(_data.getTitle());
				_owner._k2Full.setValues(_data.getProcessName(), _data.getTime(), _data.getStatus(), _data.getShowWorkflowUrl(), _data.getActions(), _data.isCompleted(), _data.getOpenFormUrl());
			}
		}

		internal class ConnectionErrorRunnable : Runnable
		{
			internal K2SelectionUI _owner;
			private string _message;

			internal ConnectionErrorRunnable(K2SelectionUI owner, string message)
			{
				_owner = owner;
				_message = message;
			}

			public virtual void run()
			{
				// set the tool-bar title to show the error message
				_owner._k2Title.setForeground(null);
				// With the cleared foreground, the italic font sets a connection error apart from
				// a not-found error, which keeps the normal link style.
				_owner._k2Title.setItalic();
				_owner._k2Title.setText(_message);
				_owner._k2Title.setToolTipText(_message);

				// reset the options
				_owner._k2Full.setValues("", "", "", "", null, true, "");
			}
		}

		internal class NotFoundErrorRunnable : Runnable
		{
			internal K2SelectionUI _owner;
			private string _message;

			internal NotFoundErrorRunnable(K2SelectionUI owner, string message)
			{
				_owner = owner;
				_message = message;
			}

			public virtual void run()
			{
				// Restores the normal link style before showing the message, unlike the connection
				// error.
				_owner._k2Title.resetUi();
				_owner._k2Title.setText(_message);
				_owner._k2Title.setToolTipText(_message);

				// reset the options
				_owner._k2Full.setValues("", "", "", "", null, true, "");
			}
		}

		public override void setContext(ISelection selection)
		{
			// set the context only in case things happen in outlook, not in our UI
			// thus preventing loops.

			if (!(selection is K2SelectionEvent))
			{
				// Any other selection leaves the view showing the last task.
				return;
			}
			// The view-status button is refreshed on every K2 selection, before the load is
			// scheduled off the UI thread.
			updateViewStatusButton();
			// let the user now the info is being loaded....
			// update data and show loading indicator
			K2SelectionEvent se = (K2SelectionEvent)selection;

			(new LoadDataJob(this, true, se)).schedule();
		}

		public virtual Composite getTitle()
		{
			return _k2Title;
		}

		public override string getLoadingContolMessage()
		{
			return SideBarMessages.LoadingK2;
		}

		public override Image getLoadingControlImage()
		{
			return SocialImages.getImage("K2_icon");
		}

		protected internal override Composite createTitleComposite(Composite parent)
		{
			// creates UI composite for the sidebar's toolbar
			Composite composite = new Composite(parent, SWT.NONE);
			org.eclipse.swt.layout.GridLayout gl1 = new org.eclipse.swt.layout.GridLayout(3, false);
			gl1.marginHeight = 0;
			gl1.marginTop = 0;
			composite.setLayout(gl1);

			// create the K2 logo
			Label k2logo = new Label(composite, 1);
			k2logo.setImage(SocialImages.getImage("K2_icon"));
			k2logo.setLayoutData(new GridData(SWT.BEGINNING, SWT.FILL, false, true));

			// create the toolbar title for the K2 task
			_k2Title = new K2TitleComposite(this, composite, 0);
			_k2Title.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));

			// view-status button
			_btnSize = createImageButton(composite, FabricImages.View30.getImage(), SIZE_ICON_FULL_HEIGHT);
			_btnSize.setLayoutData(new GridData(GridData.END, SWT.FILL, false, true));
			return composite;
		}

		public override void setState(int status)
		{
			// k2 ui only support full mode.
			if (!SUPPORT_STATES)
			{
				// Without state support the view status is forced to 1 before the base class
				// applies the requested status.
				_currentViewStatus = 1;
			}
			base.setState(status);
		}

		public override Control getControl()
		{
			// The view-status button is refreshed each time the control is requested.
			updateViewStatusButton();
			return base.getControl();
		}

		/// <summary>
		/// Holds the full content of the K2 sidebar.
		/// </summary>
		internal class K2FullComposite : Composite
		{
			private FormToolkit toolkit;

			private Form form;

			private StyledLabel _lblProccessName;

			private StyledLabel _lblTime;

			private Menu _actionsMenu;

			private bool _leftClickListenerAdded;

			private StyledLabel _lblStatus;

			private Hyperlink _hlnkShowWorkflow;

			private string _hlnkShowWorkflowUrl;

			private Button _actionsButton;

			private AdvancedLoadingLabel _lblErrorMessage;

			private Color DefaultHyperlinkForground;

			private string _hlnkOpenFormUrl;

			internal K2SelectionUI _owner;

			public K2FullComposite(K2SelectionUI ksui, Composite parent) : base(parent, SWT.NONE)
			{
				_owner = ksui;

				setLayout(new GridLayout());
				setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));

				toolkit = new FormToolkit(getDisplay());
				form = toolkit.createForm(this);
				toolkit.paintBordersFor(form.getBody());
				form.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));

				GridLayout gl_form = new GridLayout();
				gl_form.marginTop = 5;
				gl_form.makeColumnsEqualWidth = false;
				gl_form.numColumns = 3;
				form.getBody().setLayout(gl_form);
				createBody();
			}

			public virtual void setValues(string activity, string time, string status, string workflowUrl, List actions, bool completed, string openFormUrl)
			{
				// A completed task disables the actions button and skips rebuilding the menu. The
				// error paths also pass true, so the null action list they pass never reaches
				// fillMenu.
				setActionsEnabled(!completed);

				// we need to maintain the full text, since we are passing this value to the notification area
				AutoEllipsisListener.addAutoEllipsis(_lblProccessName, SideBarMessages.ProcessHeader + activity);
				AutoEllipsisListener.addAutoEllipsis(_lblTime, SideBarMessages.StartDateHeader + time);
				AutoEllipsisListener.addAutoEllipsis(_lblStatus, SideBarMessages.StatusHeader + status);
				// Clears the result text and animation left by an action on the previously shown
				// task.
				_lblErrorMessage.setIdleText("");
				_lblErrorMessage.hideLoading();

				_hlnkShowWorkflowUrl = workflowUrl;
				_hlnkOpenFormUrl = openFormUrl;

				if (!completed)
				{
					fillMenu(actions, _hlnkOpenFormUrl);
				}
			}

			private void createBody()
			{
				Label separator = toolkit.createSeparator(form.getBody(), 1);
				GridData separatorData = new GridData(GridData.FILL_VERTICAL);
				separatorData.verticalSpan = 3;
				separatorData.grabExcessHorizontalSpace = false;
				separatorData.horizontalIndent = 0;
				separator.setLayoutData(separatorData);

				// process name
				_lblProccessName = new StyledLabel(form.getBody(), 524289);
				_lblProccessName.setText(SideBarMessages.ProcessHeader);
				_lblProccessName.setCursor(null);
				_lblProccessName.setLayoutData(new GridData(GridData.FILL_HORIZONTAL));
				addFocusListener(_lblProccessName);

				// start date
				_lblTime = new StyledLabel(form.getBody(), 524289);
				_lblTime.setText(SideBarMessages.StartDateHeader);
				_lblTime.setLayoutData(new GridData(GridData.FILL_HORIZONTAL));
				addFocusListener(_lblTime);

				// link to the workflow view
				_hlnkShowWorkflow = toolkit.createHyperlink(form.getBody(), SideBarMessages.ViewFlow, SWT.NONE);
				// The default link color is captured before anything changes it, so
				// setEnableHyperLink can restore it.
				DefaultHyperlinkForground = _hlnkShowWorkflow.getForeground();
				_hlnkShowWorkflow.setLayoutData(new GridData(GridData.FILL_VERTICAL));
				_hlnkShowWorkflow.addHyperlinkListener(new ShowWorkflowLinkListener(this));

				// status
				_lblStatus = new StyledLabel(form.getBody(), 524289);
				_lblStatus.setText(SideBarMessages.StatusHeader);
				_lblStatus.setLayoutData(new GridData(GridData.FILL_HORIZONTAL));
				addFocusListener(_lblStatus);

				createActionsPanel();
			}

			internal class ShowWorkflowLinkListener : HyperlinkAdapter
			{
				internal K2FullComposite _composite;

				internal ShowWorkflowLinkListener(K2FullComposite composite)
				{
					_composite = composite;
				}

				public override void linkActivated(HyperlinkEvent e)
				{
					// An empty URL, as the error paths set, makes the link do nothing.
					if (JTextUtil.notEmpty(_composite._hlnkShowWorkflowUrl))
					{
						ShellExecute.openBrowser(_composite._hlnkShowWorkflowUrl, "", "");
					}
				}
			}

			/// <summary>
			/// Clears the text selection of the label when it loses the focus
			/// </summary>
			private void addFocusListener(StyledLabel label)
			{
				label.addFocusListener(new ClearSelectionFocusListener(this, label));
			}

			internal class ClearSelectionFocusListener : FocusAdapter
			{
				internal K2FullComposite _composite;
				private StyledLabel _label;

				internal ClearSelectionFocusListener(K2FullComposite composite, StyledLabel label)
				{
					_composite = composite;
					_label = label;
				}

				public override void focusLost(FocusEvent e)
				{
					// Runs when a label loses focus, so text selected in it does not stay selected
					// once another control has the focus.
					_label.setSelection(-1);
				}
			}

			private void createActionsPanel()
			{
				Composite actionsPanel = toolkit.createComposite(form.getBody());
				GridData actionsPanelData = new GridData(SWT.BEGINNING, GridData.CENTER, true, false);
				actionsPanelData.horizontalIndent = 0;
				actionsPanelData.horizontalSpan = 2;
				actionsPanel.setLayoutData(actionsPanelData);

				RowLayout actionsPanelLayout = new RowLayout();
				actionsPanelLayout.marginLeft = 0;
				actionsPanel.setLayout(actionsPanelLayout);

				_actionsButton = toolkit.createButton(actionsPanel, SideBarMessages.ActionsHeader, SWT.FLAT);
				_actionsButton.setText(SideBarMessages.ActionsHeader);

				_actionsMenu = new Menu(_actionsButton);
				_actionsButton.setMenu(_actionsMenu);

				_lblErrorMessage = new AdvancedLoadingLabel(actionsPanel, "", SideBarMessages.K2RunningAction, Constants.getStream(ClassLiteral<SocialImages>.Value, "", "AjaxLoader.Animated", ".gif"), SocialImages.getImage("K2_icon"));
			}

			private void fillMenu(List actions, string openFormUrl)
			{
				// The old menu is detached first, so a branch below that builds no new menu leaves
				// the button without one.
				_actionsButton.setMenu(null);

				// A form URL alone, with no custom actions, still enables the button.
				if (actions.isEmpty() && JTextUtil.IsNullOrEmpty(openFormUrl))
				{
					_actionsButton.setEnabled(false);
				}
				else
				{
					_actionsButton.setEnabled(true);
					if (actions != null)
					{
						if (_actionsMenu != null)
						{
							_actionsMenu.dispose();
						}
						_actionsMenu = new Menu(_actionsButton);
						// The menu order is the open-form item, a separator, then the custom
						// actions in list order.
						if (JTextUtil.notEmpty(openFormUrl))
						{
							fillOpenFormAction(openFormUrl);
						}
						fillCustomActions(actions);

						_actionsButton.setMenu(_actionsMenu);
						if (!_leftClickListenerAdded)
						{
							addLeftClickListener(_actionsButton);
							_leftClickListenerAdded = true;
						}
					}
				}
			}

			private void fillOpenFormAction(string openFormUrl)
			{
				MenuItem openFormAction = new MenuItem(_actionsMenu, SWT.NONE);
				// Each item carries its own URL, read back from the clicked item when it is
				// selected.
				openFormAction.setData(openFormUrl);
				openFormAction.setText(SideBarMessages.K2OpenFormAction);
				openFormAction.setImage(FabricImages.Link16.getImage());
				openFormAction.addSelectionListener(new OpenFormSelectionListener(this));
				// Adding a separator.
				new MenuItem(_actionsMenu, SWT.SEPARATOR);
			}

			internal class OpenFormSelectionListener : SelectionAdapter
			{
				internal K2FullComposite _composite;

				internal OpenFormSelectionListener(K2FullComposite composite)
				{
					_composite = composite;
				}

				public override void widgetSelected(SelectionEvent @event)
				{
					MenuItem selectedItem = (MenuItem)@event.widget;
					string url = (string)selectedItem.getData();
					ShellExecute.openBrowser(url, "", "");
				}
			}

			private void fillCustomActions(List actions)
			{
				Iterator iter = actions.iterator();
				while (iter.hasNext())
				{
					ICommand action = (ICommand)iter.next();
					MenuItem item = new MenuItem(_actionsMenu, SWT.NONE);
					// The command is read back from the item data when the item is selected.
					item.setData(action);
					item.setText(action.getDisplayName());

					item.addSelectionListener(new CustomActionSelectionListener(this));
				}
			}

			internal class CustomActionSelectionListener : SelectionAdapter
			{
				internal K2FullComposite _composite;

				internal CustomActionSelectionListener(K2FullComposite composite)
				{
					_composite = composite;
				}

				public override void widgetSelected(SelectionEvent @event)
				{
					MenuItem item = (MenuItem)@event.widget;
					ICommand action = (ICommand)item.getData();
					_composite.executeAction(action);
				}
			}

			/// <summary>
			/// Adds a left button listener to the toolbar menu
			/// </summary>
			private void addLeftClickListener(Button actionsButton)
			{
				actionsButton.addMouseListener(new ActionsButtonMouseListener(this, actionsButton));
			}

			internal class ActionsButtonMouseListener : MouseAdapter
			{
				internal K2FullComposite _composite;
				private Button _button;

				internal ActionsButtonMouseListener(K2FullComposite composite, Button button)
				{
					_composite = composite;
					_button = button;
				}

				public override void mouseUp(MouseEvent evt)
				{
					// Left click of mouse opens the popup menu
					if (evt.button == 1 && _button.getMenu() != null)
					{
						_button.getMenu().setVisible(true);
					}
					else
					{
						if (_button.getMenu() != null)
						{
							_button.getMenu().setVisible(false);
						}
					}
				}
			}

			private void executeAction(ICommand action)
			{
				(new ExecuteActionJob(this, action)).schedule();
			}

			internal class ExecuteActionJob : SecondJob
			{
				internal K2FullComposite _composite;
				private ICommand _action;

				private K2SelectionEvent _selectionEvent;
				private K2Data _data;

				internal ExecuteActionJob(K2FullComposite composite, ICommand action)
				{
					_composite = composite;
					_action = action;
					_selectionEvent = composite._owner._currentSelectionEvent;
					_data = composite._owner._currentData;
				}

				protected internal override void run()
				{
					try
					{
						// Showing the indicator inside the try means the finally always hides it.
						JUIUtil.syncExec(new ShowActionLoadingRunnable(this));
						_action.execute();
						// Reached only if execute did not throw.
						_composite.onSuccess(_action, _selectionEvent, _data);
					}
					catch (System.Exception e)
					{
						_composite.onFailure(_action, e);
					}
					finally
					{
						JUIUtil.syncExec(new HideActionLoadingRunnable(this));
					}
				}

				internal class HideActionLoadingRunnable : Runnable
				{
					internal ExecuteActionJob _job;

					internal HideActionLoadingRunnable(ExecuteActionJob job)
					{
						_job = job;
					}

					public virtual void run()
					{
						_job._composite._lblErrorMessage.hideLoading();
						_job._composite.layout();
					}
				}

				internal class ShowActionLoadingRunnable : Runnable
				{
					internal ExecuteActionJob _job;

					internal ShowActionLoadingRunnable(ExecuteActionJob job)
					{
						_job = job;
					}

					public virtual void run()
					{
						_job._composite._lblErrorMessage.showLoading();
						_job._composite.layout();
					}
				}
			}

			private void onSuccess(ICommand action, K2SelectionEvent selectionEvent, K2Data data)
			{
				JUIUtil.syncExec(new ActionSuccessRunnable(this, action, selectionEvent, data));
			}

			internal class ActionSuccessRunnable : Runnable
			{
				internal K2FullComposite _composite;
				private ICommand _action;

				private K2SelectionEvent _selectionEvent;
				private K2Data _data;

				internal ActionSuccessRunnable(K2FullComposite composite, ICommand action, K2SelectionEvent selectionEvent, K2Data data)
				{
					_composite = composite;
					_action = action;
					_selectionEvent = selectionEvent;
					_data = data;
				}

				public virtual void run()
				{
					_composite._lblErrorMessage.hideLoading();
					_composite._lblErrorMessage.setIdleText(JTextUtil.format(SideBarMessages.K2FinishAction, _action.getDisplayName()));
					// The actioned task is the one the action was started on, though the user may have
					// selected another item since.
					bool shown = _selectionEvent == _composite._owner._currentSelectionEvent;
					if (shown)
					{
						// Disabling the actions after a success keeps the same task from being
						// actioned twice from this view.
						_composite.setActionsEnabled(false);
					}

					// The title shown, while the task is still shown, is stored with the cached data, so a
					// later visit from the cache shows the same title.
					_composite.updateCache(_selectionEvent, _data, shown ? _composite._owner._k2Title.getText() : null);

					// Categorize task item as completed.
					_composite.addCategory(_action, _selectionEvent);
					_composite.layout(new Control[] { _composite._lblErrorMessage });
				}
			}

			private void onFailure(ICommand action, System.Exception e)
			{
				JUIUtil.syncExec(new ActionFailureRunnable(this, e));
			}

			internal class ActionFailureRunnable : Runnable
			{
				internal K2FullComposite _composite;
				private System.Exception _error;

				internal ActionFailureRunnable(K2FullComposite composite, System.Exception error)
				{
					_composite = composite;
					_error = error;
				}

				public virtual void run()
				{
					_composite._lblErrorMessage.setIdleText(_error.Message);
					// On failure the actions stay enabled and nothing is cached or categorized, so
					// the action can be run again.
					_composite.layout(new Control[] { _composite._lblErrorMessage });
				}
			}

			private void updateCache(K2SelectionEvent selectionEvent, K2Data data, string newTitle)
			{
				if (data != null)
				{
					// Marking the data completed makes setValues disable the actions when this
					// task is later loaded from the cache. Nothing is cached after a failed load,
					// since its data is then null. The map is static, so every instance
					// shares it for the life of the process.
					data.setCompleted(true);
					if (newTitle != null)
					{
						data.setTitle(newTitle);
					}
					_k2ActionsCach.put(selectionEvent.getSerialNumber(), data);
				}
			}

			private void setActionsEnabled(bool enable)
			{
				_actionsButton.setEnabled(enable);
			}

			private void setEnableHyperLink(bool enable)
			{
				int active = enable ? 1 : 0;
				// Color and enablement change only when the requested state differs from the
				// current one.
				if ((_hlnkShowWorkflow.isEnabled() ? 1 : 0) != active)
				{
					if (active != 0)
					{
						_hlnkShowWorkflow.setForeground(DefaultHyperlinkForground);
					}
					else
					{
						_hlnkShowWorkflow.setForeground(_hlnkShowWorkflow.getDisplay().getSystemColor(SWT.COLOR_GRAY));
					}
					_hlnkShowWorkflow.setEnabled(active != 0);
				}
			}

			/// <summary>
			/// Adds the K2 category to the outlook item of the actioned task.
			/// </summary>
			protected internal virtual void addCategory(ICommand action, K2SelectionEvent selectionEvent)
			{
				// The configured category message is used when it has a value. Otherwise the text
				// is formatted from the action's display name.
				string toAdd = JTextUtil.valOrDefault(K2Configuration.K2CategoryMessage.getValue(), JTextUtil.format(SideBarMessages.K2ItemCategory, action.getDisplayName()));
				// The selection event must also be an OutlookItemSelectionEvent, or this cast throws
				// on the UI thread and no category is added.
				ExtensionsHelper.getOutlookConnector().addCategoryById(((OutlookItemSelectionEvent)selectionEvent).getMessageId(), toAdd);
			}

			public override bool setFocus()
			{
				return form.setFocus();
			}

			public override void dispose()
			{
				// The toolkit was created by this composite, so it is disposed here before the
				// widget itself.
				toolkit.dispose();
				base.dispose();
			}
		}

		/// <summary>
		/// tool bar composite that contains the task's title
		/// </summary>
		internal class K2TitleComposite : Composite
		{
			private Label _activityName;
			private Font _normalFont;
			private Font _overFont;
			internal K2SelectionUI _owner;

			/// <summary>
			/// The style argument is not passed on. The base composite always gets style 8.
			/// </summary>
			public K2TitleComposite(K2SelectionUI ksui, Composite parent, int style) : base(parent, 8)
			{
				_owner = ksui;
				org.eclipse.swt.layout.FillLayout horizontalLayout = new org.eclipse.swt.layout.FillLayout();
				horizontalLayout.marginHeight = 3;
				horizontalLayout.marginWidth = 3;
				horizontalLayout.spacing = 0;
				setLayout(horizontalLayout);

				// activity name
				_activityName = new Label(this, SWT.NONE);
				_normalFont = JUIUtil.createFont(_activityName, true, false);
				_overFont = JUIUtil.createFont(_activityName, true, true);
				_activityName.setFont(_normalFont);
				_activityName.setForeground(JUIUtil.getLinkColor());
				JUIUtil.setCssClassName(_activityName, "Link");
			}

			public virtual void resetUi()
			{
				_activityName.setForeground(JUIUtil.getLinkColor());
				JUIUtil.setCssClassName(_activityName, "Link");
				_activityName.setFont(_normalFont);
			}

			public virtual void setText(string text)
			{
				// the label width is resized at the last stage of the sidebar
				// render, so this is the most appropriate place to do
				// the text limitation
				AutoEllipsisListener.addAutoEllipsis(_activityName, text);
			}

			public override void setForeground(Color color)
			{
				_activityName.setForeground(color);
			}

			public virtual void setItalic()
			{
				Font italicFont = JUIUtil.createFont(_activityName, false, false, true);
				_activityName.setFont(italicFont);
			}

			public virtual string getText()
			{
				return _activityName.getText();
			}
		}
	}
}
