using java.util.regex;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// The fields of SyncFavoritesOperation: the query parameters a favorite's settings are
	/// written to in its link. Each expression captures the parameter's value.
	/// </summary>
	public partial class SyncFavoritesOperation
	{
		private static java.util.logging.Logger Log;

		private const string typePatternExpression = "type=([^&#]*)";
		private const string followPatternExpression = "follow=([^&#]*)";
		private const string viewPatternExpression = "view=([^&#]*)";
		private const string isViewDefaultPatternExpression = "isViewDefault=([^&#]*)";
		private const string tagPatternExpression = "tags=([^&#]*)";
		private const string unknownListTypePatternExpression = "listType=([^&#]*)";
		private const string offlinePatternExpression = "offline=([^&#]*)";
		private const string escapeSpecialPatternExpression = "escapespecial=([^&#]*)";
		private const string encodedPatternExpression = "encoded=([^&#]*)";

		private static Pattern followPattern, typePattern, viewPattern, isViewDefaultPattern, tagPattern, unknownListTypePattern, offlinePattern, escapeSpecialPattern, encodedPattern, portPattern;
		private static Pattern followPatternR, typePatternR, viewPatternR, isViewDefaultPatternR, tagPatternR, unknownListTypePatternR, offlinePatternR, escapeSpecialPatternR, encodedPatternR;
		private static string favoriteGroups;

		private readonly Pattern listTypePattern;
		private readonly Pattern listTypePatternR;
		private readonly string Recursive;
		private readonly string Default;
		private readonly com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList _favoriteList;
	}
}
