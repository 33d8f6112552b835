/*
 * Defines a fixed set of list kinds, each pairing a lookup name with a localized display name and
 * an upload flag. Static helpers look a kind up by its name through the base class and read its
 * fields. A name that finds no match becomes an empty display name or a "False" upload answer.
 * Only the document library is marked as accepting uploads.
 */
using System;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary
{
    [Serializable]
    public class ContentLibraryListType : BaseHarmonyEnum<ContentLibraryListType>
    {
        private string _displayName;
        private bool _isEnabledForUpload;

        /// <summary>
        /// This is the only instance built with the upload flag set; the others use the
        /// two-argument constructor, which passes false.
        /// </summary>
        public static readonly ContentLibraryListType DocumentLibrary = new ContentLibraryListType("document-library", DisplayStrings.ListDisplayName_DocumentLibrary, true);
        public static readonly ContentLibraryListType ContactList = new ContentLibraryListType("contact-list", DisplayStrings.ListDisplayName_ContactList);
        public static readonly ContentLibraryListType CustomList = new ContentLibraryListType("custom-list", DisplayStrings.ListDisplayName_CustomList);
        public static readonly ContentLibraryListType TaskList = new ContentLibraryListType("task-list", DisplayStrings.ListDisplayName_TaskList);
        public static readonly ContentLibraryListType LinkList = new ContentLibraryListType("link-list", DisplayStrings.ListDisplayName_LinkList);
        public static readonly ContentLibraryListType IssueList = new ContentLibraryListType("issue-list", DisplayStrings.ListDisplayName_IssueList);
        public static readonly ContentLibraryListType AnnouncementList = new ContentLibraryListType("announcement-list", DisplayStrings.ListDisplayName_AnnouncementList);

        private ContentLibraryListType(string name, string displayName)
            : this(name, displayName, false)
        { 
        }

        private ContentLibraryListType(string name, string displayName, bool isEnabledForUpload)
            : base(name)
        {
            _displayName = displayName;
            _isEnabledForUpload = isEnabledForUpload;
        }

        public static ContentLibraryListType parse(string typeName)
        {
            return FromString(typeName);
        }

        /// <summary>
        /// Returns string.Empty instead of null when parse yields no match.
        /// </summary>
        public static string getDisplayName(string typeName)
        {
            ContentLibraryListType oType = parse(typeName);
            return oType != null ? oType._displayName : string.Empty;
        }

        /// <summary>
        /// Answers with bool.TrueString or bool.FalseString rather than a bool, and an unmatched
        /// name gives "False"; e.g. "document-library" gives "True" and "contact-list" gives
        /// "False".
        /// </summary>
        public static string isEnabledForUpload(string typeName)
        {
            ContentLibraryListType oType = parse(typeName);
            return (oType != null && oType._isEnabledForUpload) ? bool.TrueString : bool.FalseString;
        }

        public static ContentLibraryListType[] getAllTypes()
        {
            return getAllItems();
        }

    }
}
