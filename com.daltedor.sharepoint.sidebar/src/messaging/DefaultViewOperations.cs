/*
 * Handles three messages about the UseDefaultView setting: one reads it as a boolean, one reports
 * whether that configuration element is read-only, and one writes it from the first message
 * argument.
 */
using com.daltedor.configurations;
using com.daltedor.settings;
using IKVM.Runtime;
namespace com.daltedor.sharepoint.sidebar.messaging
{
	public class DefaultViewOperations
	{
		public class GetValue : DirectMessage.Bool
		{
			public GetValue()
			{
			}
			public override bool bHandle(string[] msg)
			{
				return com.daltedor.common.JTextUtil.isTrue((com.daltedor.settings.ISettingsEnum)(object)ViewConfiguration.UseDefaultView);
			}
		}
		public class IsReadOnly : DirectMessage.Bool
		{
			public IsReadOnly()
			{
			}
			public override bool bHandle(string[] msg)
			{
				return ((BaseConfigurationElement)ViewConfiguration.UseDefaultView).isReadOnly();
			}
		}
		public class SetValue : DirectMessage.Async
		{
			public SetValue()
			{
			}
			protected internal override void aHandle(string[] msg)
			{
				// The argument is parsed as a Java integer, so "0" stores false, any other number
				// such as "2" stores true, and non-numeric text throws.
				com.daltedor.common.JTextUtil.setValue((com.daltedor.settings.ISettingsEnum)(object)ViewConfiguration.UseDefaultView, java.lang.Integer.parseInt(msg[0]) != 0);
			}
		}
		public DefaultViewOperations()
		{
		}
	}
}
