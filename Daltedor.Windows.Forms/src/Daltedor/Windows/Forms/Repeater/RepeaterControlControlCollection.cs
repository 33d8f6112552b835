/*
 * Child collection for a repeater control that accepts only RepeaterControlItem instances. Add
 * throws an ArgumentException with a localized message for any other control, null included,
 * before the base collection sees it.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Windows.Forms.Repeater
{
    internal class RepeaterControlControlCollection : Control.ControlCollection
    {
        public RepeaterControlControlCollection(Control owner) : base(owner)
        {
        }
        public override void Add(Control value)
        {
            if (!(value is RepeaterControlItem))
            {
                throw new ArgumentException(RepeaterControlSR.GetString("RepeaterControlArgumentExceptionCannotAddControlToRepeaterControl"));
            }
            base.Add(value);
        }
    }
}
