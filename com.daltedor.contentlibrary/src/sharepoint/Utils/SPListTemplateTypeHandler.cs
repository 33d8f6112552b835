/*
 * Translates SharePoint list template identifiers into content-class names of the form
 * STS_List_<name> and STS_ListItem_<name>, and decides which list and list-item content classes
 * are excluded. A template is resolved against SPListTemplateType first, then
 * SPListTemplateType2013, and otherwise falls back to the raw template string. The inclusion and
 * exclusion sets are static lists built lazily by init under InitLock. Included templates (from
 * settings or from reinitLists) are computed first; every known template not included is then
 * excluded, and exclusions from the settings provider are added separately. All readers take the
 * same lock and get copies or yes/no answers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using com.daltedor.utils;
using com.daltedor.contentlibrary.Properties;
using CL=com.daltedor.contentlibrary;

namespace com.daltedor.contentlibrary.sharepoint.Utils
{
    static class SPListTemplateTypeHandler
    {
        /// <summary>
        /// Each included or excluded field comes in a list and list-item pair. init builds both
        /// members of a pair together but tests only the first for null, so a pair must be set to
        /// null together.
        /// </summary>
        private static List<String> _includedListContentClasses;

        private static List<String> _includedListContentClasses2013;

        private static List<String> _includedListItemContentClasses;

        private static List<String> _includedListItemContentClasses2013;

        private static List<String> _excludedListContentClasses;

        private static List<String> _excludedListContentClasses2013;

        private static List<String> _excludedListItemContentClasses;

        private static List<String> _excludedListItemContentClasses2013;

        /// <summary>
        /// Filled only from the settings provider. reinitLists does not reset this pair, so it is
        /// built once and then kept.
        /// </summary>
        private static List<String> _excludedListsFromSettingsProvider;

        private static List<String> _excludedListItemsFromSettingsProvider;

        /// <summary>
        /// Parses the template as an integer and converts it only when that number is a defined
        /// member of T. Any exception, such as one from a non-numeric string, a null or a number
        /// too large for int, is swallowed and default(T), the enum's zero value, is returned.
        /// Callers compare the result against None.
        /// </summary>
        private static T templateToTemplateType<T>(String serverTemplate)
        {
            try
            {
                if (Enum.IsDefined(typeof(T), int.Parse(serverTemplate)))
                {
                    // Enum.Parse receives the original numeric string; IsDefined has already
                    // checked that this number names a member of T.
                    return (T)Enum.Parse(typeof(T), serverTemplate);
                }
            }
            catch (Exception)
            {
            }
            return default(T);
        }

        /// <summary>
        /// Due to some strange protocol of Microsoft List Web Service:
        /// Using this method should provide us all LIST and LISTITEM content classes of known list templates,
        /// by resolving content class URN names (Like STS_List_GenericList, STS_ListItem_TasksWithTimelineAndHierarchy)
        /// and unknown list templates,
        /// by appending the specified server template value to the URN names of general list and list item content classes.
        /// </summary>
        private static void init()
        {
            // Monitor locks are reentrant, so the public methods that already hold InitLock can
            // call this without blocking themselves.
            lock (InitLock)
            {
                init(null);
            }
        }

        /// <summary>
        /// Builds the lists in a fixed order: the included lists come first, because both excluded
        /// blocks test membership in them. A null argument means the included templates come from
        /// settings. Each block runs only while its first list is still null, so repeated calls do
        /// no work.
        /// </summary>
        private static void init(ArrayList included)
        {
            if (_includedListContentClasses == null)
            {
                _includedListContentClasses = new List<String>();
                _includedListItemContentClasses = new List<String>();

                // Example: a template that parses to an SPListTemplateType member such as
                // DocumentLibrary adds STS_List_DocumentLibrary and STS_ListItem_DocumentLibrary.
                // A string known to neither enum, such as "abc", adds STS_List_abc and
                // STS_ListItem_abc. A template known only to the 2013 enum is skipped here and
                // handled by the next block.
                foreach (String st in (included ?? com.daltedor.contentlibrary.Properties.Settings.Default.getIncludedLibraryTemplates()))
                {
                    SPListTemplateType slt = templateToTemplateType<SPListTemplateType>(st);
                    if (slt != SPListTemplateType.None)
                    {
                        _includedListContentClasses.Add(SPContentClassTemplate.STS_List_.ToString() + slt.ToString());
                        _includedListItemContentClasses.Add(SPContentClassTemplate.STS_ListItem_.ToString() + slt.ToString());
                    }
                    else
                    {
                        SPListTemplateType2013 slt2013 = templateToTemplateType<SPListTemplateType2013>(st);
                        if (slt2013 == SPListTemplateType2013.None)
                        {
                            _includedListContentClasses.Add(SPContentClassTemplate.STS_List_.ToString() + st);
                            _includedListItemContentClasses.Add(SPContentClassTemplate.STS_ListItem_.ToString() + st);
                        }
                    }
                }
            }

            if (_includedListContentClasses2013 == null)
            {
                _includedListContentClasses2013 = new List<String>();
                _includedListItemContentClasses2013 = new List<String>();

                // The same source is read again, and only entries that resolve to
                // SPListTemplateType2013 land in the 2013 lists.
                foreach (String st in (included ?? com.daltedor.contentlibrary.Properties.Settings.Default.getIncludedLibraryTemplates()))
                {
                    SPListTemplateType2013 slt2013 = templateToTemplateType<SPListTemplateType2013>(st);
                    if (slt2013 != SPListTemplateType2013.None)
                    {
                        _includedListContentClasses2013.Add(SPContentClassTemplate.STS_List_.ToString() + slt2013.ToString());
                        _includedListItemContentClasses2013.Add(SPContentClassTemplate.STS_ListItem_.ToString() + slt2013.ToString());
                    }
                }
            }            

            if (_excludedListContentClasses == null)
            {
                _excludedListContentClasses = new List<String>();
                _excludedListItemContentClasses = new List<String>();

                // Every SPListTemplateType member whose list class was not included is excluded
                // along with its list-item class. Within that enum, the exclusion set is therefore
                // the complement of the included set.
                foreach (Object o in Enum.GetValues(typeof(SPListTemplateType)))
                {
                    SPListTemplateType slt = (SPListTemplateType)o;
                    String st = SPContentClassTemplate.STS_List_.ToString() + slt.ToString();

                    if (!_includedListContentClasses.Contains(st))
                    {
                        _excludedListContentClasses.Add(st);
                        _excludedListItemContentClasses.Add(SPContentClassTemplate.STS_ListItem_.ToString() + slt.ToString());
                    }
                }

                // Each known custom list's enum name is compared and stored as is. Its item form
                // is made by replacing STS_List_ with STS_ListItem_ inside the name, and names
                // already in either list are skipped so no duplicates are added.
                foreach (SPContentClassKnownCustomLists el in Enum.GetValues(typeof(SPContentClassKnownCustomLists)))
                {
                    String st = el.ToString();
                    if (!_includedListContentClasses.Contains(st) && !_excludedListContentClasses.Contains(st))
                    {
                        _excludedListContentClasses.Add(st);
                        _excludedListItemContentClasses.Add(st.Replace(SPContentClassTemplate.STS_List_.ToString(), SPContentClassTemplate.STS_ListItem_.ToString()));
                    }
                }

                // STS_Document is added to the list exclusions only, with no matching list-item
                // entry.
                _excludedListContentClasses.Add(SPContentClassGeneric.STS_Document.ToString());
            }

            if (_excludedListContentClasses2013 == null)
            {
                _excludedListContentClasses2013 = new List<String>();
                _excludedListItemContentClasses2013 = new List<String>();

                // Applies the same complement rule to SPListTemplateType2013, measured against the
                // 2013 included lists.
                foreach (Object o in Enum.GetValues(typeof(SPListTemplateType2013)))
                {
                    SPListTemplateType2013 slt2013 = (SPListTemplateType2013)o;
                    String st = SPContentClassTemplate.STS_List_.ToString() + slt2013.ToString();

                    if (!_includedListContentClasses2013.Contains(st))
                    {
                        _excludedListContentClasses2013.Add(st);
                        _excludedListItemContentClasses2013.Add(SPContentClassTemplate.STS_ListItem_.ToString() + slt2013.ToString());
                    }
                }
            }

            if (_excludedListsFromSettingsProvider == null)
            {
                _excludedListsFromSettingsProvider = new List<String>();
                _excludedListItemsFromSettingsProvider = new List<String>();

                // A null or empty result leaves both lists created but empty, so this block does
                // not run again.
                ArrayList ARexcludedss = com.daltedor.contentlibrary.Properties.Settings.Default.getExcludedLibraryTemplatesFromSettingsProvider();
                if (ARexcludedss != null && ARexcludedss.Count > 0)
                {
                    foreach (String st in ARexcludedss)
                    {
                        // A template is added here only if it resolves to none of
                        // SPListTemplateType, SPListTemplateType2013 and
                        // SPContentClassKnownCustomLists. It then takes its SPListTemplateTypeFull
                        // name when it has one, otherwise the raw string; for example, "abc"
                        // becomes STS_List_abc and STS_ListItem_abc.
                        SPListTemplateType slt = templateToTemplateType<SPListTemplateType>(st);
                        if (slt == SPListTemplateType.None)
                        {
                            SPListTemplateType2013 slt2013 = templateToTemplateType<SPListTemplateType2013>(st);
                            if (slt2013 == SPListTemplateType2013.None)
                            {
                                SPContentClassKnownCustomLists el = templateToTemplateType<SPContentClassKnownCustomLists>(st);
                                if (el == SPContentClassKnownCustomLists.None)
                                {
                                    SPListTemplateTypeFull sltFull = templateToTemplateType<SPListTemplateTypeFull>(st);
                                    if (sltFull != SPListTemplateTypeFull.None)
                                    {
                                        _excludedListsFromSettingsProvider.Add(SPContentClassTemplate.STS_List_.ToString() + sltFull.ToString());
                                        _excludedListItemsFromSettingsProvider.Add(SPContentClassTemplate.STS_ListItem_.ToString() + sltFull.ToString());
                                    }
                                    else
                                    {
                                        _excludedListsFromSettingsProvider.Add(SPContentClassTemplate.STS_List_.ToString() + st);
                                        _excludedListItemsFromSettingsProvider.Add(SPContentClassTemplate.STS_ListItem_.ToString() + st);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a template to a ContentLibraryListType name, trying SPListTemplateType and then
        /// SPListTemplateType2013. DocumentLibrary and PictureLibrary share one result, and
        /// TasksWithTimelineAndHierarchy maps to the same TaskList as Tasks. Anything else yields
        /// an empty string.
        /// </summary>
        public static string toName(string serverTemplate)
        {
            SPListTemplateType slt = templateToTemplateType<SPListTemplateType>(serverTemplate);
            switch (slt)
            {
                case SPListTemplateType.DocumentLibrary:
                case SPListTemplateType.PictureLibrary:
                    return CL.ContentLibraryListType.DocumentLibrary.ToString();
                case SPListTemplateType.Contacts:
                    return CL.ContentLibraryListType.ContactList.ToString();
                case SPListTemplateType.GenericList:
                    return CL.ContentLibraryListType.CustomList.ToString();
                case SPListTemplateType.Tasks:
                    return CL.ContentLibraryListType.TaskList.ToString();
                case SPListTemplateType.Announcements:
                    return CL.ContentLibraryListType.AnnouncementList.ToString();
                case SPListTemplateType.Links:
                    return CL.ContentLibraryListType.LinkList.ToString();
                case SPListTemplateType.IssueTracking:
                    return CL.ContentLibraryListType.IssueList.ToString();
            };

            SPListTemplateType2013 slt2013 = templateToTemplateType<SPListTemplateType2013>(serverTemplate);
            switch (slt2013)
            {
                case SPListTemplateType2013.TasksWithTimelineAndHierarchy:
                    return CL.ContentLibraryListType.TaskList.ToString();
            };

            return String.Empty;
        }

        /// <summary>
        /// Mirrors toName but returns localized display strings, with the same grouping and the
        /// same empty-string fallback. Changing a mapping in one method means changing the other to
        /// keep the names and display names matched.
        /// </summary>
        public static string toDisplayName(string serverTemplate)
        {
            SPListTemplateType slt = templateToTemplateType<SPListTemplateType>(serverTemplate);
            switch (slt)
            {
                case SPListTemplateType.DocumentLibrary:
                case SPListTemplateType.PictureLibrary:
                    return DisplayStrings.ListDisplayName_DocumentLibrary;
                case SPListTemplateType.Contacts:
                    return DisplayStrings.ListDisplayName_ContactList;
                case SPListTemplateType.GenericList:
                    return DisplayStrings.ListDisplayName_CustomList;
                case SPListTemplateType.Tasks:
                    return DisplayStrings.ListDisplayName_TaskList;
                case SPListTemplateType.Announcements:
                    return DisplayStrings.ListDisplayName_AnnouncementList;
                case SPListTemplateType.Links:
                    return DisplayStrings.ListDisplayName_LinkList;
                case SPListTemplateType.IssueTracking:
                    return DisplayStrings.ListDisplayName_IssueList;
            };

            SPListTemplateType2013 slt2013 = templateToTemplateType<SPListTemplateType2013>(serverTemplate);
            switch (slt2013)
            {
                case SPListTemplateType2013.TasksWithTimelineAndHierarchy:
                    return DisplayStrings.ListDisplayName_TaskList;
            };

            return String.Empty;
        }

        /// <summary>
        /// Resolves in the same order as init: the SPListTemplateType name, then the
        /// SPListTemplateType2013 name, else the raw input. The result therefore always starts with
        /// STS_List_.
        /// </summary>
        public static string toListContentClass(string serverTemplate)
        {
            SPListTemplateType slt = templateToTemplateType<SPListTemplateType>(serverTemplate);
            if (slt != SPListTemplateType.None)
            {
                return SPContentClassTemplate.STS_List_.ToString() + slt.ToString();
            }
            else
            {
                SPListTemplateType2013 slt2013 = templateToTemplateType<SPListTemplateType2013>(serverTemplate);
                if (slt2013 != SPListTemplateType2013.None)
                {
                    return SPContentClassTemplate.STS_List_.ToString() + slt2013.ToString();
                }
                else
                {
                    return SPContentClassTemplate.STS_List_.ToString() + serverTemplate;
                }
            }
        }

        /// <summary>
        /// Enum.IsDefined with a string matches member names exactly, including case. An unknown
        /// name, or a null that makes IsDefined throw, falls back to STS_List_GenericList.
        /// </summary>
        public static SPContentClassSupportedLists toSupportedListContentClass(string contentClass)
        {
            try
            {
                if (Enum.IsDefined(typeof(SPContentClassSupportedLists), contentClass))
                {
                    return (SPContentClassSupportedLists)Enum.Parse(typeof(SPContentClassSupportedLists), contentClass);
                }
            }
            catch (Exception)
            {
            }
            return SPContentClassSupportedLists.STS_List_GenericList;
        }

        /// <summary>
        /// Chains the two conversions and returns the supported member's numeric value as a string.
        /// An unsupported template therefore comes back as the number of STS_List_GenericList
        /// rather than as an empty string.
        /// </summary>
        public static string toSupportedTemplate(string template)
        {
            string spcct = SPListTemplateTypeHandler.toListContentClass(template);
            SPContentClassSupportedLists spcc = SPListTemplateTypeHandler.toSupportedListContentClass(spcct);
            return ((int)spcc).ToString();
        }

        /// <summary>
        /// Matches on the string form of type. Any type whose string is not one of these seven
        /// gives an empty string, which isExcludedContentLibraryListType treats as excluded.
        /// </summary>
        public static string toSupportedTemplate(ContentLibraryListType type)
        {
            switch (type.ToString())
            {
                case "document-library":
                    return ((int)SPContentClassSupportedLists.STS_List_DocumentLibrary).ToString();
                case "contact-list":
                    return ((int)SPContentClassSupportedLists.STS_List_Contacts).ToString();
                case "custom-list":
                    return ((int)SPContentClassSupportedLists.STS_List_GenericList).ToString();
                case "task-list":
                    return ((int)SPContentClassSupportedLists.STS_List_Tasks).ToString();
                case "link-list":
                    return ((int)SPContentClassSupportedLists.STS_List_Links).ToString();
                case "issue-list":
                    return ((int)SPContentClassSupportedLists.STS_List_IssueTracking).ToString();
                case "announcement-list":
                    return ((int)SPContentClassSupportedLists.STS_List_Announcements).ToString();
                default:
                    return String.Empty;
            };
        }

        /// <summary>
        /// ToArray hands out a new array, so callers cannot change the cached list. The lock keeps
        /// readers from seeing a list while reinitLists is rebuilding it.
        /// </summary>
        public static String[] getExcludedListContentClasses()
        {
            lock (InitLock)
            {
                init();
                return _excludedListContentClasses.ToArray();
            }
        }

        public static String[] getExcludedListItemContentClasses()
        {
            lock (InitLock)
            {
                init();
                return _excludedListItemContentClasses.ToArray();
            }
        }

        public static String[] getExcludedListContentClasses2013()
        {
            lock (InitLock)
            {
                init();
                return _excludedListContentClasses2013.ToArray();
            }
        }

        public static String[] getExcludedListItemContentClasses2013()
        {
            lock (InitLock)
            {
                init();
                return _excludedListItemContentClasses2013.ToArray();
            }
        }

        /// <summary>
        /// Goes from list type to supported template number to content class. For example,
        /// custom-list becomes the number of STS_List_GenericList and then, through
        /// toListContentClass, an STS_List_ name that is checked against all exclusion sets. A type
        /// with no supported template counts as excluded.
        /// </summary>
        public static Boolean isExcludedContentLibraryListType(ContentLibraryListType type)
        {
            String spType = toSupportedTemplate(type);
            if (spType.NotEmpty())
            {
                String val = SPListTemplateTypeHandler.toListContentClass(spType);
                return isExcludedContentClass(val);
            }
            return true;
        }

        /// <summary>
        /// Checks all six sets, list and list-item alike, so a list-item class passed in here also
        /// counts. The two methods below each test only one kind.
        /// </summary>
        public static Boolean isExcludedContentClass(String contentClass)
        {
            lock (InitLock)
            {
                init();
                return _excludedListsFromSettingsProvider.Contains(contentClass)
                    || _excludedListItemsFromSettingsProvider.Contains(contentClass)
                    || _excludedListContentClasses.Contains(contentClass)
                    || _excludedListContentClasses2013.Contains(contentClass)
                    || _excludedListItemContentClasses.Contains(contentClass)
                    || _excludedListItemContentClasses2013.Contains(contentClass);
            }
        }

        public static Boolean isExcludedListContentClass(String contentClass)
        {
            lock (InitLock)
            {
                init();
                return _excludedListsFromSettingsProvider.Contains(contentClass)
                        || _excludedListContentClasses.Contains(contentClass)
                        || _excludedListContentClasses2013.Contains(contentClass);
            }
        }

        public static Boolean isExcludedListItemContentClass(String contentClass)
        {
            lock (InitLock)
            {
                init();
                return _excludedListItemsFromSettingsProvider.Contains(contentClass)
                        || _excludedListItemContentClasses.Contains(contentClass)
                        || _excludedListItemContentClasses2013.Contains(contentClass);
            }
        }

        /// <summary>
        /// Adding an enum to a string calls the enum's ToString, which gives names like
        /// STS_List_DocumentLibrary. contentClass must not be null, since Equals is called on it.
        /// </summary>
        public static Boolean isDocumentLibraryContentClass(String contentClass)
        {
            return contentClass.Equals(SPContentClassTemplate.STS_List_ + SPListTemplateType.DocumentLibrary.ToString())
                || contentClass.Equals(SPContentClassTemplate.STS_List_ + SPListTemplateType.PictureLibrary.ToString())
                || contentClass.Equals(SPContentClassTemplate.STS_List_ + SPListTemplateType2013.MySiteDocumentLibrary.ToString());
        }

        /// <summary>
        /// List-item counterpart of the check above, covering the same three templates with the
        /// same non-null precondition.
        /// </summary>
        public static Boolean isDocumentLibraryItemContentClass(String contentClass)
        {
            return contentClass.Equals(SPContentClassTemplate.STS_ListItem_ + SPListTemplateType.DocumentLibrary.ToString())
                || contentClass.Equals(SPContentClassTemplate.STS_ListItem_ + SPListTemplateType.PictureLibrary.ToString())
                || contentClass.Equals(SPContentClassTemplate.STS_ListItem_ + SPListTemplateType2013.MySiteDocumentLibrary.ToString());
        }

        /// <summary>
        /// Rebuilds the included sets and the derived excluded sets from a comma-separated list of
        /// templates instead of from settings. When NotEmpty is false, nothing changes. The
        /// settings-provider exclusions are not nulled here, so they keep their current content.
        /// </summary>
        public static void reinitLists(String serverTemplates)
        {
            if (serverTemplates.NotEmpty())
            {
                ArrayList ARincluded = new ArrayList(serverTemplates.Split(','));

                lock (InitLock)
                {
                    // The fields are cleared and rebuilt under the lock that readers also hold.
                    _includedListContentClasses = null;
                    _includedListContentClasses2013 = null;
                    _includedListItemContentClasses = null;
                    _includedListItemContentClasses2013 = null;
                    _excludedListContentClasses = null;
                    _excludedListContentClasses2013 = null;
                    _excludedListItemContentClasses = null;
                    _excludedListItemContentClasses2013 = null;

                    // init runs with the new included list while the lock is still held, so no
                    // reader can observe the fields as null.
                    init(ARincluded);
                }
            }
        }

        /// <summary>
        /// The lock object is initialized before any method first reads it, so its position at the
        /// end of the class has no effect.
        /// </summary>
        private static Object InitLock = new Object();
    }
}
