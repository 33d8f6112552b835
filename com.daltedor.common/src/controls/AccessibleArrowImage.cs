/*
 * Draws a small filled triangular arrow into an SWT composite image descriptor. The arrow points
 * right when fLTR is true and left otherwise. drawCompositeImage paints the triangle and its two
 * slanted edges into a temporary image ARROW_SIZE wide and twice as tall. It then marks the
 * triangle's pixels opaque and draws that image data centred in the requested area. The colours
 * come from CSS lookups, or from blended system colours when no CSS colour is found. getSize
 * reports a scaled 10x16 box.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui.forms;
namespace com.daltedor.common.controls
{
	public class AccessibleArrowImage : org.eclipse.jface.resource.CompositeImageDescriptor
	{
		/// <summary>
		/// Held between 4 and 8 by the constructor; the arrow's height is twice this value.
		/// </summary>
		private readonly int ARROW_SIZE;

		private readonly bool fLTR;

		private readonly Display display;

		[LineNumberTable(new byte[] { 159, 117, 162, 101, 100, 111, 143, 138 })]
		private Color createColor(int color1, int color2, int ratio, Display display, Color cssColor)
		{
			if (cssColor != null)
			{
				return cssColor;
			}
			RGB rGB = display.getSystemColor(color1).getRGB();
			RGB rGB2 = display.getSystemColor(color2).getRGB();
			RGB rGB3 = FormColors.blend(rGB2, rGB, ratio);
			return new Color(display, rGB3);
		}

		[LineNumberTable(new byte[] { 159, 120, 66, 105, 131 })]
		private int mirror(int x)
		{
			if (fLTR)
			{
				return x;
			}
			return ARROW_SIZE - x - 1;
		}

		[LineNumberTable(new byte[] { 159, 133, 65, 67, 105, 104, 104, 116 })]
		public AccessibleArrowImage(Display display, int ARROW_SIZE, bool ltr)
		{
			fLTR = ltr;
			this.display = display;
			// Clamps the size, e.g. 10 becomes 8 and 2 becomes 4.
			this.ARROW_SIZE = Math.min(Math.max(ARROW_SIZE, 4), 8);
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 162, 155, 136, 127, 0, 127, 0, 136,
			105, 159, 39, 191, 20, 104, 127, 4, 159, 13,
			103, 103, 135, 105, 102, 102, 55, 45, 241, 69,
			102, 102, 63, 3, 45, 241, 70, 111, 159, 3,
			105
		})]
		protected internal override void drawCompositeImage(int width, int height)
		{
			Image image = new Image(display, ARROW_SIZE, ARROW_SIZE * 2);
			GC gC = new GC(image);
			Color cssColor = createColor(24, 25, 20, display, JUIUtil.getCSSColor("breadcrumbs-arrow-color", null));
			Color cssColor2 = createColor(24, 25, 30, display, JUIUtil.getCSSColor("breadcrumbs-arrow-alias-color", null));
			gC.setBackground(cssColor);
			if (fLTR)
			{
				gC.fillPolygon(new int[6]
				{
					mirror(0), 0, mirror(ARROW_SIZE), ARROW_SIZE, mirror(0), ARROW_SIZE * 2
				});
			}
			else
			{
				gC.fillPolygon(new int[6]
				{
					ARROW_SIZE, 0, 0, ARROW_SIZE, ARROW_SIZE, ARROW_SIZE * 2
				});
			}
			gC.setForeground(cssColor2);
			// The outline runs from the top-left pixel to the tip at mid height, then back down to
			// the bottom row, along both slanted edges.
			gC.drawLine(mirror(0), 1, mirror(ARROW_SIZE - 1), ARROW_SIZE);
			gC.drawLine(mirror(ARROW_SIZE - 1), ARROW_SIZE, mirror(0), ARROW_SIZE * 2 - 1);
			gC.dispose();
			cssColor.dispose();
			cssColor2.dispose();
			ImageData imageData = image.getImageData();
			// Rows 1 to ARROW_SIZE-1 of the upper half get i opaque pixels, and row
			// 2*ARROW_SIZE-i-1 of the lower half gets i+1, so the opaque area widens toward the
			// tip row.
			for (int i = 1; i < ARROW_SIZE; i++)
			{
				for (int j = 0; j < i; j++)
				{
					imageData.setAlpha(mirror(j), i, 255);
				}
			}
			for (int i = 0; i < ARROW_SIZE; i++)
			{
				for (int j = 0; j <= i; j++)
				{
					imageData.setAlpha(mirror(j), ARROW_SIZE * 2 - i - 1, 255);
				}
			}
			// In right-to-left mode the arrow is shifted one pixel left.
			int offset = ((!fLTR) ? (-1) : 0);
			// Centres the 2*ARROW_SIZE-tall image; e.g. ARROW_SIZE 8 in a 10x16 area gives x = 5-4
			// = 1 and y = 8-8 = 0.
			drawImage(imageData, width / 2 - ARROW_SIZE / 2 + offset, height / 2 - ARROW_SIZE);
			image.dispose();
		}

		[LineNumberTable(99)]
		protected internal override Point getSize()
		{
			return new Point(JUIUtil.scale(10), JUIUtil.scale(16));
		}
	}
}
