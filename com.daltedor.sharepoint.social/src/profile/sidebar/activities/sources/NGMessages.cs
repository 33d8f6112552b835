/*
 * Holds the localized display texts for activity types as public static string fields, which
 * Eclipse NLS fills from the ngmessages resource bundle when the class is first initialized. Code
 * can read a field directly, or use getString to pick a message by a field name known only at run
 * time. Both routes depend on the static constructor having loaded the bundle first, which class
 * initialization guarantees before any field is read. The class is never instantiated.
 */
using NLS = org.eclipse.osgi.util.NLS;
using JTextUtil = com.daltedor.common.JTextUtil;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
public class NGMessages : global::org.eclipse.osgi.util.NLS
{
	/// <summary>
	/// Must match the bundle name written out literally in the static constructor, since that call
	/// does not use this constant; changing one without the other loads a different bundle.
	/// </summary>
	private const global::System.String BUNDLE_NAME = "com.daltedor.sharepoint.social.profile.sidebar.activities.sources.ngmessages";
	/// <summary>
	/// NLS assigns each public static String field from the bundle key with exactly the same name,
	/// so renaming a field means renaming its key in every properties file as well.
	/// </summary>
	public static global::System.String Contact;
	public static global::System.String Discussion;
	public static global::System.String Document;
	public static global::System.String EditDocument;
	public static global::System.String Event;
	public static global::System.String Idea;
	public static global::System.String JoinCommunity;
	public static global::System.String Link;
	public static global::System.String Microblogging;
	public static global::System.String NewsGatorQA;
	public static global::System.String NGBadging;
	public static global::System.String Picture;
	public static global::System.String Task;
	public static global::System.String VideoAuthor;
	public static global::System.String Wiki;
	public static global::System.String ColleagueAddition;
	public static global::System.String BlogUpdate;
	public static global::System.String StatusMessage;
	public static global::System.String SocialRatings;
	public static global::System.String Tagging;
	public static global::System.String DiscussionReply;
	public static global::System.String Video;
	public static global::System.String Announcement;
	public static global::System.String ProfileUpdates;
	/// <summary>
	/// Looks the message up through JTextUtil by field name and passes "" as the fallback argument.
	/// For example, getString("EditDocument") yields the same text as reading the EditDocument
	/// field.
	/// </summary>
	public static global::System.String getString(global::System.String fieldName)
	{
		return global::com.daltedor.common.JTextUtil.getPublicStaticFieldStringValue(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages>.Value, fieldName, "");
	}
	/// <summary>
	/// Runs before the first access to any field or to getString, so every message field has been
	/// populated by the time a caller can see it.
	/// </summary>
	static NGMessages()
	{
		global::org.eclipse.osgi.util.NLS.initializeMessages("com.daltedor.sharepoint.social.profile.sidebar.activities.sources.ngmessages", global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages>.Value);
	}
	private static void fakeUse()
	{
		global::System.String[] allMessages;
		allMessages = new global::System.String[24]{global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Contact, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Discussion, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Document, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.EditDocument, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Event, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Idea, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.JoinCommunity, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Link, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Microblogging, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.NewsGatorQA, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.NGBadging, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Picture, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Task, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.VideoAuthor, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Wiki, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.ColleagueAddition, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.BlogUpdate, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.StatusMessage, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.SocialRatings, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.DiscussionReply, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Video, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Announcement, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.Tagging, global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGMessages.ProfileUpdates};
	}
	/// <summary>
	/// Private so that the class is used only through its static members.
	/// </summary>
	private NGMessages()
	{
		return;
	}
}
}
