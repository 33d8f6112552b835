/*
 * Presents a workbench preference page for managing the persistent site list, the social
 * networking server with its related toggles, the activity refresh interval, view, upload and
 * drag-and-drop settings, and the standalone application's startup options. Site add, edit and
 * remove go straight to the configuration provider. Most other edits are held as strings in the
 * _changes map until performOk publishes onApply through _deferredApply, which holds the
 * SettingsButtons and then the page itself. The nested listener classes reach the page's private
 * widgets and helpers only through the static access* methods. createContents must build every
 * widget before any handler or refresh runs, and setVisible(true) refills the site table every
 * time the page is shown.
 */
using System;

using org.eclipse.jface.dialogs;
using org.eclipse.jface.preference;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.views.markers;

using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.common.patterns;
using com.daltedor.common.win32;
using com.daltedor.configurations;
using com.daltedor.utils;

using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;

using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
using GlobalSitesConfiguration = com.daltedor.sharepoint.sidebar.GlobalSitesConfiguration;

namespace com.daltedor.sharepoint.preferences.preferences
{
  public class SharePointPreferencePage : PreferencePage, org.eclipse.ui.IWorkbenchPreferencePage, com.daltedor.common.controls.IApplyListener
  {
    /// <summary>
    /// Shared logger; rename, fillSitesTable, createContents and run log caught exceptions at
    /// SEVERE here instead of rethrowing them.
    /// </summary>
    private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(SharePointPreferencePage).FullName);

    /// <summary>
    /// Keys into _changes. The interval key holds the spinner value as a decimal string, which
    /// onApply parses and clamps.
    /// </summary>
    private const string IntervalSpinner = "IntervalSpinner";

    /// <summary>
    /// Holds the chosen server URL, or the literal "None" when the user picked the none entry at
    /// the top of the combo.
    /// </summary>
    private const string SocialNetworksServerName = "SocialNetworksServerName";
    private const string DnDFilesInsteadOfLinks = "DnDFilesInsteadOfLinks";
    private const string OpenTiledWithNotes = "OpenTiledWithNotes";
    private const string RunOnStartup = "RunOnStartup";
    /// <summary>
    /// Sort is a flag set by the move up/down buttons; SortColumn and SortDirection are set by
    /// header clicks. onApply checks SortColumn first and falls back to the manual order only when
    /// Sort alone is present.
    /// </summary>
    private const string Sort = "Sort";
    private const string SortColumn = "SortColumn";
    private const string SortDirection = "SortDirection";

	/// <summary>
	/// DPI-scaled minimum button size; createButtonFormDataLayout uses these as floors, never as
	/// fixed sizes.
	/// </summary>
	private static int BTN_STD_HEIGHT = JUIUtil.scale(23);
	private static int BTN_STD_WIDTH = JUIUtil.scale(90);

	private IConfigurationProvider _configurationProvider;
	private BrandingConfigurationProvisioned _brandingConfiguration;
	
	/// <summary>
	/// License result is captured once in the constructor. It gates the table listeners, the Add
	/// button, the social group, the interval spinner and several social checkboxes.
	/// </summary>
	private bool _hasLicense;
	
    /// <summary>
    /// Pending edits keyed by the string constants above, with string values. The get* helpers read
    /// a pending value first and fall back to stored configuration when the key is absent, so a
    /// key's presence alone tells onApply that something changed.
    /// </summary>
    private java.util.Map _changes = new java.util.HashMap();
    /// <summary>
    /// Collects the SettingsButtons and, last of all, the page itself; performOk calls onApply on
    /// the container's publisher so every registered listener gets the apply call.
    /// </summary>
    private com.daltedor.common.patterns.ListenerContainer _deferredApply = new com.daltedor.common.patterns.ListenerContainer(typeof(com.daltedor.common.controls.IApplyListener),
        com.daltedor.common.patterns.ListenerInvoker.ASyncInvoke);
    /// <summary>
    /// Snapshot of site unique identifiers in displayed row order, taken in performOk just before
    /// onApply, where setSiteOrder uses it if only the manual Sort flag is pending.
    /// </summary>
    private java.util.List _lastSortOrder;

    private org.eclipse.swt.widgets.Table _sitesListView;
    private org.eclipse.swt.widgets.Button _cBoHideLimitedOrNoAccessSit;
    private org.eclipse.swt.widgets.Button _btnEdit;
    private org.eclipse.swt.widgets.Button _btnAdd;
    private org.eclipse.swt.widgets.Button _btnRemove;
    private org.eclipse.swt.widgets.Button _btnUp;
    private org.eclipse.swt.widgets.Button _btnDown;

    private org.eclipse.swt.widgets.Combo _cboSocial;
    private com.daltedor.common.controls.SettingsButton _chkAddMySocialSite;
    private com.daltedor.common.controls.SettingsButton _chkShowFollowedSites;
	private com.daltedor.common.controls.SettingsButton _chkShowOffice365Teams;
    private com.daltedor.common.controls.SettingsButton _chkShareLocations;
    private com.daltedor.common.controls.SettingsButton _enableBusinessCard;
    private com.daltedor.common.controls.SettingsButton _chkOnlyDirectEMails;
    private com.daltedor.common.controls.SettingsButton _chkYammer;
    private com.daltedor.common.controls.SettingsButton _chkCollage;

    private org.eclipse.swt.widgets.Spinner _intervalSpinner;

    private org.eclipse.ui.IWorkbench _workbench;

    /// <summary>
    /// Kept so sortColumn can tell which header was clicked: the title column sorts on cell text 0,
    /// any other column on cell text 1.
    /// </summary>
    private org.eclipse.swt.widgets.TableColumn _titleColumn;

    /// <summary>
    /// The provider and branding configuration are fetched before rename runs, because rename reads
    /// the short product name from _brandingConfiguration.
    /// </summary>
    public SharePointPreferencePage() :
      base()
    {
      LicenseResults licenseResults = LicenseVerification.verifyLicense();
      _hasLicense = licenseResults.isSuccess();
      _configurationProvider = ExtensionsHelper.getConfigurationProvider();
      _brandingConfiguration = _configurationProvider.getBrandingConfiguration();

      // The preference store comes from the plug-in activator; widget values on this page are not
      // read from it, they come from the configuration classes.
      setPreferenceStore(Activator.getDefault().getPreferenceStore());

      rename();
    }

    /// <summary>
    /// One instance is shared by both header columns; the event's widget is the clicked
    /// TableColumn, which is passed on to sortColumn.
    /// </summary>
    internal class ColumnSortListener : org.eclipse.swt.widgets.Listener
    {
      internal SharePointPreferencePage outer;

      internal ColumnSortListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public virtual void handleEvent(org.eclipse.swt.widgets.Event e)
      {
        SharePointPreferencePage.accessSortColumn(outer, (org.eclipse.swt.widgets.TableColumn)e.widget);
        return ;
      }
    }

    /// <summary>
    /// Static bridge so the nested listener can call the private sortColumn; the other access*
    /// methods below follow the same pattern for fields and helpers.
    /// </summary>
    internal static void accessSortColumn(SharePointPreferencePage sppp, org.eclipse.swt.widgets.TableColumn tc)
    {
      sppp.sortColumn(tc);
    }

