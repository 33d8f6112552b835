/*
 * Defines a closed, enum-like set of usage entries, each a static readonly instance built in
 * declaration order and carrying a resource-string name, an IValueProvider, or a visibility flag.
 * Every constructor ends in EnsureIntegrity, which uses reflection to check that the public entry
 * at the instance's _index is matched by a private int constant at the same position. That
 * constant's value must be the index, and its name must be the entry's name in upper case. ID
 * exposes the index as text, and GetItems hands back the base class's item list. Defining DEBUG
 * here keeps the Debug.Assert checks compiled into this file in every build configuration.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

using com.daltedor.utils;
using Properties = com.daltedor.settings.Properties;

namespace com.daltedor.configurations
{
    /// <summary>
    /// Instances come only from the private constructors below, so the static fields form the whole
    /// set. Adding an entry means adding a field and, at the same position in the constant region,
    /// a matching constant.
    /// </summary>
    public sealed class UsageInfo : BaseHarmonyEnum<UsageInfo>
    {

        /// <summary>
        /// Runs once per instance while the static fields are initialized. It depends on the public
        /// fields and the non-public static fields both coming back in declaration order, so that
        /// position _index lines up in both lists.
        /// </summary>
        private void EnsureIntegrity()
        {
            var definitor = this.GetType();
            var staticEnumFields = definitor.GetFields();
            // For example, the instance with _index 3 looks at the fourth public field,
            // DocumentOpen.
            var nameOfDef = staticEnumFields[_index].Name;
            // The only non-public static fields this class declares are the int constants, so this
            // list is the constant table in order.
            var indexConstantFields = definitor.GetFields(BindingFlags.NonPublic | BindingFlags.Static);
            // Fires when an entry was added without a constant, for instance a 75th field while
            // only 74 constants exist.
            Debug.Assert(_index < indexConstantFields.Length, "DEV: MISSING INT CONSTANT FOR " + nameOfDef);
            var indexFields = indexConstantFields[_index];
            // The argument is ignored for a static field, so the value read is the constant
            // itself.
            var intValueOfIndexField = indexFields.GetValue(indexFields);
            var nameOfIndexField = indexFields.Name;
            // Catches a constant at the right position but with the wrong number, for example
            // SEARCH at position 12 holding 13.
            Debug.Assert(_index == int.Parse(intValueOfIndexField.ToString()), "DEV: WRONG INT CONSTANT VALUE FOR " + nameOfIndexField);
            // Catches constants out of order: at index 3 the constant must be named DOCUMENTOPEN,
            // the upper-cased form of DocumentOpen.
            Debug.Assert(nameOfIndexField == nameOfDef.ToUpperInvariant(), "DEV: WRONG ENUM INDEX FOR " + nameOfDef);
        }

        /// <summary>
        /// Decimal text of the index, so DocumentNew yields "0" and PostToChannel yields "73". The
        /// integrity checks tie this value to the entry's declaration position.
        /// </summary>
        internal string ID
        {
            get
            {
                return _index.ToString();
            }
        }

        #region USAGE INFOS
        /// <summary>
        /// The first 26 entries take their names from resource strings through the single-string
        /// constructor, with no value provider.
        /// </summary>
        public static readonly UsageInfo DocumentNew = new UsageInfo(Properties.Resources.DocumentNew);
        public static readonly UsageInfo DocumentUpload = new UsageInfo(Properties.Resources.DocumentUpload);
        public static readonly UsageInfo DocumentDownload = new UsageInfo(Properties.Resources.DocumentDownload);
        public static readonly UsageInfo DocumentOpen = new UsageInfo(Properties.Resources.DocumentOpen);
        public static readonly UsageInfo DocumentEdit = new UsageInfo(Properties.Resources.DocumentEdit);
        public static readonly UsageInfo DocumentCheckIn = new UsageInfo(Properties.Resources.DocumentCheckIn);
        public static readonly UsageInfo DocumentCheckOut = new UsageInfo(Properties.Resources.DocumentCheckOut);
        public static readonly UsageInfo DocumentApproveReject = new UsageInfo(Properties.Resources.DocumentApproveReject);
        public static readonly UsageInfo CopyLink = new UsageInfo(Properties.Resources.CopyLink);
        public static readonly UsageInfo CopyLinkWithDocumentID = new UsageInfo(Properties.Resources.CopyLinkWithDocumentID);
        public static readonly UsageInfo CopyAddress = new UsageInfo(Properties.Resources.CopyAddress);
        public static readonly UsageInfo PropertyEdit = new UsageInfo(Properties.Resources.PropertyEdit);
        public static readonly UsageInfo Search = new UsageInfo(Properties.Resources.Search);
        public static readonly UsageInfo AddNewSite = new UsageInfo(Properties.Resources.AddNewSite);
        public static readonly UsageInfo ReplaceAttachemtWithLink = new UsageInfo(Properties.Resources.ReplaceAttachemtWithLink);
        public static readonly UsageInfo SaveEmailToSharepoint = new UsageInfo(Properties.Resources.SaveEmailToSharepoint);
        public static readonly UsageInfo SendUsageInfo = new UsageInfo(Properties.Resources.SendUsageInfo);
        public static readonly UsageInfo ViewSitesAndBlogs = new UsageInfo(Properties.Resources.ViewSitesAndBlogs);
        public static readonly UsageInfo OpenOrganizationChart = new UsageInfo(Properties.Resources.OpenOrganizationChart);
        public static readonly UsageInfo ViewProfile = new UsageInfo(Properties.Resources.ViewProfile);
        public static readonly UsageInfo NavigateToSomeoneFiles = new UsageInfo(Properties.Resources.NavigateToSomeoneFiles);
        public static readonly UsageInfo NavigateToMySiteDocuments = new UsageInfo(Properties.Resources.NavigateToMySiteDocuments);
        public static readonly UsageInfo BaseNavigation = new UsageInfo(Properties.Resources.BaseNavigation);
        public static readonly UsageInfo OutlookRulesUpload = new UsageInfo(Properties.Resources.OutlookRulesUpload);
        public static readonly UsageInfo LinksGenerated = new UsageInfo(Properties.Resources.LinksGenerated);
        public static readonly UsageInfo AddCloud = new UsageInfo(Properties.Resources.AddCloud);
        /// <summary>
        /// From here on, entries use the parameterless constructor and so get an empty name and a
        /// null ValueProvider.
        /// </summary>
        public static readonly UsageInfo ShowHarmonyExplorer = new UsageInfo();
        public static readonly UsageInfo ShowHarmonyInspector = new UsageInfo();
        /// <summary>
        /// Visiblize runs on the new instance before the field is assigned and returns that same
        /// instance, giving it a fresh OneTime. Entries built without it keep Visibility null.
        /// </summary>
        public static readonly UsageInfo ShowHarmonyVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo ShowHarmonySplitVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo ShowLocationContextMenu = new UsageInfo();
        public static readonly UsageInfo ShowLocationRibbonExplorer = new UsageInfo();
        public static readonly UsageInfo ShowLocationRibbonInspector = new UsageInfo();
        public static readonly UsageInfo ShowLocationVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo OpenLinkInObvaroExplorer = new UsageInfo();
        public static readonly UsageInfo OpenLinkInObvaroInspector = new UsageInfo();
        public static readonly UsageInfo OpenLinkInObvaroVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo SaveMessageContextMenu = new UsageInfo();
        public static readonly UsageInfo SaveMessageContextMenuVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo SaveAttachmentsContextMenu = new UsageInfo();
        public static readonly UsageInfo SaveAttachmentsContextMenuVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo SaveMessageRibbonMenu = new UsageInfo();
        public static readonly UsageInfo SaveMessageRibbonInspector = new UsageInfo();
        public static readonly UsageInfo SaveAttachmentsRibbonExplorer = new UsageInfo();
        public static readonly UsageInfo SaveAttachmentsRibbonInspector = new UsageInfo();
        public static readonly UsageInfo SaveAttachmentsRibbonVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo VerifyLinksAccess = new UsageInfo();
        public static readonly UsageInfo VerifyLinksAccessVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo CheckSaveMessage = new UsageInfo();
        public static readonly UsageInfo CheckSaveMessageVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo PreferencesExplorer = new UsageInfo();
        public static readonly UsageInfo PreferencesInspector = new UsageInfo();
        public static readonly UsageInfo PreferencesVisiblility = new UsageInfo().Visiblize();
        public static readonly UsageInfo SaveToSharepointDialogResultYes = new UsageInfo();
        public static readonly UsageInfo SaveToSharepointDialogResultNo = new UsageInfo();
        public static readonly UsageInfo SaveToSharepointDialogResultCancel = new UsageInfo();
        public static readonly UsageInfo ShareDialogAppearance = new UsageInfo();
        public static readonly UsageInfo ShareDialogResultYes = new UsageInfo();
        public static readonly UsageInfo ShareDialogResultCancel = new UsageInfo();
        public static readonly UsageInfo ObvaroDisabledByUser = new UsageInfo();
        /// <summary>
        /// These entries get an empty name and an IValueProvider taken from a reader object, which
        /// later code can read through ValueProvider.
        /// </summary>
        public static readonly UsageInfo SidebarStatusExplorer = new UsageInfo(SidebarReader.Explorer);
        public static readonly UsageInfo SidebarStatusInspector = new UsageInfo(SidebarReader.Inspector);
        public static readonly UsageInfo HideSaveMessageButton = new UsageInfo(PrefsReader.HideSaveMessageButton);
        public static readonly UsageInfo HideSaveMessageButtonProvisioned = new UsageInfo(ProvisionedReader.HideSaveMessageButton);
        public static readonly UsageInfo HideSaveMessageButtonProvisionedReadOnly = new UsageInfo(ProvisionedReadOnlyReader.HideSaveMessageButton);
        public static readonly UsageInfo ReplaceAttachmentsWithLinks = new UsageInfo(PrefsReader.ReplaceAttachmentsWithLinks);
        public static readonly UsageInfo ReplaceAttachmentsWithLinksProvisioned = new UsageInfo(ProvisionedReader.ReplaceAttachmentsWithLinks);
        public static readonly UsageInfo ReplaceAttachmentsWithLinksProvisionedReadOnly = new UsageInfo(ProvisionedReadOnlyReader.ReplaceAttachmentsWithLinks);
        public static readonly UsageInfo SearchGlobalSearchScopeAllSites = new UsageInfo();
        public static readonly UsageInfo SearchGlobalSearchScopeFavorites = new UsageInfo();
        public static readonly UsageInfo DropOnTeamChannel = new UsageInfo();
        public static readonly UsageInfo ExpandTeam = new UsageInfo();
        public static readonly UsageInfo NavigateToChannel = new UsageInfo();
        public static readonly UsageInfo PostToChannel = new UsageInfo();
        #endregion USAGE INFOS

        #region HIDDEN CONSTANTS AND INTS

        /// <summary>
        /// Each constant must equal its own position and be named as the public field at that
        /// position in upper case. EnsureIntegrity checks both, so inserting an entry in the middle
        /// means renumbering every constant after it.
        /// </summary>
        private const int DOCUMENTNEW = 0;
        private const int DOCUMENTUPLOAD = 1;
        private const int DOCUMENTDOWNLOAD = 2;
        private const int DOCUMENTOPEN = 3;
        private const int DOCUMENTEDIT = 4;
        private const int DOCUMENTCHECKIN = 5;
        private const int DOCUMENTCHECKOUT = 6;
        private const int DOCUMENTAPPROVEREJECT = 7;
        private const int COPYLINK = 8;
        private const int COPYLINKWITHDOCUMENTID = 9;
        private const int COPYADDRESS = 10;
        private const int PROPERTYEDIT = 11;
        private const int SEARCH = 12;
        private const int ADDNEWSITE = 13;
        private const int REPLACEATTACHEMTWITHLINK = 14;
        private const int SAVEEMAILTOSHAREPOINT = 15;
        private const int SENDUSAGEINFO = 16;
        private const int VIEWSITESANDBLOGS = 17;
        private const int OPENORGANIZATIONCHART = 18;
        private const int VIEWPROFILE = 19;
        private const int NAVIGATETOSOMEONEFILES = 20;
        private const int NAVIGATETOMYSITEDOCUMENTS = 21;
        private const int BASENAVIGATION = 22;
        private const int OUTLOOKRULESUPLOAD = 23;
        private const int LINKSGENERATED = 24;
        private const int ADDCLOUD = 25;
        private const int SHOWHARMONYEXPLORER = 26;
        private const int SHOWHARMONYINSPECTOR = 27;
        private const int SHOWHARMONYVISIBLILITY = 28;
        private const int SHOWHARMONYSPLITVISIBLILITY = 29;
        private const int SHOWLOCATIONCONTEXTMENU = 30;
        private const int SHOWLOCATIONRIBBONEXPLORER = 31;
        private const int SHOWLOCATIONRIBBONINSPECTOR = 32;
        private const int SHOWLOCATIONVISIBLILITY = 33;
        private const int OPENLINKINOBVAROEXPLORER = 34;
        private const int OPENLINKINOBVAROINSPECTOR = 35;
        private const int OPENLINKINOBVAROVISIBLILITY = 36;
        private const int SAVEMESSAGECONTEXTMENU = 37;
        private const int SAVEMESSAGECONTEXTMENUVISIBLILITY = 38;
        private const int SAVEATTACHMENTSCONTEXTMENU = 39;
        private const int SAVEATTACHMENTSCONTEXTMENUVISIBLILITY = 40;
        private const int SAVEMESSAGERIBBONMENU = 41;
        private const int SAVEMESSAGERIBBONINSPECTOR = 42;
        private const int SAVEATTACHMENTSRIBBONEXPLORER = 43;
        private const int SAVEATTACHMENTSRIBBONINSPECTOR = 44;
        private const int SAVEATTACHMENTSRIBBONVISIBLILITY = 45;
        private const int VERIFYLINKSACCESS = 46;
        private const int VERIFYLINKSACCESSVISIBLILITY = 47;
        private const int CHECKSAVEMESSAGE = 48;
        private const int CHECKSAVEMESSAGEVISIBLILITY = 49;
        private const int PREFERENCESEXPLORER = 50;
        private const int PREFERENCESINSPECTOR = 51;
        private const int PREFERENCESVISIBLILITY = 52;
        private const int SAVETOSHAREPOINTDIALOGRESULTYES = 53;
        private const int SAVETOSHAREPOINTDIALOGRESULTNO = 54;
        private const int SAVETOSHAREPOINTDIALOGRESULTCANCEL = 55;
        private const int SHAREDIALOGAPPEARANCE = 56;
        private const int SHAREDIALOGRESULTYES = 57;
        private const int SHAREDIALOGRESULTCANCEL = 58;
        private const int OBVARODISABLEDBYUSER = 59;
        private const int SIDEBARSTATUSEXPLORER = 60;
        private const int SIDEBARSTATUSINSPECTOR = 61;
        private const int HIDESAVEMESSAGEBUTTON = 62;
        private const int HIDESAVEMESSAGEBUTTONPROVISIONED = 63;
        private const int HIDESAVEMESSAGEBUTTONPROVISIONEDREADONLY = 64;
        private const int REPLACEATTACHMENTSWITHLINKS = 65;
        private const int REPLACEATTACHMENTSWITHLINKSPROVISIONED = 66;
        private const int REPLACEATTACHMENTSWITHLINKSPROVISIONEDREADONLY = 67;
        private const int SEARCHGLOBALSEARCHSCOPEALLSITES = 68;
        private const int SEARCHGLOBALSEARCHSCOPEFAVORITES = 69;
        private const int DROPONTEAMCHANNEL = 70;
        private const int EXPANDTEAM = 71;
        private const int NAVIGATETOCHANNEL = 72;
        private const int POSTTOCHANNEL = 73;

        #endregion HIDDEN CONSTANTS AND INTS

        #region ctor.

        /// <summary>
        /// Every constructor funnels into the two-argument one, so each instance gets a
        /// ValueProvider, possibly null, and an integrity check.
        /// </summary>
        private UsageInfo() : this(string.Empty) { }

        /// <summary>
        /// Used for entries identified only by their provider; the name is empty.
        /// </summary>
        private UsageInfo(IValueProvider valueProvider) : this(string.Empty, valueProvider) { }

        /// <summary>
        /// Used for resource-named entries; the provider is left null.
        /// </summary>
        private UsageInfo(string name) : this(name, null) { }

        /// <summary>
        /// The base constructor runs first, so _index is expected to be set before EnsureIntegrity
        /// reads it.
        /// </summary>
        private UsageInfo(string name, IValueProvider valueProvider) : base(name)
        {
            ValueProvider = valueProvider;
            EnsureIntegrity();
        }

        #endregion ctor.

        #region ValueProvider

        IValueProvider valueProvider;
        /// <summary>
        /// Only the constructor assigns this through the private setter, so it is fixed once the
        /// entry exists.
        /// </summary>
        internal IValueProvider ValueProvider
        {
            private set
            {
                valueProvider = value;
            }
            get
            {
                return valueProvider;
            }
        }

        #endregion ValueProvider

        #region OnlyOneTime decorator
 
        /// <summary>
        /// Null unless the entry was created through Visiblize, so callers have to test for null
        /// before reading Seen.
        /// </summary>
        internal OneTime Visibility;

        /// <summary>
        /// Holds one mutable flag per visibility entry. Seen starts false, and nothing in this
        /// class sets it.
        /// </summary>
        internal class OneTime
        {
            bool _seen;
            internal bool Seen
            { 
                set 
                {
                    _seen = value;
                }
                get
                {
                    return _seen;
                }
            }
        }

        /// <summary>
        /// Returns this so it can be chained onto a constructor call in a field initializer.
        /// Calling it again would replace the flag with a fresh one, resetting Seen to false.
        /// </summary>
        UsageInfo Visiblize()
        {
            Visibility = new OneTime();
            return this;
        }

        #endregion OnlyOneTime decorator

        #region Static methods

        /// <summary>
        /// Passes on the result of the base class's getAllItems unchanged.
        /// </summary>
        internal static System.Collections.Generic.IList<UsageInfo> GetItems()
        {
            return getAllItems();
        }

        #endregion Static methods
    }
}
