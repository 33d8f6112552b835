/*
 * Subclass of the preference operation that expects one message parameter, builds an embedded
 * shell from that parameter on first request, and disposes the shell once the UI work ends.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	using MessageOperation = com.daltedor.sharepoint.sidebar.messaging.MessageOperation;
	using Display = org.eclipse.swt.widgets.Display;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using IMessage = com.daltedor.common.IMessage;
	using Shell = org.eclipse.swt.widgets.Shell;
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;

	public class ShowPreferences2Operation : ShowPreferenceOperation
	{
		[LineNumberTable(new byte[] {159, 138, 130, 105, 115})]
		protected internal virtual Shell getPreferencesShell()
		{
			// The shell is created only on the first call; later calls return the same shell until
			// onUIFinally disposes it.
			if (_shell == null)
			{
				_shell = MessageOperation.createEmbeddedShell(getParam(0));
			}
			return _shell;
		}

		[LineNumberTable(new byte[] {159, 136, 130, 105, 108, 105})]
		protected internal override void onUIFinally()
		{
			// The null check skips disposal when no shell was ever requested.
			if (_shell != null)
				_shell.dispose();
			base.onUIFinally();
		}

		/// <summary>
		/// Passes 1 as numParams so that getParam(0) is available to getPreferencesShell.
		/// </summary>
		[LineNumberTable(new byte[] {159, 139, 130, 108})]
		public ShowPreferences2Operation(SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 1)
		{
		}

		private Shell _shell = null;
	}

}
