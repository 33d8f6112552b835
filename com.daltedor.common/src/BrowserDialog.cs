/*
 * A dialog hosts an SWT Browser that loads an access-code URL and watches each navigation until a
 * redirect carrying an authorization code or an email-connect page appears. createDialogArea
 * builds the browser, which attaches the nested listener and loads _accessCodeUrl, so that field
 * must be set before the dialog opens. The listener may re-point the browser at a non-global
 * cloud's login host and client id, or store the final location in _response and close the dialog.
 * Callers read getResponse after the dialog has closed.
 */
using System;
using com.daltedor.utils;
using com.daltedor.common.win32;

namespace com.daltedor.common {
	using SWT = org.eclipse.swt.SWT;
	using Browser = org.eclipse.swt.browser.Browser;
	using LocationAdapter = org.eclipse.swt.browser.LocationAdapter;
	using LocationEvent = org.eclipse.swt.browser.LocationEvent;
	using LocationListener = org.eclipse.swt.browser.LocationListener;
	using Control = org.eclipse.swt.widgets.Control;
	using Composite = org.eclipse.swt.widgets.Composite;
    using Widget = org.eclipse.swt.widgets.Widget;
	using Shell = org.eclipse.swt.widgets.Shell;
	using GridData = org.eclipse.swt.layout.GridData;
	using Point = org.eclipse.swt.graphics.Point;
	using RectangleClass = org.eclipse.swt.graphics.Rectangle;

	public class BrowserDialog : SingletonDialogManager.DialogEx {
	  protected internal bool _alwaysOnTop;
	  protected internal LocationListener _locListener;
	  protected internal Browser _browser;
	  protected internal string _redirectUrl;
	  protected internal string _response;
	  protected internal string _accessCodeUrl;
	  protected internal string _cloudSiteUrl;

      /// <summary>
      /// Acts on each completed navigation. With no redirect URL configured, the dialog closes at
      /// once.
      /// </summary>
      sealed class RedirectLocationListener : LocationAdapter
      {
          internal BrowserDialog dialog;

          internal RedirectLocationListener(BrowserDialog bd)
          {
              this.dialog = bd; return;
          }
          public override void changed(LocationEvent @event)
          {
              if (JTextUtil.IsNullOrEmpty(dialog._redirectUrl))
              {
                  dialog.close();
                  return;
              }
              AzureApplicationInfo azureApplicationCurrect = AzureApplicationInfo.getAzureApplication(@event.location);
              AzureApplicationInfo glablAzureApp = AzureApplicationInfo.getAzureApplication(MicrosoftCloudServiceType.Global);
              // Matches only an authorize page on a non-global cloud's login host. Any other
              // location falls through to the redirect check below.
              if (azureApplicationCurrect.CloudServiceType != glablAzureApp.CloudServiceType
                          && java.lang.String.instancehelper_startsWith(@event.location, azureApplicationCurrect.LoginUrl)
                          && JTextUtil.containsIgnoreCase(@event.location, com.daltedor.sharepoint.services.microsoftgraph.MicrosoftGraphAuthentication.OAuthAuthorize)
                )
              {
                  string x509 = WebHelpers.getQueryParamFromUrl(@event.location, "login_hint");
                  string idPrefix = WebHelpers.getQueryParamFromUrl(@event.location, "client_id");
                  // In the add-cloud flow a Germany cloud gets a message in place of the login
                  // page, and no redirect is attempted.
                  if (dialog.isCalledFromAddCloud()
                               && azureApplicationCurrect.CloudServiceType == MicrosoftCloudServiceType.Germany
                  )
                  {
                      dialog._browser.setText(JTextUtil.format("<h3 align='center' >{0}</h3>", new object[] { CommonMessages.AddCloudNotSupported }));
                      return;
                  }
                  // Rewrites only while _accessCodeUrl still starts with the global login URL.
                  // After one rewrite it starts with the regional login URL, so later navigations
                  // do not rewrite again.
                  if (java.lang.String.instancehelper_startsWith(dialog._accessCodeUrl, glablAzureApp.LoginUrl)
                  )
                  {
                      dialog._browser.stop();
                      // The client_id seen in the browser's URL is swapped for the regional app's
                      // id, then the global login host is swapped for the regional one.
                      string accessCodeUrl = java.lang.String.instancehelper_replace(dialog._accessCodeUrl,
                          java.lang.CharSequence.Cast(idPrefix),
                          java.lang.CharSequence.Cast(azureApplicationCurrect.getClientId()));
                      accessCodeUrl = java.lang.String.instancehelper_replace(accessCodeUrl,
                          java.lang.CharSequence.Cast(glablAzureApp.LoginUrl),
                          java.lang.CharSequence.Cast(azureApplicationCurrect.LoginUrl));
                      // Appends login_hint only when the navigated URL carried one.
                      dialog._accessCodeUrl = accessCodeUrl + (x509 == null ? "" : "&login_hint=" + x509);
                      dialog._browser.setUrl(dialog._accessCodeUrl);
                  }
              }
              else if ((java.lang.String.instancehelper_contains(@event.location, java.lang.CharSequence.Cast(dialog._redirectUrl))
                   && java.lang.String.instancehelper_contains(@event.location, java.lang.CharSequence.Cast("code=")))
               || java.lang.String.instancehelper_contains(@event.location, java.lang.CharSequence.Cast("email-connect.html"))
              )
              {
                  // The whole location is kept, query string included, for the caller to extract
                  // the code.
                  dialog._response = @event.location;
                  dialog.close();
              }
          }
      }

