using System.Runtime.CompilerServices;
using java.lang;
using stab;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public class FormatStringActivityParam : ActivityParam
	{
		[NoInlining]
		[LineNumberTable(new byte[] { 161, 141, 131, 106 })]
		public FormatStringActivityParam(string text) 
			: base(text)
		{
		}
	}
}
