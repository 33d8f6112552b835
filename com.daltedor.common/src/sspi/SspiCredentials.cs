/*
 * Supplies SiteNetworkCredential objects through one static factory; the class has no instances,
 * since its only constructor is private.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.daltedor.common.sspi
{
	public class SspiCredentials : java.lang.Object
	{
		[LineNumberTable(new byte[] { 159, 140, 66, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SspiCredentials()
			: base()
		{
		}

		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.daltedor.contentlibrary.SiteNetworkCredential createSspiCredentials()
		{
			// Each call builds a new credential from two empty strings and a null third argument.
			return new global::com.daltedor.contentlibrary.SiteNetworkCredential("", "", null);
		}
	}
}
