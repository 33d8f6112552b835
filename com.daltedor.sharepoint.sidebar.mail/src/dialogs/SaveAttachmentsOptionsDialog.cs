/*
 * Shows a modal options dialog with three radio buttons that choose when to prompt about saving
 * attachments, plus a text field for a domain list, all backed by a
 * SaveAttachmentsOptionsDialogViewModel held in the inherited viewModel field. createDialogArea
 * builds the widgets and tags each radio with its PromptAboutReplaceAttsOptions value through
 * setData. It then attaches listeners and calls updateDialogFromViewModel once to paint the
 * initial state. The listeners push user edits into the view model, and the option listener then
 * refreshes the whole dialog so the domain field's enabled state follows the choice. okPressed
 * lets the view model validate and save, and closes the dialog only when the view model reports
 * success.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.configurations;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;

namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{
    [Signature("Lcom/daltedor/common/ui/widgets/Dialog<Lcom/daltedor/sharepoint/sidebar/mail/dialogs/SaveAttachmentsOptionsDialogViewModel;>;")]
    public class SaveAttachmentsOptionsDialog : com.daltedor.common.ui.widgets.Dialog
    {

        /// <summary>
        /// These static accessors let the nested listener classes reach the private view model, the
        /// refresh method and the domain text field through their stored outer reference.
        /// </summary>
        [LineNumberTable(23)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static object accessViewModel(SaveAttachmentsOptionsDialog saod)
        {
            return saod.viewModel;
        }

        /// <summary>
        /// Set in createDialogArea in the order Always, Never, DomainsOnly, and null until then, so
        /// updateDialogFromViewModel must not run before the dialog area is built.
        /// </summary>
        private Button[] _optionButtons;

        /// <summary>
        /// Domain list input; its modify listener copies every edit into the view model.
        /// </summary>
        private Text _textDomains;

        [LineNumberTable(89)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static void accessUpdateDialogFromViewModel(SaveAttachmentsOptionsDialog saod)
        {
            saod.updateDialogFromViewModel();
        }

        /// <summary>
        /// Rewrites every widget from the view model's current state. A radio is checked when its
        /// setData tag equals the selected option, and all radios are disabled when the view model
        /// is read-only.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 120, 162, 115, 127, 5, 29, 233, 
			    69, 115, 101, 104, 110, 126
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateDialogFromViewModel()
        {
            Button[] buttons;
            int count = (buttons = _optionButtons).Length;
            for (int i = 0; i < count; i++)
            {
                Button button = buttons[i];
                button.setSelection(((SaveAttachmentsOptionsDialogViewModel)(object)viewModel).getSelectedOption() == (PromptAboutReplaceAttsOptions)button.getData());
                Button button2 = button;
                int enabled;
                // A read-only configuration freezes the radios, and the int flag is turned into
                // the bool that setEnabled expects.
                if (((SaveAttachmentsOptionsDialogViewModel)(object)viewModel).isReadOnly())
                {
                    enabled = 0;
                }
                else
                {
                    enabled = 1;
                }
                button2.setEnabled(enabled != 0);
            }
            string text = ((SaveAttachmentsOptionsDialogViewModel)(object)viewModel).getDomains();
            // A null domain list from the configuration is shown as empty text.
            if (text == null)
            {
                text = "";
            }
            _textDomains.setText(text);
            // Enabled only when the setting is editable and DomainsOnly is chosen. For example,
            // switching from Never to DomainsOnly turns the field on, and switching back greys it
            // out while keeping its text.
            _textDomains.setEnabled(((SaveAttachmentsOptionsDialogViewModel)(object)viewModel).isDomainsEnabled());
        }

        /// <summary>
        /// Hands the view model to the base dialog; no widgets exist until createDialogArea runs.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 135, 130, 107
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SaveAttachmentsOptionsDialog(Shell parentShell, SaveAttachmentsOptionsDialogViewModel viewModel) : base(parentShell, viewModel)
        {
        }

        /// <summary>
        /// Clears the window icon and sets the localized title after the base shell setup.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 134, 162, 136, 104, 110
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setImage(null);
            newShell.setText(MailDialogsMessages.SaveAttachmentsOptionsDialog_Title);
        }

        /// <summary>
        /// Builds widgets top to bottom inside the base area: a prompt label, three radios, the
        /// domain field and a grey annotation label. Each radio carries its option value as data,
        /// which updateDialogFromViewModel compares and the selection listener reads back, so each
        /// tag must match the option its label describes.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 132, 162, 110, 105, 140, 106, 108, 
			    140, 106, 108, 140, 107, 109, 141, 122, 
			    233, 73, 121, 42, 205, 114, 108, 114, 
			    110, 178, 106, 109, 109, 109, 135
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override Control createDialogArea(Composite parent)
        {
            Composite composite = (Composite)base.createDialogArea(parent);
            Label label = new Label(composite, SWT.NONE);
            label.setText(MailDialogsMessages.SaveAttachmentsOptionsDialogViewModel_AskMeToSaveAttachmentsWhenSendingEmail);
            Button button = new Button(composite, SWT.RADIO);
            button.setText(MailDialogsMessages.SaveAttachmentsOptionsDialog_Always);
            button.setData(PromptAboutReplaceAttsOptions.Always);
            Button button2 = new Button(composite, SWT.RADIO);
            button2.setText(MailDialogsMessages.SaveAttachmentsOptionsDialog_Never);
            button2.setData(PromptAboutReplaceAttsOptions.Never);
            Button button3 = new Button(composite, SWT.RADIO);
            button3.setText(MailDialogsMessages.SaveAttachmentsOptionsDialog_ByDomain);
            button3.setData(PromptAboutReplaceAttsOptions.DomainsOnly);
            this._optionButtons = new Button[]
			    {
				    button,
				    button2,
				    button3
			    };
            // One shared listener serves all three radios and reads which button fired from the
            // event.
            SaveAttachmentsOptionsDialog.OptionSelectionListener selectionListener = new SaveAttachmentsOptionsDialog.OptionSelectionListener(this);
            Button[] buttons;
            int count = (buttons = this._optionButtons).Length;
            for (int i = 0; i < count; i++)
            {
                Button button4 = buttons[i];
                button4.addSelectionListener(selectionListener);
            }
            this._textDomains = new Text(composite, SWT.BORDER);
            // The field fills and grabs horizontal space but not vertical, with a minimum width of
            // 400 passed through JUIUtil.scale.
            GridData gridData = new GridData(SWT.FILL, -1, true, false);
            gridData.minimumWidth = JUIUtil.scale(400);
            this._textDomains.setLayoutData(gridData);
            this._textDomains.addModifyListener(new SaveAttachmentsOptionsDialog.DomainsModifyListener(this));
            Label label2 = new Label(composite, SWT.NONE);
            label2.setText(MailDialogsMessages.SaveAttachmentsOptionsDialog_Annotation);
            label2.setForeground(JUIUtil.getGrayTextColor());
            JUIUtil.setCssClassName(label2, "Comment");
            // Paints the initial state. This must come after _optionButtons and _textDomains are
            // assigned, because the refresh dereferences both.
            this.updateDialogFromViewModel();
            return composite;
        }

        /// <summary>
        /// Closes the dialog only when the view model's okPressed returns true. On false, for an
        /// invalid domain list, the dialog stays open after the view model shows its error box on
        /// this shell.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 116, 98, 121, 105
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void okPressed()
        {
            if (((SaveAttachmentsOptionsDialogViewModel)(object)viewModel).okPressed(getShell()))
            {
                base.okPressed();
            }
        }

        [LineNumberTable(26)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static Text accessTextDomains(SaveAttachmentsOptionsDialog saod)
        {
            return saod._textDomains;
        }

        /// <summary>
        /// Stores the newly chosen option in the view model when a radio becomes checked.
        /// </summary>
        internal class OptionSelectionListener : SelectionAdapter
        {

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SaveAttachmentsOptionsDialog outer;

            [LineNumberTable(new byte[]
			    {
				    159, 142, 98, 232, 123
			    })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal OptionSelectionListener(SaveAttachmentsOptionsDialog saod)
            {
                this.outer = saod;
            }

            [LineNumberTable(new byte[]
			    {
				    159, 127, 130, 109, 105, 127, 2, 142
			    })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void widgetSelected(SelectionEvent e)
            {
                Button button = (Button)e.widget;
                // SWT radios fire a selection event for both the button losing the check and the
                // one gaining it. Only the newly checked one is acted on, so the deselect event
                // cannot overwrite the choice.
                if (button.getSelection())
                {
                    ((SaveAttachmentsOptionsDialogViewModel)SaveAttachmentsOptionsDialog.accessViewModel(this.outer)).setSelectedOption((PromptAboutReplaceAttsOptions)button.getData());
                    // Refreshes the dialog so the domain field's enabled state follows the new
                    // option.
                    SaveAttachmentsOptionsDialog.accessUpdateDialogFromViewModel(this.outer);
                }
            }
        }

        /// <summary>
        /// Copies the full text into the view model on every change, so the view model always holds
        /// what the field shows, and validation waits until OK. The setText call during a refresh
        /// also fires this, writing the same text back.
        /// </summary>
        [Implements(new string[]
			{
				"org.eclipse.swt.events.ModifyListener"
			})]
        internal class DomainsModifyListener : java.lang.Object, ModifyListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SaveAttachmentsOptionsDialog outer;

            [LineNumberTable(new byte[]
			    {
				    159, 142, 98, 232, 160, 76
			    })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DomainsModifyListener(SaveAttachmentsOptionsDialog saod)
            {
                this.outer = saod;
            }

            [LineNumberTable(78)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void modifyText(ModifyEvent e)
            {
                ((SaveAttachmentsOptionsDialogViewModel)SaveAttachmentsOptionsDialog.accessViewModel(this.outer)).setDomains(SaveAttachmentsOptionsDialog.accessTextDomains(this.outer).getText());
            }
        }
    }
}
