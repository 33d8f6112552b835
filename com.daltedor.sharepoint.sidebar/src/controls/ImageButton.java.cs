/*
 * Draws a clickable image on an SWT canvas, showing one image at rest and another while the
 * pointer hovers or a press is held, and raises SWT.Selection on a click or on Enter or space. The
 * constructor sizes the canvas to the default image and registers five listener objects, each
 * keeping a reference to the button and reading or writing its private fields through the static
 * accessor methods. The mouse field carries the visual state and hit records that a press began on
 * the button; every mouse handler updates them and then calls redraw, so paintControl picks the
 * image from the new state.
 */
namespace com.daltedor.sharepoint.sidebar.controls;

using System.Runtime.CompilerServices;

using IKVM.Attributes;

using org.eclipse.swt.widgets;

using org.eclipse.swt.graphics;

using org.eclipse.swt.events;

using java.util;

using org.eclipse.swt;

using org.eclipse.swt.@internal;

public class ImageButton : Canvas
{
    /// <summary>
    /// Visual state: 0 at rest, 1 hovering, 2 pressed; written by the mouse handlers, read by
    /// paintControl and mouseUp.
    /// </summary>
    [Modifiers(Modifiers.Private)]
    private int mouse;

    /// <summary>
    /// True from a mouseDown on the button until the next mouseUp; mouseMove ignores motion unless
    /// it is set.
    /// </summary>
    [Modifiers(Modifiers.Private)]
    private bool hit;

    /// <summary>
    /// Taken from the default image; its width and height size the canvas and its height drives
    /// vertical centring.
    /// </summary>
    [Modifiers(Modifiers.Private)]
    private ImageData _imageData;

    /// <summary>
    /// Only its x and y are used, as the draw origin of the hover image.
    /// </summary>
    [Modifiers(Modifiers.Private)]
    private ImageData _hoverImageData;

    [Modifiers(Modifiers.Private)]
    private Image _defImage;

    [Modifiers(Modifiers.Private)]
    private Image _hoverImage;

    private const int LEFT_BUTTON = 1;

