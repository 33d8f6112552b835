using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.jface
{
	public partial class CustomizedToolTip
	{
		public CustomizedToolTip(Control control, int style, bool manualActivation, string header, string text, Image image) : this(control, style, manualActivation, header, text, image, "")
		{
		}

		/// <summary>A tooltip with an icon, a bold header, the text and (when url is not empty) a link opening url.</summary>
		public CustomizedToolTip(Control control, int style, bool manualActivation, string header, string text, Image image, string url) : base(control, style, manualActivation)
		{
			init(header, text, image, url);
		}
	}
}
