/*
 * Runs a SharePoint location picker dialog for a message operation and replies with the chosen
 * location. onBeforeRunInUII turns the subclass's start location into a site configuration in
 * _initialConfig. runInUI builds the dialog with it through createDialog and opens it on the
 * chosen shell. On close, LocationDialogClosedListener replies and may store the choice as the
 * mail or attachments default. onUIFinally disposes the shell only if createDialog created it.
 */
using System;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util.logging;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt.@internal;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public abstract class SPPathDialogOperation : UIMessageOperation
	{
		public SPPathDialogOperation(SideBarViewPart sidebar, IMessage message, int paramsNum, bool browseDocs, bool showSaveAsDefault, LONG modalWindow) : base(sidebar, message, paramsNum)
		{
			this._browseDocuments = browseDocs;
			this._saveAsDefault = showSaveAsDefault;
			this._modalWindow = modalWindow;
		}

		/// <summary>
		/// With handle 0 and a sidebar (this operation's own, else the active one), the sidebar's
		/// dialog shell is borrowed. Otherwise an embedded shell is created on the handle and
		/// marked as owned. The UseSearchUploadPicker setting picks the dialog class. Both classes
		/// receive _initialConfig, which stays null unless onBeforeRunInUII resolved one earlier.
		/// </summary>
		private ILocationPickerDialog createDialog()
		{
			SidebarTreeContentProvider contentProvider;
			if (_browseDocuments)
			{
				contentProvider = new SidebarTreeContentProvider.SelectDocumentProvider();
			}
			else
			{
				contentProvider = new SidebarTreeContentProvider.SelectUploadLocationProvider();
			}
			SideBarViewPart sideBarViewPart = (getSidebar() != null) ? getSidebar() : SideBarViewPart.getActiveSideBarViewPart();
			if (_modalWindow.value == 0L && sideBarViewPart != null)
			{
				_dialogShell = sideBarViewPart.getDialogsShell();
				_ownsDialogShell = false;
			}
			else
			{
				_dialogShell = MessageOperation.createEmbeddedShell(_modalWindow);
				_ownsDialogShell = true;
			}
			IFavorite startLocation = getStartLocation();
			Dialog dialog;
			if (((BaseConfigurationElement)com.daltedor.configurations.UploadConfiguration.UseSearchUploadPicker).isTrue())
			{
				dialog = new SharePointSearchPathDialog(startLocation, _initialConfig, _dialogShell, contentProvider, _saveAsDefault, new SharepointLocationPicker(startLocation, contentProvider, _browseDocuments));
			}
			else
			{
				dialog = new SharePointPathDialogEx(startLocation, _initialConfig, _dialogShell, contentProvider, _saveAsDefault);
			}
			Dialog dialog2 = dialog;
			((ILocationPickerDialog)dialog2).create();
			return (ILocationPickerDialog)dialog2;
		}

		protected internal abstract IFavorite getStartLocation();

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		protected internal abstract void onDialogSuccess(ILocationPickerDialog ilpd);

		/// <summary>
		/// The site URL wins over the full URL when it is not empty. If the matched configuration's
		/// site URL starts with the first entry of getSiteCollectionData, that configuration is
		/// used as is. Otherwise a configuration is resolved for that entry, or for the raw URL
		/// when no collection data came back, treating it as a site URL if either was available.
		/// With a null start location, _initialConfig is left untouched. On failure it is logged
		/// and set to null.
		/// </summary>
		protected internal override void onBeforeRunInUII()
		{
			IFavorite startLocation = getStartLocation();
			try
			{
				if (startLocation != null)
				{
					bool hasSiteUrl = JTextUtil.notEmpty(startLocation.getSiteUrl());
					string url = (!hasSiteUrl) ? startLocation.getFullUrl() : startLocation.getSiteUrl();
					ISiteConfiguration iSiteConfiguration = SiteHelper.findSiteConfiguration(url, IConfigurationProvider.NavigableOnlineSites | IConfigurationProvider.WithOfflineSite);
					ContentSite contentSite = (iSiteConfiguration != null) ? SiteHelper.connect(iSiteConfiguration, UserProfileHelper.CacheRefreshLevel.OnContentSiteLevel) : null;
					string[] siteCollectionData = (contentSite != null) ? contentSite.getSiteCollectionData(url) : null;
					if (siteCollectionData != null && JFileUtil.urlStartsWith(iSiteConfiguration.getSiteUrl(), siteCollectionData[0]))
					{
						_initialConfig = iSiteConfiguration;
					}
					else
					{
						string fullUrl = (siteCollectionData != null) ? siteCollectionData[0] : url;
						ISiteConfiguration initialConfig = iSiteConfiguration;
						bool isSiteUrl = siteCollectionData != null || hasSiteUrl;
						_initialConfig = SiteHelper.resolveFullUrlConfiguration(fullUrl, initialConfig, isSiteUrl, true, null);
					}
				}
			}
			catch (System.Exception ex)
			{
				SPPathDialogOperation.Log.log(Level.SEVERE, "", ex);
				_initialConfig = null;
			}
		}

		protected internal override void runInUI()
		{
			ILocationPickerDialog ilpd = createDialog();
			// runInUI sends no reply itself; the reply comes from this listener when the dialog
			// closes.
			ilpd.addOnClosedListener(new LocationDialogClosedListener(this, ilpd));
			DialogHelper.openReparentedDialog(ilpd.getConcreteDialog(), true, _message, _dialogShell);
		}

		protected internal override void onUIFinally()
		{
			// The sidebar's shell is shared and is not disposed. Only an embedded shell created
			// by this operation is disposed here.
			if (_ownsDialogShell && _dialogShell != null)
			{
				_dialogShell.dispose();
			}
			base.onUIFinally();
		}

		static SPPathDialogOperation()
		{
			SPPathDialogOperation.Log = Logger.getLogger(typeof(SPPathDialogOperation).FullName);
		}

		protected internal const string PARAM_MAIL_LOCATION = "MAIL";

		protected internal const string PARAM_ATTACHMENTS_LOCATION = "ATTACHMENTS";

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _browseDocuments;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _saveAsDefault;

		/// <summary>
		/// Native handle of an outer window to host the dialog; 0 means none was given.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LONG _modalWindow;

		private ISiteConfiguration _initialConfig;

		private Shell _dialogShell;

		/// <summary>
		/// True only when createDialog created _dialogShell itself.
		/// </summary>
		private bool _ownsDialogShell;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		internal class LocationDialogClosedListener : java.lang.Object, DialogClosedListener
		{
			internal SPPathDialogOperation operation;

			private ILocationPickerDialog dialog;

			internal LocationDialogClosedListener(SPPathDialogOperation operation, ILocationPickerDialog dialog)
			{
				this.operation = operation;
				this.dialog = dialog;
			}

			/// <summary>
			/// A return code other than 0, or no selected item, is answered with a success reply
			/// that has no value. Otherwise the subclass replies first. Then, if the dialog reports
			/// save as default, the path becomes the default mail path when param 0 is MAIL and the
			/// attachments default for any other value. Exceptions become an error reply with their
			/// message.
			/// </summary>
			public virtual void dialogClosed(Dialog closedDialog)
			{
				try
				{
					if (dialog.getReturnCode() != 0 || dialog.getSelectedItem() == null)
					{
						operation.replySuccess();
						return;
					}
					operation.onDialogSuccess(dialog);
					if (dialog.getSaveAsDefault())
					{
						IFavorite selectedPath = dialog.getSelectedPath();
						if (java.lang.String.instancehelper_equals(SPPathDialogOperation.PARAM_MAIL_LOCATION, operation.getParam(0)))
						{
							MailIntegrationConfiguration.getMailIntegrationConfiguration().setDefaultMailPath(selectedPath);
						}
						else
						{
							MailIntegrationConfiguration.getMailIntegrationConfiguration().setDefaultAttachmentsPath(selectedPath);
						}
					}
				}
				catch (System.Exception ex)
				{
					SPPathDialogOperation.Log.log(Level.SEVERE, "", ex);
					operation.replyError(Throwable.instancehelper_getMessage(ex));
				}
			}
		}
	}
}
