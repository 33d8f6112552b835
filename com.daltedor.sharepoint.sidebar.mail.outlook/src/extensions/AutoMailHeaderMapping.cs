/*
 * Prepares a SharePoint library to receive mail before an upload. When an upload batch holds a
 * mail item, checkLibrary decides whether the destination library should get an Email content type
 * with mail header fields and a matching view. That decision passes through the configured
 * behavior in _allow, a OneDrive and Teams test, a per-library do-not-ask flag in the property
 * store, and a check for an existing content type or To-header mapping, before the user is asked
 * on the UI thread. On consent, the content type is built from _fields if the site lacks it and is
 * added to the library with a view taken from viewFields, and then a callout is shown. Progress
 * goes to a monitor held in a static field, so the last monitor set is shared by all instances.
 */
namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
using String = System.String;
using Boolean = java.lang.Boolean;
using java.util;
using java.util.logging;
using java.net;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.usagelogs;
using org.eclipse.core.runtime;
using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

public class AutoMailHeaderMapping : com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter, com.daltedor.sharepoint.sidebar.plugins.UploadFileData.UploadFilesHnadlerProgressMonitor
{
    private static Logger Log = Logger.getLogger(typeof(AutoMailHeaderMapping).FullName);
    internal const String contentTypeName = "Email";
    /// <summary>
    /// Identifier used both to test for the content type on the site and in the library and to
    /// create it.
    /// </summary>
    internal const String contentTypeId = "6C5A5A0CD5F4456199E1B7D712E124D8";

    /// <summary>
    /// Internal column names for the content type; several of them are also listed in viewFields.
    /// </summary>
    internal const String fieldTo = "hrmV2To";
    internal const String fieldFrom = "hrmV2From";
    internal const String fieldCC = "hrmV2Cc";
    internal const String fieldSubject = "hrmV2Subject";
    internal const String fieldDate = "hrmV2Date";
    internal const String fieldRecieved = "hrmV2Recieved";
    internal const String fieldConversationTopic = "hrmV2ConversationTopic";
    internal const String fieldConversationIndex = "hrmV2ConversationIndex";
    internal const String fieldHasAttachments = "hrmV2HasAttachments";
    internal const String fieldMailPreviewData = "hrmV2MailPreviewData";
    
    /// <summary>
    /// Built-in document columns used only in the view field list.
    /// </summary>
    internal const String fieldType = "DocIcon";
    internal const String fieldName = "FileLeafRef";

    /// <summary>
    /// Definitions added in order by addFields when the content type is created; only the
    /// conversation index and the preview data are hidden, and none is required. fieldDate is not
    /// in this list, yet it can stand in for fieldRecieved in the view.
    /// </summary>
    internal static System.Collections.Generic.List<FieldInfo> _fields = new System.Collections.Generic.List<FieldInfo>() {
        new FieldInfo(false, FieldType.SingleLineText, fieldTo, SideBarMessages.FieldTitleTo, false)
        , new FieldInfo(false, FieldType.SingleLineText, fieldFrom, SideBarMessages.FieldTitleFrom, false)
        , new FieldInfo(false, FieldType.SingleLineText, fieldCC, SideBarMessages.FieldTitleCC, false)
        , new FieldInfo(false, FieldType.SingleLineText, fieldSubject, SideBarMessages.FieldTitleSubject, false)
        , new FieldInfo(false, FieldType.DateTime, fieldRecieved, SideBarMessages.FieldTitleReceived, false)
        , new FieldInfo(false, FieldType.SingleLineText, fieldConversationTopic, SideBarMessages.FieldTitleConversationTopic, false)
        , new FieldInfo(true, FieldType.SingleLineText, fieldConversationIndex, SideBarMessages.FieldTitleConversationIndex, false)
        , new FieldInfo(false, FieldType.SingleLineText, fieldHasAttachments, SideBarMessages.FieldTitleHasAttachments, false)
        , new FieldInfo(true, FieldType.MultiLineTextUnlimited, fieldMailPreviewData, SideBarMessages.FieldTitleMailPreviewData, false)
    };

    // this helps keep the files simple on the server, as the view can contain all the relevant info
    internal static String[] viewFields = new String[] { fieldType, fieldHasAttachments, fieldName, fieldFrom, fieldTo, fieldRecieved };

    /// <summary>
    /// Static, so setProgressMonitor on any instance replaces the monitor used by every instance;
    /// all progress helpers do nothing while it is null.
    /// </summary>
    private static IProgressMonitor _monitor;

