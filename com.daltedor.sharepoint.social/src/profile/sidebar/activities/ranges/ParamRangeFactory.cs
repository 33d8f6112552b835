/*
 * Turns an activity parameter into the list of style ranges that render it, choosing the range
 * type by the parameter's runtime type. List parameters are flattened recursively, and each child
 * is placed after the previous one at an offset computed from the summed range lengths. Each type
 * check is a separate if, so a parameter matching several types contributes one range per match,
 * all at the same start. A parameter matching none of them yields an empty list.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using Obvaro.SDK.Social.Internal;
using IKVM.Attributes;
using java.util;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges
{
    public class ParamRangeFactory : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(ILObvaro/SDK/Social/Internal/IActivityParam;Lorg/eclipse/swt/graphics/Font;)Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/ranges/ParamRange;>;")]
        [LineNumberTable(new byte[]
                         {
                             159, 136, 130, 103, 105, 127, 1, 106, 169, 105, 233, 58, 233, 74, 108,
                             105, 125, 119, 179, 208, 105, 185, 105, 181, 105, 185, 105, 180, 105, 244,
                             73
                         })]
        public static java.util.List createParamRange(int start, IActivityParam param, Font baseFont) {
            java.util.ArrayList ranges = new java.util.ArrayList();
            if (param is ListActivityParam)
            {
                Iterator iterator = ((ListActivityParam)param).getParams().iterator();
                while (iterator.hasNext())
                {
                    // Each child is cast to ActivityParam, so every element of the list must be
                    // one or the cast throws.
                    ActivityParam activityParam = (ActivityParam)iterator.next();
                    java.util.List list = createParamRange(start, activityParam, baseFont);
                    int totalLength = getTotalLength(list);
                    // Advances past this child's ranges plus two further characters before placing
                    // the next child. For example, starting at 0 with children of text lengths 5
                    // and 3, the ranges land at 0 and 7. A child that yields no ranges still moves
                    // start on by 2.
                    start += totalLength + 2;
                    ranges.addAll(list);
                }
            }
            if (param is ProfileActivityParam)
            {
                ProfileActivityParam profileActivityParam = (ProfileActivityParam)param;
                // A profile with neither a user name nor an email (each null or empty by
                // IsNullOrEmpty) falls back to a plain text range instead of a ProfileRange,
                // keeping its text and bold flag.
                if (JTextUtil.IsNullOrEmpty(profileActivityParam.getUserName()) && JTextUtil.IsNullOrEmpty(profileActivityParam.getEmail()))
                {
                    TextActivityParam activityParam2 = new TextActivityParam(profileActivityParam.getText(), false, profileActivityParam.isBold());
                    ranges.add(new TextRange(start, activityParam2, baseFont));
                }
                else
                {
                    ProfileRange profileRange = new ProfileRange(start, profileActivityParam);
                    ranges.add(profileRange);
                }
            }
            if (param is DocumentActivityParam)
            {
                DocumentRange.ClassInit();
                DocumentRange documentRange = new DocumentRange(start, (DocumentActivityParam)param);
                ranges.add(documentRange);
            }
            if (param is TextActivityParam)
            {
                TextRange textRange = new TextRange(start, (TextActivityParam)param, baseFont);
                ranges.add(textRange);
            }
            if (param is LinkActivityParam)
            {
                LinkRange.ClassInit();
                LinkRange linkRange = new LinkRange(start, (LinkActivityParam)param);
                ranges.add(linkRange);
            }
            if (param is ImageActivityParam)
            {
                ImageRange imageRange = new ImageRange(start, (ImageActivityParam)param);
                ranges.add(imageRange);
            }
            if (param is IActionAcivityParam)
            {
                ActionRange actionRange = new ActionRange(start, (IActionAcivityParam)param);
                ranges.add(actionRange);
            }
            // The result is a new list owned by the caller, and the results of the recursive calls
            // are copied into it with addAll.
            return ranges;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 122, 66, 99, 118, 42, 201 })]
        [Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/ranges/ParamRange;>;)I")]
        private static int getTotalLength(java.util.List @params) {
            // Sums only the ranges' own lengths, so an empty list gives 0 and any spacing between
            // ranges is not counted.
            int total = 0;
            Iterator iterator = @params.iterator();
            while (iterator.hasNext())
            {
                ParamRange paramRange = (ParamRange)iterator.next();
                total += paramRange.length;
            }
            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(22)]
        public ParamRangeFactory() {
        }

        [SpecialName]
        [EnclosingMethod(null, "createParamRange", "(ILObvaro.SDK.Social.Internal.IActivityParam;Lorg.eclipse.swt.graphics.Font;)Ljava.util.List;")]
        [InnerClass(null, (Modifiers)0)]
        [Signature("Lcom/daltedor/sharepoint/social/profile/sidebar/activities/ranges/ClickableRange<LObvaro/SDK/Social/Internal/IActionAcivityParam;>;")]
        internal class ActionRange : ClickableRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 126, 130, 235, 159, 191 })]
            internal ActionRange(int start, IActionAcivityParam param)
                : base(start, param) {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 125, 130, 116 })]
            public override void click(Shell shell, IActionsControl actionsControl) {
                ((IActionAcivityParam)getParam()).run(actionsControl);
            }
        }
    }
}
