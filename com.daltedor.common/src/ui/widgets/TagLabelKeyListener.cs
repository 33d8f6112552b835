using IKVM.Attributes;
using System.Runtime.CompilerServices;
using org.eclipse.swt;
using org.eclipse.swt.events;

namespace com.daltedor.common.ui.widgets
{
	internal class TagLabelKeyListener : KeyAdapter
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelKeyListener(TagLabel tl)
		{
			owner = tl;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 130, 191, 39, 108, 104, 163, 110, 163,
			207
		})]
		public override void keyPressed(KeyEvent e)
		{
			switch (e.keyCode)
			{
			// Enter and Delete both act as a click on the delete button. doit is
			// cleared so the key is not handled again.
			case SWT.CR:
			case SWT.DEL:
				TagLabel.fireDeleteClick(owner);
				e.doit = false;
				break;
			// Arrow down and right go to the next tag; arrow up and left go to the previous one,
			// wrapping at the ends.
			case SWT.ARROW_DOWN:
			case SWT.ARROW_RIGHT:
				TagLabel.moveFocusOf(owner, SWT.TRAVERSE_TAB_NEXT);
				break;
			case SWT.ARROW_UP:
			case SWT.ARROW_LEFT:
				TagLabel.moveFocusOf(owner, SWT.TRAVERSE_TAB_PREVIOUS);
				break;
			}
		}
	}
}
