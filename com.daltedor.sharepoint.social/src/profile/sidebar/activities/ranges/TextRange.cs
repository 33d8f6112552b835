/*
 * Styles a plain-text span of an activity from its TextActivityParam. The constructor may derive a
 * resized font, and setAppearance adds italic and bold flags to the range's style.
 */
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using IKVM.Runtime;
using com.daltedor.common;
using org.eclipse.swt;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges{
    public class TextRange : ParamRange {
        
        public TextRange(int start, TextActivityParam param, Font baseFont) : 
                base(start, param) {
            // A new font is derived only when a base font exists and the relative size is nonzero;
            // otherwise the range keeps its default font. Italic is requested only where the
            // platform supports italic fonts.
            if (!(baseFont == null) && !(((TextActivityParam)(getParam())).getFontRelativeSize() == 0)) {
                this.font = JUIUtil.changeFont(baseFont, ((TextActivityParam)(getParam())).isBold(), ((((TextActivityParam)(getParam())).isItalic()) && (JUIUtil.isItalicFontSupported())), ((TextActivityParam)(getParam())).getFontRelativeSize());
            }
        }
        
        protected internal override void setAppearance() {
            if (((TextActivityParam)(getParam())).isItalic() && JUIUtil.isItalicFontSupported()) {
                // ORing lets italic and bold apply together.
                fontStyle = fontStyle | SWT.ITALIC;
            }
            if (((TextActivityParam)(getParam())).isBold()) {
                fontStyle = fontStyle | SWT.BOLD;
            }
        }
    }
}
