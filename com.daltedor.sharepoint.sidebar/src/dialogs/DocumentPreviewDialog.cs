/*
 * Shows a document preview in an embedded SWT browser inside a JFace dialog that has no button
 * bar. createDialogArea calls createBrowser, which creates or reparents the browser, builds a
 * preview URL from the item and loads it, then adds the item's tooltip text below. configureShell
 * titles, sizes and centers the window, and close disposes the browser before the base close.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using java.net;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt;
using org.eclipse.swt.browser;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

///<summary>
/// Class that deals with DocumentPreviewDialog Implementation for ECM Explorer
///</summary>

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class DocumentPreviewDialog : Dialog
	{
		private Browser _browser = null;

		internal ViewItem _item;

		private void createBrowser(Composite area)
		{
			// A new browser is made only when there is none or the last one was disposed;
			// otherwise the existing widget is moved into the new area.
			if (_browser == null || _browser.isDisposed())
			{
				_browser = new Browser(area, SWT.NONE);
				_browser.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			}
			else
			{
				// we are about to reparent the browser
				_browser.setParent(area);
			}
			String itemAccessURL = _item.getAccessUrl();
			String siteURL = _item.getSiteUrl();
			try
			{
				URL documentUrl = new URL(itemAccessURL);
				itemAccessURL = documentUrl.getPath();
			}
			catch (MalformedURLException)
			{
			}

			string wopiFrameUrl = null;
			// The document's own frame URL is preferred; any exception while getting it leaves the
			// value null so the fallback below is used.
			if (_item is DocumentItem)
			{
				try
				{
					Document doc = ((DocumentItem)_item).getDocument();
					wopiFrameUrl = doc.getWopiFrameURL(true);
				}
				catch (Exception)
				{
				}
			}
			if (wopiFrameUrl == null)
			{
				// EscapeDataString also escapes slashes and spaces, so "/sites/a/b c.docx" is sent
				// as "%2Fsites%2Fa%2Fb%20c.docx" in the query string.
				wopiFrameUrl = siteURL + "/_layouts/15/WopiFrame.aspx?sourcedoc=" + Uri.EscapeDataString(itemAccessURL) + "&action=embedview";
			}
			global::java.lang.System.@out.println(wopiFrameUrl);
			_browser.setUrl(wopiFrameUrl);
		}

		public DocumentPreviewDialog(Shell shell, ViewItem item)
			: base(shell)
		{
			setShellStyle(84);
			_item = item;
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			createBrowser(composite);
			// The label is added to parent rather than composite, so it sits outside the area that
			// holds the browser.
			Label parentLabel = new Label(parent, SWT.WRAP);
			parentLabel.setText(_item.getToolTipText());
			return composite;
		}

		protected internal override Control createButtonBar(Composite parent)
		{
			// Returning null leaves the dialog with no buttons; it is closed only through the
			// shell.
			return null;
		}

		public override bool close()
		{
			if (_browser != null && !_browser.isDisposed())
			{
				_browser.dispose();
			}
			return base.close();
		}

		protected internal override void configureShell(Shell shell)
		{
			base.configureShell(shell);
			shell.setText(_item.getName());
			shell.setSize(JUIUtil.scale(710), JUIUtil.scale(530));
			{
				Monitor[] monitors = shell.getDisplay().getMonitors();
				if (monitors != null)
				{
					// Centering uses the first monitor and the scaled shell size.
					shell.setLocation((monitors[0].getClientArea().width - shell.getSize().x) / 2, (monitors[0].getClientArea().height - shell.getSize().y) / 2);
				}
			}
		}

		public static void main(string[] args)
		{
			Display display = new Display();
			Shell shell = new Shell(display);
			shell.setSize(400, 400);
			DocumentPreviewDialog dlg = new DocumentPreviewDialog(shell, null);
			shell.setText("A MessageBox Example");
			shell.open();
			dlg.open();
			while (!shell.isDisposed())
			{
				if (!display.readAndDispatch())
				{
					display.sleep();
				}
			}
			display.dispose();
		}
	}
}
