/*
 * Contract for objects that accept a string through setHighlightedString.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public interface Highlightable
	{
		void setHighlightedString(string str);
	}

}
