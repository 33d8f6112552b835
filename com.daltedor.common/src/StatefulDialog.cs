/*
 * Builds a dialog whose content area and button bar each hold four alternative panels, one per
 * DialogState, stacked in a StackLayoutContainer so only one panel per stack is shown. When the
 * base dialog calls createDialogArea and createButtonsForButtonBar, the panels are made and passed
 * to the abstract create methods for subclasses to fill, and the Active pair is put on top.
 * setState later swaps both stacks together by passing a SetStateRunnable to JUIUtil.syncExec,
 * which records the state in _currentState and skips the swap when it is unchanged. setState needs
 * both containers to exist, so it must not run before the dialog's contents are created.
 */
using System;
using IKVM.Attributes;
using com.daltedor.utils.ui;
using global::org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
	public abstract class StatefulDialog : org.eclipse.jface.dialogs.Dialog
	{
		/// <summary>
		/// Holds the last state applied by SetStateRunnable. It starts null, so the first setState
		/// call always swaps panels, even to Active, which is already on top.
		/// </summary>
		private StatefulDialog.DialogState _currentState;
		
		/// <summary>
		/// These stacks hold the four button panels and the four content panels; they are set by
		/// createButtonsForButtonBar and createDialogArea.
		/// </summary>
		private com.daltedor.common.controls.StackLayoutContainer _buttonsContainer;
		private com.daltedor.common.controls.StackLayoutContainer _dialogContainer;
		
		/// <summary>
		/// Content panels, one per state, each filled by the matching create...DialogArea method.
		/// </summary>
		private org.eclipse.swt.widgets.Composite _active;
		private org.eclipse.swt.widgets.Composite _loading;
		private org.eclipse.swt.widgets.Composite _success;
		private org.eclipse.swt.widgets.Composite _error;
		
		/// <summary>
		/// Button panels, one per state, each filled by the matching create...ButtonBar method.
		/// </summary>
		private org.eclipse.swt.widgets.Composite _activeButtons;
		private org.eclipse.swt.widgets.Composite _loadingButtons;
		private org.eclipse.swt.widgets.Composite _successButtons;
		private org.eclipse.swt.widgets.Composite _errorButtons;

		/// <summary>
		/// Each create method is called once, with its own empty panel that already has a
		/// GridLayout.
		/// </summary>
		public abstract void  createActiveButtonBar(Composite c);

		public abstract void  createLoadingButtonBar(Composite c);

		public abstract void  createErrorButtonBar(Composite c);

		public abstract void  createSuccessButtonBar(Composite c);

		public abstract void  createActiveDialogArea(Composite c);

		public abstract void  createLoadingDialogArea(Composite c);

		public abstract void  createErrorDialogArea(Composite c);

		public abstract void  createSuccessDialogArea(Composite c);

		[LineNumberTable(new byte[]
			                               	{
			                               		159, 129, 161, 67, 105, 103, 100, 109, 104
			                               	})]
		private Composite createContainer(Composite parent, bool addMargin)
		{
			// The flag only decides the bottom margin: button panels pass true and get a bottom
			// margin of 8 scaled by JUIUtil.scale, while content panels keep GridLayout's default
			// margins.
			int bMargin = addMargin?1:0;
			Composite c = new com.daltedor.common.controls.RedrawComposite(parent, org.eclipse.swt.SWT.NONE);
			GridLayout layout = new GridLayout();
			if (bMargin != 0)
			{
				layout.marginBottom = JUIUtil.scale(8);
			}
			c.setLayout(layout);
			return c;
		}

		/// <summary>
		/// Create composite, that ocupies one cell of gridLayout.
		/// Also composite has gridLayout
		/// </summary>
		/// <param name="parent">Composite that become parent of created composite</param>
		/// <returns>new Composite</returns>
		[LineNumberTable(50)]
		private Composite createContainer(Composite parent)
		{
			return this.createContainer(parent, false);
		}
        
		[LineNumberTable(new byte[]
			                               	{
			                               		159, 117, 162, 159, 10, 114, 114, 163, 114,
			                               		114, 163, 114, 114, 163, 114, 212
			                               	})]
		private void setStatusComposite(StatefulDialog.DialogState state)
		{
			// Moves the button panel and the content panel of the given state to the top together,
			// so the buttons always match the content shown. A null state matches no branch and
			// leaves both stacks as they are.
			if (state == StatefulDialog.DialogState.Active)
			{
				_buttonsContainer.setTopControl(_activeButtons);
				_dialogContainer.setTopControl(_active);
			}
			else if (state == StatefulDialog.DialogState.Loading)
			{
				_buttonsContainer.setTopControl(_loadingButtons);
				_dialogContainer.setTopControl(_loading);
			}
			else if (state == StatefulDialog.DialogState.Success)
			{
				_buttonsContainer.setTopControl(_successButtons);
				_dialogContainer.setTopControl(_success);
			}
			else if (state == StatefulDialog.DialogState.Error)
			{
				_buttonsContainer.setTopControl(_errorButtons);
				_dialogContainer.setTopControl(_error);
			}
		}

        /// <summary>
        /// Constructor: creates dialog with specified parent
        /// </summary>
        /// <param name="parentShell">Parent SWT shell</param>
		[LineNumberTable(new byte[]
			                               	{
			                               		159, 134, 66, 106
			                               	})]
		protected internal StatefulDialog(Shell parentShell) : base(parentShell)
		{
		}
        
        /// <summary>
        /// Set state
        /// </summary>
		[LineNumberTable(new byte[]
			                               	{
			                               		159, 133, 98,
			                               		239, 73
			                               	})]
		protected internal virtual void  setState(StatefulDialog.DialogState state)
		{
			// The change is not applied here but by SetStateRunnable, which JUIUtil.syncExec
			// receives together with the target state.
			JUIUtil.syncExec(new SetStateRunnable(this, state));
		}
        
        /// <seealso cref="org.eclipse.jface.dialogs.Dialog.createButtonsForButtonBar()">
        /// </seealso>
		[LineNumberTable(new byte[]
			                               	{
			                               		159, 126, 98, 108, 142,
			                               		116, 116, 116, 148, 109,
			                               		109, 109, 141, 117
			                               	})]
		protected internal sealed override void  createButtonsForButtonBar(Composite parent)
		{
			// FillLayout lets the single stack take the whole button bar. The base method is not
			// called, so JFace's default OK and Cancel buttons are not made, and each state's
			// panel must supply its own buttons.
			parent.setLayout(new FillLayout());
			_buttonsContainer = new com.daltedor.common.controls.StackLayoutContainer(parent, org.eclipse.swt.SWT.NONE);
			_activeButtons = createContainer(_buttonsContainer, true);
			_loadingButtons = createContainer(_buttonsContainer, true);
			_successButtons = createContainer(_buttonsContainer, true);
			_errorButtons = createContainer(_buttonsContainer, true);

			// The order of these calls does not matter, since all four panels already exist.
			createActiveButtonBar(_activeButtons);
			createLoadingButtonBar(_loadingButtons);
			createErrorButtonBar(_errorButtons);
			createSuccessButtonBar(_successButtons);
		    this._buttonsContainer.setTopControl(this._activeButtons, true);
		}
        
        /// <seealso cref="org.eclipse.jface.dialogs.Dialog.createDialogArea()">
        /// </seealso>
		[LineNumberTable(new byte[]
			                               	{
			                               		159, 122, 162, 110, 108,
			                               		142, 115, 115, 115, 147,
			                               		109, 109, 109, 141, 115
			                               	})]
		protected internal sealed override Control createDialogArea(Composite parent)
		{
			// The base method returns the standard dialog-area composite, and its layout is
			// replaced by FillLayout so that the stack fills it.
			Composite composite = (Composite) base.createDialogArea(parent);
			composite.setLayout(new FillLayout());
			_dialogContainer = new com.daltedor.common.controls.StackLayoutContainer(composite, org.eclipse.swt.SWT.NONE);
			_active = this.createContainer(_dialogContainer);
			_loading = this.createContainer(_dialogContainer);
			_success = this.createContainer(_dialogContainer);
			_error = this.createContainer(_dialogContainer);

			createActiveDialogArea(_active);
			createLoadingDialogArea(_loading);
			createErrorDialogArea(_error);
			createSuccessDialogArea(_success);
		    this._dialogContainer.setTopControl(this._active, true);

			// The stack, not the base composite, is returned as the dialog area control.
			return _dialogContainer;
		}

		/// <summary>
		/// Carries the dialog and the target state into the runnable. _currentState is written only
		/// here, and equal states return early, so repeated setState calls do not redo the swap.
		/// </summary>
		private class SetStateRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly StatefulDialog _dialog;

			private readonly StatefulDialog.DialogState _state;

			internal SetStateRunnable(StatefulDialog dialog, StatefulDialog.DialogState state)
			{
				_dialog = dialog;
				_state = state;
			}

			public virtual void  run()
			{
				if (_dialog._currentState != _state)
				{
					_dialog._currentState = _state;
					_dialog.setStatusComposite(_state);
				}
			}
		}

		/// <summary>
		/// A Java-style enum with four single instances made in the static constructor, with
		/// ordinals 0 to 3 matching __Enum, so states can be compared by reference with ==.
		/// </summary>
		[Serializable]
		public sealed class DialogState : java.lang.Enum
		{
			/// <summary>
			/// Active state (user interact with unchangable UI)
			/// </summary>
			internal static DialogState _Active;
			
			public static DialogState Active
			{
				[HideFromJava]
				get { return _Active; }
			}
 
			/// <summary>
			/// Loading state
			/// </summary>
			internal static DialogState _Loading;
			
			public static DialogState Loading
			{
				[HideFromJava]
				get { return _Loading; }
			}
 
			/// <summary>
			/// Success state (e.g. all checks are ok and wizard is done)
			/// </summary>
			internal static DialogState _Success;
			
			public static DialogState Success
			{
				[HideFromJava]
				get { return _Success; }
			}
 
			/// <summary>
			/// Error state (errors occurs)
			/// </summary>
			internal static DialogState _Error;
			
			public static DialogState Error
			{
				[HideFromJava]
				get { return _Error; }
			}
			
			private static StatefulDialog.DialogState[] _values;
			
			public static StatefulDialog.DialogState[] values()
			{
				// Returns a copy, so a caller that alters the array cannot change the shared
				// _values.
				return (StatefulDialog.DialogState[]) _values.Clone();
			}

			[LineNumberTable(20)]
			private DialogState(string str, int i)
				: base(str, i)
			{
			}
			
			[LineNumberTable(new byte[] { 159, 137, 130, 31, 34 })]
			static DialogState()
			{
				_Active = new DialogState("Active", 0);
				_Loading = new DialogState("Loading", 1);
				_Success = new DialogState("Success", 2);
				_Error = new DialogState("Error", 3);
				_values = new StatefulDialog.DialogState[]{_Active, _Loading, _Success, _Error};
			}

			[LineNumberTable(1)]
			public static StatefulDialog.DialogState valueOf(string str)
			{
				// Looks a state up by its exact name: "Loading" returns Loading, and
				// java.lang.Enum.valueOf throws for a name that matches none.
				return (StatefulDialog.DialogState) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<StatefulDialog.DialogState>.Value, str);
			}

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				Active = 0,
				Loading = 1,
				Success = 2,
				Error = 3
			}
		}
	}
}
