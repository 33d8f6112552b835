/*
 * Preference page that shows whether the product is licensed and lets the user install a license
 * file. createContents builds the status label, a register group with a browse button, and a
 * sales-info label. Pressing the button makes BrowseButtonListener open a file dialog and store
 * the chosen path on the page. It then calls installLicense, which checks the file with
 * verifyEntLicense before copying it and notifying listeners. calcLicIndication writes into the
 * licIndication label, so it can only run once createContents has created that label.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.preference;
using org.eclipse.jface.resource;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.@internal;
using org.eclipse.ui.views.markers;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.preferences.preferences{
	/// <summary>
	/// Registered as a workbench preference page, so the workbench creates it, calls init and later
	/// calls createContents.
	/// </summary>
	[Implements(new string[] {"org.eclipse.ui.IWorkbenchPreferencePage"})]
	public class LicensePreferencePage : PreferencePage, IWorkbenchPreferencePage, org.eclipse.jface.preference.IPreferencePage
	{
		
		public LicensePreferencePage() {
			// Holds the last path chosen in the file dialog; the listener overwrites it, including
			// with null when the dialog is cancelled.
			realLicFileName = "";
		}
		
		// Returns the root composite. If any widget call throws, the error is logged and null is
		// returned instead.
		protected internal override Control createContents(Composite parent){
            try {
                Composite composite = new Composite(parent, SWT.NONE);
                GridLayout glayout = new GridLayout();
                glayout.numColumns = 1;
                composite.setLayout(glayout);
                composite.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
                //----------------------licence product desc---------
                licIndication = new Label(composite, SWT.NONE);
                // Must follow creation of licIndication because calcLicIndication sets that
                // label's text directly.
                calcLicIndication();
                //------------------licence register---------------
                Group licReg = new Group(composite, SWT.NONE);
                licReg.setText(PreferenceMessages.LicensePageRegisterGroup);
                GridLayout hgrdlout = new GridLayout();
                hgrdlout.numColumns = 2;
                hgrdlout.marginHeight = 10;
                hgrdlout.marginWidth = 10;
                GridData ggrddat = new GridData(GridData.FILL_HORIZONTAL);
                ggrddat.verticalIndent = 7;
                licReg.setLayout(hgrdlout);
                licReg.setLayoutData(ggrddat);
                Label browseInstruct = new Label(licReg, SWT.NONE);
                browseInstruct.setLayoutData(new GridData(GridData.FILL_BOTH));
                browseInstruct.setText(PreferenceMessages.LicensePageBrowseInstruct);
                GridData btnBrowseDat;
                btnBrowseDat = new GridData(SWT.FILL, SWT.FILL, false, true);
                // Assigns a keyboard mnemonic to the browse button's caption; the result of assign
                // is used as the button text.
                MnemonicsManager mm = new MnemonicsManager(Log);
                btnBrowse = new Button(licReg, SWT.NONE);
                btnBrowse.setText(mm.assign(PreferenceMessages.LicensePageBtnBrowse));
                btnBrowse.setLayoutData(btnBrowseDat);
                // The listener keeps a reference to this page so it can reach getShell,
                // realLicFileName and installLicense.
                btnBrowse.addSelectionListener(new BrowseButtonListener(this));
                //----------------------product install branding sale info------------------
                GridData dat = new GridData(GridData.FILL_HORIZONTAL);
                dat.verticalIndent = 15;
                Label saleinfo = new Label(composite, SWT.NONE);
                saleinfo.setText(PreferenceMessages.LicensePageSalesInfo);
                saleinfo.setLayoutData(dat);
                return composite;
            } catch (System.Exception ex) {
                Log.log(Level.SEVERE, "Error createContents licensePreferencesPage", ex);
            }
            return null;
		}
		
		[Modifiers(Modifiers.Private)]
		private void installLicense(string realLicFileName){
            // A failed check only shows an error box; nothing is copied and the status label stays
            // as it was.
            if (!validateLicense(realLicFileName)){
                JUIUtil.openErrorMessageBox(PreferenceMessages.LicensePageConfirmDlgTitle, PreferenceMessages.LicensePageConfirmDlgLicenseBad, getShell());
            }else{
                // Copying happens only after validation succeeds, so a rejected file never reaches
                // the user directory.
                com.daltedor.sharepoint.sidebar.LicenseVerification.copyLicToUserDir(realLicFileName);
                string prodName = BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName();
                string str = JTextUtil.format(PreferenceMessages.LicensePageConfirmDlgLicenseOK, new object[] {prodName});
                JUIUtil.openInformationMessageBox(PreferenceMessages.LicensePageConfirmDlgTitle, str, getShell());
                // The label is recomputed here so the page reflects the new license without
                // reopening it.
                calcLicIndication();
                // Other components are notified last, after the file has been copied and the page
                // label updated.
                com.daltedor.sharepoint.sidebar.LicenseVerification.fireLicenseChanged();
            }
		}

        [Modifiers(Modifiers.Private)]
		private bool validateLicense(string realLicFileName){
            // The second argument is passed as true; success of the returned result alone decides
            // the outcome.
            LicenseResults res = LicenseVerification.verifyEntLicense(realLicFileName, true);
            bool success = res.isSuccess();
            return success;
		}
        
        // Evaluation licenses produce two lines, the not-licensed text plus the days until expiry.
        // Otherwise the result's success picks the licensed or not-licensed text, each filled with
        // the short product name.
        private void calcLicIndication(){
            LicenseResults res = LicenseVerification.verifyLicense();
            string prodName = BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName();
            if (res.isEvaluation()){
                licIndication.setText(new System.Text.StringBuilder(java.lang.String.valueOf(JTextUtil.format(PreferenceMessages.LicensePageNotLicensed, new object[] {prodName}))).Append(JTextUtil.NewLine).Append(JTextUtil.format(PreferenceMessages.LicensePageDemoExpire, new object[] {java.lang.String.valueOf(res.getDaysToExpire())})).ToString());
            }else{
                string messageToUse = !res.isSuccess() ? PreferenceMessages.LicensePageNotLicensed : PreferenceMessages.LicensePageLicensed;
                licIndication.setText(JTextUtil.format(messageToUse, new object[] {prodName}));
            }
        }

		
		// Created once in the static constructor and shared by all instances and by the mnemonics
		// manager.
		private static Logger Log;
		
		private Button btnBrowse;
		
		private string realLicFileName;
		
		private LicenseConfirmDialog dlgLicConfirm;
		
		// Internal rather than private, and rewritten after each successful install.
		internal Label licIndication;
		
		static LicensePreferencePage() {
			{
				// The logger takes its name from SharePointPreferencePage, so this page's messages
				// are logged under that name.
				Log = Logger.getLogger(ClassLiteral<SharePointPreferencePage>.Value.getName(), ikvm.@internal.CallerID.create(typeof (LicensePreferencePage).TypeHandle));
			}
		}
		
		public virtual void init(org.eclipse.ui.IWorkbench workbench){
			// Removes the Restore Defaults and Apply buttons, since installing happens immediately
			// from the browse button.
			noDefaultAndApplyButton();
		}
		
		public override void setVisible(bool visible){
			base.setVisible(visible);
		}
		
		public override bool performOk(){
			return base.performOk();
		}

		internal class BrowseButtonListener : java.lang.Object, SelectionListener
		{
			internal LicensePreferencePage page;

			internal BrowseButtonListener(LicensePreferencePage page){
				this.page = page;
			}

			public virtual void widgetSelected(SelectionEvent @event){
				// Set before the dialog opens and cleared after it returns. An exception from open
				// would skip the reset.
				JUIUtil.SetCurrentDialogAsSystem(true);
				FileDialog dialog = new FileDialog(page.getShell(), 4096);
				dialog.setText(PreferenceMessages.LicensePageOpen);
				dialog.setFilterPath("C:/");
				string[] filterExt = new string[]{"*.lic", "*.*"};
				string[] filterNames = new string[]{PreferenceMessages.LicensePageLicenseFiles, PreferenceMessages.LicensePageAllFiles};
				dialog.setFilterExtensions(filterExt);
				dialog.setFilterNames(filterNames);
				// FileDialog.open returns the chosen path, or null if the user cancels.
				page.realLicFileName = dialog.open();
				JUIUtil.SetCurrentDialogAsSystem(false);
				// Both null and empty results are ignored, so cancelling the dialog installs
				// nothing.
				if (page.realLicFileName != null && page.realLicFileName.Length != 0){
					page.installLicense(page.realLicFileName);
				}
			}

			public virtual void widgetDefaultSelected(SelectionEvent @event){
				// Double-click or Enter on the button behaves the same as a normal selection.
				widgetSelected(@event);
			}
		}
    }
}
