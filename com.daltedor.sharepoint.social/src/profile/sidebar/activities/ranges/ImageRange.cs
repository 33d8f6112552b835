/*
 * Styles an image activity parameter's text span so that it reserves room for the image, with
 * glyph metrics taken from the image's bounds and the parameter's ascent.
 */
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using IKVM.Attributes;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges
{
    [Signature("Lcom/daltedor/sharepoint/social/profile/sidebar/activities/ranges/ParamRange<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/params/ImageActivityParam;>;")]
    public class ImageRange : ParamRange
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(25)]
        public virtual Image getImage() {
            return ((ImageActivityParam)getParam()).getImage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 139, 98, 107 })]
        public ImageRange(int start, ImageActivityParam param)
            : base(start, param) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 138, 130, 109, 114, 127, 2 })]
        protected internal override void setAppearance() {
            Rectangle bounds = getImage().getBounds();
            int ascent = ((ImageActivityParam)getParam()).getAscent();
            // Descent is the part of the image height below the ascent, clamped at zero, and the
            // advance width is the image width. For example, a 16-wide, 20-high image with ascent
            // 12 gives descent 8 and width 16, while ascent 25 gives descent 0.
            metrics = new GlyphMetrics(ascent, java.lang.Math.max(bounds.height - ascent, 0), bounds.width);
        }
    }
}
