/*
 * Answers a direct message by looking up the branding entry named by the first parameter and
 * returning its string. Any failure in the lookup is logged as severe and becomes an empty string.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class GetBrandingPropertyOperation : com.daltedor.sharepoint.sidebar.messaging.DirectMessage
	{
		private static java.util.logging.Logger Log;

		static GetBrandingPropertyOperation()
		{
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<GetBrandingPropertyOperation>.Value.getName());
		}

		public GetBrandingPropertyOperation()
		{
		}

		protected internal override string handle(string[] msg)
		{
			try
			{
				// The name is turned into a BrandingProvider entry with valueOf, and getString is
				// called with no format arguments.
				string @string = ((global::com.daltedor.sharepoint.sidebar.extensions.BrandingProvider)global::com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.valueOf(msg[0])).getString(new object[] { });
				return @string;
			}
			catch (Exception x)
			{
				Exception exception = x;

				Log.log(global::java.util.logging.Level.SEVERE, global::com.daltedor.common.JTextUtil.format("Could not find branding value for '{0}'", new object[] { msg[0] }), exception);
				// Failure gives an empty string rather than null, so the reply never carries null
				// from this path.
				return "";
			}
		}
	}

}
