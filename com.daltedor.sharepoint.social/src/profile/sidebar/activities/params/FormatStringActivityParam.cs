/*
 * Passes its text to ActivityParam and adds no fields or behaviour; only its type sets it apart
 * from other ActivityParam subclasses.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public class FormatStringActivityParam : ActivityParam
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 141, 131, 106 })]
		public FormatStringActivityParam(string text) 
			: base(text)
		{
		}
	}
}
