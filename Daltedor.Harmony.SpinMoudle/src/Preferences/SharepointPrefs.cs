/*
 * A settings page that lets the user register and manage sites, pick a social server, and set
 * view, page-size and document-link options. The site list comes from a sites session that
 * MSGWrapper opens once, in OnLoad. Each site is read by index into _sites and sitesUIList in the
 * same order, and that index is what later edit and remove calls send back to the session. Add,
 * edit, remove and sort set _sitesModified, and OnApply then saves the sort order and commits the
 * session. OnExit ends the session. In the social-server combo, entry 0 is "None", so entry k maps
 * to _socialServers[k - 1].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Daltedor.Harmony.SpinMoudle.Properties;
using Daltedor.Windows.Forms;
using Daltedor.Harmony.Viral;
using log4net;
using Daltedor.Harmony.Preferences;
using Daltedor.Utils;
using Daltedor.Native;
using com.daltedor.settings;
using com.daltedor.configurations;
using Daltedor.Harmony.Config;
using com.daltedor.utils;
namespace Daltedor.Harmony.SpinMoudle.Preferences {
	public partial class SharepointPrefs : UserControl, IPrefPageHandler2 {

		/// <summary>
		/// Counts taken from the social-server list, used to decide whether the user may change the
		/// social server.
		/// </summary>
		public class SocialServersStats
		{
			public int Count { get; set; }
			public int Count365 { get; set; }
			public bool CurrentSocialServerIs365 { get; set; }
			public bool ProvisionedForce { get; set; }
			public bool AllowServerSelection
			{
				get
				{
					// Selection is blocked when provisioning forces the server. When the current
					// server is a 365 one, there must also be another 365 server to switch to.
					// Example: current is 365 and Count365 = 1 gives false; current is not 365 and
					// not forced gives true.
					return (!CurrentSocialServerIs365 || Count365 > 1) && !ProvisionedForce;
				}
			}
		}
		/// <summary>
		/// Set in the constructor and rebuilt by HandleSitesListUpdated, so it follows the latest
		/// server list.
		/// </summary>
		private SocialServersStats TheSocialServersStats { get; set; }

		private readonly Daltedor.Harmony.Preferences.BrandingConfiguration _branding;
		private readonly ILicenseManager _licenseManager;
		private readonly SpinProviderConfig _settings;
		/// <summary>
		/// Kept in the same order as sitesUIList.Items and as the session's site indexes. Edit and
		/// remove rely on this alignment.
		/// </summary>
		private readonly List<SharepointSite> _sites;
		private SitesConfiguration _sitesConfiguration;
		/// <summary>
		/// Set by add, edit, remove and sort; OnApply clears it after committing the session.
		/// </summary>
		private bool _sitesModified;
		/// <summary>
		/// Handle returned by CreateSitesSession; it stays 0 if the session could not be created.
		/// </summary>
		private int _sitesSession;
		private bool _useDefaultView;
		private bool _useRecentViewEnabled;
		private int _viewPageSize;
		/// <summary>
		/// Makes the one-time setup in OnLoad run only once, even if the control loads again.
		/// </summary>
		private bool _initialized;
		private bool _singleSiteMode;
		/// <summary>
		/// -1 means unsorted; column 0 (Title) is the only sortable column.
		/// </summary>
		private int _sortColumn;
		private SortOrder _sortDirection;
		/// <summary>
		/// Combo index last applied; 0 is the "None" entry.
		/// </summary>
		private int _socialServerIndex;
		private string[] _socialServers;
		/// <summary>
		/// Keyed by the raw server field, so a duplicate server entry would make Dictionary.Add
		/// throw.
		/// </summary>
		private Dictionary<string, SiteConfigurationSlim> _socialServerConfigCollection;
		private bool _hasSites;


		private class SiteConfigurationSlim
		{
			public string Server { get; set; }
			public bool IsSiteDisplayNameIsSkyDrive { get; set; }
			public bool IsOffice365 { get; set; }

			public SiteConfigurationSlim(string server, bool isSkyDrive, bool isOffice365)
			{
				Server = server;
				IsSiteDisplayNameIsSkyDrive = isSkyDrive;
				IsOffice365 = isOffice365;
			}
		}

		/// <summary>
		/// Orders list items by their Text (the Title column), ignoring case. Descending swaps the
		/// arguments, and None treats all items as equal.
		/// </summary>
		private class SitesComparer : IComparer
		{
			private SortOrder _direction;

			public SitesComparer(SortOrder sortOrder)
			{
				_direction = sortOrder;
			}

			int IComparer.Compare(object x, object y)
			{
				switch (_direction)
				{
					case SortOrder.Ascending:
						return string.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text, true);
					case SortOrder.Descending:
						return string.Compare(((ListViewItem)y).Text, ((ListViewItem)x).Text, true);
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// Display filter for cmbDocLinks: Browser gets the browser description and any other mode
		/// gets the desktop one. It returns true for every mode.
		/// </summary>
		private bool assignOpenDocModeString(OpenDocumentsMode ds, ref string str)
		{
			str = ds == OpenDocumentsMode.Browser ? DisplayStrings.DocLink_BrowserDesc : DisplayStrings.DocLink_DesktopDesc;
			return true;
		}

		public SharepointPrefs(Module module,SitesConfiguration sitesConfiguration, bool enableMultiSite) {
			_settings = module.ProviderConfig;
			InitializeComponent();

			cmbDocLinks.Setting = SidebarConfiguration.OpenDocumentsMode;
			cmbDocLinks.Default = OpenDocumentsMode.Browser;
			cmbDocLinks.Filter = assignOpenDocModeString;

			// Reads _settings.HasUserViews, so _settings must be assigned before this call.
			FixTitleText();
			TheSocialServersStats = GetSocialServersStats();
			// Depends on TheSocialServersStats, so the stats must be gathered on the line above
			// first.
			Adjust365Controls();

			_sites = new List<SharepointSite>();
			_singleSiteMode = !enableMultiSite;
			_sitesConfiguration = sitesConfiguration ;
			_licenseManager = module.LicenseManager;
			IConfigurationProvider prvider = module.Harmony.ConfigurationProvider;
			_branding = prvider.BrandingConfiguration;
			// The whole page is disabled when the license manager says it should be.
			Enabled = !_licenseManager.ShouldBeDisabled();

			if (BiDiForm.IsRightToLeft) {
				sitesUIList.RightToLeft = RightToLeft.Yes;
				sitesUIList.RightToLeftLayout = true;
			}

			btnAdd.Text = _settings.AddSiteOverride;
			btnAddCloud.Text = _settings.AddCloudOverride;

			// With cloud sites, Edit and Remove move down one row so btnAddCloud can take row 3.
			// If the configuration flag disables cloud connect, they go back to their original
			// cells and btnAddCloud is never added.
			if (_settings.SupportsCloudSites)
			{
                
				tlpContainer.Controls.Remove(btnEdit);
				tlpContainer.Controls.Remove(btnRemove);

				if (_sitesConfiguration.getBooleanValue("IBMConnections\\DisableConnectCloud", false))
				{
					tlpContainer.Controls.Add(btnEdit, 3, 3);
					tlpContainer.Controls.Add(btnRemove, 3, 4);
				}
				else
				{
					tlpContainer.Controls.Add(btnAddCloud, 3, 3);
					tlpContainer.Controls.Add(btnEdit, 3, 4);
					tlpContainer.Controls.Add(btnRemove, 3, 5);
				}
			}
			// Reads _sitesConfiguration, so it must follow the assignment above.
			InitSort();
			SetImagesAndScale();
			_sitesModified = false;
		}

		/// <summary>
		/// Each entry is split on "|": field 0 is the server, field 2 the 365 flag. Example:
		/// current "srvA?force=true" and entry "srvA|false|true" give ProvisionedForce, current
		/// "srvA", a match, CurrentSocialServerIs365 true, Count 1, Count365 1.
		/// </summary>
		private static SocialServersStats GetSocialServersStats()
		{
			SocialServersStats stats = new SocialServersStats();
			string socialServer = OmitProtocol(MSGWrapper.GetSocialServer());
			if (hasForceFlag(socialServer))
			{
				stats.ProvisionedForce = true;
				socialServer = stripForceFlag(socialServer);
			}
			
			string[] servers = MSGWrapper.GetSocialServers();
			
			foreach (string server in servers)
			{
				// RemoveEmptyEntries drops empty fields, so each entry needs three non-empty
				// fields or val[2] throws. Boolean.Parse throws on text other than true or false.
				string[] val = server.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
				stats.Count++;
				string realServer = OmitProtocol(val[0]);
				bool is365 = Boolean.Parse(val[2]);
				if (is365)
				{
					// Both sides are compared without protocol, and the current server also
					// without its force flag.
					if (realServer.EqualsIgnoreCase(socialServer))
					{
						stats.CurrentSocialServerIs365 = true;
					}
					stats.Count365 ++;
				}

			}

			return stats;
		}


		private void Adjust365Controls()
		{

			bool sites365 = com.daltedor.utils.Utils.IsTrue(MSGWrapper.GetBrandingProperty(BrandingProperties.EnableMultiSites));
			bool social365 = com.daltedor.utils.Utils.IsTrue(MSGWrapper.GetBrandingProperty(BrandingProperties.EnableEmailFeatures));
			// The server picker is enabled only when branding turns on multi-sites or email
			// features and the stats allow selection.
			lblSelectSocialServer.Enabled = (sites365 || social365) && TheSocialServersStats.AllowServerSelection;
			cmbBoxSocialServers.Enabled = lblSelectSocialServer.Enabled;

			chkBxShareLocations.Setting = SocialConfiguration.ShareLocations;
			chkBxShowFollowedSites.Setting = SocialConfiguration.ShowFollowedSites;

			chkBxShareLocations.IsAllowed = true;
			chkBxShowFollowedSites.IsAllowed = true;

		}

		/// <summary>
		/// With "None" selected (index 0), val is empty and both social checkboxes are disallowed.
		/// Followed sites also need MSGWrapper to report them enabled for the chosen server.
		/// </summary>
		private void SetControlsEnabled()
		{

			cmbBoxSocialServers.Enabled = cmbBoxSocialServers.Items.Count > 0 && TheSocialServersStats.AllowServerSelection;
			bool itemSelected = cmbBoxSocialServers.SelectedIndex > 0;
			string val = itemSelected ? _socialServers[cmbBoxSocialServers.SelectedIndex - 1] : string.Empty;
			
			chkBxShowFollowedSites.IsAllowed = itemSelected && MSGWrapper.IsFoliowedSitesEnabledForServer(val);
			chkBxShareLocations.IsAllowed = itemSelected;
			
		}

		/// <summary>
		/// Called after any change to the site list. It re-reads the social-server stats and
		/// rebuilds the server combo.
		/// </summary>
		public void HandleSitesListUpdated()
		{

			_hasSites = SitesCount > 0;
			TheSocialServersStats = GetSocialServersStats();
			InitSocial();
		}


		private void InitSocial()
		{
			InitSocialServers();


			cmbBoxSocialServers.Items.Clear();
			cmbBoxSocialServers.Items.Add(DisplayStrings.None);
			cmbBoxSocialServers.Items.AddRange(GetSocialServersDisplay(_socialServers));

			int index = cmbBoxSocialServers.Items.IndexOf(
				stripForceFlag(OmitProtocol(MSGWrapper.GetSocialServer()))
				);
			_socialServerIndex = (-1 == index) ? 0 : index;
			cmbBoxSocialServers.SelectedIndex = _socialServerIndex;

			SetControlsEnabled();
		}

		private static string[] GetSocialServersDisplay(IEnumerable<string> servers)
		{
			return servers.Select(s => OmitProtocol(s)).ToArray();
		}

		private static string OmitProtocol(string server)
		{
			return Regex.Replace(server ?? string.Empty, @"https?://", string.Empty);
		}

		/// <summary>
		/// Cuts at the first "?force=true". Because the test is i &gt; 0, a flag at position 0 is
		/// left in place.
		/// </summary>
		private static string stripForceFlag(string socialServer)
		{
			int i = socialServer.IndexOf("?force=true");
			if (i > 0)
			{
				return socialServer.Substring(0, i);
			}
			else
			{
				return socialServer;
			}
		}

		private static bool hasForceFlag(string socialServer)
		{
			return socialServer != null && !(socialServer.IndexOf("?force=true") == -1);
		}


		/// <summary>
		/// Parses every server entry into _socialServerConfigCollection, then fills _socialServers.
		/// When the current server is 365 and 365 servers exist, only 365 servers are kept.
		/// Example: 3 servers, 2 of them 365, current is 365: the array has 2 slots, holding the
		/// two 365 servers.
		/// </summary>
		private void InitSocialServers()
		{

			_socialServerConfigCollection = new Dictionary<string, SiteConfigurationSlim>();
			string[] servers = MSGWrapper.GetSocialServers();
			foreach (string val in servers)
			{
				string[] details = val.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
				SiteConfigurationSlim socialServer = new SiteConfigurationSlim(details[0], bool.Parse(details[1]), bool.Parse(details[2]));
				_socialServerConfigCollection.Add(socialServer.Server, socialServer);
			}

			_socialServers = new string[TheSocialServersStats.CurrentSocialServerIs365 && TheSocialServersStats.Count365 > 0 ? TheSocialServersStats.Count365 : _socialServerConfigCollection.Count];

			int i = 0;
			foreach (SiteConfigurationSlim value in _socialServerConfigCollection.Values)
			{
				// Uses the same condition as the sizing above, so the number of servers copied
				// matches the array length.
				if (TheSocialServersStats.Count365 == 0 || !TheSocialServersStats.CurrentSocialServerIs365 || value.IsOffice365)
				{
					_socialServers[i] = value.Server;
					i++;
				}
			}
		}

		/// <summary>
		/// Sets 32-pixel icons and runs each column width through the scale extension.
		/// </summary>
		private void SetImagesAndScale()
		{
			picBxColumns.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Settings,32);
			picBxPublish.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Add, 32);
			picBxSites.Image = FabricIconsManager.getImage(FabricIconsManager.InternalIcons.SharePoint, 32);
			// resize columns
			foreach (ColumnHeader column in sitesUIList.Columns) column.Width = column.Width.scale();
		}

		/// <summary>
		/// A stored order of -1 means Descending and 1 means Ascending. Any other value leaves
		/// _sortDirection at SortOrder.None, which makes _sortColumn -1 (unsorted).
		/// </summary>
		private void InitSort() {
			sitesUIList.ColumnClick += (o, e) => SortColumn(e.Column);

			switch (ViewConfiguration.SharePointSitesViewOrder.getInt(0))
			{
				case -1:
					_sortDirection = SortOrder.Descending;
					break;
				case 0:
					break;
				case 1:
					_sortDirection = SortOrder.Ascending;
					break;
			}

			_sortColumn = (_sortDirection == SortOrder.None) ? -1 : 0;

			// Stops early when the list is unsorted and no sort column name is configured.
			if (_sortColumn == -1 && String.IsNullOrEmpty(_sitesConfiguration.SitesSortColumnName)) return;

			sitesUIList.SetSortIcon(_sortColumn, _sortDirection);
			if (_sortColumn != -1) sitesUIList.ListViewItemSorter = new SitesComparer(_sortDirection);
		}

		/// <summary>
		/// Clicks on any column but Title are ignored. Example: unsorted, click Title gives
		/// Ascending; clicking again gives Descending.
		/// </summary>
		private void SortColumn(int col) {
			if (col != 0) return;

			if (_sortColumn == col)
				_sortDirection = (_sortDirection == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			else {
				_sortColumn = col;
				_sortDirection = SortOrder.Ascending;
			}

			ApplySort();		
		}

		/// <summary>
		/// Remembers the selected site, sorts the session by the column Tag and the direction name,
		/// and rebuilds both _sites and the list from the session. This keeps their indexes aligned
		/// with the session. The selection is then restored by matching Url.
		/// </summary>
		private void ApplySort() {
			SharepointSite selectedSite = null;
			if (sitesUIList.SelectedItems.Count > 0)
				selectedSite = sitesUIList.SelectedItems[0].Tag as SharepointSite;

			sitesUIList.SetSortIcon(_sortColumn, _sortDirection);
			MSGWrapper.SortSitesInSitesList(_sitesSession, sitesUIList.Columns[_sortColumn].Tag.ToString(), _sortDirection.ToString());
			// Read before the list is cleared, because the rebuild loop fetches that many sites
			// from the session.
			int itemCount = sitesUIList.Items.Count;

			sitesUIList.ListViewItemSorter = new SitesComparer(_sortDirection);
			sitesUIList.Sort();
			sitesUIList.Items.Clear();
			_sites.Clear();
			for (int i = 0; i < itemCount; i++) CreateSiteItem(MSGWrapper.GetSite(_sitesSession, i));
			if ((sitesUIList.Items.Count > 0) && (selectedSite != null))
				foreach (ListViewItem legacyListViewItem in sitesUIList.Items) {
					SharepointSite tag = legacyListViewItem.Tag as SharepointSite;
					if ((tag != null) && (tag.Url == selectedSite.Url)) {
						legacyListViewItem.Selected = true;
						this.sitesUIList.Select();
						break;
					}
				}
			// A new order counts as a change, so OnApply will save the order.
			_sitesModified = true;
			sitesUIList.Refresh();
			sitesUIList.Focus();
		}

		public int Priority
        {
            get { return 10; }
        }

		/// <summary>
		/// Used as the owner window for every dialog that MSGWrapper opens.
		/// </summary>
		private IntPtr TopLevelHandle {
			get { return Win32Utils.GetTopLevel(this.Handle); }
		}

		/// <summary>
		/// Pushes each changed setting. It returns false when a restart is needed, which happens
		/// only when switching from one real server to another. Example: applied index 2, new index
		/// 1 sends _socialServers[0] and returns false. Going from "None" to a server, or choosing
		/// "None", returns true.
		/// </summary>
		public bool OnApply()
		{
			bool restartMessage = false;

			if (TheSocialServersStats.AllowServerSelection && cmbBoxSocialServers.SelectedIndex != _socialServerIndex)
			{
				if (cmbBoxSocialServers.SelectedIndex == 0)
					MSGWrapper.SetSocialServer("None");
				else if (cmbBoxSocialServers.SelectedIndex > 0)
				{
					MSGWrapper.SetSocialServer(_socialServers[cmbBoxSocialServers.SelectedIndex - 1]);
					restartMessage |= _socialServerIndex > 0;
				}
					

				_socialServerIndex = cmbBoxSocialServers.SelectedIndex;
			}

			// Both social checkboxes are applied only when both are visible.
			if (chkBxShowFollowedSites.Visible && chkBxShareLocations.Visible)
			{
				chkBxShareLocations.OnApply();
				chkBxShowFollowedSites.OnApply();
			}
			
			// Saves the sort: unsorted clears the descriptor. Otherwise the order code (0, 1 or
			// -1) is stored with a descriptor such as "Title Ascending". Then the session is
			// committed and the social state refreshed.
			if (_sitesModified) {
				_sitesModified = false;
				if (_sortColumn == -1) {
					_sitesConfiguration.SitesSortDescriptor = string.Empty;
				} else {
					switch (_sortDirection)
					{
						case SortOrder.None:
							ViewConfiguration.SharePointSitesViewOrder.setValue(0);
							break;
						case SortOrder.Ascending:
							ViewConfiguration.SharePointSitesViewOrder.setValue(1);
							break;
						case SortOrder.Descending:
							ViewConfiguration.SharePointSitesViewOrder.setValue(-1);
							break;
					}
					_sitesConfiguration.SitesSortDescriptor = sitesUIList.Columns[_sortColumn].Tag + " " + _sortDirection;
				}
                MSGWrapper.UpdateSitesList(_sitesSession);
                HandleSitesListUpdated();
                _sitesModified = false;
			}

			// Each option is sent only when it differs from the value read at load time.
			if (rbDefaultView.Checked != _useDefaultView) {
				MSGWrapper.SetUseDefaultView(rbDefaultView.Checked);
				_useDefaultView = rbDefaultView.Checked;
			}

			if (cbRecentViewEnabled.Checked != _useRecentViewEnabled)
			{
				MSGWrapper.SetUseRecentViewByDefault(cbRecentViewEnabled.Checked);
				_useRecentViewEnabled = cbRecentViewEnabled.Checked;
			}

			chkBxSortViewsAlphabetically.OnApply();

			cmbDocLinks.OnApply();

			int ps = Convert.ToInt32(nmrViewPageSize.Value);
			if (ps != _viewPageSize)
			{
				MSGWrapper.SetViewPageSize(ps);
				_viewPageSize = ps;
			}

			return !restartMessage;
		}

		/// <summary>
		/// Ends the session that InitSitesList opened.
		/// </summary>
		public void OnExit() {
			MSGWrapper.EndSitesSession(_sitesSession);
		}

		/// <summary>
		/// On first load, the first call runs SetControlsEnabled while the combo is still empty, so
		/// the social checkboxes start disallowed. InitSitesList then fills the combo through
		/// HandleSitesListUpdated. The list is sized to end at the Remove button's bottom before
		/// width tracking is hooked up.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if (!_initialized)
			{
                cmbBoxSocialServers_SelectedIndexChanged(cmbBoxSocialServers, EventArgs.Empty);
				InitSitesList();
                InitDefaultView();
				InitUseRecentView();
				InitViewsListOrder();
				applyProviderSettings();
				_initialized = true;
				sitesUIList.Height = btnRemove.Bottom - sitesUIList.Top;
				sitesUIList.SizeChanged += (s, ev) => updateColumnsWidth();
			}

		}

		private void InitViewsListOrder()
		{
			chkBxSortViewsAlphabetically.Setting = ViewConfiguration.SortViewAlphabetically;
		}

		internal int SitesCount
		{
			get { return _sites != null ? _sites.Count : 0; }
		}

		/// <summary>
		/// Needs at least four fields, with fields 2 and 3 parsed as booleans. Fewer fields give
		/// null, which callers treat as nothing added or changed.
		/// </summary>
		private static SharepointSite CreateSiteInfo(string[] siteInfo) {
			return (siteInfo.Length < 4) ? null :
				new SharepointSite(siteInfo[0], siteInfo[1], Boolean.Parse(siteInfo[2]), Boolean.Parse(siteInfo[3]));
		}

		/// <summary>
		/// Fills the row: Title text, then URL, then Show or Hide for subsites. Tag holds the site
		/// so a selected row maps back to it.
		/// </summary>
		private static void UpdateUIItem(SharepointSite site, ListViewItem item) {
			item.SubItems.Clear();
			item.SubItems.Add(new ListViewItem.ListViewSubItem(item, site.Url));
			item.SubItems.Add(new ListViewItem.ListViewSubItem(item,
				site.HideSubsites ? DisplayStrings.Hide : DisplayStrings.Show));
			item.Text = site.FriendlyName;
			item.Tag = site;
		}

		/// <summary>
		/// Adds the site to _sites and to the list together, keeping the two aligned. It returns
		/// false when the info is too short.
		/// </summary>
		private bool CreateSiteItem(string[] siteInfoDetails) {
			SharepointSite site = CreateSiteInfo(siteInfoDetails);
			if (site == null) return false;
			_sites.Add(site);
			ListViewItem item = new ListViewItem();
			UpdateUIItem(site, item);
			sitesUIList.Items.Add(item);

			return true;
		}

		private void FixTitleText()
		{
			// Sites Titles
			lblTitleSites.TitleText = DisplayStrings.Sites;
			// Without user views, the section is titled Columns instead of Views.
			lblTitleViews.TitleText = _settings.HasUserViews ? DisplayStrings.Views : DisplayStrings.Columns;
			lblTitlePublish.TitleText = DisplayStrings.Documents;
		}

		/// <summary>
		/// The visible-columns radio is also checked when the provider always enables visible
		/// columns. A read-only setting locks both radios.
		/// </summary>
		private void InitDefaultView() {
			// Show/hide columns option
			_useDefaultView =
				MSGWrapper.GetUseDefaultView();
			rbDefaultView.Checked = _useDefaultView;
			rbUseVisibleColumns.Checked = !rbDefaultView.Checked || _settings.AlwaysEnableVisibleColumns;

			bool forceDefaultViewMode = MSGWrapper.IsUseDefaultViewReadOnly();
			rbDefaultView.Enabled = !forceDefaultViewMode;
			rbUseVisibleColumns.Enabled = !forceDefaultViewMode;
			lblSites.Text = string.Format(DisplayStrings.Register_SharePoint_sites, _branding.ProductName);
		}

		/// <summary>
		/// If the stored page size is below the designer minimum of 100, the minimum is lowered to
		/// it so the Value assignment is accepted. Example: stored 50 gives Minimum 50, Value 50,
		/// Increment 50; stored 300 keeps Minimum 100 and Increment 100.
		/// </summary>
		private void InitUseRecentView() {
			_useRecentViewEnabled = cbRecentViewEnabled.Checked =
				MSGWrapper.GetUseRecentViewByDefault();

			cbRecentViewEnabled.Enabled = !MSGWrapper.IsUseRecentViewModeReadOnly();
			cbRecentViewEnabled.WrapCtrlTextToPreferredSize();
			cbRecentViewEnabled.TextAlign = System.Drawing.ContentAlignment.TopLeft;

			decimal origMinimum = this.nmrViewPageSize.Minimum;
			this.nmrViewPageSize.Minimum = Math.Min(origMinimum, _viewPageSize = MSGWrapper.GetViewPageSize());
			this.nmrViewPageSize.Value = _viewPageSize;
			this.nmrViewPageSize.Increment = Math.Min(this.nmrViewPageSize.Increment, this.nmrViewPageSize.Value);
			// Page size is editable only when it is not read-only and the recent view is enabled.
			this.nmrViewPageSize.Enabled = (!MSGWrapper.IsViewPageSizeReadOnly()) && cbRecentViewEnabled.Checked;
		}

		/// <summary>
		/// sitesSessionInfo[0] is the session handle and [1] the site count. A null result leaves
		/// the list empty.
		/// </summary>
		private void InitSitesList() {
			int[] sitesSessionInfo = MSGWrapper.CreateSitesSession();
			if (null == sitesSessionInfo)
				return;
			_sitesSession = sitesSessionInfo[0];
			// The session is sorted as the list is, before its sites are read.
			if (_sortColumn != -1) MSGWrapper.SortSitesInSitesList(_sitesSession, sitesUIList.Columns[_sortColumn].Tag.ToString(), _sortDirection.ToString());
			int siteCount = sitesSessionInfo[1];
			for (int i = 0; i < siteCount; i++) {
				CreateSiteItem(MSGWrapper.GetSite(_sitesSession, i));
			}
			updateColumnsWidth();
			HandleSitesListUpdated();
		}

		/// <summary>
		/// Without subsites, that column is removed and the URL column widened. Without user views,
		/// the view controls are hidden and lblVisibleColumnsOnly takes the radio's place in row
		/// 13. The documents section is hidden when the provider has no document options.
		/// </summary>
		private void applyProviderSettings() {
			if (!_settings.HasSubSites) {
				clmnSubSites.Width = 0;
				sitesUIList.Columns.Remove(clmnSubSites);
				updateColumnsWidth();
			}
			if (!_settings.HasUserViews) {
				rbUseVisibleColumns.Visible = false;
				lblVisibleColumnsOnly.Visible = true;
				tlpContainer.Controls.Remove(lblVisibleColumnsOnly);
				tlpContainer.Controls.Add(lblVisibleColumnsOnly, 1, 13);

				rbDefaultView.Visible = false;
				btnViewAdvancedSettings.Visible = false;
				lblGroupBy.Visible = false;
				flowViewPageSize.Visible = false;
				cbRecentViewEnabled.Visible = false;
			}
			picBxSites.Image = _settings.SitesIcon;
			if (_settings.SitesLabelOverride != null) {
				lblSites.Text = string.Format(_settings.SitesLabelOverride,
					_branding.FullProductName.DoubleAmpersand());
			}
			if (!_settings.HasDocumentOptions) {
				lblTitlePublish.Visible = false;
				picBxPublish.Visible = false;
				lblPublish.Visible = false;
				btnPublish.Visible = false;
			}
		}

		private void btnViewAdvancedSettings_Click(object sender, EventArgs e) {
			MSGWrapper.OpenViewAdvancedSettings(TopLevelHandle);
		}

		private void addOrConfigureSite_Click(object sender, EventArgs e) {
			addSite_Click(sender, e);
		}

		/// <summary>
		/// Edits the single selected site, or the first site if the selection is not exactly one.
		/// Adds a site when the list is empty.
		/// </summary>
		private void configureSite_Click(object sender, EventArgs e) {
			if (_sites.Count > 0)
				editSite_Click(sender, e, (sitesUIList.SelectedIndices.Count == 1) ? sitesUIList.SelectedIndices[0] : 0);
			else
				addSite_Click(sender, e);
		}

		/// <summary>
		/// ApplySort also sets _sitesModified and re-reads the list in session order, so the new
		/// site lands in its sorted place.
		/// </summary>
		private void addSite_Click(object sender, EventArgs e) {
			if (CreateSiteItem(MSGWrapper.AddSite(_sitesSession, TopLevelHandle)))
				_sitesModified = true;
			if (_sortColumn != -1) ApplySort();
			HandleSitesListUpdated();
		}

		/// <summary>
		/// Same as addSite_Click, but it does not call HandleSitesListUpdated afterwards.
		/// </summary>
		private void addCloudSite_Click(object sender, EventArgs e)
		{
			if (CreateSiteItem(MSGWrapper.AddloudSite(_sitesSession, TopLevelHandle)))
			{
				_sitesModified = true;
			}

			if (_sortColumn != -1)
			{
				ApplySort();
			}
		}

		/// <summary>
		/// Needs exactly one selected row; its Tag is located in _sites to get the session index.
		/// </summary>
		private void editSite_Click(object sender, EventArgs e) {
			if (sitesUIList.SelectedIndices.Count != 1)
				return;
			SharepointSite site = sitesUIList.SelectedItems.Cast<ListViewItem>().Select(i => (SharepointSite) i.Tag).ToArray()[0];
			int siteSingleIndex = _sites.IndexOf(site);
			editSite_Click(sender, e, siteSingleIndex);
		}

		/// <summary>
		/// The same index is used for _sites, sitesUIList.Items and the session, so all three must
		/// be in the same order.
		/// </summary>
		private void editSite_Click(object sender, EventArgs e, int index) {
			SharepointSite site = CreateSiteInfo(MSGWrapper.EditSite(_sitesSession, TopLevelHandle, index));
			if (site == null) return;
			_sitesModified = true;
			_sites[index] = site;
			ListViewItem item = sitesUIList.Items[index];
			UpdateUIItem(site, item);
			if (_sortColumn != -1) ApplySort();
			HandleSitesListUpdated();
		}

		/// <summary>
		/// Both radios share this handler; the visible-columns button is enabled only while that
		/// radio is checked.
		/// </summary>
		private void rbUseVisibleColumns_CheckedChanged(object sender, EventArgs e) {
			btnVisible.Enabled = rbUseVisibleColumns.Checked;
		}

		/// <summary>
		/// Nothing happens when no row is selected or any selected site is read-only. Each index is
		/// looked up just before removal because earlier removals shift later indexes. Example:
		/// removing sites 1 and 3 removes the second one at index 2.
		/// </summary>
		private void removeSite_Click(object sender, EventArgs e) {
			SharepointSite[] selectedSite = sitesUIList.SelectedItems.Cast<ListViewItem>().Select(i => (SharepointSite) i.Tag).ToArray();

			if (!selectedSite.Any() || selectedSite.Any(s => s.IsReadOnly)) return;
			
			string promptMsg = selectedSite.Length == 1 ?
				string.Format(DisplayStrings.SharepointPrefs_RemoveSiteVerify, selectedSite[0].FriendlyName) :
				DisplayStrings.SharepointPrefs_RemoveSitesVerify;
			if (BiDiMessageBox.Show(this, promptMsg,
				DisplayStrings.RemoveSiteCaption, MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) !=
				DialogResult.Yes) return;
			_sitesModified = true;
			foreach (SharepointSite site in selectedSite) {

				int index = _sites.IndexOf(site);
				MSGWrapper.RemoveSite(_sitesSession, index);
				_sites.Remove(site);
	
				foreach (ListViewItem item in sitesUIList.Items.Cast<ListViewItem>().Where(item => site == item.Tag)) {
					sitesUIList.Items.Remove(item);
					break;
				}
			}
			HandleSitesListUpdated();
		}

		/// <summary>
		/// Remove needs the row being selected to be writable; Edit needs exactly one selected row.
		/// </summary>
		private void sitesUIList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
			ListViewItem item = e.Item;
			SharepointSite site = (SharepointSite) item.Tag;

			btnRemove.Enabled = e.IsSelected && !site.IsReadOnly;
			btnEdit.Enabled = sitesUIList.SelectedIndices.Count == 1;
		}

		/// <summary>
		/// Delete and Backspace go through the same confirmed removal as the Remove button.
		/// </summary>
		void sitesUIList_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				removeSite_Click(sender, e);
			}
		}

		private void cmbBoxSocialServers_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetControlsEnabled();
		}

		private void taxonomySettings_Click(object sender, EventArgs e) {
			MSGWrapper.EditTaxonomySettings(TopLevelHandle);
		}

		/// <summary>
		/// The URL column fills the space left after Title and SubSites, minus 4, with a floor of
		/// 100. Example: client width 500, Title 150, SubSites 80 gives 266.
		/// </summary>
		private void updateColumnsWidth() {
			int fix = sitesUIList.ClientSize.Width - clmnTitle.Width - clmnSubSites.Width - 4;
			clmnUrl.Width = Math.Max(100, fix);
		}

		private void visibleColumns_Click(object sender, EventArgs e) {
			MSGWrapper.EditVisibleColumns(TopLevelHandle);
		}

		/// <summary>
		/// Kept in step with InitUseRecentView: page size follows the checkbox unless it is
		/// read-only.
		/// </summary>
		private void cbRecentViewEnabled_CheckedChanged(object sender, EventArgs e)
		{
			nmrViewPageSize.Enabled = cbRecentViewEnabled.Checked && (!MSGWrapper.IsViewPageSizeReadOnly());
		}

	}
}
