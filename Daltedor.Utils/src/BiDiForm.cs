using System;
using System.Globalization;
using System.Windows.Forms;

namespace Daltedor.Utils
{
    /// <summary>
    /// Base of the product's dialogs: lays itself out right to left when the UI language is
    /// written right to left.
    /// </summary>
    public class BiDiForm : Form
    {
        private static bool? _isRightToLeft;

        /// <summary>
        /// Follows the current UI culture until set; once set, the set value holds for every form.
        /// </summary>
        public static bool IsRightToLeft
        {
            get { return _isRightToLeft ?? CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft; }
            set { _isRightToLeft = value; }
        }

        /// <summary>
        /// Applied on load, after the derived form has built its controls, so an override can
        /// mirror them too.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (IsRightToLeft)
                ApplyRightToLeft();
            base.OnLoad(e);
        }

        protected virtual void ApplyRightToLeft()
        {
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
        }

        /// <summary>
        /// Closes the form with the given result. Returns true when the form was asked to close.
        /// </summary>
        protected virtual bool Close(DialogResult res)
        {
            DialogResult = res;
            Close();
            return true;
        }

        /// <summary>
        /// 1 for left-to-right and -1 for right-to-left, to flip the sign of horizontal offsets.
        /// </summary>
        public static int Direction
        {
            get { return IsRightToLeft ? -1 : 1; }
        }
    }
}
