/*
 * Keeps a registry of ISidebarMessageBridge handlers, one per long owner number, and defines the
 * upper-case string names of the messages passed through it. SetHandler, GetHandler and
 * RemoveHandler all build the same key with GetKey and pass it to BridgeContainer, which holds the
 * objects. GetDirectHandler looks up an owner's bridge and asks it for the IDirectMessage that
 * answers one message name.
 */
namespace com.daltedor.obvaro.bridge.outlook
{
	/// <summary>
	/// The per-owner object stored in the registry; its only job here is to map a message name to
	/// the IDirectMessage that handles it.
	/// </summary>
	public interface ISidebarMessageBridge
	{
		IDirectMessage GetDirectMessageHandler(string msgName);
	}

	public interface IDirectMessage
	{
		/// <summary>
		/// Parameters arrive as a plain string array and the reply is a single string, so any
		/// structure in either must be encoded as text by both sides.
		/// </summary>
		string Handle(string[] msgsParams);
	}

	/// <summary>
	/// Every member shown is a constant or a static method, so callers use the class without
	/// creating an instance.
	/// </summary>
	public class SidebarMessageBridge
	{
		public const string CHECKVERSION = "CHECKVERSION";
		/// <summary>
		/// Unlike the other names, this value has surrounding underscores and ends with a colon, so
		/// it cannot equal any of the plain upper-case message names.
		/// </summary>
		public const string DIALOG_REPARENT = "__DialogHandle__:";

		public const string GETMESSAGE = "GETMESSAGE";
		public const string GETRESOLVEDLOCATION = "GETRESOLVEDLOCATION";
		public const string GETWINDOW = "GETWINDOW";
		public const string HIDE_WINDOW = "HIDEWINDOW";
		public const string OPEN_NEW_WINDOW = "OPENNEWWINDOW";
		public const string SHUTDOWN = "SHUTDOWN";
		public const string CREATEMODEL = "CREATEMODEL";
		public const string REMOVEMODEL = "REMOVEMODEL";

		public const string CLOSE_WINDOW = "CLOSEWINDOW";

		/// <summary>
		/// The value is "SETOUTLOOKLISTNER", spelled differently from the constant name, so a
		/// receiver matching on text must use this exact spelling.
		/// </summary>
		public const string SET_OUTLOOK_LISTENER = "SETOUTLOOKLISTNER";
		public const string SAVETOSHAREPOINT = "SAVETOSHAREPOINT";
        public const string UPLOADMAIL = "UPLOADMAIL";
		public const string UPLOADEMAILMESSAGE = "UPLOADEMAILMESSAGE";

		/// <summary>
		/// The value adds a trailing S ("SELECTATTACHMENTS"), and COPY_ATTACHMENT on the next line
		/// does the same.
		/// </summary>
		public const string SELECT_ATTACHMENT = "SELECTATTACHMENTS";
		public const string COPY_ATTACHMENT = "COPYATTACHMENTS";
		public const string GETLOCATION = "GETLOCATION";
		public const string GETCURRENTLOCATION = "GETCURRENTLOCATION";
		public const string GETFAVORITEFIELD = "GETFAVORITEFIELD";

		/// <summary>
		/// The value is spelled "ISSELECTIONCHANGEDALLOWED", so its letters differ from the
		/// constant name's.
		/// </summary>
		public const string ISSELECTIONCHNAGEDALLOWED = "ISSELECTIONCHANGEDALLOWED";

		public const string UPLOADATTACHMENT = "UPLOADATTACHMENT";
		public const string UPLOADNEXTATTACHMENTASHTML = "UPLOADNEXTATTACHMENTASHTML";
        public const string ENDUPLOADATTACHMENTS = "ENDUPLOADATTACHMENTS";
		public const string STARTUPLOADATTACHMENTS = "STARTUPLOADATTACHMENTS";

		public const string SHOULD_WARN_ATTACHMENTS = "SHOULDWARNATTACHMENTS";
		public const string DONT_WARN_ATTACHMENTS = "DONTWARNATTACHMENTS";

