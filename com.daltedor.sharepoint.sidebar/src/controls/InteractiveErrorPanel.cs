/*
 * Shows the sidebar's error panel and, for some errors, offers ways to recover instead of only a
 * message: opening the offline copy of a site, refreshing, or updating credentials or adding the
 * site. The constructor builds the offline block and, when BrandingProvider.evu is true, a
 * credentials label and button. onHandleError then decides for each error whether this panel takes
 * it and which blocks are visible. Buttons are ErrorPanelButton controls that run a Runnable when
 * selected; the nested Runnable and listener classes keep a reference to the panel and call into
 * its inherited _sidebarField. A credentials click goes through openUpdateCredentialsDialog,
 * updateCredentials and updateCredentialsForSite, which saves through the configuration provider.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.controls {
    
    [Implements("com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler")]
    public class InteractiveErrorPanel : TopmostErrorPanel, com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler {
        /// <summary>
        /// Parent of the offline label, offline button, refresh animation and credentials
        /// separator, so onHandleError shows or excludes all of them with one call.
        /// </summary>
        private com.daltedor.common.controls.TightContainer _commOfflinePanel;
        /// <summary>
        /// Created inside the offline block but switched together with the credentials controls, so
        /// it is seen only when both blocks are visible.
        /// </summary>
        private org.eclipse.swt.widgets.Label _updateCredentialsSeparator;
        /// <summary>
        /// Stays null unless BrandingProvider.evu was true at construction; onHandleError checks
        /// only this field for null before it touches both this label and the button, so the two
        /// must be created together.
        /// </summary>
        private org.eclipse.swt.widgets.Label _updateCredentialsLabel;
        /// <summary>
        /// Its text switches between updating credentials and adding a site, depending on whether
        /// the current configuration is temporary.
        /// </summary>
        private InteractiveErrorPanel.ErrorPanelButton _updateCredentialsButton;
        
        [LineNumberTable(new byte[] {
            159, 126, 66, 107, 105, 110, 116, 136, 115, 114, 
            113, 153, 158, 155
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InteractiveErrorPanel(com.daltedor.common.controls.StackLayoutContainer parent, SideBarViewPart sidebar) : 
                base(parent, sidebar) {
            // Outer container for the offline block and the credentials controls, with a vertical
            // spacing of 20 scaled by JUIUtil.scale.
            com.daltedor.common.controls.TightContainer container = new com.daltedor.common.controls.TightContainer(this, org.eclipse.swt.SWT.NONE);
            container.setVerticalSpacing(com.daltedor.common.JUIUtil.scale(20));
            ((org.eclipse.swt.widgets.Control)container).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, true));
            // The offline block is created first, so it comes before the credentials label and
            // button in the outer container's child order.
            createOfflineErrorPanel(container);
            // Without this flag the credentials fields stay null, and onHandleError then never
            // offers credentials.
            if (com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.evu.isTrue()) {
                this._updateCredentialsLabel = new org.eclipse.swt.widgets.Label(container, 
                                                                                 org.eclipse.swt.SWT.CENTER | org.eclipse.swt.SWT.WRAP);
                this._updateCredentialsLabel.setText(SideBarMessages.ConnectToTheSiteWithDifferentCredentials);
                ((org.eclipse.swt.widgets.Control)_updateCredentialsLabel).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, 
                                                                                                                              SWT.FILL, 
                                                                                                                              true, 
                                                                                                                              false));

                // Style 0; on selection the button runs UpdateCredentialsRunnable, which passes
                // the current site configuration to openUpdateCredentialsDialog.
                this._updateCredentialsButton = new InteractiveErrorPanel.ErrorPanelButton(container, 
                                                                                           0, 
                                                                                           SideBarMessages.UpdateCredentials, 
                                                                                           new InteractiveErrorPanel.UpdateCredentialsRunnable(this));
                ((org.eclipse.swt.widgets.Control)_updateCredentialsButton).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, 
                                                                                                                              SWT.FILL, 
                                                                                                                              true, 
                                                                                                                              false));
            }
        }
        
        [LineNumberTable(new byte[] {
            159, 103, 66, 110, 154, 116, 103, 114, 110, 105, 
            109, 100, 149, 147
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void openUpdateCredentialsDialog(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration oldConfig) {
            // Gets the result of adding or editing the site; either branch can give null, and the
            // check below handles that.
            com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration;
            // When the old configuration is a temporary one, the site is treated as new and added from
            // its URL with the trailing slash removed, so a URL that differs only by that slash is
            // added in one form.
            if (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsTemporaryConfiguration.isTrue(oldConfig)) {
                siteConfiguration = _sidebarField.addNewSite(com.daltedor.common.JFileUtil.removeTrailingSlash(oldConfig.getSiteUrl()));
            } else {
                // Opens the edit dialog on the sidebar's dialogs shell with the old configuration
                // and true as its third argument.
                siteConfiguration = com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog.editSite(_sidebarField.getDialogsShell(), 
                                                                                                   oldConfig, 
                                                                                                   true);
            }

            // A null configuration from either branch skips every later step, so content, stored
            // credentials and location all stay unchanged.
            if (siteConfiguration != null) {
                // The navigation content gets the new configuration before credentials are saved
                // and before navigation starts.
                _sidebarField.getNavigationContent().setSiteConfiguration(siteConfiguration);
                // Only a registered, non-temporary site has stored credentials that other sites
                // may share, so only then are they saved and passed on.
                if (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsTemporaryConfiguration.isFalse(oldConfig)) {
                    this.updateCredentials(oldConfig, siteConfiguration);
                }

                // If a favorite exists for the current location, navigation returns to it;
                // otherwise it goes to the new site configuration.
                com.daltedor.sharepoint.sidebar.favorites.IFavorite iFavorite = _sidebarField.getCurrentLocationFavorite();
                if (iFavorite != null) {
                    _sidebarField.getUserOperations().navigateTo(iFavorite);
                } else {
                    _sidebarField.getUserOperations().navigateTo(siteConfiguration);
                }
            }
        }
        
        [LineNumberTable(new byte[] {
            159, 122, 162, 116, 115, 149, 119, 108, 148, 254, 
            76, 148, 123, 120, 116, 108, 173, 124, 119
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void createOfflineErrorPanel(org.eclipse.swt.widgets.Composite parent) {
            // Every control built below is a child of this container, so excluding it also hides
            // the separator, even when credentials are offered.
            this._commOfflinePanel = new com.daltedor.common.controls.TightContainer(parent, 
                                                                                     org.eclipse.swt.SWT.NONE, 
                                                                                     1, 
                                                                                     true, 
                                                                                     0, 
                                                                                     5, 
                                                                                     0, 
                                                                                     0);
            // Uses the same scaled spacing as the outer container, so both blocks are spaced
            // alike.
            this._commOfflinePanel.setVerticalSpacing(com.daltedor.common.JUIUtil.scale(20));
            ((org.eclipse.swt.widgets.Control)_commOfflinePanel).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, 
                                                                                                                   SWT.FILL, 
                                                                                                                   true, 
                                                                                                                   false));
            // Centred wrapping label that explains the offline option above its button.
            org.eclipse.swt.widgets.Label navigateToOfflineLabel = new org.eclipse.swt.widgets.Label(this._commOfflinePanel, 
                                                                                                     org.eclipse.swt.SWT.CENTER | org.eclipse.swt.SWT.WRAP);
            navigateToOfflineLabel.setText(SideBarMessages.NavigateToOfflineLabel);
            ((org.eclipse.swt.widgets.Control)navigateToOfflineLabel).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, 
                                                                                                                          SWT.FILL, 
                                                                                                                          true, 
                                                                                                                          false));
            // On selection this button runs NavigateToOfflineRunnable.
            InteractiveErrorPanel.ErrorPanelButton btnNavigateToOffline = new InteractiveErrorPanel.ErrorPanelButton(this._commOfflinePanel, 
                                                                                                                     0, 
                                                                                                                     SideBarMessages.NavigateToOffline, 
                                                                                                                     new InteractiveErrorPanel.NavigateToOfflineRunnable(this));
            // Replaces the centred layout data that the ErrorPanelButton constructor set on
            // itself.
            btnNavigateToOffline.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, 
                                                                                   SWT.FILL, 
                                                                                   true, 
                                                                                   false));
            // Opens the animated GIF stream from the SidebarImages resources under "actions/" for
            // the refresh control.
            java.io.InputStream anim = Constants.getStream(ClassLiteral<SidebarImages>.Value, 
                                                           "actions/", 
                                                           "AjaxLoader.Animated", 
                                                           ".gif");
            // The animated label gets the GIF stream and FabricImages.__n38780c2f037178e2563c7f52
            // as its image arguments.
            AnimatedLabel refreshLabel = new AnimatedLabel(this._commOfflinePanel, 
                                                           anim, 
                                                           com.daltedor.common.FabricImages.__n38780c2f037178e2563c7f52);
            ((org.eclipse.swt.widgets.Control)refreshLabel).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, 
                                                                                                              SWT.FILL, 
                                                                                                              true, 
                                                                                                              false));
            ((org.eclipse.swt.widgets.Control)refreshLabel).setToolTipText(com.daltedor.sharepoint.sidebar.controls.Messages.NavigationPanel_RefreshTooltip);
            // A click on the animation asks for a schema-level refresh through RefreshListener.
            refreshLabel.addSelectionListener(new InteractiveErrorPanel.RefreshListener(this));
            // Horizontal separator that fills the width; the credentials label and button follow
            // it in the outer container.
            this._updateCredentialsSeparator = new org.eclipse.swt.widgets.Label(this._commOfflinePanel, 
                                                                                 org.eclipse.swt.SWT.SEPARATOR | org.eclipse.swt.SWT.HORIZONTAL);
            ((org.eclipse.swt.widgets.Control)_updateCredentialsSeparator).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, 
                                                                                                                               SWT.FILL, 
                                                                                                                               true, 
                                                                                                                               false));
        }
        
        [LineNumberTable(new byte[] {
            159, 96, 66, 109, 106, 106, 162, 124, 105, 106, 
            162, 104, 104, 137, 124, 127, 0, 113, 111, 110, 
            110, 233, 58, 237, 73
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateCredentials(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration oldConfig, 
                                       com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration newConfig) {
            // Reads the visible site configurations, which are the candidates for sharing the
            // changed credentials.
            java.util.List sitesUses = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.VisibleSites);
            // With exactly one visible site no question is asked and only newConfig is saved; with
            // zero sites the question is still asked, but the loop finds nothing to update.
            if (sitesUses.size() == 1) {
                this.updateCredentialsForSite(newConfig);
                return;
            }
            
            // Asks on the dialogs shell whether all sites or only this one should be updated.
            int action = com.daltedor.common.JUIUtil.openQuestionMessageBox(SideBarMessages.UpdateSites, 
                                                                            SideBarMessages.UpdateAllSitesQuestion, 
                                                                            _sidebarField.getDialogsShell());
            // No is taken as the answer for only this site; any other answer updates
            // every matching site.
            if (action == SWT.NO) {
                this.updateCredentialsForSite(newConfig);
                return;
            }
            
            // The old username, password and URL identify which sites used the credentials that
            // failed.
            string username = oldConfig.getUsername();
            string password = oldConfig.getPassword();
            string siteUrl = oldConfig.getSiteUrl();
            // In this branch newConfig itself is not saved; only visible entries that match the
            // old credentials are updated.
            java.util.Iterator iterator = sitesUses.iterator();
            while (iterator.hasNext()) {
                com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration site = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)iterator.next();
                // A site matches only when its username and password equal the old ones and
                // JFileUtil.isSameDomain accepts both URLs; for example, a site with the same
                // username but a different password is left alone.
                if (String.instancehelper_equals(username, site.getUsername()) && 
                    String.instancehelper_equals(password, site.getPassword()) && com.daltedor.common.JFileUtil.isSameDomain(siteUrl, site.getSiteUrl())) {
                    // Only username and password come from newConfig; every other setting comes
                    // from the clone of the matching site.
                    com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)site.clone();
                    siteConfig.setUsername(newConfig.getUsername());
                    siteConfig.setPassword(newConfig.getPassword());
                    this.updateCredentialsForSite(siteConfig);
                }
            }
        }
        
        [LineNumberTable(new byte[] {
            159, 99, 162, 159, 2, 98, 159, 3
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateCredentialsForSite(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config) {
            // Saves the configuration through the provider, with false as the second argument.
            try {
                com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(config, 
                                                                                                                                 false);
            } catch (System.Exception e) {
                // Any exception is shown in an error box, titled with ResourceProvider.fcw's
                // string for the configuration and showing the exception message, and is not
                // rethrown, so a loop in updateCredentials goes on to its remaining sites.
                com.daltedor.common.JUIUtil.openErrorMessageBox(com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.fcw.getStringFor(config), 
                                                                Throwable.instancehelper_getMessage(e), 
                                                                _sidebarField.getDialogsShell());
            }
        }
        
        [LineNumberTable(new byte[] {
            159, 113, 130, 115, 131, 99, 123, 108, 109, 110, 
            113, 113, 99, 165, 113, 113, 108, 63, 0, 226, 
            69, 103, 100, 111, 163, 110, 110, 110, 142
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool onHandleError(string title, string extMsg, System.Exception ex) {
            // When BrandingProvider.ewb is false the method returns false before it changes any
            // widget.
            if (com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.ewb.isFalse()) {
                return false;
            }
            
            // showCredentials and locationUnreachable are 0/1 flags; together with
            // offlineAvailable they decide the result and the visible blocks.
            int showCredentials = 0;
            // Set only for a SideBarException that reports its location as unreachable.
            int locationUnreachable = ex is SideBarException && ((SideBarException)ex).isLocationUnreachable() ? 1 : 0;
            // Credentials are offered only for errors that isUnauthorizedEx accepts, and only when
            // the credentials controls were built.
            if (SideBarViewPart.isUnauthorizedEx(ex) && this._updateCredentialsLabel != null) {
                com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig = _sidebarField.getCurrentSiteConfiguration();
                // A temporary configuration turns the label and button into an add-site prompt,
                // which is always shown.
                if (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsTemporaryConfiguration.isTrue(siteConfig)) {
                    this._updateCredentialsLabel.setText(SideBarMessages.URLPointsToUnregisteredSite);
                    this._updateCredentialsButton.setText(SideBarMessages.SitesAddSite);
                    showCredentials = 1;
                    locationUnreachable = 0;
                } else {
                    this._updateCredentialsLabel.setText(SideBarMessages.ConnectToTheSiteWithDifferentCredentials);
                    this._updateCredentialsButton.setText(SideBarMessages.UpdateCredentials);
                    // For a registered site the update is offered only with custom authentication
                    // and a non-empty stored username and password; for example, custom
                    // authentication with an empty password gives 0, and then only the offline
                    // rule below can take the error.
                    showCredentials = siteConfig != null 
                         && siteConfig.isCustomAuthentication() 
                         && com.daltedor.common.JTextUtil.notEmpty(siteConfig.getUsername()) 
                         && com.daltedor.common.JTextUtil.notEmpty(siteConfig.getPassword()) 
                         ? 1 : 0;
                }
            }

            // Whether an offline copy can be used at all decides both the offline block's
            // visibility and part of the decision below.
            int offlineAvailable = SiteHelper.hasOfflineSiteAbility() ? 1 : 0;
            // The panel takes the error when credentials are offered, or when offline is available
            // and the error is a communication exception or an unreachable location; for example,
            // a plain exception with offline available but no credentials returns false.
            if (showCredentials == 0 && (offlineAvailable == 0 || !com.daltedor.utils.ExceptionUtils.isCommunicationException(ex) && locationUnreachable == 0)) {
                return false;
            }
            
            // The offline block follows only offline availability, so it can appear for an
            // unauthorized error that is also offered credentials.
            com.daltedor.common.JUIUtil.setVisibleAndExclude(this._commOfflinePanel, offlineAvailable != 0);
            com.daltedor.common.JUIUtil.setVisibleAndExclude(this._updateCredentialsSeparator, showCredentials != 0);
            com.daltedor.common.JUIUtil.setVisibleAndExclude(this._updateCredentialsLabel, showCredentials != 0);
            com.daltedor.common.JUIUtil.setVisibleAndExclude(this._updateCredentialsButton, showCredentials != 0);
            // true is returned only after all four visibility calls, so the panel is set up for
            // this error before the caller uses the result.
            return true;
        }
        
        /// <summary>
        /// Container that wraps one SWT button in an inner container and runs a stored Runnable
        /// when the button is selected; its colours follow the enabled state and high-contrast
        /// mode.
        /// </summary>
        public class ErrorPanelButton : com.daltedor.common.controls.TightContainer {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private org.eclipse.swt.widgets.Button _button;
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private Runnable _action;
            private org.eclipse.swt.graphics.Color _enabledBackground;
            
            [LineNumberTable(new byte[] {
                159, 88, 130, 144, 137, 152, 105, 152, 110, 109, 
                178, 106
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ErrorPanelButton(org.eclipse.swt.widgets.Composite parent, int style, string text, Runnable action) : 
                    base(parent, style, 1, 10, 10) {
                // Kept for the life of the button; getAction hands it to the selection listener on
                // each click.
                this._action = action;
                // Centred and not grabbing extra space; callers in this file replace this layout
                // data right after construction.
                this.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, SWT.CENTER, false, false));
                com.daltedor.common.controls.TightContainer mboxContainer = new com.daltedor.common.controls.TightContainer(this, 
                                                                                                                             org.eclipse.swt.SWT.NONE);
                ((org.eclipse.swt.widgets.Control)mboxContainer).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.CENTER, SWT.CENTER, false, false));
                // The real SWT button sits in the inner container, so setText and setEnabled act
                // on it and not on the wrapper.
                this._button = new org.eclipse.swt.widgets.Button(mboxContainer, org.eclipse.swt.SWT.NONE);
                this._button.setText(text);
                this._button.addSelectionListener(new InteractiveErrorPanel.ErrorPanelButton.ButtonSelectionListener(this));
                // Applies the enabled colours once at creation; without this call the button keeps
                // its default colours until setEnabled is called.
                this.setEnabled(true);
            }
            
            [LineNumberTable(new byte[] {
                159, 83, 98, 111
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void setText(string text) {
                this._button.setText(text);
            }
            /// <summary>
            /// Static accessor that lets the nested listener read the private action of its owner.
            /// </summary>
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(214)]
            internal static Runnable getAction(InteractiveErrorPanel.ErrorPanelButton button) {
                return button._action;
            }
            
            [LineNumberTable(new byte[] {
                159, 82, 129, 67, 127, 23, 109, 127, 5, 111
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void setEnabled(bool enabled) {
                // A disabled button and an enabled one in high-contrast mode use the same system
                // colour; only the normal enabled state uses the fixed colour from
                // getEnabledBackground.
                org.eclipse.swt.graphics.Color backgroundColor = !enabled 
                                                                 ? com.daltedor.common.JUIUtil.getSystemColor(SWT.COLOR_TITLE_INACTIVE_BACKGROUND) 
                                                                 : (!com.daltedor.common.JUIUtil.isHighContrast() 
                                                                    ? this.getEnabledBackground() 
                                                                    : com.daltedor.common.JUIUtil.getSystemColor(SWT.COLOR_TITLE_INACTIVE_BACKGROUND));
                ((org.eclipse.swt.widgets.Control)this._button).setBackground(backgroundColor);
                ((org.eclipse.swt.widgets.Control)this._button).setForeground(com.daltedor.common.JUIUtil.getSystemColor(!enabled 
                                                                                                                          ? 33 
                                                                                                                          : (!com.daltedor.common.JUIUtil.isHighContrast() 
                                                                                                                             ? 1 
                                                                                                                             : 30)));
                ((org.eclipse.swt.widgets.Control)this._button).setEnabled(enabled);
            }

            /// <summary>
            /// Creates the fixed RGB colour once per button on first use; JUIUtil.ensureDisposed
            /// ties its disposal to _button.
            /// </summary>
            private org.eclipse.swt.graphics.Color getEnabledBackground() {
                if (this._enabledBackground == null) {
                    this._enabledBackground = new org.eclipse.swt.graphics.Color(this.getDisplay(), 
                                                                                 new org.eclipse.swt.graphics.RGB(0, 114, 198));
                    com.daltedor.common.JUIUtil.ensureDisposed(this._button, this._enabledBackground);
                }
                return this._enabledBackground;
            }

            [EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Composite;ILjava.lang.String;Ljava.lang.Runnable;)V")]
            internal class ButtonSelectionListener : org.eclipse.swt.events.SelectionAdapter {
                [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
                internal InteractiveErrorPanel.ErrorPanelButton owner; 
                
                [LineNumberTable(new byte[] {
                    159, 142, 98, 232, 160, 228
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal ButtonSelectionListener(InteractiveErrorPanel.ErrorPanelButton button) {
                    owner = button;
                }
                
                [LineNumberTable(230)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e) {
                    // The action runs at once inside the SWT selection event, on the UI thread.
                    InteractiveErrorPanel.ErrorPanelButton.getAction(owner).run();
                }
            }
        }
        
        /// <summary>
        /// Reads the current site configuration when clicked, not when built, so the dialog always
        /// gets the configuration in use at that moment.
        /// </summary>
        [Implements("java.lang.Runnable")]
        [SourceFile("InteractiveErrorPanel.java")]
        [EnclosingMethod(null, "<init>", "(Lcom.daltedor.common.controls.StackLayoutContainer;Lcom.daltedor.sharepoint.sidebar.SideBarViewPart;)V")]
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal class UpdateCredentialsRunnable : Object, Runnable {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal InteractiveErrorPanel panel;
            
            [LineNumberTable(new byte[] {
                159, 142, 98, 232, 160, 74
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal UpdateCredentialsRunnable(InteractiveErrorPanel iep) {
                panel = iep;
            }

            [LineNumberTable(76)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run() {
                // Reads the protected _sidebarField through the panel reference it keeps.
                panel.openUpdateCredentialsDialog(panel._sidebarField.getCurrentSiteConfiguration());
            }
        }

        [Implements("java.lang.Runnable")]
        [EnclosingMethod(null, "createOfflineErrorPanel", "(Lorg.eclipse.swt.widgets.Composite;)V")]
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        [SourceFile("InteractiveErrorPanel.java")]
        internal class NavigateToOfflineRunnable : Object, Runnable {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal InteractiveErrorPanel panel;
            
            [LineNumberTable(new byte[] {
                159, 142, 98, 232, 160, 90
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NavigateToOfflineRunnable(InteractiveErrorPanel iep) {
                panel = iep;
            }

            /// <summary>
            /// Opens the first configuration returned by getSiteConfigurations(WithOfflineSite). If the current
            /// favorite is already offline, it stays at that location in the offline copy;
            /// otherwise it opens the offline root without the second navigation option.
            /// </summary>
            [LineNumberTable(new byte[] {
                159, 119, 98, 109, 108, 110, 114, 108, 155, 153
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run() {
                // Asks the provider for the configurations that have an offline site.
                java.util.List configs = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.WithOfflineSite);
                // With no such configuration the click does nothing.
                if (com.daltedor.common.collections.JColl.hasElements(configs)) {
                    // Only the first listed configuration is used, whatever the length of the
                    // list.
                    com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration cfg = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)configs.get(0);
                    com.daltedor.sharepoint.sidebar.favorites.IFavorite iFavorite = panel._sidebarField.getCurrentLocationFavorite();
                    if (iFavorite != null && iFavorite.isOffline()) {
                        panel._sidebarField.getUserOperations().navigateToOffline(iFavorite, cfg);
                    } else {
                        panel._sidebarField.getUserOperations().navigateTo(cfg, false);
                    }
                }
            }
        }

        /// <summary>
        /// Selection listener for the refresh animation; it keeps a reference to the panel to reach
        /// its sidebar.
        /// </summary>
        [EnclosingMethod(null, "createOfflineErrorPanel", "(Lorg.eclipse.swt.widgets.Composite;)V")]
        [SourceFile("InteractiveErrorPanel.java")]
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal class RefreshListener : org.eclipse.swt.events.SelectionAdapter {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal InteractiveErrorPanel panel;
            
            [LineNumberTable(new byte[] {
                159, 142, 98, 232, 160, 108
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RefreshListener(InteractiveErrorPanel iep) {
                panel = iep;
            }
            
            [LineNumberTable(110)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void widgetSelected(org.eclipse.swt.events.SelectionEvent se) {
                // Every click asks for a refresh at RefreshLevel.SchemaRefresh.
                panel._sidebarField.getUserOperations().refresh(RefreshLevel.SchemaRefresh);
            }
        }
    }
}