    /// <summary>
    /// Closed set of column kinds that addFields maps to manager calls; values() returns a copy so
    /// callers cannot change allValues.
    /// </summary>
    internal sealed class FieldType : java.lang.Enum
    {

        public static readonly FieldType SingleLineText = new FieldType("SingleLineText", 0);
        public static readonly FieldType MultiLineText = new FieldType("MultiLineText", 1);
        public static readonly FieldType MultiLineTextUnlimited = new FieldType("MultiLineTextUnlimited", 2);
        public static readonly FieldType DateTime = new FieldType("DateTime", 3);
        private static FieldType[] allValues = {SingleLineText, MultiLineText, MultiLineTextUnlimited, DateTime};        

        public static FieldType[] values() { return (FieldType[]) allValues.Clone(); }
        public static FieldType valueOf(String str) { return (FieldType) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FieldType>.Value, str); }

        private FieldType(String str, int e) : base(str, e)
		{
		}
    }

    internal class FieldInfo
    {
        public FieldType type;
        public String name;
        public String title;
        public bool hidden;
        public bool required;

        /// <summary>
        /// Argument order differs from field order: hidden, type, name, title, required.
        /// </summary>
        public FieldInfo(bool h, FieldType tp, String nm, String ttl, bool r) { hidden = h; type = tp; name = nm; title = ttl; required = r; }
    };

    /// <summary>
    /// Prefix of a store key; getForLibrary and setForLibrary append the library id, so each
    /// library gets its own flag.
    /// </summary>
    internal const String propAskForEMH = "SideBar.AskedForEMH.";

    /// <summary>
    /// These values match the integers read from configuration and the raw 0, 1 and 2 cases in
    /// AskUserRunnable.run.
    /// </summary>
    internal const int ALLOW_NONE = 0;
    internal const int ALLOW_ALL = 1;
    internal const int ALLOW_TEAMS = 2;

    /// <summary>
    /// Fixed at construction, so configuration changes made later are not seen by this instance
    /// except in the usage event built in AskUserRunnable.
    /// </summary>
    internal int _allow;

	public AutoMailHeaderMapping()
	{
		_allow = getAutoEmailHeaderMappingBehavior();
	}

	public override int getPriority() { return 390; } // I want to run after Hrm v5.20 :-)
	
	public virtual void setProgressMonitor(IProgressMonitor monitor) { _monitor = monitor; }

	// For communication with the progress monitor
	private void progress()
	{
		if (_monitor != null)
			_monitor.worked(1);
	}

	private void beginProgress(String msg)
	{
		if (_monitor != null)
			_monitor.beginTask(msg, - 1);
	}

	private void doneProgress()
	{
		if (_monitor != null)
			_monitor.done();
	}

	internal virtual void setForLibrary(ContentLibrary library, String valueName, Boolean value)
	{
		// Stores the Boolean's string form, which getForLibrary later parses back.
		com.daltedor.sharepoint.sidebar.Activator.saveStoreProperty(valueName + library.getId(), value.ToString());
	}

	/// <summary>
	/// The default is ALLOW_TEAMS when Teams support is on, otherwise ALLOW_NONE, and an explicit
	/// configuration key overrides it. ALLOW_TEAMS is then reduced to ALLOW_NONE without Teams
	/// support. Example: key 2 with Teams off gives 0; no key with Teams on gives 2; key 1 gives 1
	/// either way.
	/// </summary>
	private int getAutoEmailHeaderMappingBehavior()
	{
		int built_in_configuration_value = Office365Configuration.SupportMicrosoftTeams.isTrue() ? ALLOW_TEAMS : ALLOW_NONE;
		if (SidebarConfiguration.AutoEmailHeaderMappingBehavior.keyExists())
		{
			built_in_configuration_value = SidebarConfiguration.AutoEmailHeaderMappingBehavior.getInt();
		}
		if (built_in_configuration_value == ALLOW_TEAMS && !Office365Configuration.SupportMicrosoftTeams.isTrue()) built_in_configuration_value = ALLOW_NONE;
		return built_in_configuration_value;
	}

	private bool checkLibrary(ContentLibrary library)
	{
		// Lhe important thing is that the library is a library of SharePoint Team
		Boolean team = isTeam(library);
		// Stops at once for OneDrive sites, when nothing is allowed, or when only Teams are
		// allowed and this library is not a Team's.
		if (isOneDrive(library).booleanValue() || _allow == ALLOW_NONE || (_allow == ALLOW_TEAMS && !team.booleanValue()))
			return logReturn(false, com.daltedor.common.JTextUtil.format("Didn't pass Initial test. OneDrive: {0}, not allowed: {1}, is Team: {2}", 
				new object[] { isOneDrive(library), Boolean.valueOf(_allow == ALLOW_NONE), team }));
		// Set when the user ticked do-not-ask-again, so that library is never offered again.
		if (getForLibrary(library, propAskForEMH).booleanValue()) return logReturn(false, "Already tested this library");

		com.daltedor.contentlibrary.ContentSite site = library.getSite();
		IContentTypeManager mgr = SiteHelper.getContentTypeManager(site);
		if (mgr != null)
		{
		    Boolean ctExists = Boolean.valueOf(mgr.exists(contentTypeId, library));
			Boolean mappingExists = Boolean.valueOf(hasMappedField("To", library));
			// The user is asked only when neither the content type is in this library nor the To
			// header is mapped to one of its columns; if either is present, the method reports
			// success without any change.
			if (!ctExists.booleanValue() && !mappingExists.booleanValue())
			{
				// Check with the user. If not allowed, quit.
				if (askTheUser(library, team).booleanValue())
				{
					// Let's create the new content type if not already exists
					beginProgress(SideBarMessages.AutoEMHProgressText);
					// This test has no library, so a content type that is already on the site but
					// not in the library is reused and only added to the library below.
					if (!mgr.exists(contentTypeId))
					{
					    // The configured value holds alternative names separated by '|', escaped
					    // because split takes a regular expression. If any of those names already
					    // exists on the site, the user is warned and nothing is created; progress
					    // is closed first because beginProgress has already run.
					    String[] nameOptions = java.lang.String.instancehelper_split(UploadConfiguration.DefaultContentTypeEmail.getValue(), "\\|");
                        foreach (String nameOption in nameOptions)
					    {
					        if (mgr.existsByName(nameOption))
						    {
							    JUIUtil.showMessageDialog(getUICtx().getShell(), SideBarMessages.AutoEMHDialogTitle, null, SideBarMessages.AutoEMHEmailExistsText, 
								    MessageDialog.WARNING, new String[] { IDialogConstants.OK_LABEL }, null, 0, 0);
							    doneProgress();
							    return logReturn(false, "Email content type exists on site");
						    }
					    }
						// Order matters: start opens the definition, addFields adds the columns,
						// and create commits them.
						mgr.start(contentTypeId, contentTypeName, SideBarMessages.AutoEMHGroup, SideBarMessages.AutoEMHContentTypeDescription);
						progress();
						addFields(mgr);
						progress();
						mgr.create();
						progress();
					}
					progress();
					// ran into Hrm v5.20 bug - has to change Recieved to Date in order to work
					String[] viewFieldsOrdered = viewFields;
					// Example: with no fieldRecieved column, the view becomes DocIcon,
					// hrmV2HasAttachments, FileLeafRef, hrmV2From, hrmV2To, hrmV2Date. The array
					// is cloned first so the shared static viewFields stays unchanged.
					if (!mgr.fieldExists(fieldRecieved))
					{
					    viewFieldsOrdered = (String[])viewFields.Clone();
					    for (int i = 0; i < viewFields.Length; i++)
					    {
						    if (String.Equals(viewFieldsOrdered[i], fieldRecieved, System.StringComparison.OrdinalIgnoreCase))
							    viewFieldsOrdered[i] = fieldDate;
					    }
					}
					// Now add the content type to the folder.
					mgr.addContentType(contentTypeId, library, viewFieldsOrdered, SideBarMessages.AutoEMHViewName);
					doneProgress();
					showCallout();
					return logReturn(true, "Successfully added content type & view.");
				}
				return logReturn(false, "User declined.");
			}
			return logReturn(true, com.daltedor.common.JTextUtil.format("Email header mapping already exists. New content type exists: {0}. Mapped To field exists: {1}", new object[] { ctExists, mappingExists }));
		}
		return logReturn(false, "No content type manager found");
	}

	private Boolean isTeam(com.daltedor.contentlibrary.ContentLibrary library)
	{	
		// True only when a group is found for the library's access URL and that group reports
		// itself as a Team.
		com.daltedor.social.IOffice365Group group = Office365GroupsHelper.getOffice365Group(library.getAccessUrl());
		if (group != null && group.isTeam()) return Boolean.valueOf(true);
		return Boolean.valueOf(false);
	}

	private Boolean isOneDrive(com.daltedor.contentlibrary.ContentLibrary library)
	{
		try
		{
			// Personal sites are recognized by a host containing "-my." together with a path
			// containing "/personal/"; a URL that cannot be parsed counts as not OneDrive.
			URL url = new URL(library.getSite().getUrl());
			// OneDrive usually has site collection path /personal/{user-id}
			if (url.getHost().Contains("-my.") && url.getPath().Contains("/personal/")) return Boolean.valueOf(true);
		}
		catch (MalformedURLException) { }
		return Boolean.valueOf(false);
	}

	/// <summary>
	/// Logs the reason at FINE level and passes the result through, so every exit of checkLibrary
	/// leaves a trace.
	/// </summary>
	private bool logReturn(bool res, String message)
	{
	    Log.log(Level.FINE, message);
		return res;
	}

	#region Ask for user consent
	internal virtual Boolean getForLibrary(ContentLibrary library, String valueName)
	{
		String propertyValue = com.daltedor.sharepoint.sidebar.Activator.getStoreProperty(valueName + library.getId());
		// A missing or empty value counts as false; otherwise Java parseBoolean gives true only
		// for "true", ignoring case.
		if (propertyValue == null || propertyValue.Length == 0) return Boolean.valueOf(false);
		return Boolean.valueOf(Boolean.parseBoolean(propertyValue));
	}

	private bool hasMappedField(String headerName, ContentLibrary _target)
	{
		// Looks up the fields mapped to the given header, splits them on ';' and asks whether the
		// library defines any of them. When no mapping exists, null is passed on to splitAndTrim.
		IMailHeaderMapping mapping = MailIntegrationConfiguration.getMailIntegrationConfiguration().getMailHeaderMappingList().getMappingForHeader(headerName);
		String mappedFields = mapping == null ? null : mapping.getFields();
		String[] columns = JTextUtil.splitAndTrim(mappedFields, ";");
		if (SharepointServices.getFieldDefinitionForColumn(_target, columns) != null) return true;
		return false;
	}

	private Boolean askTheUser(ContentLibrary library, Boolean team)
	{
		// The dialog must open on the UI thread, and syncExec blocks until run returns the Boolean
		// answer.
		return (Boolean) JUIUtil.syncExec(new AskUserRunnable(this, team, library));
	}

	internal class AskUserRunnable : RunnableWithResult
	{
		internal AutoMailHeaderMapping outer;
		private Boolean team;
		private ContentLibrary library;

		internal AskUserRunnable(AutoMailHeaderMapping amhm, Boolean b, ContentLibrary cl)
		{
			outer = amhm;
			team = b;
			library = cl;
		}

		public virtual object run()
		{
			AutoMailHeaderMappingUserConsentDialog dlg = new AutoMailHeaderMappingUserConsentDialog(outer.getUICtx().getShell(), team);
			dlg.setBlockOnOpen(true);
			dlg.open();
			// A return code of 2 is taken as consent; any other code, including closing the
			// dialog, counts as a refusal.
			Boolean yesNo = Boolean.valueOf(dlg.getReturnCode() == 2);
			// The do-not-ask flag is saved whatever the answer was, so even an accepted offer is
			// not made again.
			if (dlg.DoNotAskAgain().booleanValue())
			{
				outer.setForLibrary(library, propAskForEMH, Boolean.valueOf(true));
			}
			AutoEmailHeaderMapping mixpanelVar = new AutoEmailHeaderMapping();
			mixpanelVar.UserChoice = JTextUtil.stripMnemonics(!yesNo.booleanValue() ? SideBarMessages.AutoEMHNoText : SideBarMessages.AutoEMHYesText);
			mixpanelVar.LocationType = !team.booleanValue() ? SideBarMessages.AutoEMHSiteText : SideBarMessages.AutoEMHTeamText;
			// Collect information about user settings
			string val = null;
			// The setting is read again here rather than taken from _allow, and the raw cases
			// match ALLOW_NONE, ALLOW_ALL and ALLOW_TEAMS; any other value leaves UserSettings
			// null.
			switch (outer.getAutoEmailHeaderMappingBehavior())
			{
			    case 0:		    
				    val = "Nowhere";
				    break;
			    case 1:
				    val = "Everywhere";
				    break;
			    case 2:
				    val = "Teams";
				    break;
			}
			mixpanelVar.UserSettings = val;
			// Sends the choice, the location type and the setting as a usage event before the
			// answer is returned.
			MixpanelGate.Track(mixpanelVar);
            return yesNo;
		}
	}
	#endregion

	#region Add new content type and view
	private void addFields(IContentTypeManager mgr)
	{
		foreach (FieldInfo info in _fields)
		{
			// Each kind maps to one manager call; the multi-line kinds differ only in the boolean
			// passed for unlimited length. Progress advances once per field.
			if (info.type == FieldType.SingleLineText)
				mgr.addSingleLineField(info.name, info.title, info.hidden, info.required);
			else if (info.type == FieldType.MultiLineText)
				mgr.addMultiLineField(info.name, info.title, false, info.hidden, info.required);
			else if (info.type == FieldType.MultiLineTextUnlimited)
				mgr.addMultiLineField(info.name, info.title, true, info.hidden, info.required);
			else if (info.type == FieldType.DateTime)
				mgr.addDateTimeField(info.name, info.title, info.hidden, info.required);
			progress();
		}
	}

	private void showCallout()
	{
		SideBarViewPart viewPart = getUICtx().getViewPart();
		// Runs synchronously on the UI thread because it reads widget bounds and positions.
		JUIUtil.syncExec(new CalloutRunnable(this, viewPart));
	}

	internal class CalloutRunnable : java.lang.Runnable
	{
		internal AutoMailHeaderMapping outer;
		private SideBarViewPart viewPart;

		internal CalloutRunnable(AutoMailHeaderMapping amhm, SideBarViewPart sbvp)
		{
			outer = amhm;
			viewPart = sbvp;
		}

		public virtual void run()
		{
			String position = null;
			Point location = new Point(0, 0);
			SidebarToolbar toolbar = viewPart.getSidebarToolbar();
			if (toolbar != null)
			{
				com.daltedor.sharepoint.sidebar.controls.SidebarCoolBar coolBar = toolbar.getCoolBar();
				if (coolBar != null)
				{
					ToolBar toolBar = coolBar.getToolBar();
					if (toolBar != null)
					{
						foreach (ToolItem item in toolBar.getItems())
						{
							object data = item.getData();
							ActionContributionItem contribution = data as ActionContributionItem;
							// Finds the visible toolbar item whose action is a ViewsAction; the
							// loop does not stop, so the last match wins.
							if (contribution != null && contribution.isVisible() && contribution.getAction() is ViewsAction)
							{
								Rectangle bounds = item.getBounds();
								// Aims at the bottom centre of that item. Example: bounds x=40,
								// y=0, width=24, height=22 give toolbar point (52, 22), which is
								// then converted to display coordinates.
								location.y = bounds.y + bounds.height;
								location.x = bounds.x + bounds.width / 2;
								location = toolBar.toDisplay(location);
								position = "Top";
							}
						}
					}
				}
			}
			// Without such an item, the callout is centred on the topmost container instead, for
			// example at (150, 200) for a 300 by 400 container, before conversion to display
			// coordinates.
			if (position == null)
			{
				com.daltedor.common.controls.StackLayoutContainer container = viewPart.getTopmostContainer();
				position = "Center";
				location = new Point(0, 0);
				location.x += container.getSize().x / 2;
				location.y += container.getSize().y / 2;
				location = container.toDisplay(location);
			}
			NotificationsFactory.CreatedAutoMailHeaderMappingCallout.showCallout(SideBarMessages.CreatedEMHTitle, SideBarMessages.CreatedEMHText, SideBarMessages.GenericCalloutButton, "", "", location, position, Boolean.valueOf(false));
		}
	}
	#endregion

	#region Required methods to implement from UploadFilesAdapter

	public override bool onBeforeUpload(Obvaro.SDK.IWrappedList data)
	{
		// Background uploads are passed through without checks, since they cannot show dialogs or
		// callouts in the same way.
		if (getFilesUploader().isTrue(FilesUploader.IsBackgroundUpload))
		{
			return true;	// Do not break other extensions from running
		}
	    java.util.List wrappers = data.GetJavaWrappedList();
	    for (Iterator it = wrappers.iterator(); it.hasNext(); )
		{
			Obvaro.SDK.IUploadFileData info = (Obvaro.SDK.IUploadFileData) it.next();
			// Only the first mail item is checked, and only its destination library, even when the
			// batch targets several folders.
			if (info is Obvaro.SDK.IUploadMailData)
			{
				// One uploaded required is enough, use it for heuristically deciding about the library
				checkLibrary(getDestinationFolder(info).getLibrary());
				break;
			}
		}
		// The upload always continues, whatever checkLibrary decided.
		return true;	// Do not break anything!
	}

	public override bool isEnabled()
	{
		// Any nonzero behavior enables the extension, including values from configuration other
		// than 1 or 2.
		if (_allow != 0)
			return true;
		return false;
    }
    #endregion
}
}
