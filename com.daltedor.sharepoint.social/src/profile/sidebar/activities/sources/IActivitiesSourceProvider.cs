/*
 * Supplies the array of activity sources and registers SourceProviderEventListener callbacks.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public interface IActivitiesSourceProvider
	{
		IActivitySource[] getSources();
		void addListener(SourceProviderEventListener spel);
	}

}