	  public BrowserDialog(Shell shell, string title) : base(shell) {
	    this._title = title;
	  }

	  /// <summary>
	  /// With no button bar, the dialog ends only through the listener or when the user closes the
	  /// window.
	  /// </summary>
	  protected internal override Control createButtonBar(Composite parent) {
	    return null;
	  }

	  protected internal override Control createDialogArea(Composite parent) {
	    Composite area;
	    area = (Composite) base.createDialogArea(parent);
	    createBrowser(area);
	    return area;
	  }

	  public virtual Browser getBrowser() {
	    return _browser;
	  }

	  public virtual string getResponse() {
	    return _response;
	  }

	  protected internal override Control createContents(Composite parent) {
	    Control control = base.createContents(parent);
	    Shell sh = this.getShell();
	    // Centres the shell on the primary monitor once contents exist and the shell size is
	    // final. Example: bounds x=0, width=1920 and shell width 710 give x=605.
	    if (sh.getDisplay().getPrimaryMonitor() != null) {
	      RectangleClass size = sh.getDisplay().getPrimaryMonitor().getBounds();
	      Point point = sh.getSize();
	      sh.setLocation(size.x + (size.width - point.x) / 2, size.y + (size.height - point.y) / 2);
	    }
	    return control;
	  }

	  protected internal override void configureShell(Shell shell) {
	    base.configureShell(shell);
	    // The scaled size is set before placement so that later centring uses the real size.
	    shell.setSize(JUIUtil.scale(710), JUIUtil.scale(530));
	    org.eclipse.swt.widgets.Monitor[] monitors = shell.getDisplay().getMonitors();
	    shell.setText(_title);
	    if (monitors != null) {
	      // Initial placement from the first monitor with fixed offsets, e.g. client width 1920
	      // gives x=760. createContents re-centres the shell afterwards.
	      shell.setLocation((monitors[0].getClientArea().width - 400) / 2, (monitors[0].getClientArea().height - 500) / 2);
	    }
	    // _alwaysOnTop has effect only if it is set before the shell is configured.
	    if (_alwaysOnTop) {
	      NativeWindowManager.setAlwaysOnTop(shell.handle);
	    }
	  }

	  protected internal virtual void createBrowser(Composite area) {
	    _browser = new Browser(area, SWT.NONE);
	    _browser.setLayoutData(new GridData(GridData.FILL_BOTH));
	    _locListener = new RedirectLocationListener(this);
	    _browser.addLocationListener(_locListener);
	    _browser.setUrl(_accessCodeUrl);
	  }

	  /// <summary>
	  /// Subclasses return true to enable the Germany add-cloud check in the listener.
	  /// </summary>
	  protected internal virtual bool isCalledFromAddCloud() {
	    return false;
	  }

	  /// <summary>
	  /// The listener is detached before the browser is disposed. Nulling _browser makes a repeated
	  /// close skip this block.
	  /// </summary>
	  public override bool close() {
	    if (_browser != null) {
	      if (_locListener != null) {
	        _browser.removeLocationListener(_locListener);
	      }
	      JUIUtil.safeDispose(_browser);
	      _browser = null;
	    }
	    return base.close();
	  }

	  /// <summary>
	  /// Set in the constructor and applied to the shell in configureShell.
	  /// </summary>
	  private string _title;
	}

}
