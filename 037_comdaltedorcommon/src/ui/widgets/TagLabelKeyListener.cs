using IKVM.Attributes;
using System.Runtime.CompilerServices;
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
			// Enter (13) and Delete (127) both act as a click on the delete button. doit is
			// cleared so the key is not handled again.
			case 13:
			case 127:
				TagLabel.fireDeleteClick(owner);
				e.doit = false;
				break;
			// Arrow down and right go to the next tag; arrow up and left go to the previous one,
			// wrapping at the ends.
			case 16777218:
			case 16777220:
				TagLabel.moveFocusOf(owner, 16);
				break;
			case 16777217:
			case 16777219:
				TagLabel.moveFocusOf(owner, 8);
				break;
			}
		}
	}
}
