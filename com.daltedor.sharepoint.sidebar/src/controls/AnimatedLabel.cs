/*
 * Plays an animated GIF on a label while work runs, and shows a static image otherwise. The
 * constructor hands the GIF stream and the static image to an AnimationHelper and passes that
 * helper, with the label, to JUIUtil.ensureDisposed. start turns clicking off and then starts the
 * animation. stop halts the animation and lets the caller choose whether clicks are allowed again.
 * forAjax builds a label from the sidebar's AjaxLoader images, using a key that gives the same
 * image whether the label is enabled or disabled.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
    using global::System.Collections.Generic;
    using global::System.Runtime.CompilerServices;
    using global::ikvm.@internal;
    using global::System.IO;
    using global::IKVM.Attributes;
    using global::org.eclipse.swt.widgets;
    using global::com.daltedor.common;
    using global::org.eclipse.jface.resource;
    using global::java.io;
    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.ui.services;
    
    public class AnimatedLabel : DisablingSupportedLabel
    {
        private AnimationHelper _animationHelper;
        
        [LineNumberTable(new byte[] {
                    159, 129, 130, 123, 108, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AnimatedLabel forAjax(Composite panel) {
            // Opens the animated GIF, located relative to SidebarImages under "actions/", apart
            // from the static AjaxLoader image and descriptor loaded below.
            InputStream gifstream = Constants.getStream(ClassLiteral<SidebarImages>.Value, "actions/", "AjaxLoader.Animated", ".gif");
            Image staticimage = SidebarImages.getImage("AjaxLoader");
            ImageDescriptor descriptor = SidebarImages.getDescriptor("AjaxLoader");
            AnimatedLabel animatedlbl = new AnimatedLabel(panel, gifstream, new AjaxImageKey(staticimage, descriptor));
            return animatedlbl;
        }
        
        /// <summary>
        /// An ImageKey whose disabled getters return the same image and descriptor as the enabled
        /// ones, so the loader does not change look when the label is disabled.
        /// </summary>
        internal class AjaxImageKey : global::java.lang.Object, ImageKey
        {
            private Image _staticimage;
            
            private ImageDescriptor _descriptor;

            [LineNumberTable(new byte[] { 159, 142, 98, 239, 120 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal AjaxImageKey(Image i, ImageDescriptor id)
            {
                this._staticimage = i;
                this._descriptor = id;
            }

            [LineNumberTable(59)]
            public virtual Image getImage()
            {
                return _staticimage;
            }
            
            [LineNumberTable(60)]
            public virtual ImageDescriptor getDescriptor()
            {
                return _descriptor;
            }
            
            [LineNumberTable(61)]
            public virtual ImageDescriptor getDisabledDescriptor()
            {
                return _descriptor;
            }
            
            [LineNumberTable(62)]
            public virtual Image getDisabledImage()
            {
                return _staticimage;
            }
        }

        [LineNumberTable(new byte[] { 159, 133, 66, 104, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void start()
        {
            // Clicking is turned off before the animation begins, so the label cannot be clicked
            // while it is busy.
            setClickAllowed(false);
            _animationHelper.start();
        }

        [LineNumberTable(new byte[] { 159, 132, 129, 67, 108, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void stop(bool allowClick)
        {
            (_animationHelper).stop();
            // With stop(false) the label stays unclickable after the animation ends; with
            // stop(true) clicks are allowed again.
            setClickAllowed(allowClick);
        }

        [LineNumberTable(new byte[] { 159, 135, 98, 112, 121, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnimatedLabel(Composite parent, InputStream animatedGif, ImageKey nonAnimationImage)
            : base(parent, 16777216, nonAnimationImage)
        {
            // The base class gets the whole key, but the helper gets only the key's enabled image,
            // to show when it is not animating.
            _animationHelper = new AnimationHelper(this, animatedGif, nonAnimationImage.getImage());
            JUIUtil.ensureDisposed(this, (IDisposable) _animationHelper);
        }

        [LineNumberTable(new byte[] { 159, 130, 66, 105, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setNonAnimationImage(Image image)
        {
            // The field is only assigned once the base constructor has returned, so a call made
            // before then finds it null and is ignored.
            if (_animationHelper != null)
            {
                _animationHelper.setNonAnimationImage(image);
            }
        }
    }
}