		/// <summary>
		/// Because it is wrapped in asterisks, this value cannot be mistaken for any of the
		/// upper-case message names in this class.
		/// </summary>
		public const string FAILURE_RESPONSE = "***FAILED***";

		/// <summary>
		/// The value puts its words in a different order from the constant name:
		/// "GETREPLACEMENTATTACHMENTSSETTINGS".
		/// </summary>
		public const string GET_ATTACHMENTS_REPLACE_SETTINGS = "GETREPLACEMENTATTACHMENTSSETTINGS";
		public const string GET_REPLACE_LOCATIONS = "GETREPLACELOCATIONS";

		// ribbon messages
		public const string PREFERENCES = "PREFERENCES";
        public const string PREFERENCES2 = "PREFERENCES2";
		public const string ATTACHTAXONOMY = "ATTACHTAXONOMY";
		public const string SHOWTIPDIALOG = "SHOWTIPDIALOG";

		public const string HAS_REQUIRED_FIELDS = "HASREQUIREDFIELDS";

		public const string CONNECTRULESTOFOLDER = "CONNECTRULESTOFOLDER";
		public const string DISCONNECTRULESFOLDER = "DISCONNECTRULESFOLDER";

		public const string HASFAVORITEFORURL = "HASFAVORITEFORURL";

		public const string GETBRANDINGPROPETY = "GETBRANDINGPROPETY";

		public const string POPUPCREATED = "POPUPCREATED";
		public const string POPUPDESTROYED = "POPUPDESTROYED";

		public const string SETTHEMECOLOR = "SETTHEMECOLOR";
		public const string SETTHEME = "SETTHEME";

		public const string EDITVISIBLECOLUMNS = "EDITVISIBLECOLUMNS";
		public const string OPENVIEWADVANCEDSETTINGS = "OPENVIEWADVANCEDSETTINGS";
		public const string EDITTAXONOMYSETTINGS = "EDITTAXONOMYSETTINGS";
		public const string EDITSAVEATTACHMENTSSETTINGS = "EDITSAVEATTACHMENTSSETTINGS";
		public const string EDITHEADERMAPPING = "EDITHEADERMAPPING";
		public const string SAVEPROXYSETTINGS = "SAVEPROXYSETTINGS";
		public const string OUTLOOKITEMSELECTED = "OUTLOOKITEMSELECTED";
		public const string ISMYSITEENABLEDFORSERVER = "ISMYSITEENABLEDFORSERVER";
		public const string ISEMAILHIDDENFORSERVER = "ISEMAILHIDDENFORSERVER";
		public const string ISFOLLOWEDSITESENABLEDFORSERVER = "ISFOLLOWEDSITESENABLEDFORSERVER";
		public const string ISOFFICEGROUPSENABLEDFORSERVER = "ISOFFICEGROUPSENABLEDFORSERVER";
		public const string ISTOPICSENABLEDFORSERVER = "ISTOPICSENABLEDFORSERVER";
        public const string ISBROWSERAUTHENTICATIONSERVER = "ISBROWSERAUTHENTICATIONSERVER";
        public const string ISKNOWNLINK = "ISKNOWNLINK";
        public const string NAVIGATETOURL = "NAVIGATETOURL";

        public const string SETSOCIALSERVER = "SETSOCIALSERVER";
        public const string GETSOCIALSERVER = "GETSOCIALSERVER";
        public const string GETSOCIALSERVERS = "GETSOCIALSERVERS";

        public const string GETFACTORYFEATURESUPPORTED = "GETFACTORYFEATURESUPPORTED";

        // auto sharing
        public const string SHOULDAUTOSHARELINKS = "SHOULDAUTOSHARELINKS";
        public const string AUTOSHARELINKS = "AUTOSHARELINKS";

		// favorites
		public const string GETFAVORITES = "GETFAVORITES";