    /// <summary>
    /// Both images must be non-null, as getImageData is called on each; the style goes both to the
    /// canvas and to the painter, which checks it for SWT.CENTER.
    /// </summary>
    [LineNumberTable(new byte[]
    {
        159, 134, 98, 236, 55, 104, 232, 73, 
        109, 109, 104, 125, 104, 239, 83, 237, 
        76, 237, 77, 237, 86, 239, 72
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImageButton(Composite parent, Image defaultImg, Image hoverImage, int style)
        : base(parent, style)
    {
        mouse = 0;
        hit = false;
        _imageData = defaultImg.getImageData();
        _hoverImageData = hoverImage.getImageData();
        _defImage = defaultImg;
        // The canvas takes exactly the default image's size; the hover image is drawn at its own
        // origin within that same area.
        setSize(_imageData.width, _imageData.height);
        _hoverImage = hoverImage;
        addPaintListener(new PaintHandler(this, style));
        addMouseMoveListener(new MouseMoveHandler(this));
        addMouseTrackListener(new MouseTrackHandler(this));
        addMouseListener(new MouseHandler(this));
        addKeyListener(new KeyHandler(this));
    }

    /// <summary>
    /// These static accessors and the store methods below are how the nested handler classes read
    /// and write the button's private state.
    /// </summary>
    [LineNumberTable(26)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static ImageData imageDataOf(ImageButton ib)
    {
        return ib._imageData;
    }

    [LineNumberTable(24)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static int mouseOf(ImageButton ib)
    {
        return ib.mouse;
    }

    [LineNumberTable(28)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static Image defImageOf(ImageButton ib)
    {
        return ib._defImage;
    }

    [LineNumberTable(29)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static Image hoverImageOf(ImageButton ib)
    {
        return ib._hoverImage;
    }

    [LineNumberTable(27)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static ImageData hoverImageDataOf(ImageButton ib)
    {
        return ib._hoverImageData;
    }

    [LineNumberTable(25)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static bool hitOf(ImageButton ib)
    {
        return ib.hit;
    }

    [LineNumberTable(24)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static void storeMouse(ImageButton ib, int value)
    {
        ib.mouse = value;
    }

    [LineNumberTable(new byte[]
    {
        159, 136, 97, 67
    })]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    internal static void storeHit(ImageButton ib, bool value)
    {
        bool b = value;
        ib.hit = b;
    }

    [SpecialName]
    [Implements(new string[] { "org.eclipse.swt.events.PaintListener" })]
    [EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Composite;Lorg.eclipse.swt.graphics.Image;Lorg.eclipse.swt.graphics.Image;I)V")]
    internal class PaintHandler : java.lang.Object, org.eclipse.swt.events.PaintListener, SWTEventListener, EventListener
    {
        [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
        internal ImageButton owner;

        [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
        private readonly int style;

        [LineNumberTable(new byte[]
        {
            159, 142, 98, 239, 102
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PaintHandler(ImageButton ib, int i)
        {
            owner = ib;
            style = i;
        }

        [LineNumberTable(new byte[]
        {
            159, 132, 98, 127, 13, 191, 3, 
            127, 26, 166, 127, 26, 163, 191, 
            28
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void paintControl(PaintEvent e)
        {
            // With SWT.CENTER set, the image is centred vertically; a 30 pixel tall area and a
            // 20 pixel image give an offset of 5.
            int num = ((style & SWT.CENTER) == 0 ? 0 : ((e.height - ImageButton.imageDataOf(owner).height) / 2));
            // States 1 and 2 both draw the hover image, so a held press looks the same as
            // hovering; a value outside 0 to 2 draws nothing.
            switch (ImageButton.mouseOf(owner))
            {
                case 0:
                    e.gc.drawImage(ImageButton.defImageOf(owner), ImageButton.imageDataOf(owner).x, ImageButton.imageDataOf(owner).y + num);
                    break;
                case 1:
                    e.gc.drawImage(ImageButton.hoverImageOf(owner), ImageButton.hoverImageDataOf(owner).x, ImageButton.hoverImageDataOf(owner).y + num);
                    break;
                case 2:
                    e.gc.drawImage(ImageButton.hoverImageOf(owner), ImageButton.hoverImageDataOf(owner).x, ImageButton.hoverImageDataOf(owner).y + num);
                    break;
            }
        }
    }

    [SpecialName]
    [Implements(new string[] { "org.eclipse.swt.events.MouseMoveListener" })]
    [EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Composite;Lorg.eclipse.swt.graphics.Image;Lorg.eclipse.swt.graphics.Image;I)V")]
    internal class MouseMoveHandler : java.lang.Object, org.eclipse.swt.events.MouseMoveListener, SWTEventListener, EventListener
    {
        [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
        internal ImageButton owner;

        [LineNumberTable(new byte[]
        {
            159, 142, 98, 232, 121
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MouseMoveHandler(ImageButton ib)
        {
            owner = ib;
        }

        [LineNumberTable(new byte[]
        {
            159, 127, 66, 110, 98, 109, 127, 12, 
            121, 141, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void mouseMove(MouseEvent e)
        {
            // Motion only matters during a press that began on this button; plain hovering is
            // handled by the track listener.
            if (!ImageButton.hitOf(owner))
                return;
            ImageButton.storeMouse(owner, 2);
            // Coordinates are relative to the control, so a negative value or one past the width
            // or height means the pointer has been dragged off; on a 24 pixel wide button an x of
            // 30 drops the state to 0 and shows the default image, and moving back in restores 2.
            // An x equal to the width still counts as inside.
            if (e.x < 0 || e.y < 0 || (e.x > ((Control)owner).getBounds().width || e.y > ((Control)owner).getBounds().height))
			{
                ImageButton.storeMouse(owner, 0);
            }
            ((Control)owner).redraw();
        }
    }

    [SpecialName]
    [EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Composite;Lorg.eclipse.swt.graphics.Image;Lorg.eclipse.swt.graphics.Image;I)V")]
    internal class MouseTrackHandler : org.eclipse.swt.events.MouseTrackAdapter
    {
        [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
        internal ImageButton owner;

        [LineNumberTable(new byte[]
        {
            159, 142, 98, 232, 160, 69
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MouseTrackHandler(ImageButton ib)
        {
            owner = ib;
        }

        [LineNumberTable(new byte[]
        {
            159, 124, 66, 109, 120, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void mouseEnter(MouseEvent e)
        {
            // Entering switches to hover and the hand cursor; the redraw makes the hover image
            // appear.
            ImageButton.storeMouse(owner, 1);
            ((Control)owner).setCursor(Display.getCurrent().getSystemCursor(SWT.CURSOR_HAND));
            ((Control)owner).redraw();
        }

        [LineNumberTable(new byte[]
        {
            159, 123, 130, 109, 119, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void mouseExit(MouseEvent e)
        {
            // Leaving resets to the default image and arrow cursor; if a press is still held,
            // later motion recomputes the state through mouseMove.
            ImageButton.storeMouse(owner, 0);
            ((Control)owner).setCursor(Display.getCurrent().getSystemCursor(SWT.CURSOR_ARROW));
            ((Control)owner).redraw();
        }
    }

    [SpecialName]
    [EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Composite;Lorg.eclipse.swt.graphics.Image;Lorg.eclipse.swt.graphics.Image;I)V")]
    internal class MouseHandler : org.eclipse.swt.events.MouseAdapter
    {
        [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
        internal ImageButton owner;

        [LineNumberTable(new byte[]
        {
            159, 142, 98, 232, 160, 82
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MouseHandler(ImageButton ib)
        {
            owner = ib;
        }

        [LineNumberTable(new byte[]
        {
            159, 121, 98, 109, 109, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void mouseDown(MouseEvent e)
        {
            // Any mouse button counts; the press is recorded so mouseMove keeps tracking while the
            // pointer is dragged.
            ImageButton.storeHit(owner, true);
            ImageButton.storeMouse(owner, 2);
            ((Control)owner).redraw();
        }

        [LineNumberTable(new byte[]
        {
            159, 120, 162, 109, 109, 127, 12, 121, 
            141, 108, 111, 103, 109, 145
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void mouseUp(MouseEvent e)
        {
            // The state is first assumed to be hover and then lowered to 0 when the release lands
            // outside, using the same bounds test as mouseMove.
            ImageButton.storeHit(owner, false);
            ImageButton.storeMouse(owner, 1);
            if (e.x < 0 || e.y < 0 || (e.x > ((Control)owner).getBounds().width || e.y > ((Control)owner).getBounds().height))
			{
                ImageButton.storeMouse(owner, 0);
            }
            ((Control)owner).redraw();
            // Selection fires only when the release was inside the bounds; pressing at (5, 5) and
            // releasing at (40, 5) on a 24 pixel wide button leaves the state at 0 and raises
            // nothing.
            if (ImageButton.mouseOf(owner) == 1)
			{
                Event e2 = new Event();
                // The pressed button number is copied so Selection listeners can tell which mouse
                // button clicked.
                e2.button = e.button;
                ((Widget)owner).notifyListeners(SWT.Selection, e2);
            }
        }
    }

    [SpecialName]
    [EnclosingMethod(null, "<init>", "(Lorg.eclipse.swt.widgets.Composite;Lorg.eclipse.swt.graphics.Image;Lorg.eclipse.swt.graphics.Image;I)V")]
    internal class KeyHandler : org.eclipse.swt.events.KeyAdapter
    {
        [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
        internal ImageButton owner;

        [LineNumberTable(new byte[]
        {
            159, 142, 98, 232, 160, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal KeyHandler(ImageButton ib)
        {
            owner = ib;
        }

        [LineNumberTable(new byte[]
        {
            159, 116, 162, 117, 103, 145
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void keyPressed(KeyEvent e)
        {
            // Only Enter, matched by key code, or space, matched by character, fire Selection; the
            // new event's button stays 0 and the visual state is left unchanged.
            if (e.keyCode != SWT.CR && e.character != ' ')
                return;
            Event e2 = new Event();
            ((Widget)owner).notifyListeners(SWT.Selection, e2);
        }
    }
}
