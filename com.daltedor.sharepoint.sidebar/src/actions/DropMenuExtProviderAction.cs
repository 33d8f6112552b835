/*
 * Implements a single-button drop-down action that can act as its own menu creator and can send
 * clicks to a separate main action. When no main action is given, runWithEvent falls back to the
 * base drop-down behavior. isMultiSelect always returns false.
 */
using org.eclipse.jface.action;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.sidebar.actions
{
	public class DropMenuExtProviderAction : DropMenuSingleButtonAction, IMenuCreator
	{
		private IAction _mainAction;

		/// <summary>
		/// No main action, and the menu creator is registered.
		/// </summary>
		public DropMenuExtProviderAction(int style, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider)
			: this(style, actionsProvider, null, true)
		{
		}

		public DropMenuExtProviderAction(int style, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider, IAction mainAction, bool registerMenu)
			: base(0, style, actionsProvider)
		{
			_mainAction = mainAction;
			// When false, no menu creator is set by this constructor.
			if (registerMenu)
			{
				setMenuCreator(this);
			}
		}

		/// <summary>
		/// Wraps the given actions in an ActionsProviderAdapter.
		/// </summary>
		public DropMenuExtProviderAction(int style, params IAction[] actions)
			: this(style, new DropMenuSingleButtonActionBase.ActionsProviderAdapter(actions))
		{
		}

		protected internal override bool isMultiSelect()
		{
			return false;
		}

		public override void runWithEvent(Event @event)
		{
			if (_mainAction != null)
			{
				_mainAction.runWithEvent(@event);
			}
			else
			{
				base.runWithEvent(@event);
			}
		}

		/// <summary>
		/// Makes sure the class is initialized.
		/// </summary>
		internal static void ClassInit()
		{
		}
	}
}
