/*
 * Names the kinds of location as string constants and maps a few of them to 24x24 icons for
 * display.
 */
using log4net;
using Daltedor.Utils;
using System;
using System.Reflection;

namespace Daltedor.Harmony
{
    public static class LocationType
    {
        public const string Folder = "Folder";
        public const string DocumentSet = "DocumentSet";
        public const string Library = "Library";
        public const string ContactList = "ContactList";
        public const string CustomList = "CustomList";
        public const string TaskList = "TaskList";
        public const string EventList = "EventList";
        public const string LinkList = "LinkList";
        /// <summary>
        /// The stored value is "IssueTrackerList", not "IssueList", so any string compared against
        /// this constant must use that text.
        /// </summary>
        public const string IssueList = "IssueTrackerList";
        public const string AnnouncementList = "AnnouncementList";
        public const string Office365Group = "Office365Group";
        public const string Office365Team = "Office365Team";
        public const string Office365TeamChannel = "Office365TeamChannel";

        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static System.Drawing.Image GetImage(String type)
        {
            switch (type)
            {
                // A team channel falls through to the folder icon; it has no icon of its own here.
                case Office365TeamChannel:
                case Folder: return FabricIconsManager.getImage(FabricIconsManager.FileExtensionIcons.Folder_24x24);
                case Office365Team: return FabricIconsManager.getImage(FabricIconsManager.InternalIcons.Generic_TeamSite_24x24);
                case Office365Group: return FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Group_24x24);
                case Library: return FabricIconsManager.getImage(FabricIconsManager.InternalIcons.DocumentLibrary_24x24);
                case DocumentSet: return FabricIconsManager.getImage(FabricIconsManager.InternalIcons.DocumentSet_24x24);
                // Only the five cases above have icons. The list kinds, groups without a match and
                // unknown strings are logged and give null, so callers must handle a null image.
                default:
                    Log.Error("LocationType.GetImage: unknown type:" + type);
                    return null;
            }
        }
    }
}
