/*
 * Handles a UI message by asking the usage log manager to send its log by mail.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	using Log = com.daltedor.sharepoint.sidebar.logging.UsageLogManager;
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using UIAsync = com.daltedor.sharepoint.sidebar.messaging.DirectMessage.UIAsync;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

	public class SendUsageLogOperation : UIAsync
	{
		[LineNumberTable(new byte[] {159, 140, 130, 104})]
		protected internal override void aUIHandle(string[] msgParams)
		{
		  Log.sendMail();
		}
	}
}
