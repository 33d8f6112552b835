/*
 * Draws a read-only rating as a fixed-size strip cut from one shared sprite image, and shows the
 * user's personal rating in a tooltip. The constructor takes the average rating from the provider,
 * stores it in _currentPos and attaches mouse, hover and paint handlers. On each paint,
 * getStartImagePosition turns _currentPos into a horizontal offset into the sprite, and an 80x16
 * (scaled) window at that offset is drawn. The first mouse enter fetches the personal rating
 * through a provider callback, which then sets the tooltip; a mouse press opens a rating dialog
 * and forwards the press to the parent.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.@internal;
using org.eclipse.swt.widgets;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class ReadonlyRatingControl : BaseRatingControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}
		
		/// <summary>
		/// The provider must be assigned before the listeners are added, since the hover handler's
		/// tooltip fetch reads it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			239,
			54,
			232,
			76,
			117,
			104,
			142,
			237,
			98,
			237,
			81,
			239,
			80
		})]
		protected internal ReadonlyRatingControl(IRatingProvider ratingProvider, Composite parent) : base(parent, ReadonlyRatingControl.createStyle())
		{
			// -1 means the personal rating has not been fetched yet; setTooltip relies on this to
			// decide whether to ask the provider.
			this._personalRating = -1;
			this.setSize(JUIUtil.scale(80), JUIUtil.scale(16));
			this._ratingProvider = ratingProvider;
			// The average rating is read only once, here, so the drawn position does not follow
			// later changes from the provider.
			this._currentPos = (double)ratingProvider.getAverageRating();
			this.addMouseListener(new ReadonlyRatingControl.MouseHandler(this));
			this.addMouseTrackListener(new ReadonlyRatingControl.MouseTrackHandler(this));
			this.addPaintListener(new ReadonlyRatingControl.PaintHandler(this));
		}
		
		[LineNumberTable(124)]
		private static int createStyle()
		{
			return 1048576;
		}
		
		/// <summary>
		/// Truncates pos and compares it with the original, so 3.0 gives true and 2.5 gives false.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			105
		})]
		protected internal virtual bool isWhole(double pos)
		{
			int whole = ByteCodeHelper.d2i(pos);
			return (double)whole == pos;
		}
		
		/// <summary>
		/// Does nothing once the widget is disposed, because the provider callback may call it
		/// after the control has gone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			66,
			105,
			130,
			119,
			52,
			141
		})]
		protected internal virtual void setToolTipText()
		{
			if (this.isDisposed())
			{
				return;
			}
			// A rating of 0 is shown with the not-rated-yet text; any other value is inserted as a
			// number.
			this.setToolTipText(JTextUtil.format(SideBarMessages.ReadonlyRatingControl_PersonalRating, new object[]
			{
				(this._personalRating != 0) ? (object)java.lang.Integer.valueOf(this._personalRating) : SideBarMessages.RatingControl_NotRatedYet
			}));
		}
		
		/// <summary>
		/// Called on mouse enter. While the rating is still -1 it only starts the fetch, and the
		/// callback sets the tooltip later. A null result from the provider leaves -1 in place, so
		/// the next hover asks again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			66,
			106,
			244,
			74,
			105
		})]
		private void setTooltip()
		{
			if (this._personalRating == -1)
			{
				this._ratingProvider.getPersonalRating(new ReadonlyRatingControl.PersonalRatingCallback(this));
				return;
			}
			this.setToolTipText();
		}
		
		/// <summary>
		/// Loads the sprite once for the class, after the base class setup, so every instance draws
		/// from the same Image.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			134,
			71,
			240,
			55
		})]
		static ReadonlyRatingControl()
		{
			BaseRatingControl.ClassInit();
			ReadonlyRatingControl._image = FabricImages.__n64ca3857a79359336b205977.getImage();
		}
		
		/// <summary>
		/// Empty override so that SWT's subclass check does not reject this control.
		/// </summary>
		[LineNumberTable(36)]
		protected internal override void checkSubclass()
		{
		}
		
		/// <summary>
		/// Picks the x offset of the sprite window. With scale returning its input: position 0
		/// gives 80; whole 3.0 gives 240 - 16*3 = 192; 2.5 gives 400 - 32 - 16*2 = 336. Fractional
		/// positions use a different region of the image from whole ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			98,
			127,
			37,
			119
		})]
		protected internal virtual int getStartImagePosition()
		{
			int baseOffset = this._currentPos != 0.0 ? (this.isWhole(this._currentPos) ? (JUIUtil.scale(80) * 3) : (JUIUtil.scale(80) * 5 - JUIUtil.scale(16) * 2)) : JUIUtil.scale(80);
			// Each whole step of the rating moves the window left by one scaled 16-pixel cell; the
			// fractional part affects only which base region is used.
			int offset = baseOffset - JUIUtil.scale(16) * ByteCodeHelper.d2i(this._currentPos);
			// The offset is built from scaled sizes, so it is returned as it is.
			return offset;
		}
		
		/// <summary>
		/// Static entry point that lets the nested hover handler reach the private setTooltip.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(134)]
		internal static void invokeSetTooltip(ReadonlyRatingControl rrc)
		{
			rrc.setTooltip();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(32)]
		internal static Image getRatingImage()
		{
			return ReadonlyRatingControl._image;
		}
		
		
		/// <summary>
		/// Opens the rating dialog on a press and passes the same press on to the parent, so the
		/// parent can react to clicks on this control.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.toolkit.IRatingProvider;Lorg.eclipse.swt.widgets.Composite;)V")]
		[Implements(new[]
		{
			"org.eclipse.swt.events.MouseListener"
		})]
		internal class MouseHandler : java.lang.Object, MouseListener, SWTEventListener, java.util.EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				109
			})]
			internal MouseHandler(ReadonlyRatingControl rrc)
			{
				this._control = rrc;
			}
			
			// Rebuilds the mouse event for the parent and converts its coordinates with
			// Display.map from this control's space to the parent's space, so listeners on the
			// parent get positions relative to the parent.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				127,
				66,
				109,
				127,
				6,
				103,
				104,
				109,
				109,
				109,
				109,
				109,
				109,
				109,
				104,
				112
			})]
			private void sendEventToParent(MouseEvent e)
			{
				Composite parent = this._control.getParent();
				Point point = this._control.getDisplay().map(this._control, parent, e.x, e.y);
				Event evt = new Event();
				evt.type = 3;
				evt.x = point.x;
				evt.y = point.y;
				evt.time = e.time;
				evt.button = e.button;
				evt.stateMask = e.stateMask;
				evt.count = e.count;
				evt.display = e.display;
				// The widget is set to the parent so its listeners see the event as their own.
				evt.widget = parent;
				parent.notifyListeners(evt.type, evt);
			}
			
			[LineNumberTable(50)]
			public virtual void mouseUp(MouseEvent e)
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				129,
				130,
				113,
				106
			})]
			public virtual void mouseDown(MouseEvent e)
			{
				// The dialog opens before the event is forwarded, so the parent's listeners run
				// only after showRatingDialog returns.
				EnterpriseTipDialog.showRatingDialog(this._control.getShell());
				this.sendEventToParent(e);
			}
			
			[LineNumberTable(77)]
			public virtual void mouseDoubleClick(MouseEvent e)
			{
			}
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReadonlyRatingControl _control;
		}

		/// <summary>
		/// Only mouseEnter does anything: it triggers the tooltip update each time the pointer
		/// comes in.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.toolkit.IRatingProvider;Lorg.eclipse.swt.widgets.Composite;)V")]
		[Implements(new[]
		{
			"org.eclipse.swt.events.MouseTrackListener"
		})]
		internal class MouseTrackHandler : java.lang.Object, MouseTrackListener, SWTEventListener, java.util.EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				160,
				79
			})]
			internal MouseTrackHandler(ReadonlyRatingControl rrc)
			{
				this._control = rrc;
			}
			
			[LineNumberTable(85)]
			public virtual void mouseHover(MouseEvent e)
			{
			}
			
			[LineNumberTable(89)]
			public virtual void mouseExit(MouseEvent e)
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				119,
				98,
				110
			})]
			public virtual void mouseEnter(MouseEvent e)
			{
				ReadonlyRatingControl.invokeSetTooltip(this._control);
			}
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReadonlyRatingControl _control;
		}

		/// <summary>
		/// Copies a scaled 80x16 window from the sprite, starting at getStartImagePosition on the
		/// top row, to the control's origin at the same size, so the image is not stretched.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.toolkit.IRatingProvider;Lorg.eclipse.swt.widgets.Composite;)V")]
		[Implements(new[]
		{
			"org.eclipse.swt.events.PaintListener"
		})]
		internal class PaintHandler : java.lang.Object, PaintListener, SWTEventListener, java.util.EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				160,
				96
			})]
			internal PaintHandler(ReadonlyRatingControl rrc)
			{
				this._control = rrc;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				117,
				98,
				109,
				99,
				105,
				105,
				100,
				100,
				106,
				138,
				127,
				0
			})]
			public virtual void paintControl(PaintEvent @event)
			{
				int startImagePosition = this._control.getStartImagePosition();
				int y = 0;
				int scale = JUIUtil.scale(80);
				int scale2 = JUIUtil.scale(16);
				int x = 0;
				int y2 = 0;
				int scale3 = JUIUtil.scale(80);
				int scale4 = JUIUtil.scale(16);
				@event.gc.drawImage(ReadonlyRatingControl.getRatingImage(), startImagePosition, y, scale, scale2, x, y2, scale3, scale4);
			}
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReadonlyRatingControl _control;
		}

		/// <summary>
		/// Receives the personal rating fetched by setTooltip. It stores the rating on the control
		/// and then sets the tooltip text.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "setTooltip", "()V")]
		internal class PersonalRatingCallback : java.lang.Object, IRatingProvider.Callback
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				160,
				136
			})]
			internal PersonalRatingCallback(ReadonlyRatingControl rrc)
			{
				this._control = rrc;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				108,
				162,
				100,
				130,
				119,
				110
			})]
			public virtual void done(object data)
			{
				// A null result is ignored, and _personalRating stays -1.
				if (data == null)
				{
					return;
				}
				// Any non-null result is cast to java.lang.Integer; any other type would make this
				// cast fail.
				this._control._personalRating = ((java.lang.Integer)data).intValue();
				this._control.setToolTipText();
			}
			
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReadonlyRatingControl _control;
		}

		/// <summary>
		/// Average rating as a double, read by isWhole and getStartImagePosition to choose the
		/// sprite window.
		/// </summary>
		protected internal double _currentPos;
		protected internal IRatingProvider _ratingProvider;
		/// <summary>
		/// -1 until fetched, 0 when the user has not rated, otherwise the rating value used in the
		/// tooltip.
		/// </summary>
		protected internal int _personalRating;
		private const int TRANSPARENT = 1073741824;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Image _image;
		private const int Unknown = -1;
	}
}
