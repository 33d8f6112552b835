/*
 * Exposes two view settings, loading items by date modified and the page size, to the messaging
 * layer. Bool and Long handlers return a setting's value or its read-only flag, and Async handlers
 * parse the first parameter and store it.
 */
namespace com.daltedor.sharepoint.sidebar.messaging
{
	public class RecentViewOperations
	{
		public class GetValue : DirectMessage.Bool
		{
			public override bool bHandle(string[] msg)
			{
				return com.daltedor.configurations.ViewConfiguration.LoadItemsByDateModified.isTrue();
			}
		}
		public class GetViewPageSize : DirectMessage.Long
		{
			public override long lHandle(string[] msg)
			{
				return com.daltedor.configurations.ViewConfiguration.ViewPageSize.getInt();
			}
		}
		public class IsReadOnly : DirectMessage.Bool
		{
			public override bool bHandle(string[] msg)
			{
				return com.daltedor.configurations.ViewConfiguration.LoadItemsByDateModified.isReadOnly();
			}
		}
		public class IsViewPageSizeReadOnly : DirectMessage.Bool
		{
			public override bool bHandle(string[] msg)
			{
				return com.daltedor.configurations.ViewConfiguration.ViewPageSize.isReadOnly();
			}
		}
		public class SetValue : DirectMessage.Async
		{
			protected internal override void aHandle(string[] msg)
			{
				// Any nonzero integer turns the setting on, so "0" means false while "1" and "-1"
				// both mean true. A non-numeric value makes parseInt throw before anything is
				// stored.
				com.daltedor.configurations.ViewConfiguration.LoadItemsByDateModified.setValue(java.lang.Integer.parseInt(msg[0]) != 0);
			}
		}
		public class SetViewPageSize : DirectMessage.Async
		{
			protected internal override void aHandle(string[] msg)
			{
				// The value is parsed as an int and widened to long, so values beyond the int
				// range fail in parseInt.
				long pageSize = java.lang.Integer.parseInt(msg[0]);
				com.daltedor.configurations.ViewConfiguration.ViewPageSize.setValue(pageSize);
			}
		}
	}
}
