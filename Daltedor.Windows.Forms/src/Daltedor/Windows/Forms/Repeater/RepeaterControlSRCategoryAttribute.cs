using System;
using System.ComponentModel;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// A property-grid category whose text is the repeater string of the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class RepeaterControlSRCategoryAttribute : CategoryAttribute
    {
        public RepeaterControlSRCategoryAttribute(string category) : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return RepeaterControlSR.GetString(value);
        }
    }
}
