/*
 * Base for parameter ranges that react to clicks. Subclasses supply click, which receives the
 * Shell and an IActionsControl, while this class colors the range like a link. The start offset
 * and param pass straight to ParamRange.
 */
using System; 
using System.Runtime.CompilerServices;
using Obvaro.SDK.Social.Internal;
using java.lang;
using IKVM.Attributes;
using Enum = java.lang.Enum;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.swt.graphics;
using Constants = com.daltedor.sharepoint.sidebar.Constants;


using UiUtil = com.daltedor.common.JUIUtil;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges
{
	[Signature("<T::LObvaro/SDK/Social/Internal/IActivityParam;>Lcom/daltedor/sharepoint/social/profile/sidebar/activities/ranges/ParamRange<TT;>;")]
	public abstract class ClickableRange : ParamRange
	{
		public abstract void click(Shell s, IActionsControl iac);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ITT;)V")]
		[LineNumberTable(new byte[]
						 {
					161, 138, 131, 107
				})]
		public ClickableRange(int start, IActivityParam param)
			: base(start, param)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 137, 163, 103, 103, 106, 104
				})]

		protected internal override void setAppearance()
		{
			Color linkColor = UiUtil.getLinkColor();
			Color selectedColor = Constants.getSelectedColor();
			// When the link color equals the selected color, foreground is left unchanged, so the
			// range does not take the link color.
			if (!selectedColor.equals((object)linkColor))
			{
				foreground = linkColor;
			}
		}
	}
}
