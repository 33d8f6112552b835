/*
 * Supplies a display name, an SWT Image and whether a personal control is visible.
 */
using IKVM.Attributes;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public interface ICardInfo
	{
		string getDisplayName();

		Image getImage();

		bool ifPersonalControlVisible();
	}
}
