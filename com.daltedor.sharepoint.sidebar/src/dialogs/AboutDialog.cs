/*
 * Shows a JFace About dialog filled from the branding configuration. The constructor fetches that
 * configuration once so that configureShell and createDialogArea, called later while the dialog is
 * built, can read it. The title uses the short product name, and the body shows a branding image
 * beside text with the full product name. The button bar holds only OK.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;

using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{

public class AboutDialog : Dialog
{
    public AboutDialog(Shell shell) : base(shell)
    {
        _branding = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration();
    }

    protected internal override void configureShell(Shell shell)
    {
        base.configureShell(shell);

        var text = JTextUtil.format(DialogMessages.AboutDialogTitle, new object[] { _branding.getShortProductName() });
        shell.setText(text);
        // Sets no window icon on the dialog's shell.
        shell.setImage((Image)null);
    }

    protected internal override Control createDialogArea(Composite parent)
    {
        Composite composite = (Composite) base.createDialogArea(parent);
        composite.setLayout(new GridLayout(2, false));

        Image image = _branding.getDialogImage164x314();
        // When the branding supplies no image, this falls back to an image resource loaded
        // relative to this class.
        if(image == null){
            image = JUIUtil.loadImage(java.lang.Object.instancehelper_getClass(this), "/sidebar-about.png");
        }
        
        Label imLabel = new Label(composite, SWT.NONE);
        // The image label grabs spare space in both directions, while the text label only fills
        // vertically in its cell.
        imLabel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
        imLabel.setImage(image);
        
        GridData labelGridData = new GridData();
        labelGridData.verticalAlignment = SWT.FILL;
        
        Label label = new Label(composite, SWT.NONE);
        var text = JTextUtil.format(DialogMessages.AboutDialogText, new object[] { _branding.getFullProductName() });
        label.setText(text);
        label.setLayoutData(labelGridData);
        return composite;
    }

    protected internal override Control createButtonBar(Composite parent)
    {
        // Replaces the default button bar with a one-column composite, aligned right and centered
        // vertically, and returns the OK button made as its default button.
        Composite composite = new Composite(parent, SWT.NONE);
        composite.setLayout(new GridLayout());
        composite.setLayoutData(new GridData(GridData.HORIZONTAL_ALIGN_END | GridData.VERTICAL_ALIGN_CENTER));
        return createButton(composite,IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
    }
    
    private BrandingConfigurationProvisioned _branding;
}

}
