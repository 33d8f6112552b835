using System;
using System.ComponentModel;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// A description whose text is the repeater string of the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class RepeaterControlSRDescriptionAttribute : DescriptionAttribute
    {
        private bool _replaced;

        public RepeaterControlSRDescriptionAttribute(string name) : base(name)
        {
        }

        public override string Description
        {
            get
            {
                if (!_replaced)
                {
                    _replaced = true;
                    DescriptionValue = RepeaterControlSR.GetString(base.Description) ?? base.Description;
                }
                return base.Description;
            }
        }
    }
}
