/*
 * Keeps the shared focus flag in step with keyboard focus and redraws the delete icon so its paint
 * listener shows or hides the focus rectangle.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using org.eclipse.swt.events;
using org.eclipse.ui.forms.widgets;

namespace com.daltedor.common.ui.widgets
{
	internal class TagLabelFocusListener : FocusAdapter
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelFocusListener(TagLabel tl)
		{
			owner = tl;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 98, 109, 109, 115
		})]
		public override void focusGained(FocusEvent e)
		{
			TagLabel.setIsFocused(owner, (bool)true);
			// Asks FormToolkit to scroll an enclosing form so the focused tag can be seen.
			FormToolkit.setControlVisible(owner, false);
			TagLabel.getDeleteLabel(owner).redraw();
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 109, 115
		})]
		public override void focusLost(FocusEvent e)
		{
			TagLabel.setIsFocused(owner, (bool)false);
			TagLabel.getDeleteLabel(owner).redraw();
		}
	}
}
