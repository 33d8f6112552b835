/*
 * Shows a list of workflows from the view model and a folio text field, then hands the chosen
 * workflow and folio back to the view model when OK is pressed. The nested content provider reads
 * the workflows from the view model, and the label provider shows each one by display name. The
 * selection listener and the folio modify listener both call trySetOkEnabled, which keeps OK
 * disabled until a workflow is selected and the folio is not empty. When a static hook is set,
 * open() queues a call to it with the dialog.
 */
using java.lang;
using com.daltedor.common;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.dialogs;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class StartWorkflowDialog : ListDialog
	{
		/// <summary>
		/// Static, so it is shared by every instance of the dialog; while it is null, open()
		/// schedules nothing.
		/// </summary>
		public static IDialogHook dialogHook = null;

		private Label _lblFolio;

		private K2Workflow _selection;

		private Text _txtFolio;

		private K2StartWorkflowViewModel _viewModel;

		private void createFolioPart(Composite parent)
		{
			Composite composite = new Composite(parent, SWT.NONE);
			composite.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			GridLayout gridLayout = new GridLayout(2, false);
			// The chained assignment sets all five margins to zero.
			gridLayout.marginBottom = gridLayout.marginHeight = gridLayout.marginLeft = gridLayout.marginRight = gridLayout.marginWidth = 0;
			composite.setLayout(gridLayout);
			_lblFolio = new Label(composite, SWT.NONE);
			_lblFolio.setText(SideBarMessages.K2StartWorkflowDialogFolioLabel);
			_lblFolio.setLayoutData(new GridData(SWT.BEGINNING, SWT.FILL, false, false));
			_txtFolio = new Text(composite, SWT.BORDER);
			_txtFolio.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			// The text is set before the modify listener is added, so this prefill does not call
			// trySetOkEnabled before the OK button exists.
			_txtFolio.setText(_viewModel.getSuggestedFolio());
			_txtFolio.addModifyListener(new StartWorkflowDialog.FolioModifyListener(this));
		}

		private void trySetOkEnabled()
		{
			// Both conditions must hold: for example, folio "A1" with no row selected leaves OK
			// disabled, and so does a selected row with an empty folio.
			getOkButton().setEnabled(JTextUtil.notEmpty(_txtFolio.getText()) && _selection != null);
		}

		public StartWorkflowDialog(Shell shell, K2StartWorkflowViewModel model)
			: base(shell)
		{
			_viewModel = model;
			setMessage(SideBarMessages.K2StartWorkflowDialogMessage);
			setTitle(SideBarMessages.K2StartWorkflowDialogTitle);
			setLabelProvider(new StartWorkflowDialog.LabelProvider());
			setContentProvider(new StartWorkflowDialog.StructureProvider(this));
			// The content provider ignores this input and asks the view model for the workflows
			// instead.
			setInput(K2ClientAPI.Instance);
			setAddCancelButton(true);
		}

		protected internal override Point getInitialSize()
		{
			Point initialSize = base.getInitialSize();
			// Keeps the default height and makes the width 50 pixels narrower than the base class
			// computes.
			return new Point(initialSize.x - 50, initialSize.y);
		}

		protected internal override bool isResizable()
		{
			return false;
		}

		protected internal override Control createButtonBar(Composite parent)
		{
			Control control = base.createButtonBar(parent);
			Button okButton = getOkButton();
			// Starts disabled because nothing is selected yet; the selection and folio listeners
			// enable it later.
			okButton.setEnabled(false);
			return control;
		}

		protected internal override Control createDialogArea(Composite container)
		{
			Composite composite = (Composite)base.createDialogArea(container);
			createFolioPart(composite);
			// Registered after the base dialog area exists, because that is where the table viewer
			// is created.
			getTableViewer().addSelectionChangedListener(new StartWorkflowDialog.SelectionListener(this));
			return composite;
		}

		public override int open()
		{
			if (dialogHook != null)
			{
				// asyncExec queues the hook to run later on the UI thread, after the base open()
				// has started.
				JUIUtil.asyncExec(new StartWorkflowDialog.DialogOpenRunnable(this));
			}
			return base.open();
		}

		protected internal override void okPressed()
		{
			// okPressed can be reached without clicking the button, for example by a double-click
			// in the list, so this check keeps the same rule as the button.
			if (getOkButton().isEnabled())
			{
				// The view model receives the workflow and folio before the base class closes the
				// dialog.
				_viewModel.setWorkflow(_selection, _txtFolio.getText());
				base.okPressed();
			}
		}

		public virtual string getDialogTitle()
		{
			return SideBarMessages.K2StartWorkflowDialogTitle;
		}

		public virtual string getDialogLable()
		{
			return getMessage();
		}

		public virtual string getFolioText()
		{
			return _txtFolio.getText();
		}

		public virtual TableItem[] getTableContent()
		{
			return getTableViewer().getTable().getItems();
		}

		internal class SelectionListener : ISelectionChangedListener
		{
			private readonly StartWorkflowDialog _dialog;

			internal SelectionListener(StartWorkflowDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void selectionChanged(SelectionChangedEvent @event)
			{
				StructuredSelection structuredSelection = (StructuredSelection)@event.getSelection();
				// With an empty selection getFirstElement gives null, which clears the selection
				// and disables OK; only the first selected item is used.
				_dialog._selection = (K2Workflow)structuredSelection.getFirstElement();
				_dialog.trySetOkEnabled();
			}
		}

		internal class DialogOpenRunnable : Runnable
		{
			private readonly StartWorkflowDialog _dialog;

			internal DialogOpenRunnable(StartWorkflowDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void run()
			{
				dialogHook.onDialogOpen(_dialog);
			}
		}

		internal class FolioModifyListener : ModifyListener
		{
			private readonly StartWorkflowDialog _dialog;

			internal FolioModifyListener(StartWorkflowDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void modifyText(ModifyEvent e)
			{
				_dialog.trySetOkEnabled();
			}
		}

		internal class StructureProvider : IStructuredContentProvider
		{
			private readonly StartWorkflowDialog _dialog;

			internal StructureProvider(StartWorkflowDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void dispose()
			{
			}

			public virtual void inputChanged(Viewer viewer, object oldInput, object newInput)
			{
			}

			public virtual object[] getElements(object inputElement)
			{
				return _dialog._viewModel.getWorkflows();
			}
		}

		internal class LabelProvider : ILabelProvider
		{
			public virtual void addListener(ILabelProviderListener listener)
			{
			}

			public virtual void dispose()
			{
			}

			public virtual bool isLabelProperty(object element, string property)
			{
				return false;
			}

			public virtual void removeListener(ILabelProviderListener listener)
			{
			}

			public virtual Image getImage(object element)
			{
				return null;
			}

			public virtual string getText(object element)
			{
				// Assumes every element is a K2Workflow, which holds because getElements returns
				// the view model's workflows.
				return ((K2Workflow)element).DisplayName;
			}
		}
	}
}
