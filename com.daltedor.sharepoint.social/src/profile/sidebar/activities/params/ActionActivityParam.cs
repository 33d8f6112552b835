/*
 * Base for activity params that act when run: a text param whose subclasses define what run does
 * with the given actions control.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	[Implements(new string[] { "Obvaro.SDK.Social.Internal.IActionAcivityParam" })]
	public abstract class ActionActivityParam : ActivityParam, IActionAcivityParam
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			140,
			162,
			106
		})]
		public ActionActivityParam(string text) : base(text)
		{
		}

		// Each subclass supplies the action and performs it through iac.
		public abstract void run(IActionsControl iac);
	}
}
