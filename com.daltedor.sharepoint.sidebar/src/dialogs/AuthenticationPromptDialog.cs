/*
 * Prompts for credentials to connect to a given URL, building on the shared authentication prompt
 * base class. Its title names the URL, and after a failed connection it shows a single error line.
 * The overridden hooks read the URL and failure flag, both fixed at construction.
 */
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;


namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class AuthenticationPromptDialog : AuthenticationPromptDialogBase
	{
		private readonly string _url;

		/// <summary>
		/// When true, createLabelArea adds a failure message; when false, this override leaves the
		/// label area empty.
		/// </summary>
		private readonly bool _isConnFailed;

		[LineNumberTable(new byte[] { 159, 137, 97, 68, 107, 104, 104 })]
		public AuthenticationPromptDialog(Shell parentShell, IAuthentication authentication, string url, bool isConnFailed)
			: base(parentShell, authentication)
		{
			this._url = url;
			this._isConnFailed = isConnFailed;
		}

		[LineNumberTable(28)]
		protected internal override string getTitle()
		{
			// The URL is inserted as the single argument of the formatted connect-to message.
			return JTextUtil.format(DialogMessages.AuthenticationPromptDialogConnectTo, new object[1] { this._url });
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 105, 105, 127, 1, 119, 103, 104, 138 })]
		protected internal override void createLabelArea(Composite dialogArea)
		{
			if (this._isConnFailed)
			{
				// A plain label; the error colour comes from the display the shell
				// belongs to.
				Label label = new Label(dialogArea, SWT.NONE);
				label.setText(JTextUtil.format(DialogMessages.AuthenticationPromptDialogFailedToConnectTo, new object[1] { this._url }));
				((Control)label).setForeground(JFaceColors.getErrorText(((Widget)this.getShell()).getDisplay()));
				GridData gridData = new GridData();
				// Horizontal indent is in pixels, offsetting the error line slightly from the grid
				// cell's left edge.
				gridData.horizontalIndent = 4;
				((Control)label).setLayoutData((object)gridData);
			}
		}

		[LineNumberTable(45)]
		public override bool supportIntegratedSecurity()
		{
			// Reports integrated security as supported whatever the URL or failure state.
			return true;
		}
	}
}
