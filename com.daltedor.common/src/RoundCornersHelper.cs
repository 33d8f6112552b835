using System;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
	/**
	 * a helper object to create rounded corners on a certain control.
	 * Eventually, this should be subclassed if new functionality is added.
	 *
	 * on this object you can call
	 * - pass the border color
	 * 
	 */
	public class RoundCornersHelper : java.lang.Object
	{

		public const int EDGE_LT = 2;
		public const int EDGE_RT = 4;
		public const int EDGE_LB = 8;
		public const int EDGE_RB = 16;
		public const int EDGES_LEFT = EDGE_LT | EDGE_LB;
		public const int EDGES_RIGHT = EDGE_RT | EDGE_RB;
		public const int EDGES_TOP = EDGE_LT | EDGE_RT;
		public const int EDGES_BOTTOM = EDGE_LB | EDGE_RB;
		/// <summary>
		/// The corner flags combine with |. EDGES_ALL is 30.
		/// </summary>
		public const int EDGES_ALL = EDGES_LEFT | EDGES_RIGHT;
		// declared private
		private int _radius;
		private int _edges;
		private Color _borderColor;
		private java.lang.reflect.Method _setRegionMethod;
		private static ikvm.@internal.CallerID callerID;
		/**
		 * @param bounds: a general rectangle which indicates the bounding box of the thing
		 */
		public virtual Region regionRoundedBox(Rectangle bounds, int radius, int edges)
		{     // Create new region
			Region r = new Region();     // add the full box
			r.add(bounds);     // define rectangle used to subtract from region -
			// This rectangle is one pixel wide and is reused, so each corner cut is one column.
			Rectangle rect = new Rectangle(0, 0, 1, 0);     // loop through pixels that make up the corners
			for (int i = 0; i < radius; i++)
			{      // calculate offset distance      // This is derived from the equation of a circle, x*x + y*y = radius*radius and       // solving for y
				// Solves the circle equation for each column i. Example with radius 4: i = 0, 1,
				// 2, 3 give offsets 4, 1, 1, 0, so the cut heights are 5, 2, 2, 1. Every corner
				// column loses at least one pixel.
				int offset = radius - (int)java.lang.Math.round(java.lang.Math.sqrt((radius * radius) - ((radius - i) * (radius - i))));        // remove left-top pixel in region       
				rect.x = bounds.x + i;
				rect.y = bounds.y;
				rect.height = offset + 1;        // Subtract it from the region     
				if ((edges & EDGE_LT) > 0)
				{
					r.subtract(rect);
				}        // remove right-top pixel in region       
				// The right-top cut keeps the y value set for the left-top cut. The bottom cuts
				// must come after this, because they overwrite y.
				rect.x = bounds.x + bounds.width - i - 1;
				if ((edges & EDGE_RT) > 0)
				{
					r.subtract(rect);
				}        // remove right-bottom pixel in region       
				rect.y = bounds.y + bounds.height - offset - 1;
				if ((edges & EDGE_RB) > 0)
				{
					r.subtract(rect);
				}        // remove left-bottom pixel in region       
				rect.x = bounds.x + i;
				if ((edges & EDGE_LB) > 0)
				{
					r.subtract(rect);
				}
			}     // Return new region
			return r;
		}
		/**
	 * the basic constructor, register a listener to the given control.
	 * 
	 * 
	 */
		public RoundCornersHelper(Control ctrl, int radius, int edges)
		{    // check for which OSes / OS versions the setRegion is not available      
			_radius = radius;
			_edges = edges;      // methods only available starting with Eclipse 3.2 --> runtime check      
			try
			{
				// If setRegion cannot be found, the exception is not rethrown and the field stays
				// null. In that case no listeners are added and the helper does nothing.
				_setRegionMethod = ikvm.@internal.ClassLiteral<Control>.Value.getMethod("setRegion", new java.lang.Class[]{ikvm.@internal.ClassLiteral<Region>.Value}, getCallerID());
			}
			catch (System.Exception e)
			{
				IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
			}
			if (_setRegionMethod != null)
				this.addRoundedBoxOnResize(ctrl, radius, edges);
		}
		/**
		 * add a border to the rounded box in the given color
		 * 
		 * 
		 */
		public virtual void setBorderColor(Color borderColor)
		{
			_borderColor = borderColor;
		}
		/**
		 * createContents to update the round box style when resizing
		 */
		private void  addRoundedBoxOnResize(Control c, int radius, int edges)
		{
			Listener l = new AnonymousListener(this, c, radius, edges);
			c.addPaintListener(new AnonymousPaintListener(this, c, radius));
			c.addListener(SWT.Resize, l);
			// Shapes the control once at once. The handler ignores its event argument, so null is
			// accepted.
			l.handleEvent(null);
		}
		internal static java.lang.reflect.Method get_setRegionMethod(RoundCornersHelper x)
		{
			return x._setRegionMethod;
		}
		internal static Color get_borderColor(RoundCornersHelper x)
		{
			return x._borderColor;
		}

		internal static ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null)
				callerID = new HelperCallerID();
			return callerID;
		}

		internal class AnonymousListener : java.lang.Object, Listener
		{
			private static ikvm.@internal.CallerID callerID;

			internal AnonymousListener(RoundCornersHelper rch, Control c, int i1, int i2)
			{
				this.rch = rch;
				this.c = c;
				this.i1 = i1;
				this.i2 = i2;
			}
			
			public virtual void  handleEvent(Event e)
			{
				Rectangle boundInfo = c.getBounds();
				// The region uses the control's own coordinates, so the origin is zeroed.
				boundInfo.x = 0;
				boundInfo.y = 0;
				Region region = null;
				try
				{
					region = rch.regionRoundedBox(boundInfo, i1, i2);
					get_setRegionMethod(rch).invoke(c, new object[]{region}, getCallerID());
				}
				catch (System.Exception arg)
				{
					IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(arg, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
				}
				finally
				{
					if (region != null)
					{
						// The region is disposed on every resize, even when shaping fails.
						region.dispose();
					}
				}
			}

			internal static ikvm.@internal.CallerID getCallerID()
			{
				if (callerID == null)
					callerID = new AnonymousCallerID();
				return callerID;
			}
			
			internal RoundCornersHelper rch;
			
			private Control c;
			
			private int i1;
			
			private int i2;

			internal sealed class AnonymousCallerID : ikvm.@internal.CallerID
			{
				internal AnonymousCallerID()
				{
				}
			}
			
		}
        
		internal class AnonymousPaintListener : java.lang.Object, PaintListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
		{
			internal AnonymousPaintListener(RoundCornersHelper rch, Control c, int i)
			{
				this.rch = rch;
				this.c = c;
				this.i = i;
			}
			
			public virtual void  paintControl(PaintEvent e)
			{
				// The colour is read at paint time, so setBorderColor only takes effect at the
				// next paint.
				if (get_borderColor(rch) == null)
				{
					return ;
				}
				Rectangle boundInfo = c.getBounds();
				e.gc.setForeground(get_borderColor(rch));
				// The arc diameter is three times the radius: 12 for radius 4. Subtracting 1 keeps
				// the outline inside the bounds.
				e.gc.drawRoundRectangle(0, 0, boundInfo.width - 1, boundInfo.height - 1, i * 3, i * 3);
			}
			
			internal RoundCornersHelper rch;
			
			private Control c;
			
			private int i;
		}

		private sealed class HelperCallerID : ikvm.@internal.CallerID
		{
			internal HelperCallerID()
			{
			}
		}
	}
}
