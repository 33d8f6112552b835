/*
 * Base style span tied to one activity parameter. The constructor makes the span cover exactly the
 * parameter's text from a given offset, then lets the subclass fill in its styling through
 * setAppearance, which reads the parameter back via getParam.
 */
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using Obvaro.SDK.Social.Internal;
using IKVM.Attributes;
using ikvm.@internal;
using org.eclipse.swt.custom;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges
{
    [Signature("<T::LObvaro/SDK/Social/Internal/IActivityParam;>Lorg/eclipse/swt/custom/StyleRange;")]
    public abstract class ParamRange : StyleRange
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("TT;")]
        private IActivityParam _param;

        protected internal abstract void setAppearance();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(ITT;)V")]
        [LineNumberTable(new byte[] { 159, 140, 162, 137, 104, 104, 114, 105 })]
        public ParamRange(int start, IActivityParam param) {
            _param = param;
            this.start = start;
            length = java.lang.String.instancehelper_length(param.getText());
            // This runs last because subclasses read the stored parameter here through getParam.
            // It runs inside base construction, before any subclass constructor body.
            setAppearance();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 98, 127, 2, 171 })]
        public override bool similarTo(StyleRange style) {
            // Similarity also requires equal parameters, so ranges that are styled alike but bound
            // to different parameters never count as similar.
            if (style is ParamRange && java.lang.Object.instancehelper_equals(_param, ((ParamRange)style)._param)) {
                return base.similarTo(style);
            }
            return false;
        }

        [Signature("()TT;")]
        [LineNumberTable(30)]
        protected internal virtual IActivityParam getParam() {
            return _param;
        }
    }
}
