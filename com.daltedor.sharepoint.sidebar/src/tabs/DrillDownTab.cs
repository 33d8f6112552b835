/*
 * A sidebar tab hosts the drill-down web page, pushes team and channel selections to it, and
 * answers the page's commands. When the page asks for metadata, the tab returns a team's
 * mail-editable field definitions as JSON. It can also post an adaptive card to a Teams channel or
 * open a channel in the browser. selectChannel and selectTeam set _currentTeam and
 * _currentChannel, and recordHistoryItem reads them later. _teamLibraries caches each resolved
 * team library for getTeamMetaData, and every read or write of it is wrapped in lock(this).
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.mentions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	public class DrillDownTab : BaseCollageTab
	{
		/// <summary>
		/// Last fallback for openChannelInTeams when the team id cannot be resolved.
		/// </summary>
		private const string HTTPS_TEAMS_MICROSOFT_COM = "https://teams.microsoft.com/";
		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(DrillDownTab).FullName);

		public const string DrillDownFolder = "clients";

		public const string DrillDownScript = "drilldown.html?host=sidebar";
		//use this when set client under web server localhost:3000 for debug
		public const string DrillDownDebug = "http://localhost:3000/drilldown.html?host=sidebar";

		/// <summary>
		/// Maps team id to its ContentLibrary, filled lazily by getTeamMetaData; entries are never
		/// removed here.
		/// </summary>
		private java.util.Dictionary _teamLibraries;

		/// <summary>
		/// Set together with _currentTeam by the select methods; null means the selection is a
		/// whole team rather than one channel.
		/// </summary>
		private Office365TeamChannelViewItem _currentChannel;
		private IOffice365Group _currentTeam;
		private java.util.Map _fileTypesMap;

		/// <summary>
		/// The page path joins the "clients" app folder with getUrlPath, so the query always
		/// carries a lang parameter, for example "drilldown.html?host=sidebar&amp;lang=en" when the
		/// culture lookup fails.
		/// </summary>
		public DrillDownTab(SideBarViewPart sidebar, Composite parent, int style)
			: base(sidebar, parent, style, BrowserHostPlugins.DrillDownPlugin, SideBarMessages.DrillDownName,
				JFileUtil.getAppPath(DrillDownFolder, getUrlPath()), true)
		{
			_teamLibraries = new java.util.Hashtable();
		}

		/// <summary>
		/// The page gets five strings in order: team id, team display name, team email, channel id,
		/// channel name. The tab then stores the selection and brings itself to the front. Always
		/// returns true.
		/// </summary>
		public virtual bool selectChannel(Office365TeamChannelViewItem channel)
		{
			IOffice365Group team = channel.getChannel().getTeam();

			_browserHost.invokeJavaScript("navigateToChannel", false,
				new string[] { ((IOData)team).getId(), team.getDisplayName(), team.getEmailAddress(), channel.getId(), channel.getName() });

			_currentTeam = team;
			_currentChannel = channel;

			_sidebar.selectTab(this);
			return true;
		}

		/// <summary>
		/// Sends the same five-argument call as selectChannel with null channel id and name, and
		/// clears _currentChannel so history records a team-level entry.
		/// </summary>
		public virtual bool selectTeam(IOffice365Group team)
		{
			_browserHost.invokeJavaScript("navigateToChannel", false,
				new string[] { ((IOData)team).getId(), team.getDisplayName(), team.getEmailAddress(), null, null });

			_currentTeam = team;
			_currentChannel = null;

			_sidebar.selectTab(this);
			return true;
		}
		public virtual bool selectTeam(Office365TeamViewItem team)
		{
			return selectTeam(team.getGroup());
		}

		private static string getUrlPath()
		{
			return "drilldown.html?host=sidebar&lang=" + getLanguage();
		}

		/// <summary>
		/// Any exception from the culture lookup is swallowed and "en" is returned, so building the
		/// page URL never fails on this step.
		/// </summary>
		public static string getLanguage()
		{
			try
			{
				return CultureUtils.getName(CultureUtils.getCurrentThreadLCID());
			}
			catch (System.Exception)
			{
			}

			return "en";
		}

		/// <summary>
		/// With a team selected, history gets a drill-down entry that carries the team and the
		/// possibly null channel; otherwise the base tab records its own entry.
		/// </summary>
		protected internal override void recordHistoryItem()
		{
			if (_currentTeam != null)
			{
				recordDrillDownItem(_currentTeam, _currentChannel);
			}
			else
			{
				base.recordHistoryItem();
			}
		}

		private void recordDrillDownItem(IOffice365Group team, Office365TeamChannelViewItem channel)
		{
			DrilldownHistoryItem item = new DrilldownHistoryItem(team, channel, this);
			// Without a navigation adapter the item is built and then dropped.
			if (_navAdapter != null)
			{
				_navAdapter.getNavigationHistory().add(item);
			}
		}

		/// <summary>
		/// The page calls this synchronously. Success returns a JSON string, and failure throws a
		/// bare exception instead of returning an error payload. Unknown command names return an
		/// empty string.
		/// </summary>
		public override string commandSync(string commandName, string[] commandArgs)
		{
			ICollageEventHandler handler = (ICollageEventHandler)eventHandler.getPublisher();

			// Either returns or throws, so control reaches the checks below only for other command
			// names.
			if ("COLLAGE_OPEN_DOCUMENT" == commandName)
			{
				if (handler.onOpenDocument(commandArgs[0]))
				{
					return SideBarMessages_DoNotTranslate.SuccessJsonResponse;
				}
				else
				{
					throw new java.lang.Exception();
				}
			}
			if ("DrillDownGetMetaData" == commandName)
			{
				// commandArgs[0] is the team id.
				return getTeamMetaData(commandArgs[0]);
			}
			else if ("DRILL_DOWN_SEND_TEAMS_POST" == commandName)
			{
				if (sendTeamsPost(commandArgs[0]))
				{
					return SideBarMessages_DoNotTranslate.SuccessJsonResponse;
				}

				throw new java.lang.Exception();
			}

			return "";
		}

		/// <summary>
		/// Cache misses resolve the group by id, wrap it in a favorite, and take the library from
		/// the view item built for it. The lock covers only the map access, so two concurrent
		/// misses for one team can both resolve it, and the later put wins.
		/// </summary>
		private string getTeamMetaData(string teamId)
		{
			ContentLibrary library;

			lock (this)
			{
				library = (ContentLibrary)_teamLibraries.get(teamId);
			}

			if (library == null)
			{
				IOffice365Group team = Office365GroupsHelper.getOffice365GroupById(teamId);

				if (team == null)
				{
					// Unknown team id: the page sees a navigation failure rather than empty
					// metadata.
					throw new NavigationFailedException(SideBarMessages.DrillDownNoTeam);
				}

				IFavorite teamFavorite = Favorite.createOffice365GroupFavorite(team);
				ViewItem virtualItem = NavigationContent.createViewItemWithContentNode(teamFavorite, false, null);

				if (virtualItem == null || virtualItem.getLibrary() == null)
				{
					throw new NavigationFailedException(SideBarMessages.DrillDownNoLibrary);
				}

				library = virtualItem.getLibrary();

				lock (this)
				{
					_teamLibraries.put(teamId, library);
				}
			}

			// Only fields accepted by MailEditableFieldPredicate are serialized.
			java.util.List fields = JColl.collect(library.getFieldsDefinition(false), new MailEditableFieldPredicate());

			return ExtJson.toJsonString(ContentJsonUtils.toSimpleJson(
				(FieldDefinition[])fields.toArray(new FieldDefinition[0])));
		}

		/// <summary>
		/// Parses the page's JSON. A non-empty selectedAttachmentId sends a card about that one
		/// attachment; an empty one sends a card about the whole mail with all of its attachments.
		/// </summary>
		public virtual bool sendTeamsPost(string @params)
		{
			object json = ExtJson.readJsonObject(@params);

			string teamId = ExtJson.getValue(json, "teamId");
			string channelId = ExtJson.getValue(json, "channelId");
			string subject = ExtJson.getValue(json, "subject");
			string emailFrom = ExtJson.getValue(json, "emailFrom");
			string createdAt = ExtJson.getValue(json, "createdAt");
			string url = ExtJson.getValue(json, "url");

			object[] attachments = ExtJson.getJsonArray(json, "attachments");

			string selectedAttachmentId = ExtJson.getValue(json, "selectedAttachmentId");

			Log.log(java.util.logging.Level.INFO, JTextUtil.format("Send post to team {0}, channel {1}, subject {2}, attachments {3}, selected attachment: {4}",
				new object[] { teamId, channelId, subject, attachments, selectedAttachmentId }));

			if (selectedAttachmentId.Length != 0)
			{
				return sendTeamsPostAboutAttachment(teamId, channelId, emailFrom, createdAt, url, selectedAttachmentId, attachments);
			}
			else
			{
				return sendTeamsPostAboutMail(teamId, channelId, subject, emailFrom, createdAt, url, attachments);
			}
		}

		/// <summary>
		/// Each attachment becomes a triple of name, Fabric file extension and url. Returns false
		/// when the team or channel is not found, and otherwise returns the result of
		/// sendAdaptiveCard. The card text depends on the attachment count, and the channel is
		/// added as a sharing assignment so the mention resolves.
		/// </summary>
		private bool sendTeamsPostAboutMail(
			string teamId,
			string channelId,
			string subject,
			string from,
			string createdAt,
			string url,
			object[] attachments)
		{
			IOffice365Group team = Office365GroupsHelper.getOffice365GroupById(teamId);
			java.util.List attachmentsSendingList = new java.util.ArrayList();

			for (int i = 0; i < attachments.Length; i++)
			{
				string filename = ExtJson.getValue(attachments[i], "name");

				attachmentsSendingList.add(new string[] {
					filename,
					FileTypeProvider.getFabricFileExtension(filename),
					ExtJson.getValue(attachments[i], "url")
				});
			}

			IOffice365TeamChannel teamChannel = (team != null) ? team.getTeamChannel(false, channelId) : null;

			if (teamChannel == null)
			{
				return false;
			}

			EmailDetails details = new EmailDetails(subject, convertDateFormat(createdAt), from, "", "", false,
				new ISharingAssignment[] { ChannelMentionsViewModel.createSharingAssignment(teamChannel) }, null);

			return teamChannel.sendAdaptiveCard(formatMention(buildCardText(attachmentsSendingList), teamChannel), details,
				(string[][])attachmentsSendingList.toArray(new string[0][]));
		}

		/// <summary>
		/// Keeps only attachments whose "id" equals selectedAttachmentId. If none match, the card
		/// is still sent with an empty list. The subject is empty, and the text is always the
		/// shared-file message.
		/// </summary>
		private bool sendTeamsPostAboutAttachment(
			string teamId,
			string channelId,
			string from,
			string createdAt,
			string url,
			string selectedAttachmentId,
			object[] attachments)
		{
			IOffice365Group team = Office365GroupsHelper.getOffice365GroupById(teamId);

			java.util.List attachmentsSendingList = new java.util.ArrayList();
			for (int i = 0; i < attachments.Length; i++)
			{
				// Equals is called on the value read for "id", so selectedAttachmentId is the
				// argument compared against.
				if (!ExtJson.getValue(attachments[i], "id").Equals(selectedAttachmentId))
				{
					continue;
				}

				string filename = ExtJson.getValue(attachments[i], "name");

				attachmentsSendingList.add(new string[] {
					filename,
					FileTypeProvider.getFabricFileExtension(filename),
					ExtJson.getValue(attachments[i], "url")
				});
			}

			IOffice365TeamChannel teamChannel = (team != null) ? team.getTeamChannel(false, channelId) : null;

			if (teamChannel == null)
			{
				return false;
			}

			EmailDetails details = new EmailDetails("", convertDateFormat(createdAt), from, "", "", false,
				new ISharingAssignment[] { ChannelMentionsViewModel.createSharingAssignment(teamChannel) }, null);

			return teamChannel.sendAdaptiveCard(formatMention(SideBarMessages.TeamsAdaptiveCardShareTextFile, teamChannel), details,
				(string[][])attachmentsSendingList.toArray(new string[0][]));
		}

		/// <summary>
		/// Reparses the page's timestamp string and reformats it for the card details.
		/// </summary>
		private string convertDateFormat(string createdAt)
		{
			var createdDate = Utils.parseDateTime(createdAt, true);
			return Utils.formatDateTimeString(createdDate, false, true);
		}

		private static string formatMention(string text, IOffice365TeamChannel channel)
		{
			// The localized text holds a {0} placeholder that becomes an at-mention of the
			// channel. The display name is XML-escaped because it sits inside the at markup, so
			// "R&D" becomes "<at id=0>R&amp;D</at>".
			return JTextUtil.format(text, new object[] { JTextUtil.format("<at id=0>{0}</at>", new object[] { MiscExts.xmlEscape(channel.getDisplayName()) }) });
		}

		/// <summary>
		/// Text is chosen by count: 0 gives the no-attachment text, 1 the single text, 2 or more
		/// the multiple text.
		/// </summary>
		private string buildCardText(java.util.List attachmentsFilenamesWithExtensions)
		{
			if (attachmentsFilenamesWithExtensions.isEmpty())
			{
				return SideBarMessages.TeamsAdaptiveCardShareTextNoAttachement;
			}

			if (attachmentsFilenamesWithExtensions.size() == 1)
			{
				return SideBarMessages.TeamsAdaptiveCardShareTextSingleAttachement;
			}

			return SideBarMessages.TeamsAdaptiveCardShareTextMultipleAttachements;
		}

		/// <summary>
		/// Switches the sidebar to its document tab, then opens favorites if the user has favorite
		/// teams, or else the list of all groups.
		/// </summary>
		private void navigateToTeamsAndChannelsView()
		{
			_sidebar.selectDocumentTab(false);

			if (FavoriteTeamsAndChannelsHelper.hasFavoriteTeams())
			{
				_sidebar.getUserOperations().navigateTo(AllFavoritesViewItem.INSTANCE);
			}
			else
			{
				_sidebar.getUserOperations().navigateTo(new AllOffice365GroupsViewItem());
			}
		}
		/// <summary>
		/// Falls back in order: channel web URL, then team URL when the channel id is not found,
		/// then the Teams home page when the team is not found.
		/// </summary>
		private static void openChannelInTeams(string teamId, string channelId)
		{
			IOffice365Group team = Office365GroupsHelper.getOffice365GroupById(teamId);

			if (team != null)
			{
				IOffice365TeamChannel channel = team.getTeamChannel(false, channelId);

				if (channel != null)
				{
					WebUtils.browseTo(channel.getWebUrl());
				}
				else
				{
					WebUtils.browseTo(((IOData)team).getUrl());
				}
			}
			else
			{
				WebUtils.browseTo(HTTPS_TEAMS_MICROSOFT_COM);
			}
		}

		/// <summary>
		/// Asynchronous page commands; for DRILL_DOWN_OPEN_TEAMS_APP_CHANNEL, params[0] is the team
		/// id and params[1] the channel id. Other names go to the base tab.
		/// </summary>
		public override void command(string commandName, string[] @params)
		{
			if ("DRILL_DOWN_OPEN_FAVORITES" == commandName)
			{
				navigateToTeamsAndChannelsView();
			}
			else if ("DRILL_DOWN_OPEN_TEAMS_APP_CHANNEL" == commandName)
			{
				openChannelInTeams(@params[0], @params[1]);
			}
			else
			{
				base.command(commandName, @params);
			}
		}

		/// <summary>
		/// Adapts the mail-editable check to the untyped Predicate used by JColl.collect; the
		/// object overload casts, so an element that is not a FieldDefinition throws
		/// InvalidCastException.
		/// </summary>
		internal class MailEditableFieldPredicate : java.lang.Object, Predicate
		{
			public virtual bool evaluate(FieldDefinition def)
			{
				return MailExtentions.isMailEditableProperty(def);
			}

			public virtual bool evaluate(object obj)
			{
				return evaluate((FieldDefinition)obj);
			}
		}
	}
}
