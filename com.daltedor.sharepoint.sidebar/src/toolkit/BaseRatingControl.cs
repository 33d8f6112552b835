/*
 * Base type for the canvases that display a rating, with a factory that picks the editable or the
 * read-only control.
 */
using com.daltedor.common;
using global::org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public abstract class BaseRatingControl : Canvas
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

		public BaseRatingControl(Composite parent, int style)
			: base(parent, style)
		{
		}

		public static BaseRatingControl getRatingControl(IRatingProvider ratingProvider, Composite parent)
		{
			BaseRatingControl result;
			// The editable control is chosen only when enterprise content is shown and the
			// provider allows editing. All other cases get the read-only control.
			if (JUIUtil.showEnterpriseContent() && ratingProvider.isEditable())
			{
				result = new RatingControl(ratingProvider, parent);
			}
			else
			{
				result = new ReadonlyRatingControl(ratingProvider, parent);
			}
			return result;
		}
	}
}
