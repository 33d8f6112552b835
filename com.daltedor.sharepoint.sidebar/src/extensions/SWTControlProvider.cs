/*
 * Creates SWT composites and sash forms, and works out the control and rectangle to use when
 * placing a drop-down menu for an event. getSashForm returns a SashForm typed as Composite, and
 * setWeights and setMaximizedControl cast it back, so they need composites that came from
 * getSashForm. ItemInformation only pairs a control with its bounds.
 */
using IKVM.Attributes;
using org.eclipse.swt.widgets;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class SWTControlProvider : java.lang.Object
	{
		public class ItemInformation : java.lang.Object
		{
			public Control control;

			public Rectangle bounds;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SWTControlProvider _owner;

			[LineNumberTable(49)]
			public ItemInformation(SWTControlProvider swtcp)
			{
				_owner = swtcp;
				return;
			}
		}
		[LineNumberTable(new byte[]
	{
		159,
		134,
		162,
		104,
		110,
		109,
		125,
		175,
		109,
		109,
		136
	})]
		public virtual ItemInformation getItemForDropMenu(Event @event)
		{
			ItemInformation itemInformation = new ItemInformation(this);
			if (@event.widget is ToolItem)
			{
				ToolItem toolItem = (ToolItem)(object)@event.widget;
				// A ToolItem is not a Control, so its parent bar is reported as the control, and
				// the item's bounds go to addOffset together with the bar's location.
				itemInformation.bounds = com.daltedor.common.JUIUtil.addOffset(toolItem.getBounds(), toolItem.getParent().getLocation());
				itemInformation.control = toolItem.getParent();
			}
			else
			{
				// Any widget that is not a ToolItem is cast to Control, and the cast throws for
				// any other widget type.
				Control control = (Control)(object)@event.widget;
				itemInformation.bounds = control.getBounds();
				itemInformation.control = control;
			}
			return itemInformation;
		}

		[LineNumberTable(26)]
		public virtual Composite getComposite(Composite control, int style)
		{
			return new Composite(control, style);
		}

		[LineNumberTable(12)]
		public SWTControlProvider()
		{
		}

		[LineNumberTable(16)]
		public virtual Composite getSashForm(Composite control, int style)
		{
			return new SashForm(control, style);
		}

		/// <summary>
		/// SashForm needs one weight for each child control and throws IllegalArgumentException
		/// when the counts differ.
		/// </summary>
		[LineNumberTable(new byte[]
	{
		159,
		137,
		98,
		111
	})]
		public virtual void setWeights(Composite sashForm, int[] weights)
		{
			((SashForm)(object)sashForm).setWeights(weights);
			return;
		}

		/// <summary>
		/// Passing null brings back every child, and a control is shown alone in the sash form.
		/// </summary>
		[LineNumberTable(new byte[]
	{
		159,
		135,
		130,
		111
	})]
		public virtual void setMaximizedControl(Composite sashForm, Control maxCtrl)
		{
			((SashForm)(object)sashForm).setMaximizedControl(maxCtrl);
			return;
		}
	}
}
