/*
 * Hosts a Yammer feed in the sidebar's embedded browser and lets the user pick a network and a
 * group. Newline-separated network and group lists arrive through command(), are parsed into
 * SelectOption lists and sorted with defaults first; networks become search scopes in the search
 * adapter, groups become entries of the drop-down group button. Choosing either calls navigate(),
 * which records the selection, updates the button icon and label, saves the network in
 * SocialConfiguration and loads the URL built by getYammerFeedUrl. The nested classes share the
 * tab's _selectedNetwork, _selectedGroup and option arrays.
 */
using java.lang;
using java.util;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.yammer
{
	public partial class YammerTab : BrowserHostTab
	{
		private string YAMMER_GROUPS_ALL;

		private SidebarCoolBar _coolBar;

		/// <summary>
		/// Network options from the last "YammerNetworks" command, sorted defaults first; null
		/// until that command arrives, and treated like an empty array by setupNavigationToolbar
		/// and refresh.
		/// </summary>
		private SelectOption[] _availableNetworks;

		/// <summary>
		/// Group options from the last "YammerGroups" command, with the "all" option first; set to
		/// null when another network is activated, so the group menu then shows only My Feed.
		/// </summary>
		private SelectOption[] _availableGroups;

		/// <summary>
		/// Value of the network shown in the browser; null or empty means no explicit network,
		/// which YammerSearchScope.isSelected matches to a default option.
		/// </summary>
		private string _selectedNetwork;

		/// <summary>
		/// Value of the shown group; null or empty means My Feed, which MyFeedAction treats as
		/// checked.
		/// </summary>
		private string _selectedGroup;

		private org.eclipse.swt.widgets.Label _selectedGroupLabel;

		private DropMenuSingleButtonAction _groupSelectButton;

		/// <summary>
		/// Only commandArg[0] is read, so callers must pass at least one argument; unknown command
		/// names are ignored.
		/// </summary>
		public override void command(string commandName, string[] commandArg)
		{
			if (String.instancehelper_equals("YammerNetworks", commandName))
			{
				ArrayList arrayList = parseCommandArg(commandArg[0], ((java.lang.Enum)FabricImages.YammerLogo).toString());
				Collections.sort(arrayList, new SelectOptionComparator(this));
				_availableNetworks = (SelectOption[])arrayList.toArray(new SelectOption[0]);
				// Networks refresh the search scopes at once, while groups are only stored and
				// read the next time the group menu builds its actions.
				setupNavigationToolbar();
			}
			else if (String.instancehelper_equals("YammerGroups", commandName))
			{
				ArrayList arrayList = parseCommandArg(commandArg[0], ((java.lang.Enum)FabricImages.PostUpdate).toString());
				Collections.sort(arrayList, new SelectOptionComparator(this));
				// Added after sorting so the "all" option always stays first, ahead of any default
				// group.
				arrayList.add(0, new SelectOption(this, "all", Messages.YammerTab_AllNetwork, null, ((java.lang.Enum)FabricImages.Org).toString()));
				_availableGroups = (SelectOption[])arrayList.toArray(new SelectOption[0]);
			}
		}

		public YammerTab(SideBarViewPart sidebar, org.eclipse.swt.widgets.Composite parent, int style, string name, string url) : base(sidebar, parent, BrowserHostPlugins.YammerPlugin, style, name, url)
		{
			YAMMER_GROUPS_ALL = "all";
		}

		/// <summary>
		/// Must run before any navigate() call, which uses _groupSelectButton, _coolBar and
		/// _selectedGroupLabel; createActionsBar provides that order.
		/// </summary>
		private void createGroupFilter()
		{
			_coolBar = new SidebarCoolBar(_actionsBar, true);
			_coolBar.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.CENTER, false, false));
			_groupSelectButton = new DropMenuSingleButtonAction(4, new GroupActionsProvider(this, new org.eclipse.jface.action.IAction[0]));
			_groupSelectButton.setToolTipText(Messages.YammerTab_Groups);
			_groupSelectButton.setImageDescriptor(FabricImages.Group.getDescriptor());
			_groupSelectButton.setDisabledImageDescriptor(FabricImages.Group.getDisabledDescriptor());
			_coolBar.getToolBarManager().add(new org.eclipse.jface.action.ActionContributionItem(_groupSelectButton));
			_coolBar.update();
			_selectedGroupLabel = new org.eclipse.swt.widgets.Label(_actionsBar, org.eclipse.swt.SWT.NONE);
			_selectedGroupLabel.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, false));
		}

		/// <summary>
		/// Builds the feed URL by appending the given non-empty parameters in the order network,
		/// token, then user or group, each URL-encoded. A user takes precedence and the group is
		/// dropped when both are given. For example, a configured base without "?" plus network "a"
		/// and group "g" gives base + "?network=a&amp;group=g"; a base already containing "?" gets
		/// "&amp;network=a&amp;group=g" appended instead. With every argument empty the configured
		/// base URL is returned unchanged.
		/// </summary>
		public static string getYammerFeedUrl(string network, string user, string group, string token)
		{
			string url = ((BaseConfigurationElement)SocialConfiguration.YammerEmbedUrl).getValue();
			string query = "";
			if (JTextUtil.notEmpty(network))
			{
				object obj = query;
				StringBuilder stringBuilder = new StringBuilder().append(obj).append("&network=");
				string encodedNetwork = Utils.URLEncode(network);
				query = stringBuilder.append(encodedNetwork).toString();
			}
			if (JTextUtil.notEmpty(token))
			{
				object obj2 = query;
				StringBuilder stringBuilder2 = new StringBuilder().append(obj2).append("&token=");
				string encodedToken = Utils.URLEncode(token);
				query = stringBuilder2.append(encodedToken).toString();
			}
			if (JTextUtil.notEmpty(user))
			{
				// When an email-domain mapping is configured, the user is rewritten as the name
				// JTextUtil.getUserName returns, followed by "@" and that domain, before encoding.
				string emailDomain = ((BaseConfigurationElement)SocialConfiguration.YammerEmailDomainMapping).getValue();
				if (JTextUtil.notEmpty(emailDomain))
				{
					StringBuilder stringBuilder3 = new StringBuilder();
					string userName = JTextUtil.getUserName(user);
					StringBuilder stringBuilder4 = stringBuilder3.append(userName).append("@");
					user = stringBuilder4.append(emailDomain).toString();
				}
				object obj5 = query;
				StringBuilder stringBuilder5 = new StringBuilder().append(obj5).append("&user=");
				string encodedUser = Utils.URLEncode(user);
				query = stringBuilder5.append(encodedUser).toString();
			}
			else if (JTextUtil.notEmpty(group))
			{
				object obj6 = query;
				StringBuilder stringBuilder6 = new StringBuilder().append(obj6).append("&group=");
				string encodedGroup = Utils.URLEncode(group);
				query = stringBuilder6.append(encodedGroup).toString();
			}
			if (String.instancehelper_length(query) > 0)
			{
				if (String.instancehelper_indexOf(url, "?") == -1)
				{
					object obj7 = url;
					StringBuilder stringBuilder7 = new StringBuilder().append(obj7).append("?");
					// Each parameter was appended with a leading "&", so the first one is dropped
					// when "?" starts the query.
					string queryWithoutFirstAmp = String.instancehelper_substring(query, 1);
					url = stringBuilder7.append(queryWithoutFirstAmp).toString();
				}
				else
				{
					object value = url;
					StringBuilder stringBuilder8 = new StringBuilder().append(value);
					string value2 = query;
					url = stringBuilder8.append(value2).toString();
				}
			}
			return url;
		}

		/// <summary>
		/// Does nothing unless this tab is selected and a search adapter exists, so a network list
		/// that arrives while another tab is shown takes effect only through onActivate.
		/// </summary>
		private void setupNavigationToolbar()
		{
			if (_sidebar.getSelectedTab() == this && _searchAdapter != null)
			{
				int selectedIndex = -1;
				SearchScope[] array;
				// With no networks a single generic Yammer scope is shown and the stored selection
				// and configured network are cleared.
				if (_availableNetworks == null || _availableNetworks.Length == 0)
				{
					SearchScope[] array2 = new SearchScope[1];
					array2[0] = new YammerSearchScope(this);
					array = array2;
					selectedIndex = 0;
					_selectedNetwork = null;
					_selectedGroup = null;
					((BaseConfigurationElement)SocialConfiguration.YammerNetwork).setValue(_selectedNetwork);
				}
				else
				{
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < _availableNetworks.Length; i++)
					{
						SelectOption selectOption = _availableNetworks[i];
						YammerSearchScope yammerSearchScope = new YammerSearchScope(this, selectOption);
						if (yammerSearchScope.isSelected())
						{
							// If several scopes report selected, the last one wins.
							selectedIndex = i;
						}
						arrayList.add(yammerSearchScope);
					}
					array = (SearchScope[])arrayList.toArray(new SearchScope[0]);
					// The saved network matches no available option, so the first scope is shown
					// and the feed is reloaded with no network and no group.
					if (selectedIndex == -1)
					{
						selectedIndex = 0;
						navigate(null, null);
					}
				}
				_searchAdapter.setSearchScopes(array, selectedIndex);
				_searchAdapter.setSearchMode(true);
				// selectedIndex is always a valid index here: either a match, or 0 when no match, and array
				// has at least one entry.
				string queryText = array[selectedIndex].getMenuEntry();
				_searchAdapter.setQueryText(queryText);
			}
		}

		/// <summary>
		/// Central navigation step used by the search scopes, the group actions,
		/// setupNavigationToolbar and onActivate. A null group means My Feed: the button returns to
		/// the generic group icon and the label shows the My Feed text. The token comes from the
		/// matching network option, so the result depends on _availableNetworks at the time of the
		/// call.
		/// </summary>
		private void navigate(string network, SelectOption group)
		{
			_selectedNetwork = network;
			_selectedGroup = ((group == null) ? null : group.getValue());
			string tokenForNetwork = getTokenForNetwork(network);
			_groupSelectButton.setImageDescriptor((group == null) ? FabricImages.Group.getDescriptor() : FabricImages.getDescriptor(group.getIcon()));
			_groupSelectButton.setDisabledImageDescriptor((group == null) ? FabricImages.Group.getDisabledDescriptor() : FabricImages.getDisabledDescriptor(group.getIcon()));
			_coolBar.update();
			string text = (group == null) ? Messages.YammerTab_MyFeed : group.getName();
			AutoEllipsisListener.addAutoEllipsis(_selectedGroupLabel, text);
			((BaseConfigurationElement)SocialConfiguration.YammerNetwork).setValue(_selectedNetwork);
			_browserHost.navigate(getYammerFeedUrl(_selectedNetwork, null, _selectedGroup, tokenForNetwork));
		}

		/// <summary>
		/// Returns the token of the first network whose value equals the argument, or null when
		/// there is no list or no match.
		/// </summary>
		public virtual string getTokenForNetwork(string network)
		{
			if (_availableNetworks != null)
			{
				for (int i = 0; i < _availableNetworks.Length; i++)
				{
					SelectOption selectOption = _availableNetworks[i];
					if (String.instancehelper_equals(selectOption.getValue(), network))
					{
						return selectOption.getToken();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Each non-empty line is either "value/name/token", which adds an option, or a single
		/// value, which marks the first option already added with that value as default; the
		/// default line must therefore follow its option line. Lines splitting into two or more
		/// than three parts are skipped. For example "n1/Name One/t1" then "n1" yields one default
		/// option valued "n1".
		/// </summary>
		private ArrayList parseCommandArg(string commandArg, string icon)
		{
			ArrayList arrayList = new ArrayList();
			string[] lines = String.instancehelper_split(commandArg, "\n");
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				if (JTextUtil.notEmpty(line))
				{
					string[] parts = String.instancehelper_split(line, "/");
					if (parts.Length == 3)
					{
						arrayList.add(new SelectOption(this, parts[0], parts[1], parts[2], icon));
					}
					if (parts.Length == 1)
					{
						string defaultValue = parts[0];
						Iterator iterator = arrayList.iterator();
						while (iterator.hasNext())
						{
							SelectOption selectOption = (SelectOption)iterator.next();
							if (String.instancehelper_equals(selectOption.getValue(), defaultValue))
							{
								selectOption.setDefault(true);
								break;
							}
						}
					}
				}
			}
			return arrayList;
		}

		protected internal override void createActionsBar(org.eclipse.swt.widgets.Composite parent)
		{
			base.createActionsBar(parent);
			createGroupFilter();
		}

		/// <summary>
		/// Without networks the default feed URL is loaded again, with no parameters; otherwise the
		/// current page is reloaded so the chosen network and group stay in place.
		/// </summary>
		public override void refresh()
		{
			if (_availableNetworks == null || _availableNetworks.Length == 0)
			{
				_browserHost.navigate(getYammerFeedUrl(null, null, null, null));
			}
			else
			{
				_browserHost.refresh();
			}
		}

		public override void onActivate()
		{
			fireEvent(new TabEvent(TabEventType.SIDEBAR_ACTIVATED));
			recordHistoryItem();
			// Read before setupNavigationToolbar, which may clear or replace the configured
			// network when the saved value no longer matches.
			string savedNetwork = ((BaseConfigurationElement)SocialConfiguration.YammerNetwork).getValue();
			setupNavigationToolbar();
			// The pending-navigation flag is cleared before navigating so the feed is loaded only
			// on the first activation that requests it.
			if (_navigateOnActivate)
			{
				_navigateOnActivate = false;
				navigate(savedNetwork, null);
			}
			else
			{
				_browserHost.rerunProcessIfNeeded();
			}
		}

		protected internal override void disposeInternal()
		{
			// The group button is disposed before the base disposal runs.
			JUIUtil.safeDispose(_groupSelectButton);
			base.disposeInternal();
		}

		protected internal override org.eclipse.swt.widgets.Composite getPersonalControlParent()
		{
			return _actionsBar;
		}

		public override org.eclipse.swt.graphics.Image getBreadCrumbsImage()
		{
			return FabricImages.YammerLogo.getImage();
		}

		/// <summary>
		/// The tab is hidden whenever the social server type is anything other than "SharePoint".
		/// </summary>
		public override bool shouldHide()
		{
			return !String.instancehelper_equals("SharePoint", (object)UserProfileHelper.getSocialServerType());
		}

		internal class SelectOptionComparator : Object, Comparator
		{
			internal YammerTab _tab;

			internal SelectOptionComparator(YammerTab tab)
			{
				_tab = tab;
			}

			/// <summary>
			/// Orders default options before the others, then by name ignoring case, by prefixing
			/// "0" for defaults and "1" otherwise. For example a default "beta" gives "0beta",
			/// which sorts before "1Alpha".
			/// </summary>
			public virtual int compare(SelectOption o1, SelectOption o2)
			{
				string first = new StringBuilder().append((!o1.isDefault()) ? "1" : "0").append(o1.getName()).toString();
				string second = new StringBuilder().append((!o2.isDefault()) ? "1" : "0").append(o2.getName()).toString();
				return String.instancehelper_compareToIgnoreCase(first, second);
			}

			public virtual int compare(object obj1, object obj2)
			{
				return compare((SelectOption)obj1, (SelectOption)obj2);
			}

			public virtual Comparator thenComparing(Comparator other)
			{
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public virtual Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			public virtual Comparator thenComparing(java.util.function.Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public virtual Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public virtual Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public virtual Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public virtual Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			bool Comparator.equals(object param0)
			{
				return Object.instancehelper_equals(this, param0);
			}
		}

		internal partial class YammerSearchScope : SearchScope.Adapter
		{
			private SelectOption _option;

			internal YammerTab _tab;

			public YammerSearchScope(YammerTab tab) : this(tab, new SelectOption(tab, null, Messages.Yammer, null, ((java.lang.Enum)FabricImages.YammerLogo).toString()))
			{
			}

			public YammerSearchScope(YammerTab tab, SelectOption option) : base(SearchScope.Type.SiteSearch)
			{
				_tab = tab;
				_option = option;
			}

			/// <summary>
			/// True when no network is selected and this option is the default, or when the
			/// selected network equals this option's value. The generic scope built without
			/// networks is never default, so setupNavigationToolbar sets its index directly.
			/// </summary>
			public virtual bool isSelected()
			{
				if (!JTextUtil.IsNullOrEmpty(_tab._selectedNetwork) || !_option.isDefault())
				{
					if (!JTextUtil.notEmpty(_tab._selectedNetwork) || !String.instancehelper_equals(_tab._selectedNetwork, (object)_option.getValue()))
					{
						return false;
					}
				}
				return true;
			}

			public override string getWatermark()
			{
				return _option.getName();
			}

			public override string getMenuEntry()
			{
				return _option.getName();
			}

			public override org.eclipse.swt.graphics.Image getImage()
			{
				// Only the selected scope shows the Yammer logo.
				return isSelected() ? FabricImages.YammerLogo.getImage() : null;
			}

			public override bool isAutoEliipsisEnabled()
			{
				return true;
			}

			/// <summary>
			/// Activating another network drops the old network's groups and loads that network's
			/// My Feed; activating the current one changes nothing.
			/// </summary>
			public override bool onActivated()
			{
				if (!isSelected())
				{
					_tab._availableGroups = null;
					_tab.navigate(_option.getValue(), null);
				}
				return true;
			}
		}

		internal class GroupActionsProvider : DropMenuSingleButtonActionBase.ActionsProviderAdapter
		{
			internal YammerTab _tab;

			internal GroupActionsProvider(YammerTab tab, params org.eclipse.jface.action.IAction[] actions) : base(actions)
			{
				_tab = tab;
			}

			/// <summary>
			/// Builds a new action list on every call, so the menu reflects the current
			/// _availableGroups: My Feed first, then one action per group with its name escaped for
			/// display.
			/// </summary>
			public override org.eclipse.jface.action.IAction[] provideActions()
			{
				ArrayList arrayList = new ArrayList();
				arrayList.add(new MyFeedAction(this, Messages.YammerTab_MyFeed, 8));
				if (_tab._availableGroups != null && _tab._availableGroups.Length > 0)
				{
					for (int i = 0; i < _tab._availableGroups.Length; i++)
					{
						SelectOption selectOption = _tab._availableGroups[i];
						arrayList.add(new GroupAction(this, JTextUtil.escapeUI(selectOption.getName()), 8, selectOption));
					}
				}
				return (org.eclipse.jface.action.IAction[])arrayList.toArray(new org.eclipse.jface.action.IAction[0]);
			}

			internal class MyFeedAction : org.eclipse.jface.action.Action
			{
				internal GroupActionsProvider _provider;

				internal MyFeedAction(GroupActionsProvider provider, string text, int style) : base(text, style)
				{
					_provider = provider;
				}

				/// <summary>
				/// My Feed counts as checked whenever no group is selected, including after
				/// selecting a network.
				/// </summary>
				public override bool isChecked()
				{
					return JTextUtil.IsNullOrEmpty(_provider._tab._selectedGroup);
				}

				public override void run()
				{
					if (!isChecked())
					{
						_provider._tab.navigate(_provider._tab._selectedNetwork, null);
					}
				}

				public override org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
				{
					return isChecked() ? FabricImages.Group.getDescriptor() : null;
				}
			}

			internal class GroupAction : org.eclipse.jface.action.Action
			{
				internal GroupActionsProvider _provider;

				private SelectOption _group;

				internal GroupAction(GroupActionsProvider provider, string text, int style, SelectOption group) : base(text, style)
				{
					_provider = provider;
					_group = group;
				}

				public override bool isChecked()
				{
					// Matches by value, so choosing the "all" option checks it rather than My
					// Feed, since its value is "all", not empty.
					return String.instancehelper_equals(_group.getValue(), (object)_provider._tab._selectedGroup);
				}

				public override void run()
				{
					// Keeps the current network and switches only the group; selecting the already
					// checked group does nothing.
					if (!isChecked())
					{
						_provider._tab.navigate(_provider._tab._selectedNetwork, _group);
					}
				}

				public override org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
				{
					return isChecked() ? FabricImages.getDescriptor(_group.getIcon()) : null;
				}
			}
		}

		/// <summary>
		/// One parsed entry: value passed in URLs and compared for selection, display name, icon
		/// name for FabricImages, and a token that parseCommandArg fills for networks and groups
		/// alike, of which only network tokens are read. The default flag starts false and is set
		/// only by parseCommandArg.
		/// </summary>
		internal class SelectOption : Object
		{
			private bool _default;

			private string _value;

			private string _name;

			private string _icon;

			private string _token;

			internal YammerTab _tab;

			public virtual string getName()
			{
				return _name;
			}

			public virtual string getValue()
			{
				return _value;
			}

			public virtual string getIcon()
			{
				return _icon;
			}

			public virtual string getToken()
			{
				return _token;
			}

			public SelectOption(YammerTab tab, string value, string name, string token, string icon)
			{
				_tab = tab;
				_default = false;
				_value = value;
				_name = name;
				_icon = icon;
				_token = token;
			}

			public virtual void setDefault(bool value)
			{
				_default = value;
			}

			public virtual bool isDefault()
			{
				return _default;
			}
		}
	}
}