    /// <summary>
    /// Translates the combo selection into a server URL. "None" sits at combo position 0 with data
    /// key "index-1", so position p maps to key "index" + (p - 1); for example position 2 gives
    /// "index1", the second server that was added.
    /// </summary>
    internal class SocialServerSelectionListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal SocialServerSelectionListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent evt)
      {
        string dataKey = new java.lang.StringBuilder("index").append(
			SharePointPreferencePage.accessCboSocial(outer).getSelectionIndex() - 1).toString();
        string server = (string)SharePointPreferencePage.accessCboSocial(outer).getData(dataKey);
        // The choice is only recorded; the provider is told about it in onApply.
        SharePointPreferencePage.accessChanges(outer).put(SharePointPreferencePage.SocialNetworksServerName, server);
        // Passes false so the combo is not rebuilt, which would drop the selection the user just
        // made, but the dependent checkboxes and My Site label are still re-evaluated.
        SharePointPreferencePage.accessRefreshSocialGroupControls(outer, false);
      }
    }

    /// <summary>
    /// Stores the raw spinner value; clamping to the 5..9999 range (with 0 kept) happens later in
    /// onApply.
    /// </summary>
    internal class IntervalSelectionListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal IntervalSelectionListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent se)
      {
        SharePointPreferencePage.accessChanges(outer).put(SharePointPreferencePage.IntervalSpinner, java.lang.String.valueOf(SharePointPreferencePage.accessIntervalSpinner(outer).getSelection()));
      }
    }

    /// <summary>
    /// Opens the visible columns dialog parented to the page's shell; nothing is recorded in
    /// _changes for it.
    /// </summary>
    internal class VisibleColumnsButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal VisibleColumnsButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        com.daltedor.sharepoint.sidebar.dialogs.VisibleColumnsDialog vcd = new com.daltedor.sharepoint.sidebar.dialogs.VisibleColumnsDialog(outer.getShell());
        vcd.open();
      }
    }

    internal class AdvancedSettingsButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal AdvancedSettingsButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        com.daltedor.sharepoint.sidebar.dialogs.ViewsAdvancedSettingsDialog vasd = new com.daltedor.sharepoint.sidebar.dialogs.ViewsAdvancedSettingsDialog(outer.getShell());
        vasd.open();
      }
    }

    internal class UploadSettingsButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal UploadSettingsButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        com.daltedor.sharepoint.sidebar.dialogs.DocumentPublishingDialog dpd = new com.daltedor.sharepoint.sidebar.dialogs.DocumentPublishingDialog(outer.getShell());
		dpd.open();
      }
    }

    /// <summary>
    /// Records the checkbox state as "true" or "false"; getRunOnStartup parses it back and onApply
    /// passes it to RunOnStartupManager.
    /// </summary>
    internal class RunOnStartupListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal RunOnStartupListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
      {
        bool selection = ((org.eclipse.swt.widgets.Button)e.widget).getSelection();
        SharePointPreferencePage.accessChanges(outer).put(SharePointPreferencePage.RunOnStartup, java.lang.String.valueOf(selection));
      }
    }

    internal class OpenTiledListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal OpenTiledListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
      {
        bool selection = ((org.eclipse.swt.widgets.Button)e.widget).getSelection();
        SharePointPreferencePage.accessChanges(outer).put(SharePointPreferencePage.OpenTiledWithNotes, java.lang.String.valueOf(selection));
      }
    }

    /// <summary>
    /// Resolves which table row lies under the pointer so the tooltip can ask for that row's text.
    /// </summary>
    internal class SitesTooltipAdapter : com.daltedor.common.TableTooltip.ControlTableTooltipAdapter
    {
      internal SharePointPreferencePage outer;
      internal SitesTooltipAdapter(SharePointPreferencePage sppp, org.eclipse.swt.widgets.Control b)
        : base(b)
      {
        outer = sppp;
      }

      public override org.eclipse.swt.widgets.Item getItem(org.eclipse.swt.graphics.Point point)
      {
        return SharePointPreferencePage.accessSitesListView(outer).getItem(point);
      }
    }

    /// <summary>
    /// Tooltip text is the subsites shown/hidden message for the row; rows without a site
    /// configuration yield null.
    /// </summary>
    internal class SitesTableTooltip : com.daltedor.common.TableTooltip
    {
      internal SharePointPreferencePage outer;
      internal SitesTableTooltip(SharePointPreferencePage sppp, com.daltedor.common.TableTooltip.TableToolTipAdapder b)
        : base(b)
      {
        outer = sppp;
      }

      protected internal override string getTooltipText(org.eclipse.swt.widgets.Item item, org.eclipse.swt.graphics.Point pt)
      {
        return SharePointPreferencePage.accessSubsitesStatusMsg(outer, (org.eclipse.swt.widgets.TableItem)item);
      }
    }

    /// <summary>
    /// Supplies the table and per-row spoken text (friendly name plus subsites status) to the
    /// accessibility layer.
    /// </summary>
    internal class SitesAccessibleAdapter : com.daltedor.common.TableAccessibleAdapter
    {
      internal SharePointPreferencePage outer;
      internal SitesAccessibleAdapter(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      protected internal override org.eclipse.swt.widgets.Table getTable()
      {
        return SharePointPreferencePage.accessSitesListView(outer);
      }

      protected internal override string getText(org.eclipse.swt.widgets.TableItem item)
      {
        return SharePointPreferencePage.accessAccessibilityText(outer, item);
      }
    }

    /// <summary>
    /// Keeps the action buttons in step with the selection. With three rows and row 2 selected, Up
    /// is enabled and Down disabled; Remove is enabled only if that site is not read-only. With no
    /// selection, resetButtonsEnabledState disables them.
    /// </summary>
    internal class SitesSelectionListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal SitesSelectionListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
      {
        int selectionIndex = SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex();
        if (selectionIndex != -1)
        {
          SharePointPreferencePage.accessBtnUp(outer).setEnabled(selectionIndex > 0);
          SharePointPreferencePage.accessBtnDown(outer).setEnabled(selectionIndex < SharePointPreferencePage.accessSitesListView(outer).getItemCount() - 1);
          SharePointPreferencePage.accessBtnEdit(outer).setEnabled(true);
          SharePointPreferencePage.accessBtnRemove(outer).setEnabled(!SharePointPreferencePage.accessSiteConfiguration(outer, selectionIndex).isReadOnly());
        }
        else
          SharePointPreferencePage.accessResetButtonsEnabledState(outer);
      }
    }

    /// <summary>
    /// Double-clicking opens the edit dialog for the selected row, the same path as the Edit
    /// button.
    /// </summary>
    internal class SitesDoubleClickListener : org.eclipse.swt.events.MouseAdapter
    {
      internal SharePointPreferencePage outer;
      internal SitesDoubleClickListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void mouseDoubleClick(org.eclipse.swt.events.MouseEvent @event)
      {
        int selectionIndex = SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex();
        if (selectionIndex != -1)
        {
          SharePointPreferencePage.accessEditSiteConfiguration(outer, selectionIndex);
        }
      }
    }

    /// <summary>
    /// Delete removes the selected site only if one is selected and it is not read-only, and
    /// removeSite still asks for confirmation. F5 rebuilds the table from the provider.
    /// </summary>
    internal class SitesKeyListener : org.eclipse.swt.events.KeyAdapter
    {
      internal SharePointPreferencePage outer;
      internal SitesKeyListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void keyPressed(org.eclipse.swt.events.KeyEvent e)
      {
        int keyCode = e.keyCode;
        if (keyCode == SWT.DEL)
        {
          if (SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex() != -1 && !
              SharePointPreferencePage.accessSiteConfiguration(outer, SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex()).isReadOnly())
          {
            SharePointPreferencePage.accessRemoveSite(outer);
          }
        }
        else if (keyCode == SWT.F5)
        {
          SharePointPreferencePage.accessFillSitesTable(outer);
        }
      }
    }

    /// <summary>
    /// Builds a default configuration and opens AddSiteDialog in Add mode with the current site
    /// list. Because of the &amp;&amp; short-circuit, the site is tagged with the Manual source and
    /// handed to the provider only after OK, and the table is refilled only if the provider accepts
    /// it.
    /// </summary>
    internal class AddSiteButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal AddSiteButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig = SideBarViewPart.createDefaultConfig();

        com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog dialog = new com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog(outer.getShell(), siteConfig, 
			com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog.Mode.Add, SiteHelper.getSitesConfigurationList());

        if (dialog.open() == Window.OK && SharePointPreferencePage.accessConfigurationProvider(outer).addSiteConfiguration(
            siteConfig.setProperty(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.SiteSource,
              com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.Manual.toString())))
        {
          SharePointPreferencePage.accessFillSitesTable(outer);
        }
      }
    }

    internal class EditSiteButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal EditSiteButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        int selectionIndex = SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex();
        if (selectionIndex != -1)
        {
          SharePointPreferencePage.accessEditSiteConfiguration(outer, selectionIndex);
        }
      }
    }
    
    internal class RemoveSiteButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal RemoveSiteButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }
    
      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        SharePointPreferencePage.accessRemoveSite(outer);
      }
    }
    
    /// <summary>
    /// Moves the selected row one place up. It relies on the button being enabled only when the
    /// selected index is above 0.
    /// </summary>
    internal class MoveUpButtonListener : org.eclipse.swt.events.SelectionAdapter
    { 
      internal SharePointPreferencePage outer;
      internal MoveUpButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }
    
      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        int selectionIndex = SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex();
        SharePointPreferencePage.accessSwapItems(outer, selectionIndex, selectionIndex - 1);
        // Marks a manual order and removes any pending column sort, so onApply saves the row order
        // taken in performOk instead of re-sorting by column.
        SharePointPreferencePage.accessChanges(outer).put(SharePointPreferencePage.Sort, java.lang.String.valueOf(true));
        SharePointPreferencePage.accessChanges(outer).remove(SharePointPreferencePage.SortColumn);
      }
    }

    /// <summary>
    /// Mirror of move up; relies on the button being enabled only when the selection is not the
    /// last row.
    /// </summary>
    internal class MoveDownButtonListener : org.eclipse.swt.events.SelectionAdapter
    {
      internal SharePointPreferencePage outer;
      internal MoveDownButtonListener(SharePointPreferencePage sppp)
      {
        outer = sppp;
      }

      public override void widgetSelected(org.eclipse.swt.events.SelectionEvent @event)
      {
        int selectionIndex = SharePointPreferencePage.accessSitesListView(outer).getSelectionIndex();
        SharePointPreferencePage.accessSwapItems(outer, selectionIndex, selectionIndex + 1);
        SharePointPreferencePage.accessChanges(outer).put(SharePointPreferencePage.Sort, java.lang.String.valueOf(true));
        SharePointPreferencePage.accessChanges(outer).remove(SharePointPreferencePage.SortColumn);
      }
    }

    /// <summary>
    /// Static accessors used by the nested listener classes; each returns the field or forwards to
    /// the private method of the given page.
    /// </summary>
    internal static org.eclipse.swt.widgets.Table accessSitesListView(SharePointPreferencePage sppp)
    {
      return sppp._sitesListView;
    }
    
    internal static org.eclipse.swt.widgets.Button accessBtnUp(SharePointPreferencePage sppp)
    {
      return sppp._btnUp;
    }
    
    internal static org.eclipse.swt.widgets.Button accessBtnDown(SharePointPreferencePage sppp)
    {
      return sppp._btnDown;
    }
    
    internal static org.eclipse.swt.widgets.Button accessBtnEdit(SharePointPreferencePage sppp)
    {
      return sppp._btnEdit;
    }
    
    internal static org.eclipse.swt.widgets.Button accessBtnRemove(SharePointPreferencePage sppp)
    {
      return sppp._btnRemove;
    }
    
    internal static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration accessSiteConfiguration(SharePointPreferencePage sppp, int i)
    {
      return sppp.getSiteConfiguration(i);
    }
    
    internal static void accessResetButtonsEnabledState(SharePointPreferencePage sppp)
    {
      sppp.resetButtonsEnabledState();
    }
    
    internal static void accessEditSiteConfiguration(SharePointPreferencePage sppp, int i)
    {
      sppp.editSiteConfiguration(i);
    }
    
    internal static void accessRemoveSite(SharePointPreferencePage sppp)
    {
      sppp.removeSite();
    }
    
    internal static void accessFillSitesTable(SharePointPreferencePage sppp)
    {
      sppp.fillSitesTable();
    }
    
    internal static com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider accessConfigurationProvider(SharePointPreferencePage sppp)
    {
      return sppp._configurationProvider;
    }
    
    internal static void accessSwapItems(SharePointPreferencePage sppp, int i1, int i2)
    {
      sppp.swapItems(i1, i2);
    }
    
    internal static java.util.Map accessChanges(SharePointPreferencePage sppp)
    {
      return sppp._changes;
    }
    
    internal static org.eclipse.swt.widgets.Combo accessCboSocial(SharePointPreferencePage sppp)
    {
      return sppp._cboSocial;
    }
    
    internal static void accessRefreshSocialGroupControls(SharePointPreferencePage sppp, bool reloadServers)
    {
      sppp.refreshSocialGroupControls(reloadServers);
    }
    
    internal static org.eclipse.swt.widgets.Spinner accessIntervalSpinner(SharePointPreferencePage sppp)
    {
      return sppp._intervalSpinner;
    }
    
    internal static string accessSubsitesStatusMsg(SharePointPreferencePage sppp, org.eclipse.swt.widgets.TableItem ti)
    {
      return sppp.getSubsitesStatusMsg(ti);
    }
    
    internal static string accessAccessibilityText(SharePointPreferencePage sppp, org.eclipse.swt.widgets.TableItem ti)
    {
      return sppp.getAccessibilityText(ti);
    }
    
    /// <summary>
    /// Finds this page's node among the top-level preference nodes by comparing its id with the
    /// class's full name, ignoring case, and sets its name to the branded short product name; the
    /// loop stops at the first match.
    /// </summary>
    private void rename()
    {
      string productName = _brandingConfiguration.getShortProductName();
      try
      {
        java.util.List list = org.eclipse.ui.PlatformUI.getWorkbench().getPreferenceManager().getElements(0);
        for (int i = 0; i < list.size(); i++)
        {
          IPreferenceNode iPreferenceNode = (IPreferenceNode)list.get(i);
          // Only the top-level list is searched, so a node nested under another page would not be
          // renamed. Any exception is logged and the page keeps its default name.
          if (string.Equals(iPreferenceNode.getId(), this.GetType().FullName, StringComparison.OrdinalIgnoreCase))
          {
            JReflectUtil.setConfigurationName(iPreferenceNode, productName);
            break;
          }
        }
      }
      catch (Exception throwable)
      {
        Log.log(java.util.logging.Level.SEVERE, "Exception caught while renaming SharePointPreferencesPage.", throwable);
      }
    }

    /// <summary>
    /// Appends a resizable column to _sitesListView, so the table must already exist when this is
    /// called.
    /// </summary>
    protected internal virtual org.eclipse.swt.widgets.TableColumn createTableColumn(int style, string title, int width)
    {
      TableColumn tableColumn = new TableColumn(_sitesListView, style);
      tableColumn.setText(title);
      tableColumn.setResizable(true);
      tableColumn.setWidth(width);
      return tableColumn;
    }

    private void registerAccessibilityListener()
    {
      _sitesListView.getAccessible().addAccessibleListener(new SharePointPreferencePage.SitesAccessibleAdapter(this));
    }

    /// <summary>
    /// Width is the largest of the standard width, the label length converted from characters to
    /// pixels, and the natural width. For example, with a standard width of 90, a converted label
    /// width of 60 and a natural width of 110, the width is 110. Height is the larger of the
    /// standard and natural heights.
    /// </summary>
    private FormData createButtonFormDataLayout(Button btn)
    {
      Point defSz = btn.computeSize(SWT.DEFAULT, SWT.DEFAULT, true);
      FormData btnLayout = new FormData();

      //width
      int textW = convertWidthInCharsToPixels(btn.getText().Length);
      btnLayout.width = Math.Max(BTN_STD_WIDTH, Math.Max(textW, defSz.x));
      //height
      btnLayout.height = Math.Max(BTN_STD_HEIGHT, defSz.y);

      return btnLayout;
    }

    /// <summary>
    /// Rebuilds or re-evaluates the social server combo and every control that depends on the
    /// chosen server. With reloadServers the combo is refilled from the server list and "None" is
    /// inserted at the top. The combo is then locked when a provisioned read-only default applies,
    /// its text is set to the effective server, and the checkbox permissions, My Site label and
    /// interval spinner are updated.
    /// </summary>
    private void refreshSocialGroupControls(bool reloadServers)
    {
      bool any = false;
      if (reloadServers)
      {
        // Clearing the combo also drops its items; the data keys are overwritten for the indices
        // added below.
        _cboSocial.removeAll();
        
        ISiteConfiguration defaultSocialServer =
            _configurationProvider.getProvisionedDefaultSocialServer();

        java.util.List socialServers = com.daltedor.sharepoint.sidebar.SiteHelper.getSocialNetworkingServers();
        for (int i = 0; i < socialServers.size(); i++)
        {
          string server = (string)socialServers.get(i);
          _cboSocial.add(getSocialServerDisplay(server));
          // The data key uses the loop index, so combo position p + 1 later maps back to key
          // "index" + p once "None" has been inserted at position 0.
          _cboSocial.setData("index" + i, server);

          // On reaching the provisioned read-only default server, the loop stops after adding it,
          // so later servers are left out of the combo and the combo is locked.
          if (defaultSocialServer != null &&
              defaultSocialServer.isReadOnlyProvisionedDefaultSocialServer() &&
              server == defaultSocialServer.getSocialNetworkingServer())
          {
            any = true;
            break;
          }
        }

        // The combo is also locked when there is no provisioned default but automatic server
        // selection is disabled as a read-only setting.
        any |= defaultSocialServer == null &&
          _configurationProvider.isDisableSocialServerAutoSelection() &&
          _configurationProvider.isDisableSocialServerAutoSelectionReadOnly();

        // Inserted at position 0 after the servers, which shifts every server down one place; this
        // is why selection handlers subtract 1 before building the data key.
        _cboSocial.add(com.daltedor.common.CommonMessages.JTextUtil_None, 0);
        _cboSocial.setData("index-1", "None");
      }

      // The combo is usable only if it holds more than the "None" entry and no lock applies; when
      // reloadServers is false, the lock flag stays false.
      _cboSocial.setEnabled(_cboSocial.getItemCount() > 1 && !any);

      // Clears any selection before setting the text. Setting the text on this read-only combo
      // selects the matching entry, and SetMySiteText later reads that selection index.
      _cboSocial.select(-1);
      string socialServer = getSocialServer();

      if (com.daltedor.common.JTextUtil.notEmpty(socialServer))
      {
        _cboSocial.setText(getSocialServerDisplay(socialServer));
        // The raw "None" value has no display form of its own, so the localized none text is shown
        // in its place.
        if ("None" == socialServer)
        {
          _cboSocial.setText(com.daltedor.common.CommonMessages.JTextUtil_None);
        }
      }

      // Integer flags used as booleans: by default My Site support is off and e-mail management is
      // on until a server configuration says otherwise.
      int addMySiteEnabled = 0;
      int emailManagementEnabled = 1;
      bool hasSocialServer = ConfigurationProviderBase.hasSocialServer(socialServer);

      ISiteConfiguration socialServerConfiguration = null;
      if (hasSocialServer)
      {
        // A pending server choice is looked up among the persistent sites; otherwise the current
        // social server configuration comes from the user profile helper.
        if (_changes.containsKey(SocialNetworksServerName))
        {
          socialServerConfiguration = com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration((string)_changes.get(SocialNetworksServerName), IConfigurationProvider.PersistentSites);
        }
        else
        {
          socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
        }

        if (socialServerConfiguration != null)
        {
          addMySiteEnabled = com.daltedor.sharepoint.sidebar.SiteHelper.getFactory(
              socialServerConfiguration).isTrue("config.site.SupportsMySite") ? 1 : 0;
          emailManagementEnabled = socialServerConfiguration.isEmailHidden() ? 0 : 1;
        }
      }

      // Disable subscription control if needed
      _chkAddMySocialSite.setAllowed(addMySiteEnabled == 1 && _hasLicense);
      // Each checkbox's allowed state is derived again on every refresh. Followed sites and Teams
      // need a chosen server whose configuration reports the matching support, and location
      // sharing needs a server and a license.
      _chkShowFollowedSites.setAllowed(hasSocialServer && ISiteConfiguration.Properties.SupportsSkyDrive.isTrue(socialServerConfiguration));
      _chkShowOffice365Teams.setAllowed(hasSocialServer && ISiteConfiguration.Properties.SupportsOffice365Groups.isTrue(socialServerConfiguration));
      _chkShareLocations.setAllowed(hasSocialServer && _hasLicense);
      _enableBusinessCard.setAllowed(emailManagementEnabled == 1 && hasSocialServer && _hasLicense);
      _chkOnlyDirectEMails.setAllowed(_hasLicense);
      // Yammer and Collage need the bin folder and at least one row in the site table, so the site
      // table must be filled before this call gives a current answer.
      _chkYammer.setAllowed(JPlatformUtil.hasBinFolder() && hasSites());
      _chkCollage.setAllowed(JPlatformUtil.hasBinFolder() && hasSites());

      // Must follow the combo text update above, because the label is chosen from the combo's
      // current selection.
      SetMySiteText();

	  // The spinner is re-initialized on every refresh, so it must exist before the first refresh
	  // in createContents.
	  initSpinner();
    }

    /// <summary>
    /// Returns the pending checkbox value when one is recorded, otherwise the current value from
    /// RunOnStartupManager.
    /// </summary>
    private bool getRunOnStartup()
    {
      return _changes.containsKey(RunOnStartup) ? java.lang.Boolean.valueOf((string)_changes.get(RunOnStartup)).booleanValue() : RunOnStartupManager.getRunOnStartup();
    }

    private bool getOpentTiledWithNotes()
    {
      return _changes.containsKey(OpenTiledWithNotes) ? java.lang.Boolean.valueOf((string)_changes.get(OpenTiledWithNotes)).booleanValue() : ApplicationConfiguration.getApplicationConfiguration().getOpenTiled();
    }

    /// <summary>
    /// With neither unlimited sites nor private labeling in the branding, a site can be added only
    /// while the table is empty, which limits it to one site.
    /// </summary>
    private bool canAddSite()
    {
      return BrandingProvider.AllowUnlimitedSites.isTrue(new object[0]) || 
        BrandingProvider.PrivateLabelingEnabled.isTrue(new object[0]) || 
        _sitesListView.getItemCount() == 0;
    }

    private ISiteConfiguration getSiteConfiguration(int itemInd)
    {
      return getSiteConfiguration(_sitesListView.getItem(itemInd));
    }

    /// <summary>
    /// Rebuilds the table from the provider's persistent sites. Each row gets the friendly name and
    /// a subsites icon in cell 0, the URL in cell 1, and the configuration under the
    /// "SharePointSiteAccount" data key. It then resets the buttons and reloads the social combo,
    /// whose server list and checkbox rules depend on the sites.
    /// </summary>
    private void fillSitesTable()
    {
      try
      {
		  string name = "";
		  string url = "";
          // Clearing the rows also clears the selection, so resetButtonsEnabledState below
          // disables the row-specific buttons.
          _sitesListView.removeAll();

          java.util.Iterator it = _configurationProvider.getSiteConfigurations(IConfigurationProvider.PersistentSites).iterator();
          while (it.hasNext())
          {
            ISiteConfiguration siteConfig = (ISiteConfiguration)it.next();
            name = siteConfig.getFriendlyName();
            url = siteConfig.getSiteUrl();
            TableItem item = new TableItem(_sitesListView, SWT.NONE);
            item.setText(0, name);
            item.setImage(0, createImage(siteConfig.getSubSitesHidden()));
            item.setText(1, url);
            // Every other method reads the configuration back through this key, so any code that
            // recreates a row must copy it.
            item.setData("SharePointSiteAccount", siteConfig);
          }

          resetButtonsEnabledState();

          // Any exception during the rebuild is logged below, and the table is left with whatever
          // rows were added before it.
          refreshSocialGroupControls(true);
      }
      catch (Exception throwable)
      {
        Log.log(java.util.logging.Level.SEVERE, "Error createContents SharePointPreferencesPage", throwable);
      }
    }

    /// <summary>
    /// The icon shows whether the site's subsites are hidden or shown.
    /// </summary>
    private Image createImage(bool subSitesHidden)
    {
      return subSitesHidden ? JUIUtil.loadImage(this.GetType(), "/icons/Spin_sitewithoutsubsites.png") : 
        JUIUtil.loadImage(this.GetType(), "/icons/Spin_sitewithsubsites.png");
    }

    /// <summary>
    /// Disables Edit, Remove, Up and Down only when nothing is selected. With a selection their
    /// state is left as the selection listener set it, while Add is always re-evaluated through
    /// canAddSite.
    /// </summary>
    private void resetButtonsEnabledState()
    {
      if (_sitesListView.getSelectionIndex() == -1)
      {
        _btnEdit.setEnabled(false);
        _btnRemove.setEnabled(false);
        _btnUp.setEnabled(false);
        _btnDown.setEnabled(false);
      }
      _btnAdd.setEnabled(canAddSite());
    }

    /// <summary>
    /// Returns whatever is stored under the row's data key; the tooltip and accessibility helpers
    /// treat a null result as a row without a site.
    /// </summary>
    private ISiteConfiguration getSiteConfiguration(TableItem item)
    {
      return (ISiteConfiguration)item.getData("SharePointSiteAccount");
    }

    private string getSubsitesStatusMsg(ISiteConfiguration sp)
    {
      return sp.getSubSitesHidden() ? PreferenceMessages.MainPageSubsitesHidden : PreferenceMessages.MainPageSubsitesShown;
    }

    /// <summary>
    /// Lists each row's unique identifier in displayed order; performOk stores the result for
    /// setSiteOrder.
    /// </summary>
    private java.util.List getSiteOrder()
    {
      java.util.List result = new java.util.ArrayList(_sitesListView.getItemCount());
      TableItem[] items = _sitesListView.getItems();
      for (int index = 0; index < items.Length; index++)
      {
        TableItem item = items[index];
        result.add(getSiteConfiguration(item).getUniqueIdentifier());
      }
      return result;
    }

    /// <summary>
    /// Returns the pending server when it is still among the valid servers or is "None"; a stale
    /// pending value is removed from _changes and the stored server is returned. onApply calls this
    /// too, so a server that went away is never written.
    /// </summary>
    private string getSocialServer()
    {
      if (_changes.containsKey(SocialNetworksServerName))
      {
        string serverName = (string)_changes.get(SocialNetworksServerName);
        java.util.List validServers = com.daltedor.sharepoint.sidebar.SiteHelper.getSocialNetworkingServers();
        if (validServers.contains(serverName) || "None" == serverName)
        {
          return serverName;
        }
        else
        {
          _changes.remove(SocialNetworksServerName);
        }
      }

      return _configurationProvider.getSocialServer();
    }

    private string getSocialServerDisplay(string socialServer)
    {
      return new System.Text.RegularExpressions.Regex("https?://").Replace(socialServer, "", 1);
    }

    private bool hasSites()
    {
      return _sitesListView.getItemCount() > 0;
    }

    /// <summary>
    /// Chooses the My Site checkbox label. If the selected server's site configuration is flagged
    /// IsSkyDrive, the label names the branded personal site; otherwise the plain My Site text is
    /// used.
    /// </summary>
    private void SetMySiteText()
    {
      // Same mapping as the selection listener: combo position p reads data key "index" + (p - 1),
      // so the "None" entry at position 0 maps to "index-1".
      string key = new java.lang.StringBuilder("index").append(_cboSocial.getSelectionIndex() - 1).toString();
      string socialServerUrl = (string)_cboSocial.getData(key);
      ISiteConfiguration siteConfig = com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration(socialServerUrl, IConfigurationProvider.PersistentSites);
      _chkAddMySocialSite.setText(ISiteConfiguration.Properties.IsSkyDrive.isTrue(siteConfig) ? 
          JTextUtil.format(PreferenceMessages.MainPageSocialAddSkyDrive, _brandingConfiguration.getPersonalSite()) :
          PreferenceMessages.MainPageSocialAddMySite);
    }
    
    /// <summary>
    /// Shows the stored activity interval in the spinner and disables the spinner when there is no
    /// license or the setting is read-only.
    /// </summary>
    private void initSpinner()
    {
      com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration cfg = com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration();

      _intervalSpinner.setEnabled(_hasLicense && !SocialConfiguration.ActivitiesInterval.isReadOnly());

      int index = SocialConfiguration.ActivitiesInterval.getInt();

      if (!SocialConfiguration.ActivitiesInterval.isReadOnly())
      {
        // Unless the setting is read-only, the value is brought into range: 0 is kept, anything
        // else below 5 (including negatives) becomes 5, and anything above 9999 becomes 9999. For
        // example, a stored 3 is shown as 5.
        if (index < 5 && index != 0)
        {
          index = 5;
        }
        if (index > 9999)
        {
          index = 9999;
        }

        // A value changed by the clamping is recorded as pending, so pressing OK writes the
        // corrected value even if the user never touches the spinner.
        if (SocialConfiguration.ActivitiesInterval.getInt() != index)
        {
          _changes.put(IntervalSpinner, java.lang.String.valueOf(index));
        }
      }

      // A read-only value is shown as stored, without clamping.
      _intervalSpinner.setSelection(index);
    }

    /// <summary>
    /// A null name is replaced with an empty string before formatting the confirmation message.
    /// </summary>
    private bool confirmRemoveSite(string siteName)
    {
      if (null == siteName)
      {
        siteName = "";
      }

      string message = JTextUtil.format(PreferenceMessages.MainPageRemoveSiteConfirm, siteName);
      string title = PreferenceMessages.MainPageRemoveSiteTitle;
      ImprovedMessageDialog dlg = JUIUtil.getYesNoMsgDialog(title, message, 
          MessageDialog.ERROR, getShell());
      // Button index 0 is the first (Yes) button, so any other result, including closing the
      // dialog, counts as No.
      return (dlg.open() == 0);
    }

    /// <summary>
    /// Sorts the table rows in place by the clicked column. Clicking the current sort column flips
    /// its direction; a new column starts ascending. The header text and the direction word are
    /// recorded for onApply, and the rows are then insertion-sorted using the default locale's
    /// Collator.
    /// </summary>
    private void sortColumn(TableColumn currentColumn)
    {
      int sortDir = SWT.UP;
      if (currentColumn == _sitesListView.getSortColumn())
      {
        sortDir = _sitesListView.getSortDirection() == SWT.UP ? SWT.DOWN : SWT.UP;
      }
      else
      {
        _sitesListView.setSortColumn(currentColumn);
      }
      // The column is recorded by its displayed header text, and any manual Sort flag stays set;
      // onApply gives SortColumn precedence.
      _changes.put(SortColumn, currentColumn.getText());
      _changes.put(SortDirection, sortDir == SWT.DOWN ? "Descending" : "Ascending");
      TableItem[] items = _sitesListView.getItems();
      java.text.Collator collator = java.text.Collator.getInstance(java.util.Locale.getDefault());
      int index = currentColumn == _titleColumn ? 0 : 1;
      // Insertion sort: for each row i, the first earlier row j it should precede is found and row
      // i is recreated at j. Ascending with titles B, A: at i = 1, A compares below B at j = 0, so
      // A moves to position 0, giving A, B.
      for (int i = 1; i < items.Length; i++)
      {
        string value = items[i].getText(index);

        for (int j = 0; j < i; j++)
        {
          string compareTo = items[j].getText(index);

          // A strict comparison leaves equal values in their order, so rows that compare as equal
          // keep their relative order.
          if (((sortDir == SWT.UP) && (collator.compare(value, compareTo) < 0)) || 
              ((sortDir == SWT.DOWN) && (collator.compare(value, compareTo) > 0)))
          {
            // Item "i" should be at index "j"

            string text = items[i].getText(0);
            Image image = items[i].getImage(0);
            string serverUrl = items[i].getText(1);
            object data = items[i].getData("SharePointSiteAccount");

            // Row i is disposed before the copy is inserted at j; since j < i, the disposal does
            // not shift position j.
            items[i].dispose();
            // The new row copies both cells, the icon and the configuration data, so tooltips,
            // editing and getSiteOrder keep working on the moved row.
            TableItem item = new TableItem(_sitesListView, SWT.NONE, j);
            item.setText(0, text);
            item.setImage(0, image);
            item.setText(1, serverUrl);
            item.setData("SharePointSiteAccount", data);

            // The row array is fetched again because the previous array still holds the disposed
            // item and the old positions.
            items = _sitesListView.getItems();
            break;
          }
        }

      }
      // The header arrow is updated only after the rows are in the new order.
      _sitesListView.setSortDirection(sortDir);
    }

    /// <summary>
    /// The provider is changed by the dialog helper; the table is refilled only when the helper
    /// returns a non-null result.
    /// </summary>
    private void editSiteConfiguration(int selectedIndex)
    {
      if ((AddSiteDialog.editSiteAndUpdate(getShell(), getSiteConfiguration(selectedIndex), false) != null))
      {
        fillSitesTable();
      }
    }

    /// <summary>
    /// Asks for confirmation, then removes the site from the provider at once, not through
    /// _changes, and lets the provider update the social server if the removed site affected it.
    /// </summary>
    private void removeSite()
    {
      int sel = _sitesListView.getSelectionIndex();
      if (sel != -1)
      {
        ISiteConfiguration siteConfig = getSiteConfiguration(sel);
        string siteName = siteConfig.getFriendlyName();
        if (confirmRemoveSite(siteName))
        {
          _configurationProvider.removeSiteConfiguration(siteConfig);
          _configurationProvider.updateSocialServerIfNeeded();

          // After the row is removed, and if it was not the first, the row now at the same index
          // is selected and the arrows are set for it. Removing the first row leaves nothing
          // selected.
          _sitesListView.remove(sel);
          if (sel > 0)
          {
            _sitesListView.setSelection(sel);
            _btnUp.setEnabled(sel > 0);
            _btnDown.setEnabled(sel < _sitesListView.getItemCount() - 1);
            _sitesListView.forceFocus();
          }
        }
      }
      // Runs even when nothing was removed; the combo is reloaded because the set of social
      // servers can depend on the remaining sites.
      resetButtonsEnabledState();
      refreshSocialGroupControls(true);
    }

    /// <summary>
    /// Moves row i to position j by removing it and recreating it there. With i = 2 and j = 1 the
    /// row lands at 1 and the old row 1 moves to 2; with i = 1 and j = 2 the rows after 1 shift up
    /// first, so the moved row ends up after its former neighbour.
    /// </summary>
    private void swapItems(int i, int j)
    {
      TableItem[] items = _sitesListView.getItems();
      TableItem ti = items[i];
      string text = ti.getText(0);
      Image image = ti.getImage(0);
      string url = ti.getText(1);
      object data = ti.getData("SharePointSiteAccount");

      // Removal happens before insertion, so j is an index into the shortened list; for a one-step
      // move it stays within range.
      _sitesListView.remove(i);
      TableItem ti2 = new TableItem(_sitesListView, SWT.NONE, j);
      ti2.setText(0, text);
      ti2.setImage(0, image);
      ti2.setText(1, url);
      ti2.setData("SharePointSiteAccount", data);

      // The arrows are set for the moved row's new position, and it is reselected so repeated
      // clicks keep moving the same site.
      _btnUp.setEnabled(j > 0);
      _btnDown.setEnabled(j < _sitesListView.getItemCount() - 1);

      _sitesListView.setSelection(ti2);
    }

    /// <summary>
    /// Returns null for rows without a configuration, which the tooltip and accessibility adapters
    /// pass through.
    /// </summary>
    private string getSubsitesStatusMsg(TableItem item)
    {
      ISiteConfiguration s = getSiteConfiguration(item);
      return s != null ? getSubsitesStatusMsg(s) : null;
    }

    /// <summary>
    /// Spoken text is the friendly name followed by the subsites status, for example a name then
    /// the localized hidden or shown message.
    /// </summary>
    private string getAccessibilityText(TableItem item)
    {
      ISiteConfiguration s = getSiteConfiguration(item);
      return s != null ? (s.getFriendlyName()+" "+getSubsitesStatusMsg(s)) : null;
    }
    
    /// <summary>
    /// Builds the page inside a scrolled composite as a single column of groups: sites, social
    /// networking, views, upload, drag and drop, and, for the standalone window only, application
    /// settings. Widgets are created in dependency order, because the first social refresh needs
    /// every social checkbox and the spinner. Any exception is logged and null is returned.
    /// </summary>
    protected internal override org.eclipse.swt.widgets.Control createContents(Composite composite)
    {
      try
      {
      	// The inner composite is the scrolled content; it has no layout-driven size, which is why
      	// it is sized by hand at the end.
      	ScrolledComposite scrollComp = new ScrolledComposite(composite, SWT.V_SCROLL | SWT.H_SCROLL | SWT.BORDER);
      	Composite comp = new Composite(scrollComp, SWT.NONE);
      	scrollComp.setContent(comp);

      	GridLayout gridLayout = new GridLayout();
      	gridLayout.numColumns = 1;
      	comp.setLayout(gridLayout);

        MnemonicsManager mnemonicsManager = new MnemonicsManager(Log);
        Group gpList = new Group(comp, SWT.NONE);
        gpList.setText(PreferenceMessages.MainPageSites);
        FormLayout layout = new FormLayout();
        layout.marginHeight = JUIUtil.scale(10);
        layout.marginWidth = JUIUtil.scale(10);
        layout.spacing = JUIUtil.scale(10);
        gpList.setLayout(layout);

        Label configLabel = new Label(gpList, SWT.NONE);
		configLabel.setText(mnemonicsManager.assign(PreferenceMessages.MainPageMsgCfgConnector));
        FormData fd42 = new FormData();
        configLabel.setLayoutData(fd42);

        // Single selection matches the code elsewhere, which works only with getSelectionIndex.
        _sitesListView = new Table(gpList, SWT.V_SCROLL | SWT.SINGLE | SWT.H_SCROLL | SWT.FULL_SELECTION | SWT.BORDER);
        _sitesListView.setHeaderVisible(true);
        _sitesListView.setLinesVisible(false);

        FormData fd32 = new FormData();
        fd32.width = JUIUtil.scale(400);
        fd32.height = JUIUtil.scale(110);
        fd32.top = new FormAttachment(configLabel);
        _sitesListView.setLayoutData(fd32);

        _titleColumn = createTableColumn(SWT.LEFT, PreferenceMessages.MainPageTitle, JUIUtil.scale(150));

        TableColumn tableColumn2 = createTableColumn(SWT.LEFT, PreferenceMessages.MainPageUrl, JUIUtil.scale(250));

        org.eclipse.swt.widgets.Listener listener = new ColumnSortListener(this);
        _titleColumn.addListener(SWT.Selection, listener);
        tableColumn2.addListener(SWT.Selection, listener);

        // Selection, double-click and key handling on the table are attached only with a license,
        // so without one the row buttons are never enabled by selection.
        if (_hasLicense)
        {

          _sitesListView.addSelectionListener(new SharePointPreferencePage.SitesSelectionListener(this));
          _sitesListView.addMouseListener(new SharePointPreferencePage.SitesDoubleClickListener(this));
          _sitesListView.addKeyListener(new SharePointPreferencePage.SitesKeyListener(this));
        }

        _cBoHideLimitedOrNoAccessSit = new Button(gpList, SWT.CHECK);
		_cBoHideLimitedOrNoAccessSit.setText(PreferenceMessages.SharePointPreferencePage_HideSubsitesWithLimitedOrNoAccess);
		// The hide-limited-access checkbox is written directly in performOk, not through _changes;
		// its enabled state follows the read-only flag of the global sites setting.
		_cBoHideLimitedOrNoAccessSit.setSelection(GlobalSitesConfiguration.getGlobalSitesConfiguration().getHideLimitedOrNoAccessSites());
		_cBoHideLimitedOrNoAccessSit.setEnabled(!GlobalSitesConfiguration.getGlobalSitesConfiguration().isHideLimitedOrNoAccessSitesReadOnly());
        FormData fd2 = new FormData();
        fd2.left = new FormAttachment(_sitesListView, 0, SWT.LEFT);
        fd2.top = new FormAttachment(_sitesListView, 0, SWT.BOTTOM);
        _cBoHideLimitedOrNoAccessSit.setLayoutData(fd2);
        
        // Both need _sitesListView to exist, since the adapters read it through the accessors.
        registerAccessibilityListener();
        initTooltip();

        _btnAdd = new Button(gpList, SWT.NONE);
        _btnAdd.setText(mnemonicsManager.assign(PreferenceMessages.MainPageAddSite));
        FormData lbl_fd = createButtonFormDataLayout(_btnAdd);
        lbl_fd.left = new FormAttachment(_cBoHideLimitedOrNoAccessSit, 0, SWT.LEFT);
        lbl_fd.top = new FormAttachment(_cBoHideLimitedOrNoAccessSit, 0, SWT.BOTTOM);
        _btnAdd.setLayoutData(lbl_fd);

        // This is the initial state; fillSitesTable later sets Add through canAddSite each time
        // the page is shown.
        _btnAdd.setEnabled(_hasLicense);

        _btnAdd.addSelectionListener(new SharePointPreferencePage.AddSiteButtonListener(this));

        _btnEdit = new Button(gpList, SWT.NONE);
        _btnEdit.setText(mnemonicsManager.assign(PreferenceMessages.MainPageEditSite));
        _btnEdit.setEnabled(false);

        lbl_fd = createButtonFormDataLayout(_btnEdit);
        lbl_fd.left = new FormAttachment(_btnAdd, 0, SWT.RIGHT);
        lbl_fd.top = new FormAttachment(_cBoHideLimitedOrNoAccessSit, 0, SWT.BOTTOM);
        _btnEdit.setLayoutData(lbl_fd);

        _btnEdit.addSelectionListener(new SharePointPreferencePage.EditSiteButtonListener(this));

        _btnRemove = new Button(gpList, SWT.NONE);
        _btnRemove.setText(mnemonicsManager.assign(PreferenceMessages.MainPageRemoveSite));
        _btnRemove.setEnabled(false);

        lbl_fd = createButtonFormDataLayout(_btnRemove);
        lbl_fd.left = new FormAttachment(_btnEdit, 0, SWT.RIGHT);
        lbl_fd.top = new FormAttachment(_cBoHideLimitedOrNoAccessSit, 0, SWT.BOTTOM);
        _btnRemove.setLayoutData(lbl_fd);

        _btnRemove.addSelectionListener(new SharePointPreferencePage.RemoveSiteButtonListener(this));

        // The arrow buttons show Unicode triangles, so a font that has those characters is
        // requested from the cache.
        Font ftLstArrow = JUIUtil.getFontFromCache("Lucida Sans Unicode", SWT.NORMAL);

        _btnUp = new Button(gpList, SWT.NONE);
        _btnUp.setFont(ftLstArrow);
        _btnUp.setText("\u25B2");
        _btnUp.setEnabled(false);
        lbl_fd = new FormData();
        Point buttonSize = _btnUp.computeSize(SWT.DEFAULT, SWT.DEFAULT, true);


        // Both sides use the natural height, which gives a square arrow button that the down
        // button copies.
        lbl_fd.width = buttonSize.y;
        lbl_fd.height = buttonSize.y;
        lbl_fd.left = new FormAttachment(_sitesListView, 10, SWT.RIGHT);
        // Up sits to the right of the table and a little below its top; Down is attached just
        // under Up with a small overlap.
        lbl_fd.top = new FormAttachment(_sitesListView, 30, SWT.TOP);
        _btnUp.setLayoutData(lbl_fd);

        _btnUp.addSelectionListener(new SharePointPreferencePage.MoveUpButtonListener(this));

        _btnDown = new Button(gpList, SWT.NONE);
        _btnDown.setFont(ftLstArrow);
        _btnDown.setText("\u25BC");
        _btnDown.setEnabled(false);
        lbl_fd = new FormData();
        lbl_fd.width = buttonSize.y;
        lbl_fd.height = buttonSize.y;
        lbl_fd.left = new FormAttachment(_btnUp, 0, SWT.LEFT);
        lbl_fd.top = new FormAttachment(_btnUp, -5, SWT.BOTTOM);
        _btnDown.setLayoutData(lbl_fd);

        _btnDown.addSelectionListener(new SharePointPreferencePage.MoveDownButtonListener(this));



        // Disabling the group disables the controls inside it when there is no license.
        Group gpCommunity = new Group(comp, SWT.NONE);
        gpCommunity.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
        gpCommunity.setText(PreferenceMessages.MainPageSocialNetworking);
        GridLayout cmGridLayout = new GridLayout();
        cmGridLayout.numColumns = 2;
        cmGridLayout.marginHeight = JUIUtil.scale(10);
        cmGridLayout.marginWidth = JUIUtil.scale(10);
        gpCommunity.setLayout(cmGridLayout);
        gpCommunity.setEnabled(_hasLicense);

        Label chooseServerLabel = new Label(gpCommunity, SWT.WRAP);
        GridData chooseServerLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chooseServerLabelLayout.widthHint = JUIUtil.scale(200);
        chooseServerLabel.setLayoutData(chooseServerLabelLayout);
        chooseServerLabel.setText(PreferenceMessages.MainPageChooseSocialNetworkingServer);

        // Read-only, so only listed entries can be chosen and setText selects a matching entry.
        _cboSocial = new Combo(gpCommunity, SWT.READ_ONLY);
        GridData comboSocialLayout = new GridData(SWT.RIGHT, SWT.CENTER, false, false);
        comboSocialLayout.verticalIndent = -5;
        comboSocialLayout.widthHint = JUIUtil.scale(200);
        _cboSocial.setLayoutData(comboSocialLayout);
        _cboSocial.addSelectionListener(new SharePointPreferencePage.SocialServerSelectionListener(this));
        _cboSocial.setEnabled(_hasLicense);

        // Each social SettingsButton is given its configuration item and registered with
        // _deferredApply, so it receives onApply when performOk publishes; the page never writes
        // these values itself.
        _chkShareLocations = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.ShareLocations);
		_chkShareLocations.setText(PreferenceMessages.SharePointPreferencePage_ShareLocations);
        GridData chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        _chkShareLocations.setLayoutData(chkLabelLayout);
        _deferredApply.addListener(_chkShareLocations);

        _chkAddMySocialSite = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.ShowMySite);
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        _chkAddMySocialSite.setLayoutData(chkLabelLayout);
        _deferredApply.addListener(_chkAddMySocialSite);

        _chkShowFollowedSites = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.ShowFollowedSites);
		_chkShowFollowedSites.setText(PreferenceMessages.MainPageShowFollowedSites);
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        _chkShowFollowedSites.setLayoutData(chkLabelLayout);
        _deferredApply.addListener(_chkShowFollowedSites);

		_chkShowOffice365Teams = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, Office365Configuration.SupportMicrosoftTeams);
		chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
		_chkShowOffice365Teams.setText(PreferenceMessages.MainPageShowOffice365Teams);
		chkLabelLayout.horizontalSpan = 2;
		_chkShowOffice365Teams.setLayoutData(chkLabelLayout);
		_deferredApply.addListener(_chkShowOffice365Teams);

        _enableBusinessCard = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.ShowPeopleIntegration);
        _enableBusinessCard.setText(PreferenceMessages.MainPageShowPeopleInfoPane);
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        _enableBusinessCard.setLayoutData(chkLabelLayout);
        _deferredApply.addListener(_enableBusinessCard);

        _chkOnlyDirectEMails = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.OnlyDirectEmails);
		_chkOnlyDirectEMails.setText(PreferenceMessages.SharePointPreferencePage_OnlyDirectMessages);
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
		_chkOnlyDirectEMails.setLayoutData(chkLabelLayout);
		_deferredApply.addListener(_chkOnlyDirectEMails);

        _chkYammer = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.YammerEnabled);
		_chkYammer.setText(PreferenceMessages.SharePointPreferencePage_Yammer);
		chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
		chkLabelLayout.horizontalSpan = 2;
		_chkYammer.setLayoutData(chkLabelLayout);
		_deferredApply.addListener(_chkYammer);

        // The grey hint under the checkbox depends on whether the .NET Framework is installed.
        Label yammerLabel = new Label(gpCommunity, SWT.NONE);
        yammerLabel.setText(!JPlatformUtil.isDotNetFrameworkInstalled() ? 
            PreferenceMessages.SharePointPreferencePage_YammerDotNetFrameworkNotInstalled : 
            PreferenceMessages.SharePointPreferencePage_YammerTrustedMsg);
        yammerLabel.setForeground(JUIUtil.getGrayTextColor());
        JUIUtil.setCssClassName(yammerLabel, "Comment");
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        chkLabelLayout.horizontalIndent = JUIUtil.scale(16);
        yammerLabel.setLayoutData(chkLabelLayout);

        _chkCollage = new com.daltedor.common.controls.SettingsButton(gpCommunity, SWT.CHECK, SocialConfiguration.TopicsEnabled);
		_chkCollage.setText(PreferenceMessages.SharePointPreferencePage_Collage);
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        _chkCollage.setLayoutData(chkLabelLayout);
        _deferredApply.addListener(_chkCollage);

        Label collageLabel = new Label(gpCommunity, SWT.NONE);
        collageLabel.setText(!JPlatformUtil.isDotNetFrameworkInstalled() ? 
            PreferenceMessages.SharePointPreferencePage_YammerDotNetFrameworkNotInstalled : 
            PreferenceMessages.SharePointPreferencePage_YammerTrustedMsg);
        collageLabel.setForeground(JUIUtil.getGrayTextColor());
        JUIUtil.setCssClassName(collageLabel, "Comment");
        chkLabelLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        chkLabelLayout.horizontalSpan = 2;
        chkLabelLayout.horizontalIndent = JUIUtil.scale(16);
        collageLabel.setLayoutData(chkLabelLayout);
        
        // Three columns hold the label, the spinner and the unit label on one row.
        TightContainer tcRefreshUpdateContainer = new TightContainer(gpCommunity, SWT.NONE, 3, false, 0, 0);
        GridLayout tcRefreshUpdateLayout = (GridLayout)tcRefreshUpdateContainer.getLayout();
        tcRefreshUpdateLayout.horizontalSpacing = JUIUtil.scale(5);
        tcRefreshUpdateContainer.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));

        Label intervalLabel = new Label(tcRefreshUpdateContainer, SWT.NONE);
        intervalLabel.setText(PreferenceMessages.SharePointPreferencePageRefreshUpdatesEvery);

        _intervalSpinner = new Spinner(tcRefreshUpdateContainer, SWT.BORDER);
        _intervalSpinner.addSelectionListener(new SharePointPreferencePage.IntervalSelectionListener(this));
        // The maximum is set well above 9999 while typing is limited to 4 characters; values above
        // 9999 reach _changes and are clamped in onApply.
        _intervalSpinner.setMaximum(9999 * 10);
        _intervalSpinner.setTextLimit(4);

        Label unitLabel = new Label(tcRefreshUpdateContainer, SWT.NONE);
        unitLabel.setText(PreferenceMessages.SharePointPreferencePageMinute);

        // First fill of the combo and the dependent controls; everything they touch, including the
        // spinner, has been created above. The site table is still empty at this point.
        refreshSocialGroupControls(true);

        Group viewGroup = new Group(comp, SWT.NONE);
        viewGroup.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
        viewGroup.setText(PreferenceMessages.MainPageViews);
        GridLayout gridLayout2 = new GridLayout();
        gridLayout2.numColumns = 2;
        gridLayout2.marginHeight = JUIUtil.scale(10);
        gridLayout2.marginWidth = JUIUtil.scale(10);
        viewGroup.setLayout(gridLayout2);

        // Both radio buttons are bound to ViewConfiguration.UseDefaultView, the first with an
        // extra true argument; only the second one is added to _deferredApply below.
        com.daltedor.common.controls.SettingsButton chkVisibleColumns = new com.daltedor.common.controls.SettingsButton(viewGroup, SWT.RADIO, ViewConfiguration.UseDefaultView, true);
        chkVisibleColumns.setText(mnemonicsManager.assign(PreferenceMessages.MainPageViewsAlwaysShow));
        GridData viewColsLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        viewColsLayout.widthHint = JUIUtil.scale(200);
        chkVisibleColumns.setLayoutData(viewColsLayout);

        Button btnVisibleColumnsSettings = new Button(viewGroup, SWT.NONE);
        GridData btnVisibleColumnsSettingsLayout = new GridData(SWT.RIGHT, SWT.CENTER, false, false);
        btnVisibleColumnsSettingsLayout.verticalIndent = JUIUtil.scale(-5);
        btnVisibleColumnsSettings.setLayoutData(btnVisibleColumnsSettingsLayout);
        btnVisibleColumnsSettings.setText(mnemonicsManager.assign(PreferenceMessages.MainPageColumnsButton));
        btnVisibleColumnsSettings.addSelectionListener(new SharePointPreferencePage.VisibleColumnsButtonListener(this));

        com.daltedor.common.controls.SettingsButton chkClearTypeViews = new com.daltedor.common.controls.SettingsButton(viewGroup, SWT.RADIO, ViewConfiguration.UseDefaultView);
        chkClearTypeViews.setText(mnemonicsManager.assign(PreferenceMessages.MainPageViewsUseDefault));
        GridData btnClearTypeViews = new GridData(GridData.FILL, GridData.FILL, true, true);
        btnClearTypeViews.horizontalSpan = 2;
        chkClearTypeViews.setLayoutData(btnClearTypeViews);
        // Natural size of the Columns button, measured so the Upload button further down can share
        // its width.
        _deferredApply.addListener(chkClearTypeViews);

        Point lastSettingSize = btnVisibleColumnsSettings.computeSize(SWT.DEFAULT, SWT.DEFAULT); // hack to fix the size of the buttons

        Label lblAdvancedSettings = new Label(viewGroup, SWT.NONE);
		lblAdvancedSettings.setText(PreferenceMessages.ViewsAdvancedSettingsText);

        Button btnAdvancedSettings = new Button(viewGroup, SWT.NONE);
        GridData btnAdvancedSettingsLayout = new GridData(SWT.RIGHT, SWT.CENTER, false, false);
        btnAdvancedSettingsLayout.verticalIndent = JUIUtil.scale(-3);
        btnAdvancedSettings.setLayoutData(btnAdvancedSettingsLayout);
		btnAdvancedSettings.setText(mnemonicsManager.assign(PreferenceMessages.ViewsAdvancedSettingsButton));
        btnAdvancedSettings.addSelectionListener(new SharePointPreferencePage.AdvancedSettingsButtonListener(this));

        Group uploadGroup = new Group(comp, SWT.NONE);
		uploadGroup.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
        uploadGroup.setText(PreferenceMessages.SharePointPreferencePageUpload);
        GridLayout uploadGroupLayout = new GridLayout();
        uploadGroupLayout.numColumns = 2;
        uploadGroupLayout.marginHeight = JUIUtil.scale(10);
        uploadGroupLayout.marginWidth = JUIUtil.scale(10);
        uploadGroupLayout.horizontalSpacing = JUIUtil.scale(10);
        uploadGroup.setLayout(uploadGroupLayout);

        Label btnUploadSettingsTitle = new Label(uploadGroup, SWT.WRAP);
        GridData btnUploadSettingsTitleLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        btnUploadSettingsTitleLayout.widthHint = viewColsLayout.widthHint;
        btnUploadSettingsTitle.setLayoutData(btnUploadSettingsTitleLayout);
        btnUploadSettingsTitle.setText(PreferenceMessages.SharePointPreferencePageUploadTitle);

        Button btnUploadSettings = new Button(uploadGroup, SWT.NONE);
        GridData btnUploadSettingsLayout = new GridData(SWT.RIGHT, SWT.CENTER, false, false);
        btnUploadSettingsLayout.verticalIndent = JUIUtil.scale(-5);
        btnUploadSettings.setLayoutData(btnUploadSettingsLayout);
        btnUploadSettings.setText(PreferenceMessages.SharePointPreferencePageUploadButton);
        btnUploadSettings.addSelectionListener(new SharePointPreferencePage.UploadSettingsButtonListener(this));

        Point btn2Size = btnUploadSettings.computeSize(SWT.DEFAULT, SWT.DEFAULT); // hack to fix the size of the buttons
        // The Upload button's width hint is the larger of the two natural widths, so the
        // right-hand buttons in the views and upload groups line up.
        btnUploadSettingsLayout.widthHint = Math.Max(lastSettingSize.x, btn2Size.x);



        Group dndGorup = new Group(comp, SWT.NONE);
		dndGorup.setText(PreferenceMessages.MainPageDndSettings);
        GridLayout dndGorupLayout = new GridLayout();
        dndGorupLayout.numColumns = 1;
        dndGorupLayout.marginHeight = JUIUtil.scale(10);
        dndGorupLayout.marginWidth = JUIUtil.scale(10);
        GridData dndGorupLayoutData = new GridData(GridData.FILL, GridData.FILL, true, true);
        dndGorup.setLayout(dndGorupLayout);
        dndGorup.setLayoutData(dndGorupLayoutData);

        com.daltedor.common.controls.SettingsButton btnDragFileInsteadLink = new com.daltedor.common.controls.SettingsButton(dndGorup, SWT.CHECK, DNDConfiguration.DragFilesInsteadOfLinks);
        // The label text differs when the page runs in an embedded window.
        btnDragFileInsteadLink.setText(mnemonicsManager.assign(JUIUtil.EMBEDDED_WINDOW ? PreferenceMessages.MainPageDndFilesInsteadLinksOutlook : PreferenceMessages.MainPageDndFilesInsteadLinks));
        GridData linkInsteadLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
        linkInsteadLayout.horizontalSpan = 2;
        btnDragFileInsteadLink.setLayoutData(linkInsteadLayout);
        _deferredApply.addListener(btnDragFileInsteadLink);

        // The application group exists only for a standalone, non-embedded window, so its two
        // checkboxes and their _changes keys never occur elsewhere.
        if (_configurationProvider.hasStandaloneWindow() && !JUIUtil.EMBEDDED_WINDOW)
        {
          Group appGorup = new Group(comp, SWT.NONE);
          appGorup.setText(PreferenceMessages.MainPageApplicationSettings);
          GridLayout appGorupLayout = new GridLayout();
          appGorupLayout.numColumns = 1;
          appGorupLayout.marginHeight = JUIUtil.scale(10);
          appGorupLayout.marginWidth = JUIUtil.scale(10);
          GridData appGorupLayoutData = new GridData(GridData.FILL, GridData.FILL, true, true);
          appGorup.setLayout(appGorupLayout);
          appGorup.setLayoutData(appGorupLayoutData);

          Button btnRunOnStartup = new Button(appGorup, SWT.CHECK);
          btnRunOnStartup.setText(mnemonicsManager.assign(PreferenceMessages.MainPageRunOnStartup));
          GridData runOnStartupLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
          runOnStartupLayout.horizontalSpan = 2;
          btnRunOnStartup.setLayoutData(runOnStartupLayout);
          btnRunOnStartup.setSelection(getRunOnStartup());
          btnRunOnStartup.addSelectionListener(new SharePointPreferencePage.RunOnStartupListener(this));

          Button btnStartTiled = new Button(appGorup, SWT.CHECK);
          btnStartTiled.setText(mnemonicsManager.assign(PreferenceMessages.MainPageStartTile));
          GridData startTiledLayout = new GridData(GridData.FILL, GridData.FILL, true, true);
          startTiledLayout.horizontalSpan = 2;
          btnStartTiled.setEnabled(!ApplicationConfiguration.getApplicationConfiguration().isOpenTiledReadOnly());
          btnStartTiled.setLayoutData(startTiledLayout);
          btnStartTiled.setSelection(getOpentTiledWithNotes());
          btnStartTiled.addSelectionListener(new SharePointPreferencePage.OpenTiledListener(this));
        }

        // The scrolled composite does not size its content, so the content is set to its preferred
        // size once all groups exist.
        comp.setSize(comp.computeSize(SWT.DEFAULT, SWT.DEFAULT));

        // The page is registered after every SettingsButton, so its own onApply is the last
        // listener added.
        _deferredApply.addListener(this);

        return scrollComp;
      }
      catch (Exception ex)
      {
        Log.log(java.util.logging.Level.SEVERE, "Error createContents SharePointPreferencesPage", ex);
      }

      return null;
    }

    /// <summary>
    /// Stores the workbench for run and removes the Defaults and Apply buttons, so pending changes
    /// are committed only through OK.
    /// </summary>
    public virtual void init(org.eclipse.ui.IWorkbench workbench)
    {
      this._workbench = workbench;
      noDefaultAndApplyButton();
    }

    private void initTooltip()
    {
      new SitesTableTooltip(this, new SitesTooltipAdapter(this, _sitesListView));
    }

    /// <summary>
    /// Left empty; with the Defaults button removed this path does nothing on the page.
    /// </summary>
    protected internal override void performDefaults()
    {
    }

    /// <summary>
    /// Checks whether Collage, Yammer or the hide-limited-access setting changed, writes the
    /// hide-limited-access value at once, shows a restart notice if any of them changed, snapshots
    /// the row order and publishes onApply. It always returns true, so the dialog closes.
    /// </summary>
    public override bool performOk()
    {
      bool broadcastEvent = false;
      // The checkboxes are compared with stored values before onApply runs, so the stored values
      // are still the old ones; a checkbox that is not allowed is skipped.
      if ((_chkCollage.isAllowed()) && (_chkCollage.getSelection() != SocialConfiguration.TopicsEnabled.isTrue()))
      {
        broadcastEvent = true;
      }
      if ((_chkYammer.isAllowed()) && (_chkYammer.getSelection() != SocialConfiguration.YammerEnabled.isTrue()))
      {
        broadcastEvent = true;
      }
      if (_cBoHideLimitedOrNoAccessSit.getSelection() != GlobalSitesConfiguration.getGlobalSitesConfiguration().getHideLimitedOrNoAccessSites())
      {
        GlobalSitesConfiguration.getGlobalSitesConfiguration().setHideLimitedOrNoAccessSites(_cBoHideLimitedOrNoAccessSit.getSelection());
        broadcastEvent = true;
      }
      if (broadcastEvent)
      {
        JUIUtil.openInformationMessageBox(PreferenceMessages.SharePointPreferencePage_RestartRequired,
            PreferenceMessages.SharePointPreferencePage_PleaseRestartToGetChanges, getShell());
      }
      // Must come before publishing, because onApply passes _lastSortOrder to setSiteOrder when
      // only a manual move is pending.
      _lastSortOrder = getSiteOrder();
      ((com.daltedor.common.controls.IApplyListener)_deferredApply.getPublisher()).onApply();
      return true;
    }

    /// <summary>
    /// Writes each pending change whose key is present in _changes; absent keys leave stored
    /// configuration untouched.
    /// </summary>
    public virtual void onApply()
    {
      if (_changes.containsKey(OpenTiledWithNotes))
      {
        ApplicationConfiguration.getApplicationConfiguration().setOpenTiled(getOpentTiledWithNotes());
      }
      if (_changes.containsKey(SocialNetworksServerName))
      {
        _configurationProvider.setSocialServer(getSocialServer(), true, null);
      }
      // Same clamping as initSpinner: "12000" becomes 9999, "3" becomes 5 and "0" stays 0. The
      // value is written only if it differs from the stored one.
      if (_changes.containsKey(IntervalSpinner))
      {
        int index = java.lang.Integer.parseInt((string)_changes.get(IntervalSpinner));
        if (index < 5 && index != 0)
        {
          index = 5;
        }
        if (index > 9999)
        {
          index = 9999;
        }

        if (SocialConfiguration.ActivitiesInterval.getInt() != index)
        {
          SocialConfiguration.ActivitiesInterval.setValue(index);
        }
      }
      // setRunOnStartup is called only when the key is pending; a non-zero result is treated as
      // missing rights and reported in an error box.
      if (_changes.containsKey(RunOnStartup) && RunOnStartupManager.setRunOnStartup(getRunOnStartup()) != 0)
      {
        com.daltedor.common.JUIUtil.openErrorMessageBox(PreferenceMessages.MainPageInsufficientRights,
            PreferenceMessages.MainPageInsufficientRightsText, getShell());
      }
      if (_changes.containsKey(ViewConfiguration.UseDefaultView))
      {
        ViewConfiguration.UseDefaultView.setValue((string)_changes.get(ViewConfiguration.UseDefaultView));
      }
      // A column sort is applied by header text and direction; otherwise a manual move saves the
      // snapshot order. A header click after a move wins, while a move after a header click
      // removes SortColumn, so the manual order is used.
      if (_changes.containsKey(SortColumn))
      {
        _configurationProvider.applySort((string)_changes.get(SortColumn), (string)_changes.get(SortDirection));
      }
      else if (_changes.containsKey(Sort))
      {
        _configurationProvider.setSiteOrder(_lastSortOrder);
      }
    }

    /// <summary>
    /// Runs the job with a busy indicator in the active workbench window and returns false after
    /// logging any exception; it needs init to have set _workbench.
    /// </summary>
    private bool run(SecondJob job)
    {
      try
      {
        com.daltedor.common.JUIUtil.execJobWithBusyIndicator(job, _workbench.getActiveWorkbenchWindow());
      }
      catch (Exception ex)
      {
        Log.log(java.util.logging.Level.SEVERE, "Failed running config job.", ex);
        return false;
      }

      return true;
    }

    /// <summary>
    /// The table is refilled every time the page is shown, which also refreshes the social combo
    /// and dependent checkboxes, so changes made elsewhere appear before the page becomes visible.
    /// </summary>
    public override void setVisible(bool visible)
    {
      if (visible)
      {
        fillSitesTable();
      }
      base.setVisible(visible);
    }
  }
}
