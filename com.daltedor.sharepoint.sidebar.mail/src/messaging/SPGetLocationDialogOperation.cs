/*
 * Answers a request for a SharePoint location for mail or attachments. It replies from a
 * remembered or configured location when it can, and otherwise opens the picker from
 * SPPathDialogOperation. Parameters: 0 is MAIL or ATTACHMENTS, 1 a Base64 favorite, 2 the
 * operation type, 3 an optional window handle. A location picked in the dialog is kept in a static
 * field that later instances reuse.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.mail;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util.logging;
using org.eclipse.swt.@internal;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class SPGetLocationDialogOperation : SPPathDialogOperation
	{
		/// <summary>
		/// Order of lookup is the Base64 favorite in param 1, then the last picked favorite in an
		/// embedded window, then the configured default for param 0. getDefault forces that last
		/// step. If param 0 is neither MAIL nor ATTACHMENTS, the earlier value is returned,
		/// possibly null.
		/// </summary>
		private IFavorite getLastSelectedLocation(bool getDefault)
		{
			IFavorite favorite = SiteHelper.fromBase64(getParam(1));
			if (JUIUtil.EMBEDDED_WINDOW && favorite == null)
			{
				favorite = _lastSelectedFavorite;
			}
			if (favorite == null || getDefault)
			{
				string locationParam = getParam(0);
				MailIntegrationConfiguration mailIntegrationConfiguration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
				if (java.lang.String.instancehelper_equals(PARAM_ATTACHMENTS_LOCATION, locationParam))
				{
					favorite = mailIntegrationConfiguration.getDefaultAttachmentsPath();
				}
				else if (java.lang.String.instancehelper_equals(PARAM_MAIL_LOCATION, locationParam))
				{
					favorite = mailIntegrationConfiguration.getDefaultMailPath();
				}
			}
			return favorite;
		}

		public SPGetLocationDialogOperation(SideBarViewPart sidebar, IMessage message) : base(sidebar, message, 4, false, true, SPGetLocationDialogOperation.getModalWindow(message))
		{
			this._operationType = Integer.parseInt(getParam(2));
		}

		/// <summary>
		/// A missing param 3 gives handle 0, which createDialog reads as "use the sidebar's shell"
		/// when a sidebar exists.
		/// </summary>
		private static LONG getModalWindow(IMessage message)
		{
			LONG result;
			if (!MessageOperation.paramExists(message, 3))
			{
				result = new ExtLONG(0L);
			}
			else
			{
				result = ExtLONG.parseLONG(MessageOperation.getParam(message, 3));
			}
			return result;
		}

		protected internal override void run()
		{
			try
			{
				// Type 2 always replies without a dialog, with "" when no default exists. Type 1
				// replies only when a location was found. Every other case opens the picker
				// through base.run(), including after a logged IOException.
				bool getDefault = _operationType == 2;
				_startLocation = getLastSelectedLocation(getDefault);
				if (_operationType == 1 && _startLocation != null)
				{
					replySuccess(SiteHelper.toBase64(_startLocation));
					return;
				}
				if (getDefault)
				{
					string returnValue = (_startLocation == null) ? "" : SiteHelper.toBase64(_startLocation);
					replySuccess(returnValue);
					return;
				}
			}
			catch (IOException ex)
			{
				SPGetLocationDialogOperation.Log.log(Level.SEVERE, "", ex);
			}
			base.run();
		}

		protected internal override IFavorite getStartLocation()
		{
			return (_startLocation != null) ? _startLocation : _lastSelectedFavorite;
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		protected internal override void onDialogSuccess(ILocationPickerDialog dlg)
		{
			_lastSelectedFavorite = dlg.getSelectedPath();
			replySuccess(SiteHelper.toBase64(dlg.getSelectedPath()));
		}

		static SPGetLocationDialogOperation()
		{
			SPGetLocationDialogOperation.Log = Logger.getLogger(typeof(SPGetLocationDialogOperation).FullName);
		}

		/// <summary>
		/// Static, so every instance shares it as a fallback start location.
		/// </summary>
		private static IFavorite _lastSelectedFavorite;

		private static Logger Log;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int _operationType;

		private IFavorite _startLocation;

		private const int AlwaysOpenDialog = 0;

		private const int OpenDialogIfNoLocation = 1;

		private const int GetDefaultLocation = 2;
	}
}
