/*
 * Checks whether a mail message's recipients can open the links it contains, and reports the
 * recipients who cannot. The constructor reads URLs, titles and a from-send flag from message
 * parameters. It groups the URLs by site and maps each URL to a display title. onStart replies
 * success at once when no URL groups under a site. Otherwise run collects unresolved people and
 * failing links for each site, then hands them to DisplayResultRunnable through syncExec, which
 * replies with displayIfError's result. createErrorDialog builds LinksErrorDialog, which lists
 * each link as a clickable title in a scrolling section, and Should answers beforehand whether a
 * check applies at all.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	using org.eclipse.swt;

	public partial class VerifyLinksAccessOperation : BaseVerifyAccessOperation. UI
	{
		public VerifyLinksAccessOperation(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.common.IMessage message):base(sidebar, message, 5)
		{
			// Parameters 2 and 3 are read as parallel arrays: the title at index i belongs to the
			// URL at index i, so the titles array needs at least as many entries as the URLs.
			var unresolvedUrls = global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage.toStringArray(this . getParam(2));
			var unresolvedTitles = global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage.toStringArray(this . getParam(3));
			// Parameter 4 marks a check started by sending; it selects the dialog's buttons and
			// prompt and suppresses the success box in run.
			this._fromSend = global::com.daltedor.common.JTextUtil.isTrue(this . getParam(4));
			// The keys of _links are site configurations (run casts them to ISiteConfiguration),
			// each holding the URLs of that site; onStart stops early when there are no keys.
			this._links = BaseVerifyAccessOperation.splitBySite(unresolvedUrls);
			// _links2Titles is filled from every input URL, not just the grouped ones, and is
			// keyed by the raw URL string that the dialog later looks up.
			this._links2Titles = new java.util.HashMap();
			for (var i = 0; i < unresolvedUrls.Length; i++)
			{
				var title = unresolvedTitles[i];
				// A missing or empty title falls back to the unescaped URL, so each dialog row has
				// readable text; for a repeated URL the later entry's title wins, because put
				// replaces the earlier value.
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(title))
				{
					title = global::com.daltedor.utils.WebHelpers.UnescapeDataStringEx(unresolvedUrls[i]);
				}
				this._links2Titles . put(unresolvedUrls[i], title);
			}
		}
		
		private global::com.daltedor.common.collections.MultiMap _links;
		
		private java.util.Map _links2Titles;
		
		private bool _fromSend;
		
		/// <summary>
		/// Answers yes or no for a message: msgParams[0] picks the gating setting (true means
		/// ShowVerifyLinksRibbonButton, otherwise VerifyLinksAccess), and msgParams[1] holds the
		/// URLs.
		/// </summary>
		public class Should : com.daltedor.sharepoint.sidebar.messaging.DirectMessage.Bool
		{
			public override bool bHandle(string[] msgParams)
			{
				var context = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider() . getEmailConfiguration();
				if (global::com.daltedor.common.JTextUtil.isTrue(msgParams[0]))
				{
					if (!context.ShowVerifyLinksRibbonButton)
					{
						return false;
					}
				}
				else if (!context.VerifyLinksAccess)
				{
					return false;
				}
				// Once the setting passes, the answer is true only when splitBySite yields at
				// least one site key, the same test onStart applies to a constructed operation.
				var Links = BaseVerifyAccessOperation.splitBySite(global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage.toStringArray(msgParams[1]));
				return global::com.daltedor.common.collections.JColl.hasElements(Links . keySet());
			}
			
			
			public Should()
			{
			}
		}
		
		protected internal override void run()
		{
			// After base.run, unresolvedPeople and errorLinks accumulate across every site, so a
			// single combined result is displayed and replied.
			base.run();
			var unresolvedPeople = new java.util.ArrayList();
			var errorLinks = new java.util.ArrayList();
			var iterator = this . _links . keySet() . iterator();
			while (iterator . hasNext())
			{
				var ctx = ((com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)iterator . next());
				// The site's URLs are copied out of the multimap into a string array for
				// findInaccessible.
				var localLinks = (string[])(object)(object[])this . _links . @get(ctx) . toArray((object[])new string[0]);
				base.findInaccessible(ctx, localLinks, unresolvedPeople, errorLinks);
			}
			// Displaying the result and replying both go through DisplayResultRunnable, handed to
			// syncExec.
			global::com.daltedor.common.JUIUtil.syncExec(new DisplayResultRunnable(this, unresolvedPeople, errorLinks));
			// A manual check (not from send) with no unresolved people ends with a success box; a
			// check from send shows none.
			if ((!this._fromSend) && global::com.daltedor.common.collections.JColl.isNullOrEmpty(unresolvedPeople))
			{
				global::com.daltedor.common.JUIUtil.openInformationMessageBox(Messages.VerifyAccessDialogTitle, Messages.VerifyAccessSuccessMessage, this._parentShell);
			}
		}
		
		protected internal override bool onStart()
		{
			// With no URL grouped under any site there is nothing to check: success is replied as
			// true, base.onStart is skipped, and false is returned.
			if (!global::com.daltedor.common.collections.JColl.hasElements(this . _links . keySet()))
			{
				this . replySuccess(true);
				return false;
			}
			var result = base.onStart();
			return result;
		}
		
		
		internal class DisplayResultRunnable : java.lang.Object, java.lang.Runnable
		{
			
			public virtual void run()
			{
				this.operation.replySuccess(this.operation.displayIfError(this.unresolvedPeople, this.errorLinks));
			}
			
			
			internal DisplayResultRunnable(global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLinksAccessOperation operation, java.util.List unresolvedPeople, java.util.List errorLinks)
			{
				this.operation = operation;
				this.unresolvedPeople = unresolvedPeople;
				this.errorLinks = errorLinks;
			}
			
			internal global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLinksAccessOperation operation;
			
			private java.util.List unresolvedPeople;
			
			private java.util.List errorLinks;
		}
		
		protected internal override global::com.daltedor.common.ImprovedMessageDialog createErrorDialog(string unresolvedPeople, string[] unresolvedUrls)
		{
			// The from-send flag and the URL-to-title map go to the dialog, which uses them for
			// its button set and link text.
			var result = (global::com.daltedor.common.ImprovedMessageDialog)new LinksErrorDialog(this._parentShell, this._fromSend, unresolvedPeople, unresolvedUrls, this._links2Titles);
			return result;
		}
		
		protected internal override void onUIError(System.Exception e)
		{
			base.onUIError(e);
			var message = global::com.daltedor.common.JTextUtil.getMoreDetails(e, Messages.VerifyLinksErrorMessage);
			// Any answer but Yes replies false, which stops the continue.
			this.replySuccess(SWT.YES == global::com.daltedor.common.JUIUtil.openQuestionMessageBox(Messages.VerifyAccessDialogTitle, message + Messages.VerifyLinksContinue, this._parentShell, true));
		}
		
		internal partial class LinksErrorDialog : VerifyMessageDialog
		{
			/// <summary>
			/// The links section is added after the base warning, fills both directions, takes the
			/// given width hint and is the control returned.
			/// </summary>
			protected internal override global::org.eclipse.swt.widgets.Composite createCollapsibleWarning(global::org.eclipse.swt.widgets.Composite parent, int widthHint)
			{
				base.createCollapsibleWarning(parent, widthHint);
				var section = (global::com.daltedor.sharepoint.sidebar.controls.CollapsibleWarning)new LinksSection(this, parent, 0, Messages.VerifyAccessLinksSectionTitle, "", false);
				var data = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
				data . widthHint = widthHint;
				section . setLayoutData(data);
				return (global::org.eclipse.swt.widgets.Composite)section;
			}
			
			private string[] _unresolvedUrls;
			
			private java.util.Map _urls2Titles;

			/// <summary>
			/// Lists the people and the links they cannot open. Before sending it asks whether to
			/// send anyway (button 0 continues); a manual check only reports, with an OK button.
			/// </summary>
			internal LinksErrorDialog(global::org.eclipse.swt.widgets.Shell parentShell, bool fromSend, string unresolvedPeople, string[] unresolvedUrls, java.util.Map urls2Titles)
				: base(parentShell, unresolvedPeople, Messages.VerifyLinksRecipientsWithoutAccess, fromSend ? Messages.VerifyLinksContinue : "", fromSend ? global::com.daltedor.common.JUIUtil.YesNoStrings : global::com.daltedor.common.JUIUtil.OkStrings)
			{
				this._unresolvedUrls = unresolvedUrls;
				this._urls2Titles = urls2Titles;
			}
			
			internal partial class LinksSection : com.daltedor.sharepoint.sidebar.controls.CollapsibleWarning
			{
				/// <summary>
				/// This initializer runs in the private constructor before its base call and reads
				/// the dialog that handOver stored, so createSlideArea can use it while the base
				/// constructor is still running.
				/// </summary>
				internal VerifyLinksAccessOperation.LinksErrorDialog dialog = _constructingFor;

				/// <summary>
				/// The base constructor already builds the slide area, which reads the dialog, so
				/// the dialog is handed over before the base constructor runs.
				/// </summary>
				[global::System.ThreadStatic]
				private static VerifyLinksAccessOperation.LinksErrorDialog _constructingFor;

				/// <summary>
				/// The argument handOver(dialog) is evaluated before the private constructor and
				/// its base constructor start, which is what stores the dialog in time.
				/// </summary>
				internal LinksSection(VerifyLinksAccessOperation.LinksErrorDialog dialog, global::org.eclipse.swt.widgets.Composite parent, int style, string warnMessage, string collapsedMessage, bool showIcon)
					: this(handOver(dialog), parent, style, warnMessage, collapsedMessage, showIcon)
				{
				}

				private LinksSection(bool handedOver, global::org.eclipse.swt.widgets.Composite parent, int style, string warnMessage, string collapsedMessage, bool showIcon)
					: base(parent, style, warnMessage, collapsedMessage, showIcon)
				{
					// Cleared once the base constructor returns, so the static field holds no
					// dialog reference after construction.
					_constructingFor = null;
				}

				private static bool handOver(VerifyLinksAccessOperation.LinksErrorDialog dialog)
				{
					_constructingFor = dialog;
					return true;
				}
				
				protected internal override global::org.eclipse.swt.widgets.Control createSlideArea(global::org.eclipse.swt.widgets.Composite parent, string collapsedMessage)
				{
					// The list scrolls vertically, and one scroll step equals the height of one
					// line of text.
					var scroll = new global::org.eclipse.swt.custom.ScrolledComposite(parent, SWT.V_SCROLL);
					scroll.setExpandHorizontal(true);
					scroll.setExpandVertical(true);
					scroll . getVerticalBar() . setIncrement(global::com.daltedor.common.JUIUtil.getTextHeight((global::org.eclipse.swt.widgets.Control)scroll));
					var wrap = new global::com.daltedor.common.controls.TightContainer(scroll, SWT.NONE, 2, false, 0, 5);
					wrap.setHorizontalSpacing(5);
					scroll.setContent((global::org.eclipse.swt.widgets.Control)wrap);
					// Each URL yields two children of wrap, a bullet and a clickable title; for
					// example, three URLs give six children.
					for (var i = 0; i < this . dialog . _unresolvedUrls.Length; i++)
					{
						var url = this . dialog . _unresolvedUrls[i];
						var title = (string)this . dialog . _urls2Titles . @get(url);
						var bullet = new global::org.eclipse.swt.widgets.Label(wrap, SWT.NONE);
						bullet.setText("•");
						bullet.setLayoutData(new global::org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.FILL, false, false));
						var titleLabel = new global::com.daltedor.sharepoint.sidebar.controls.ClickableLabel(wrap, SWT.WRAP);
						titleLabel.setLayoutData(new global::org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.FILL, true, false));
						titleLabel.setText(title);
						// The tooltip shows the unescaped URL, since the label text may be a title
						// that does not reveal the address.
						titleLabel.setToolTipText(global::com.daltedor.utils.WebHelpers.UnescapeDataStringEx(url));
						titleLabel.setFont(global::com.daltedor.common.JUIUtil.createFont((global::org.eclipse.swt.widgets.Control)titleLabel, false, true));
						// Clicking a title opens its URL, together with the title, through
						// WebUtils.browseTo.
						titleLabel.addSelectionListener(new LinkSelectionListener(this, url, title));
					}
					// The resize listener keeps the scroll area's minimum height equal to the
					// wrapped content's height, so the scroll bar appears when the rows overflow.
					scroll.addListener(SWT.Resize, new ResizeListener(this, scroll, wrap));
					return (global::org.eclipse.swt.widgets.Control)scroll;
				}
				
				
				internal class ResizeListener : java.lang.Object, org.eclipse.swt.widgets.Listener
				{
					public virtual void handleEvent(global::org.eclipse.swt.widgets.Event @event)
					{
						var area = this.scroll . getClientArea();
						// The height is recomputed for the current client width, because wrapped
						// titles grow taller as the width shrinks. The minimum
						// height is set only when it changes, to avoid needless relayouts.
						var p = this.wrap . computeSize(area.width, SWT.DEFAULT);
						if (this.scroll . getMinHeight() != p.y)
						{
							this.scroll . setMinHeight(p.y);
						}
					}
					
					
					internal ResizeListener(global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLinksAccessOperation.LinksErrorDialog.LinksSection section, global::org.eclipse.swt.custom.ScrolledComposite scroll, global::com.daltedor.common.controls.TightContainer wrap)
					{
						this.section = section;
						this.scroll = scroll;
						this.wrap = wrap;
					}
					
					private global::org.eclipse.swt.custom.ScrolledComposite scroll;
					
					private global::com.daltedor.common.controls.TightContainer wrap;
					
					internal global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLinksAccessOperation.LinksErrorDialog.LinksSection section;
				}
				
				internal class LinkSelectionListener : org.eclipse.swt.events.SelectionAdapter
				{
					public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
					{
						global::com.daltedor.sharepoint.sidebar.WebUtils.browseTo(this.url, this.title);
					}
					
					
					internal LinkSelectionListener(global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLinksAccessOperation.LinksErrorDialog.LinksSection section, string url, string title)
					{
						this.section = section;
						this.url = url;
						this.title = title;
					}
					
					private string url;
					
					private string title;
					
					internal global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLinksAccessOperation.LinksErrorDialog.LinksSection section;
				}
			}
		}
	}
}
