/*
 * Represents the selection of a K2 task in the sidebar, keyed by its serial number rather than by
 * the mail fields its base class carries. getSelectionData asks the shared K2ClientAPI for the
 * task on each call and wraps the result in a K2FormData snapshot, or throws a K2Exception when
 * the lookup does not return a task. The snapshot's action list holds only batchable actions. Each
 * of those is wrapped as a K2IntegratedAction command that runs the action and turns a failed or
 * null result into an exception naming the action.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using java.util;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class K2SelectionEvent : OutlookItemSelectionEvent
	{
		/// <summary>
		/// Identifies the task: it is both the selection key and the argument used to look the task
		/// up in getSelectionData.
		/// </summary>
		private string _serialNumber;

		/// <summary>
		/// Builds the command list for K2FormData. A null array gives an empty list, and actions
		/// that are not batchable are dropped, so three actions with one batchable yield a
		/// one-element list.
		/// </summary>
		private java.util.List createActions(K2Action[] actions)
		{
			ArrayList arrayList = new ArrayList();
			if (actions == null)
			{
				return arrayList;
			}
			K2Action[] array = actions;
			int num = array.Length;
			for (int i = 0; i < num; i = checked(i + 1))
			{
				K2Action k2Action = array[i];
				if (k2Action.Batchable)
				{
					arrayList.add(new K2IntegratedAction(this, k2Action));
				}
			}
			return arrayList;
		}

		/// <summary>
		/// Short form for a task not tied to a mail item: conversation index, subject and item type
		/// are null, it is not a draft, and the selection count is one.
		/// </summary>
		public K2SelectionEvent(string serialNumber, string messageId)
			: this(null, messageId, null, false, 1, null, serialNumber)
		{
		}

		public K2SelectionEvent(string conversationIndex, string messageId, string subject, bool isDraftMail, int selectionCount, string outlookItemType, string serialNumber)
			: base(conversationIndex, messageId, subject, isDraftMail, selectionCount, outlookItemType)
		{
			_serialNumber = serialNumber;
		}

		public virtual string getSerialNumber()
		{
			return _serialNumber;
		}

		public override string getSelectionKey()
		{
			return _serialNumber;
		}

		/// <summary>
		/// No user resolvers are offered for a K2 task; callers receive null, not an empty array.
		/// </summary>
		public override UserSelectionInfoResolver[] getUserResolvers()
		{
			return null;
		}

		/// <summary>
		/// The task is fetched again on every call. A K2Task becomes form data and a K2Failure
		/// raises a plain K2Exception. Any other result, including null, raises a
		/// K2ConnectionException.
		/// </summary>
		public virtual K2Data getSelectionData()
		{
			K2ClientAPI instance = K2ClientAPI.Instance;
			K2Item task = instance.getTask(_serialNumber);
			if (task is K2Task)
			{
				K2Task k2Task = (K2Task)task;
				// The task's Data value is passed through as the open-form URL.
				return new K2FormData(this, k2Task.ActivityName, k2Task.ProcessFolio, k2Task.ProcessName, k2Task.ViewFlowUrl, k2Task.getShortStartDate(), k2Task.Status, k2Task.Data, createActions(k2Task.Actions));
			}
			if (task is K2Failure)
			{
				throw new K2Exception();
			}
			throw new K2Exception.K2ConnectionException();
		}

		internal class K2FormData : java.lang.Object, com.daltedor.sharepoint.sidebar.extensions.K2Data
		{
			private string _activity;

			private string _folio;

			private string _workflowUrl;

			private string _time;

			/// <summary>
			/// Starts false and changes only through setCompleted; the constructor never sets it.
			/// </summary>
			private bool _completed;

			private java.util.List _actions;

			private string _status;

			private string _processName;

			private string _title;

			private string _openFormUrl;

			internal K2SelectionEvent _selectionEvent;

			public K2FormData(K2SelectionEvent kse, string activity, string folio, string processName, string workflowUrl, string time, string status, string openFormUrl, java.util.List actions)
			{
				_selectionEvent = kse;
				_activity = activity;
				_folio = folio;
				_processName = processName;
				_workflowUrl = workflowUrl;
				_time = time;
				_status = status;
				_actions = actions;
				_openFormUrl = openFormUrl;
				// The title is computed once from activity and folio; for example, activity
				// Approve and folio PO-17 give "Approve (PO-17)". A later setTitle replaces it
				// without changing either field.
				_title = JTextUtil.format("{0} ({1})", new object[2] { _activity, _folio });
			}

			public virtual string getProcessName()
			{
				return _processName;
			}

			public virtual string getActivity()
			{
				return _activity;
			}

			public virtual string getFolio()
			{
				return _folio;
			}

			public virtual string getShowWorkflowUrl()
			{
				return _workflowUrl;
			}

			public virtual string getTime()
			{
				return _time;
			}

			public virtual java.util.List getActions()
			{
				return _actions;
			}

			public virtual string getStatus()
			{
				return _status;
			}

			public virtual string getTitle()
			{
				return _title;
			}

			public virtual void setTitle(string title)
			{
				_title = title;
			}

			public virtual bool isCompleted()
			{
				return _completed;
			}

			public virtual void setCompleted(bool completed)
			{
				_completed = completed;
			}

			public override string toString()
			{
				// The summary leaves out the open-form URL.
				return java.text.MessageFormat.format("K2FormData [_activity={0}, _folio={1}, _workflowUrl={2}, _time={3}, _completed={4}, _actions={5}, _status={6}, _processName={7}, _title={8}]", new object[9] { _activity, _folio, _workflowUrl, _time, java.lang.Boolean.valueOf(_completed), _actions, _status, _processName, _title });
			}

			public virtual string getOpenFormUrl()
			{
				return _openFormUrl;
			}
		}

		internal class K2IntegratedAction : java.lang.Object, ICommand
		{
			/// <summary>
			/// Group name that getGroup returns for every action.
			/// </summary>
			public const string ACTIONS = "Actions";

			private K2Action _action;

			internal K2SelectionEvent _selectionEvent;

			public K2IntegratedAction(K2SelectionEvent kse, K2Action action)
			{
				_selectionEvent = kse;
				_action = action;
			}

			public virtual string getDisplayName()
			{
				return _action.Name;
			}

			/// <summary>
			/// A null result is treated like a K2Failure, and either one raises a
			/// java.lang.Exception whose message is built from the action name. Any other result
			/// counts as success and is discarded.
			/// </summary>
			public virtual void execute()
			{
				K2Item item = _action.Execute();
				if (item is K2Failure || item == null)
				{
					string message = JTextUtil.format(SideBarMessages.K2ActionFailedError, new object[1] { getDisplayName() });
					throw new java.lang.Exception(message);
				}
			}

			/// <summary>
			/// The action name doubles as the command id, so two actions with the same name share
			/// an id.
			/// </summary>
			public virtual string getId()
			{
				return _action.Name;
			}

			public virtual string getGroup()
			{
				return "Actions";
			}

			/// <summary>
			/// No icon is supplied, and getAccelerator below returns 0.
			/// </summary>
			public virtual ImageDescriptor getImageDescriptor()
			{
				return null;
			}

			public virtual int getAccelerator()
			{
				return 0;
			}
		}
	}
}
