/*
 * Builds SWT widgets that show a social activity entry: a small, dark-gray, right-aligned label
 * joining optional status segments with a formatted date, and an ActivityParamsControl rendering
 * an activity's template text and parameters. For an activity with an icon name, the control is
 * placed beside an icon inside a two-column container. The activity's parameters are split into
 * displayable ones, which are passed to the control, and a non-displayable tooltip provider.
 * createDateLabel and the four-argument createActivityControl forward to the full methods with
 * fixed arguments.
 */
using com.daltedor.common;

using com.daltedor.common.controls;

using com.daltedor.sharepoint.sidebar;

using com.daltedor.sharepoint.sidebar.extensions;

using java.lang;

using java.text;

using java.util;

using java.util.regex;

using org.eclipse.swt;

using org.eclipse.swt.custom;

using org.eclipse.swt.layout;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public class ActivityControlFactory : java.lang.Object
	{
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 130, 117, 110, 154, 103, 111, 113, 63, 24, 140, 188, 127, 3 })]
		public static StyledLabel createStatusLabel(java.util.Date date, org.eclipse.swt.widgets.Composite parent, string[] segments)
		{
			// The new label goes through resizeFont with an adjustment of -2, and the returned
			// control is cast back to StyledLabel for the styling below.
			StyledLabel styledLabel = (StyledLabel)com.daltedor.common.JUIUtil.resizeFont((org.eclipse.swt.widgets.Control)new StyledLabel(parent, SWT.NONE), -2);
			((org.eclipse.swt.custom.StyledText)styledLabel).setForeground(JUIUtil.getSystemColor(SWT.COLOR_DARK_GRAY));
			((org.eclipse.swt.widgets.Control)styledLabel).setLayoutData((object)new GridData(SWT.RIGHT, SWT.CENTER, true, false, 1, 1));
			string text = "";
			// With null or empty segments the prefix stays empty, so only the date is shown.
			if (segments != null && segments.Length > 0)
			{
				for (int i = 0; i < segments.Length; i++)
				{
					string s = segments[i];
					// Each segment is followed by two spaces and a bar, e.g. segments {"A","B"}
					// build "A  |B  |".
					text = new java.lang.StringBuilder(String.valueOf(text)).append(s).append(" ").append(" ").append("|").toString();
				}
				// Two trailing spaces separate the last bar from the date, giving "A  |B  |  "
				// before the formatted date is appended.
				text = new java.lang.StringBuilder(String.valueOf(text)).append("  ").toString();
			}
			((org.eclipse.swt.custom.StyledText)styledLabel).setText(new java.lang.StringBuilder(String.valueOf(text)).append(DateTimeConverter.formatDate(date)).toString());
			return styledLabel;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 130, 104, 103, 110, 153, 110, 120, 109, 109, 100, 168, 103, 132, 121, 106, 108, 106, 116, 234, 59, 237, 73, 110, 58 })]
		public static ActivityParamsControl createActivityControl(org.eclipse.swt.widgets.Composite container, int style, Obvaro.SDK.Social.Internal.IFeedItemView userActivity, int minRowsNumber, int maxRowsNumber, int maxHeight)
		{
			string iconName = userActivity.getIconName();
			if (iconName != null)
			{
				// The caller's container is replaced, so the icon label and the
				// ActivityParamsControl created later become siblings in this two-column container
				// instead of children of the original parent.
				container = new TightContainer(container, SWT.NONE, 2, false, 0, 0);
				((org.eclipse.swt.widgets.Control)container).setLayoutData((object)new GridData(SWT.FILL, SWT.CENTER, true, false));
				org.eclipse.swt.widgets.Label label = new org.eclipse.swt.widgets.Label((org.eclipse.swt.widgets.Composite)container, SWT.NONE);
				((org.eclipse.swt.widgets.Control)label).setLayoutData((object)new GridData(SWT.CENTER, SWT.TOP, false, false));
				label.setImage(SocialImages.getImageOrFabric(iconName));
				// The tooltip is set only when the provider returns one for this icon name.
				string iconTooltip = SocialProvider.instance().getActivityParamsControlIconTooltip(iconName);
				if (iconTooltip != null)
				{
					((org.eclipse.swt.widgets.Control)label).setToolTipText(iconTooltip);
				}
			}
			java.util.List list = (java.util.List)new java.util.ArrayList();
			Obvaro.SDK.Social.Internal.IActivityParamsProvider iActivityParamsProvider = null;
			Obvaro.SDK.Social.Internal.IActivityParam[] activityParams = userActivity.getActivityParams();
			// Parameters keep their original order in the list passed to the control.
			for (int i = 0; i < activityParams.Length; i++)
			{
				Obvaro.SDK.Social.Internal.IActivityParam iActivityParam = activityParams[i];
				if (iActivityParam.isDisplayable())
				{
					list.add(iActivityParam);
				}
				else
				{
					// A non-displayable parameter is used only when it is a params provider
					// targeting "Tooltip"; if several match, the last one wins, and if none do the
					// provider stays null.
					if (iActivityParam is Obvaro.SDK.Social.Internal.IActivityParamsProvider && ((Obvaro.SDK.Social.Internal.IActivityParamsProvider)iActivityParam).getTarget() == "Tooltip")
					{
						iActivityParamsProvider = (Obvaro.SDK.Social.Internal.IActivityParamsProvider)iActivityParam;
					}
				}
			}
			// The control's static initialization runs before its constructor is called.
			com.daltedor.sharepoint.social.profile.sidebar.activities.ActivityParamsControl.ClassStaticsInitializer();
			return new ActivityParamsControl((org.eclipse.swt.widgets.Composite)container, style, userActivity.getTemplateText(), (Obvaro.SDK.Social.Internal.IActivityParam[])list.toArray((object[])new Obvaro.SDK.Social.Internal.IActivityParam[0]), minRowsNumber, maxRowsNumber, maxHeight, iActivityParamsProvider, true);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(29)]
		public ActivityControlFactory()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)33)]
		public static StyledLabel createDateLabel(java.util.Date date, org.eclipse.swt.widgets.Composite parent)
		{
			// Passing null segments yields a label holding only the formatted date.
			return ActivityControlFactory.createStatusLabel(date, parent, null);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)56)]
		public static ActivityParamsControl createActivityControl(org.eclipse.swt.widgets.Composite parent, int style, IUserActivity userActivity, int rowsNumber)
		{
			// Minimum and maximum rows both take rowsNumber, and maxHeight is -1. The cast throws
			// InvalidCastException if the activity does not implement IFeedItemView.
			return ActivityControlFactory.createActivityControl(parent, style, (Obvaro.SDK.Social.Internal.IFeedItemView)userActivity, rowsNumber, rowsNumber, -1);
		}
	}
}
