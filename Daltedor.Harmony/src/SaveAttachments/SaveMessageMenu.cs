/*
 * Builds the dynamic ribbon menu for saving a message. It gathers recent locations from the
 * current window's session and locations from the add-in's graph data, and gives each distinct
 * location a fresh GUID. It renders both lists as customUI buttons, followed by a fixed More
 * Options button. The lists are stored in static fields so they can be read after the menu is
 * built, and GetUidFromControlId recovers the GUID from a button id built here.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using Microsoft.Office.Core;
using Daltedor.Utils;
using System.Text;
using com.daltedor.configurations;
using com.daltedor.utils;
using System.Reflection;
using System;

namespace Daltedor.Harmony.SaveAttachments
{
    public class SaveMessageMenu : SaveAttachmentsButton
    {
        /// <summary>
        /// Limits each list separately, so up to 5 recent and 5 graph buttons appear, counted after
        /// null locations are skipped.
        /// </summary>
        private const int MaxLocationsLimit = 5;
        /// <summary>
        /// Static, so every instance shares these and each GetContent call replaces them.
        /// </summary>
        internal static List<UniqueLocationData> RecentLocations;
        internal static List<UniqueLocationData> GraphData;

        public SaveMessageMenu(IHarmony harmony, ISaveAttachmentsSupport saveAttachmentsSupport) : base(harmony, saveAttachmentsSupport)
        {
            var isEnableDeclareRecord = SidebarConfiguration.EnableDeclareRecordAction.isTrue();
            Id = "SaveMessageMenu";
            _keyTip = "SMM";
            // A configured label or supertip wins; otherwise the declare-record setting picks the
            // wording.
            _label = _bconf.SaveMessageLabel ?? (isEnableDeclareRecord ? Properties.DisplayStrings.DeclareRecord : Properties.DisplayStrings.SaveMessage);
            _superTip = _bconf.SaveMessageSuperTip ?? (isEnableDeclareRecord ? Properties.DisplayStrings.DeclareRecordToTheServer : Properties.DisplayStrings.SaveMessageToTheServer);
        }

        public override string GetContent(IRibbonControl control)
        {
            List<UniqueLocationData> recent, graph;
            // Both lists stay null when the item is not a message, there is no window or usable
            // session, or the lookup throws.
            GetLocations(control, out recent, out graph);

            RecentLocations = recent;
            GraphData = graph;

            var xml = new StringBuilder("<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >");
            // The recent-titled separator appears even when only graph locations exist.
            if (Coll.notEmpty(recent) || Coll.notEmpty(graph)) {
                xml.Append(String.Format("<menuSeparator id=\"{0}{1}\" title=\"{2}\"/>", "SaveMessageMenuButton_Separator_", 1,
                                         Properties.DisplayStrings.SaveMessageMenu_SeparatorRecent));
            }
            // Ids are prefix + GUID + "_" + location type, so the 36-character GUID sits right
            // after the prefix, which is where GetUidFromControlId expects it.
            Action<List<UniqueLocationData>, string> act = (list, btnType) => {
                if (Coll.notEmpty(list)) {
                    foreach (var r in list.Where(d => d.Location != null).Take(MaxLocationsLimit)) {
                        const string tmpl = "<button id=\"{0}\" label=\"{1}\" screentip=\"{2}\" onAction=\"Button_Action\" getImage=\"Button_Image\" />";
                        var type = r.Location.Type;
                        var uid = r.Uid;
                        var label = GetMenuItemLabel(r.Location.BreadCrumb);
                        string id = string.Format("{0}{1}_{2}", btnType, uid, type);
                        // Doubled ampersands keep the ribbon from reading them as access-key
                        // markers.
                        string encLabel = TextUtil.DoubleAmpersand(label);
                        string encSuperTip = TextUtil.DoubleAmpersand(r.Location.LocationUrl);
                        xml.Append(tmpl.xmlFormat(id, encLabel, encSuperTip));
                    }
                }
            };
            if (Coll.notEmpty(recent))
            {
                act(recent, "SaveMessageMenuButton_Recent_");
                // Graph entries whose location is already listed as recent are dropped; GraphData
                // holds the same list reference, so it loses them too.
                if (Coll.notEmpty(graph))
                    graph.RemoveAll(g => recent.Select(r=>r.Location).Contains(g.Location));//Remove Duplicates
            }
            if (Coll.notEmpty(graph))
                act(graph, "SaveMessageMenuButton_Graph_");
            // The closing separator and Options button are always emitted, so the menu is never
            // empty.
            xml.Append(string.Format("<menuSeparator id=\"{0}{1}\" />", "SaveMessageMenuButton_Separator_", 2));
            xml.Append(string.Format("<button id=\"{0}\" label=\"{1}\" screentip=\"{2}\" onAction=\"Button_Action\" getImage=\"Button_Image\" />",
                                     "SaveMessageMenuButton_Options_",
                                     Properties.DisplayStrings.MoreOptionsLabel,
                                     Properties.DisplayStrings.MoreOptionsToolTip));
            xml.Append("</menu>");
            var xmlAsString = xml.ToString();
            if (log.IsDebugEnabled) log.Debug("SaveMessageMenu: " + xmlAsString);
            UsageConfiguration.Increment(UsageInfo.SaveMessageRibbonMenu);
            return xmlAsString;
        }

        public override bool GetVisible(IRibbonControl control)
        {
            return !_harmony.ConfigurationProvider.EmailConfiguration.HideSaveMessageButton &&
                Type == UploadableType.Msg && base.GetVisible(control);
        }

        private void GetLocations(IRibbonControl control, out List<UniqueLocationData> recent, out List<UniqueLocationData> graphData)
        {
            recent = graphData = null;
            
            if (Type != UploadableType.Msg) return;
            
            using (Native.ComDisposerExt.RefDisposer(control.Context))
            {
                try
                {
                    var window = GetInterceptor(control);
                    if (window == null) return;

                    IAttachmentsProcessingSession3 sess = window.CurrentSession as IAttachmentsProcessingSession3;
                    if (sess == null || !sess.ServicesAreAvailabe) return;

                    recent = LocationsToUniqueLocationData(sess.RefreshedLocationsList);
                    graphData = LocationsToUniqueLocationData(_harmony.GraphData);
                }
                catch (Exception e)
                {
                    // The failure is logged and swallowed; a list assigned before it stays set,
                    // e.g. recent survives if the graph conversion throws.
                    log.Error("GetLocations failed:", e);
                }
            }
        }

        /// <summary>
        /// Removes duplicates by equality, keeps first-seen order, and tags each location with a
        /// new GUID, so uids change on every call.
        /// </summary>
        public static List<UniqueLocationData> LocationsToUniqueLocationData(IEnumerable<ILocation> locations)
        {
            var filteredLocations = new List<ILocation>();
            foreach (var location in locations.Where(location => !filteredLocations.Contains(location)))
                filteredLocations.Add(location);
            return filteredLocations.Select(location => new UniqueLocationData(Guid.NewGuid().ToString(), location)).ToList();
        }

        private string GetMenuItemLabel(string val)
        {
            return global::com.daltedor.utils.Utils.getShortBreadCrumbs(val, SidebarConfiguration.ItemLengthLimit.getInt());
        }

        /// <summary>
        /// Length of a default-format GUID string (36), used to cut the uid out of a control id.
        /// </summary>
        private static readonly int uidLength = Guid.NewGuid().ToString().Length;

        /// <summary>
        /// Any id without a recent or graph prefix, such as the Options button, yields an empty
        /// string; the trailing "_type" is never included.
        /// </summary>
        public static string GetUidFromControlId(string id)
        {
            if (id.StartsWith("SaveMessageMenuButton_Recent_"))
                return id.Substring("SaveMessageMenuButton_Recent_".Length, uidLength);
            return id.StartsWith("SaveMessageMenuButton_Graph_") ? id.Substring("SaveMessageMenuButton_Graph_".Length, uidLength) : string.Empty;
        }

        #region Fields
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }

}
