/*
 * Ribbon menu button whose entries are told apart by control Id: the Options entry runs the
 * default save action, while Recent and Graph entries save the message directly to a chosen
 * location. The text after the last underscore in an entry Id selects its image, and GetLocation
 * matches the uid taken from the Id against SaveMessageMenu's recent and graph lists. Each handler
 * wraps the control context in RefDisposer for the length of the call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using log4net;
using Microsoft.Office.Core;
using Daltedor.Native;
using Daltedor.Utils;

namespace Daltedor.Harmony.SaveAttachments
{
    /// <summary>
    /// Represents a Save Messages button in the ribbon. Supports multiple locations menu
    /// </summary>
    public class SaveMessageMenuButton : SaveAttachmentsButton
    {
        public SaveMessageMenuButton(IHarmony harmony, ISaveAttachmentsSupport saveAttachmentsSupport)
            : base(harmony, saveAttachmentsSupport)
        {
            Id = "SaveMessageMenuButton";
            _keyTip = "SMMB";
        }

        public override Image GetImage(IRibbonControl control)
        {
            Image img = null;
            // The Options Id ends with an underscore and must match exactly; any other Id gets no
            // image unless it starts with the Recent or Graph prefix.
            if (control.Id.Equals("SaveMessageMenuButton_Options_"))
            {
                img = GetSaveMessageImage();
                // Non-branded images are recolored by FabricIconsManager when needed, while
                // branded ones keep their own colors.
                if (!BrandedImage())
                    img = FabricIconsManager.changeImageColorIfNeeded(img);
            }
            else if (control.Id.StartsWith("SaveMessageMenuButton_Recent_") || control.Id.StartsWith("SaveMessageMenuButton_Graph_"))
            {
                // For an Id of "SaveMessageMenuButton_Recent_X" the image key passed on is "X".
                img = LocationType.GetImage(control.Id.Substring(control.Id.LastIndexOf('_') + 1));
            }
            return img;
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            if (control.Id.Equals("SaveMessageMenuButton_Options_"))
            {
                using (control.Context.RefDisposer())
                {
                    IOutlookWindow iw = GetInterceptor(control);
                    if (iw != null)
                        this._saveAttachmentsSupport.Action(iw.OutlookObj, false);
                }
            }
            else
            {
                using (control.Context.RefDisposer())
                {
                    ILocation loc = this.GetLocation(control);
                    IOutlookWindow iw = GetInterceptor(control);
                    // Without an Outlook window there is no item to act on, so the click does
                    // nothing.
                    if (iw == null)
                        return;

                    IAttachmentsProcessingSession3 session = iw.CurrentSession as IAttachmentsProcessingSession3;
                    // The save is forced to a location only when a location resolves and the
                    // session supports IAttachmentsProcessingSession3; otherwise the click falls
                    // back to the same default action as Options.
                    if (loc != null && session != null)
                    {
                        // The session flags are set before Action runs, so the session already
                        // holds the forced save and target location during the action.
                        session.SaveMessageForcefully = true;
                        session.TargetLocation = loc;
                        this._saveAttachmentsSupport.Action(iw.OutlookObj, false, true, loc, null);
                    }
                    else
                        this._saveAttachmentsSupport.Action(iw.OutlookObj, false);
                }
            }
        }

        /// <summary>
        /// Returns the location whose uid matches the control's. Recent locations are searched
        /// before graph data, so a uid present in both resolves to the recent entry. Returns null
        /// for an empty uid, a missing window, a session that doesn't support
        /// IAttachmentsProcessingSession3, no match, or any exception, which is logged.
        /// </summary>
        private ILocation GetLocation(IRibbonControl control)
        {
            using (control.Context.RefDisposer())
            {
                try
                {
                    String uid = SaveMessageMenu.GetUidFromControlId(control.Id);
                    if (String.IsNullOrEmpty(uid))
                        return null;
                    IOutlookWindow iw = GetInterceptor(control);
                    if (iw == null)
                        return null;
                    IAttachmentsProcessingSession3 session = iw.CurrentSession as IAttachmentsProcessingSession3;
                    if (session == null)
                        return null;
                    if (SaveMessageMenu.RecentLocations != null && SaveMessageMenu.RecentLocations.Count > 0)
                    {
                        foreach (UniqueLocationData uid_loc in SaveMessageMenu.RecentLocations)
                        {
                            if (uid_loc.Uid.Equals(uid))
                                return uid_loc.Location;
                        }
                    }

                    List<UniqueLocationData> graphData = SaveMessageMenu.GraphData;
                    if (graphData.Count > 0)
                    {
                        foreach (UniqueLocationData uid_loc in graphData)
                        {
                            if (uid_loc.Uid.Equals(uid))
                                return uid_loc.Location;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("GetLocation failed:", ex);
                }
                return null;
            }
        }

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