		// multi SITT
		public const string CREATESITESSESSION = "CREATESITESSESSION";
		public const string GETSITE = "GETSITE";
		public const string ADDSITE = "ADDSITE";
		public const string ADDCLOUDSITE = "ADDCLOUDSITE";
		public const string EDITSITE = "EDITSITE";
		public const string REMOVESITE = "REMOVESITE";
		public const string UPDATESITESLIST = "UPDATESITESLIST";
		public const string ENDSITESSESSION = "ENDSITESSESSION";

		/// <summary>
		/// Joins the simple type name of ISidebarMessageBridge, without its namespace, to the owner
		/// number, so owner 42 gives "ISidebarMessageBridge:42". Renaming the interface changes
		/// every key, but set, get and remove stay in step because all three call this method.
		/// </summary>
		private static string GetKey(long owner)
		{
			return typeof (ISidebarMessageBridge).Name + ":" + owner;
		}

		public static ISidebarMessageBridge GetHandler(long owner)
		{
			// The explicit cast passes null through as null, but throws InvalidCastException if
			// some other type was registered under this key.
			return (ISidebarMessageBridge)BridgeContainer.GetBridge(GetKey(owner));			
		}

		public static void SetHandler(long owner, ISidebarMessageBridge value)
		{
			// Uses the same key as GetHandler and RemoveHandler, so a handler can only be reached
			// through the owner number it was set with.
			BridgeContainer.Register(GetKey(owner), value);
		}

		public static void RemoveHandler(long owner)
		{
			BridgeContainer.Unregister(GetKey(owner));
		}

		public const string ISSIDEBARINITIALIZED = "ISSIDEBARINITIALIZED";

		public const string SETUSEDEFAULTVIEW = "SETUSEDEFAULTVIEW";
		public const string GETUSEDEFAULTVIEW = "GETUSEDEFAULTVIEW";
		public const string ISUSEDEFAULTVIEWREADONLY = "ISUSEDEFAULTVIEWREADONLY";

		public const string SETUSERECENTVIEW = "SETUSERECENTVIEW";
		public const string GETUSERECENTVIEW = "GETUSERECENTVIEW";
		public const string ISUSERECENTVIEWREADONLY = "ISUSERECENTVIEWREADONLY";

		public const string SETVIEWPAGESIZE = "SETVIEWPAGESIZE";
		public const string GETVIEWPAGESIZE = "GETVIEWPAGESIZE";
		public const string ISVIEWPAGESIZEREADONLY = "ISVIEWPAGESIZEREADONLY";
		public const string GETPRODUCTLICENSEINFORMATION = "GETPRODUCTLICENSEINFORMATION";
		public const string INSTALLLICENSE = "INSTALLLICENSE";

		public const string SWAPSITESINSITESLIST = "SWAPSITESINSITESLIST";
		public const string SORTSITESINSITESLIST = "SORTSITESINSITESLIST";

		public const string NAVIGATIONBUTTONPRESSED = "NAVIGATIONBUTTONPRESSED";
		public const string SETFOCUSONSIDEBAR = "SETFOCUSONSIDEBAR";

		public const string SENDUSAGELOGS = "SENDUSAGELOGS";
		public const string RESIZESIDEBAR = "RESIZESIDEBAR";

        public const string LINKS_SHARING_SUPPORTED = "LINKSSHARINGSUPPORTED";
        public const string VERIFYLOCATION = "VERIFYLOCATION";

        public const string SHOULDVERIFYLINKSACCESS = "SHOULDVERIFYLINKSACCESS";
        public const string VERIFYLINKSACCESS = "VERIFYLINKSACCESS";
        public const string OPENTEMPLATE = "OPENTEMPLATE";
        public const string DIRECTMESSAGE = "DIRECTMESSAGE";
        public const string OAUTHDATA = "OAUTHDATA";

	    /// <summary>
	    /// Returns null when GetHandler gives null for the owner. Otherwise the choice of
	    /// IDirectMessage for msgName is left entirely to that owner's bridge.
	    /// </summary>
	    public static IDirectMessage GetDirectHandler(long owener, string msgName)
	    {
	        ISidebarMessageBridge handler = GetHandler(owener);
	       return handler != null ? handler.GetDirectMessageHandler(msgName) : null;
	    }
	}
}
