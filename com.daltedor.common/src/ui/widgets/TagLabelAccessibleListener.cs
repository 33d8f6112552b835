/*
 * Gives the tag an accessible name made of its current text, a space, and the delete hint from
 * CommonMessages, read fresh on each request.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt.accessibility;

namespace com.daltedor.common.ui.widgets
{
	internal class TagLabelAccessibleListener : AccessibleAdapter
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TagLabel owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TagLabelAccessibleListener(TagLabel tl)
		{
			owner = tl;
		}

		[LineNumberTable(63)]
		public override void getName(AccessibleEvent e)
		{
			e.result = new java.lang.StringBuilder(java.lang.String.valueOf((object)TagLabel.getTextLabel(owner).getText())).append(" ").append(CommonMessages.TagLabelPressDelete)
				.toString();
		}
	}
}
