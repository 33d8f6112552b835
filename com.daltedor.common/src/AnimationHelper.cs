/*
 * Plays a frame animation on an SWT Label. The constructor loads every frame of an image stream
 * into Images and shows a still image on the label. start launches a background Java thread that,
 * every 50 ms, asks the UI thread to show the next frame; stop puts the still image back and
 * clears the thread reference. The volatile _thread field is the shared stop signal: the loop
 * keeps going only while _thread still refers to the thread running it, so stop, a new start, or a
 * disposed label ends it. The frame images belong to this object and are freed in dispose.
 */
using System;
using System.Threading;

using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 109

namespace com.daltedor.common
{
	public class AnimationHelper
		: global::java.lang.Object
		, global::org.eclipse.ui.services.IDisposable
	{
		
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::org.eclipse.swt.graphics.Image[] _loadinAnimationImages;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::org.eclipse.swt.widgets.Label _target;
		
		private global::org.eclipse.swt.graphics.Image _nonAnimationImage;
		
		private int _index;
		
		private bool _finished;
		
		/// <summary>
		/// The thread currently allowed to animate. run compares it with itself on each pass, so
		/// replacing it or setting it to null ends an older loop at its next check. Every write is
		/// followed by a memory barrier so the background thread sees the change.
		/// </summary>
		private volatile global::java.lang.Thread _thread;
		
		private static global::ikvm.@internal.CallerID callerID;
		
		/// <summary>
		/// Static accessors through which the nested runnables read and write this instance's
		/// private fields.
		/// </summary>
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(25)]
		internal static global::org.eclipse.swt.widgets.Label getTarget(global::com.daltedor.common.AnimationHelper ah)
		{
			return ah._target;
		}
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(29)]
		internal static void setThread(global::com.daltedor.common.AnimationHelper ah, global::java.lang.Thread t)
		{
			// The UI-side frame step calls this with null when the label is disposed, which ends
			// the animation loop.
			ah._thread = t;
			Thread.MemoryBarrier();
		}
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(24)]
		internal static global::org.eclipse.swt.graphics.Image[] getAnimationImages(global::com.daltedor.common.AnimationHelper ah)
		{
			return ah._loadinAnimationImages;
		}
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(27)]
		internal static int getIndex(global::com.daltedor.common.AnimationHelper ah)
		{
			return ah._index;
		}
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(27)]
		internal static void setIndex(global::com.daltedor.common.AnimationHelper ah, int i)
		{
			ah._index = i;
		}
		
		[LineNumberTable(new byte[] { 159, 137, 130, 26 })]
		static AnimationHelper()
		{
			// The logger is named after the class's Java name.
			Log = global::java.util.logging.Logger.getLogger(ByteCodeHelper.GetClassFromTypeHandle(typeof(global::com.daltedor.common.AnimationHelper).TypeHandle).getName(), getCallerID());
		}
		
		[LineNumberTable(new byte[] { 159, 128, 66, 104, 116 })]
		public virtual void setNonAnimationImage(global::org.eclipse.swt.graphics.Image nonAnimationImage)
		{
			_nonAnimationImage = nonAnimationImage;
			// Takes effect at once. During an animation, the next frame step overwrites it.
			_target.setImage(_nonAnimationImage);
		}
		
		[LineNumberTable(new byte[] { 159, 135, 162, 169, 104, 104, 141, 110, 101, 54, 138, 173, 132, 155, 99, 151, 
			228, 57, 132, 157, 99, 183 })]
		public AnimationHelper(global::org.eclipse.swt.widgets.Label target, global::java.io.InputStream animatedGifResource, global::org.eclipse.swt.graphics.Image origImage)
		{
			try
			{
				_target = target;
				setNonAnimationImage(origImage);
				// ImageLoader.load returns one ImageData per frame. For a three-frame GIF the
				// array has length 3, so three Images are created on the default Display.
				global::org.eclipse.swt.graphics.ImageData[] array = new global::org.eclipse.swt.graphics.ImageLoader().load(animatedGifResource);
				_loadinAnimationImages = (global::org.eclipse.swt.graphics.Image[])new global::org.eclipse.swt.graphics.Image[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					_loadinAnimationImages[i] = new global::org.eclipse.swt.graphics.Image(global::org.eclipse.swt.widgets.Display.getDefault(), array[i]);
				}
				// Passes the label and this helper to ensureDisposed so that dispose can be tied
				// to the label's lifetime.
				global::com.daltedor.common.JUIUtil.ensureDisposed((global::org.eclipse.swt.widgets.Widget)target, this);
			}
			finally
			{
				// The finally block closes the stream whether loading succeeded or threw. A
				// failure to close is logged, not rethrown.
				if (animatedGifResource != null)
				{
					try
					{
						animatedGifResource.close();
					}
					catch (global::java.io.IOException e)
					{
						Log.log(global::java.util.logging.Level.SEVERE, "", e);
					}
				}
			}
		}
		
		[LineNumberTable(62)]
		public virtual global::org.eclipse.swt.graphics.Image getNonAnimationImage()
		{
			return _nonAnimationImage;
		}
		
		[LineNumberTable(new byte[] { 159, 126, 162, 115, 105, 7, 169 })]
		public virtual void dispose()
		{
			// Frees each frame image that is not already disposed, so a second call does nothing
			// harmful. The still image is not disposed here.
			global::org.eclipse.swt.graphics.Image[] images = _loadinAnimationImages;
			int count = images.Length;
			for (int i = 0; i < count; i++)
			{
				global::org.eclipse.swt.graphics.Image image = images[i];
				if (!image.isDisposed())
				{
					image.dispose();
				}
			}
		}
		
		[LineNumberTable(new byte[] { 159, 114, 66, 104, 104, 254, 69, 112 })]
		public virtual void start()
		{
			// Resetting _index makes every start begin at the first frame. If start runs while a
			// thread is still animating, the new _thread value makes the old loop exit at its next
			// check.
			_finished = false;
			_index = 0;
			_thread = new global::java.lang.Thread(new AnimationHelper.AnonymousThreadRunnable(this));
			Thread.MemoryBarrier();
			_thread.start();
		}
		
		[LineNumberTable(new byte[] { 159, 111, 66, 114, 111 })]
		public virtual void stop()
		{
			// Does not wait for the thread. The loop notices the null only after its current 50 ms
			// sleep, and then restores the still image once more on the UI thread.
			_target.setImage(_nonAnimationImage);
			_thread = null;
			Thread.MemoryBarrier();
		}
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(26)]
		internal static global::org.eclipse.swt.graphics.Image getNonAnimationImage(global::com.daltedor.common.AnimationHelper ah)
		{
			return ah._nonAnimationImage;
		}
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(72)]
		internal static void runAnimation(global::com.daltedor.common.AnimationHelper ah)
		{
			ah.run();
		}
		
		[LineNumberTable(new byte[] { 159, 124, 130, 112, 103, 99, 137, 255, 1, 75, 98, 246, 49, 236, 84, 255, 
			1, 71, 99, 183, 112 })]
		private void run()
		{
			Log.finest("starting animation thread");
			global::java.lang.Thread currentThread = global::java.lang.Thread.currentThread();
			// The identity test lets each thread stop on its own once it is no longer the
			// registered one, with no explicit interrupt.
			while (_thread == currentThread)
			{
				// The 50 ms pause sets the frame rate, at about 20 frames per second or slower.
				global::com.daltedor.common.JFileUtil.sleep(50L);
				try
				{
					// syncExec runs the frame step on the UI thread and waits for it. An exception
					// from it is logged, and the loop continues with the next frame.
					global::com.daltedor.common.JUIUtil.syncExec(new AnimationHelper.AnonymousUIUtilsSyncExecRunnable2(this));
				}
				catch (global::System.Exception ex)
				{
					Log.log(global::java.util.logging.Level.SEVERE, "", ex);
				}
			}
			try
			{
				// Once the loop ends, the UI thread is asked to show the still image, unless the
				// label is already disposed.
				global::com.daltedor.common.JUIUtil.syncExec(new AnimationHelper.AnonymousUIUtilsSyncExecRunnable3(this));
			}
			catch (global::System.Exception e)
			{
				Log.log(global::java.util.logging.Level.SEVERE, "", e);
			}
			Log.finest("exiting animation thread");
		}
		
		/// <summary>
		/// Creates the CallerID lazily on first use, with no locking.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new AnimationHelper.CallerIDImpl();
			}
			return callerID;
		}

        [EnclosingMethod(null, "run", "()V")]
        internal class AnonymousUIUtilsSyncExecRunnable2 : global::java.lang.Object, global::java.lang.Runnable
        {
            [LineNumberTable(new byte[]
            {
                159, 122, 98, 115, 111, 130, 127, 22, 122, 111
            })]
            public virtual void run()
            {
                // A disposed label cannot show frames, so the step clears the thread reference to
                // end the loop and returns without touching the label.
                if (global::com.daltedor.common.AnimationHelper.getTarget(this.helper).isDisposed())
                {
                    global::com.daltedor.common.AnimationHelper.setThread(this.helper, null);
                    return;
                }
                global::org.eclipse.swt.widgets.Label label = global::com.daltedor.common.AnimationHelper.getTarget(this.helper);
                global::org.eclipse.swt.graphics.Image[] images = global::com.daltedor.common.AnimationHelper.getAnimationImages(this.helper);
                // The index is read and then advanced before the frame is shown. With 4 frames,
                // index 3 shows the last frame and becomes 4; since 4 >= 4 it wraps to 0.
                int index = global::com.daltedor.common.AnimationHelper.getIndex(this.helper);
                global::com.daltedor.common.AnimationHelper.setIndex(this.helper, index + 1);
                label.setImage(images[index]);
                if (global::com.daltedor.common.AnimationHelper.getIndex(this.helper) >= global::com.daltedor.common.AnimationHelper.getAnimationImages(this.helper).Length)
                {
                    global::com.daltedor.common.AnimationHelper.setIndex(this.helper, 0);
                }
            }

            [LineNumberTable(new byte[]
            {
                159, 142, 98, 232, 160, 78
            })]
            internal AnonymousUIUtilsSyncExecRunnable2(global::com.daltedor.common.AnimationHelper helper)
            {
                this.helper = helper;
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal global::com.daltedor.common.AnimationHelper helper;
        }

        [EnclosingMethod(null, "run", "()V")]
        internal class AnonymousUIUtilsSyncExecRunnable3 : global::java.lang.Object, global::java.lang.Runnable
        {
            [LineNumberTable(new byte[]
            {
                159, 118, 130, 115, 98, 126
            })]
            public virtual void run()
            {
                // This step can run after the label has been disposed, for example when the loop
                // ended because of disposal, so it checks first.
                if (this.helper._target.isDisposed())
                {
                    return;
                }
                this.helper._target.setImage(this.helper._nonAnimationImage);
            }

            [LineNumberTable(new byte[]
            {
                159, 142, 98, 232, 160, 95
            })]
            internal AnonymousUIUtilsSyncExecRunnable3(global::com.daltedor.common.AnimationHelper helper)
            {
                this.helper = helper;
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal global::com.daltedor.common.AnimationHelper helper;
        }

        [EnclosingMethod(null, "start", "()V")]
        internal class AnonymousThreadRunnable : global::java.lang.Object, global::java.lang.Runnable
        {
            [LineNumberTable(new byte[]
            {
                159, 113, 66, 110
            })]
            public virtual void run()
            {
                // Runs the animation loop on the new thread.
                com.daltedor.common.AnimationHelper.runAnimation(this.helper);
            }

            [LineNumberTable(new byte[]
            {
                159, 142, 98, 232, 160, 113
            })]
            internal AnonymousThreadRunnable(global::com.daltedor.common.AnimationHelper helper)
            {
                this.helper = helper;
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal global::com.daltedor.common.AnimationHelper helper;
        }

        /// <summary>
        /// An empty CallerID implementation, handed to Logger.getLogger in the static initializer.
        /// </summary>
        private sealed class CallerIDImpl
            : global::ikvm.@internal.CallerID
        {
            internal CallerIDImpl()
            {
            }
        }
    }
}
