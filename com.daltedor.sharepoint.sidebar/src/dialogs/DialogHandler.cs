/*
 * Holds shared handlers that open JFace dialogs, each paired with a taxonomy context. The static
 * constructor builds three contexts and then three handlers. The base handler answers with the
 * default context, while the two nested subclasses override getTaxonomyContext to return the
 * attachments or e-mail message context. Callers reach handlers and contexts through the static
 * properties.
 */
using com.daltedor.sharepoint.sidebar.taxonomy;
using java.lang;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class DialogHandler : Object, IDialogHandler
	{
		internal class AttachmentsDialogHandler : DialogHandler
		{
			internal AttachmentsDialogHandler()
			{
			}

			public override DefaultTaxonomyContext getTaxonomyContext()
			{
				return DialogHandler.attachmentsTaxonomyContext;
			}
		}

		internal class EMailMessageDialogHandler : DialogHandler
		{
			internal EMailMessageDialogHandler()
			{
			}

			public override DefaultTaxonomyContext getTaxonomyContext()
			{
				return DialogHandler.emailMessageTaxonomyContext;
			}
		}

		internal static DefaultTaxonomyContext defaultContext;

		internal static AttachmentsTaxonomyContext attachmentsContext;

		internal static EMailMessageTaxonomyContext emailMessageContext;

		internal static DialogHandler defaultHandler;

		internal static DialogHandler attachmentsHandler;

		internal static DialogHandler emailMessageHandler;

		/// <summary>
		/// Opens the dialog through Window.open and returns its return code unchanged; being
		/// virtual, a subclass can change how dialogs are shown.
		/// </summary>
		public virtual int showDialog(Dialog dialog)
		{
			return ((Window)dialog).open();
		}

		public virtual DefaultTaxonomyContext getTaxonomyContext()
		{
			return DialogHandler.defaultTaxonomyContext;
		}

		public static DefaultTaxonomyContext defaultTaxonomyContext
		{
			get
			{
				return DialogHandler.defaultContext;
			}
		}

		public static AttachmentsTaxonomyContext attachmentsTaxonomyContext
		{
			get
			{
				return DialogHandler.attachmentsContext;
			}
		}

		public static EMailMessageTaxonomyContext emailMessageTaxonomyContext
		{
			get
			{
				return DialogHandler.emailMessageContext;
			}
		}

		public static DialogHandler Default
		{
			get
			{
				return DialogHandler.defaultHandler;
			}
		}

		public static DialogHandler Attachments
		{
			get
			{
				return DialogHandler.attachmentsHandler;
			}
		}

		public static DialogHandler EMailMessage
		{
			get
			{
				return DialogHandler.emailMessageHandler;
			}
		}

		/// <summary>
		/// Handler of the validate-properties dialog: it behaves as the default one, but the
		/// properties conversation tells it apart by identity.
		/// </summary>
		public static DialogHandler VALIDATE_PROPERTIES_DIALOG { get; } = new DialogHandler();

		public DialogHandler()
		{
		}

		/// <summary>
		/// Contexts are built before handlers, but handlers read them only through the properties
		/// at call time, so the context fields just need to be set before the first
		/// getTaxonomyContext call.
		/// </summary>
		static DialogHandler()
		{
			DialogHandler.defaultContext = new DefaultTaxonomyContext();
			DialogHandler.attachmentsContext = new AttachmentsTaxonomyContext();
			DialogHandler.emailMessageContext = new EMailMessageTaxonomyContext();
			DialogHandler.defaultHandler = new DialogHandler();
			DialogHandler.attachmentsHandler = new AttachmentsDialogHandler();
			DialogHandler.emailMessageHandler = new EMailMessageDialogHandler();
		}
	}
}
