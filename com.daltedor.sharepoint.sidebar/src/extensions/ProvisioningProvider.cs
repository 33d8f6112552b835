/*
 * Supplies the provisioning key list by returning whatever
 * ConfigurationProviderBase.getProvisioningKeyList gives, without filtering or copying it.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using org.eclipse.core.runtime.preferences;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class ProvisioningProvider : global::java.lang.Object, IProvisioningProvider
	{
		[LineNumberTable(4)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProvisioningProvider()
		{
		}

		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string[] getProvisioningKeys()
		{
			return ConfigurationProviderBase.getProvisioningKeyList();
		}
	}
}
