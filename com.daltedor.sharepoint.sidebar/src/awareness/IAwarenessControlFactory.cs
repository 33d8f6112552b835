/*
 * Factory with an initialize step that returns a boolean, and createAwareness, which builds an
 * IAwareness from a UserInfo.
 */
using IKVM.Attributes;
using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.awareness
{
	public interface IAwarenessControlFactory
	{
		bool initialize();

		IAwareness createAwareness(UserInfo userInfo);
	}
}
