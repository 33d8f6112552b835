/*
 * Presents a SharePoint calendar list item as a CalendarItem by reading typed values from the
 * inherited metadata table, using the field-name keys declared below. Recurrence data, the time
 * zone rule and the item's own attachments are parsed or fetched once and then kept in fields. An
 * item whose MasterSeriesItemID is set is treated as an occurrence. It finds its master through
 * the parent calendar library's cache and falls back to the master for attachments and the
 * workspace link. Expanding a recurrent item is handed to the expander that its parsed recurrence
 * data supplies.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.calendar;
using com.daltedor.utils;
using System.Web;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPCalendarItem : SPDocument, CalendarItem
    {
        internal static readonly string ID_KEY = "ID";
        internal static readonly string TITLE_KEY = "Title";
        internal static readonly string LOCATION_KEY = "Location";
        internal static readonly string DESCRIPTION_KEY = "Description";
        internal static readonly string EVENT_DATE_KEY = "EventDate";
        internal static readonly string END_DATE_KEY = "EndDate";
        internal static readonly string ALL_DAY_EVENT_KEY = "fAllDayEvent";
        internal static readonly string RECURRENCE_KEY = "fRecurrence";
        internal static readonly string RECURRENCE_DATA_KEY = "RecurrenceData";
        internal static readonly string MASTER_SERIES_KEY = "MasterSeriesItemID";
        internal static readonly string RECURRENCE_ID_KEY="RecurrenceID";
        internal static readonly string DURATION_KEY = "Duration";
        internal static readonly string ATTACHMENTS_KEY = "Attachments";

        internal static readonly string TIME_ZONE_KEY = "TimeZone";
        internal static readonly string TIME_ZONE_RULE_KEY = "XMLTZone";

        internal static readonly string EVENT_TYPE_KEY = "EventType";
        internal static readonly string WORKSPACE_LINK_KEY = "Workspace";


        /// <summary>
        /// Parsed RecurrenceData, filled on the first getRecurrentData call that finds non-empty
        /// data; it stays null for occurrence items.
        /// </summary>
        private RecurrentData _recData; 
        /// <summary>
        /// Parsed XMLTZone value, filled lazily by getTimeZoneRule.
        /// </summary>
        private TimeZoneRule _timeZoneRule;
        /// <summary>
        /// The item's own attachments, fetched once by getAttachments; the master's attachments are
        /// never stored here.
        /// </summary>
        private Attachment[] _attachments;

        public SPCalendarItem(SPLibrary library, SPLazyFolderProvider parentProvider, IDocumentReader reader, System.Collections.Hashtable metadata)
            : base(library, parentProvider, reader, metadata)
        {
        }

        public string getLocation()
        {
            return VFMetadataItemExt.getStringValue(_metaImpl, LOCATION_KEY);
        }

        /// <summary>
        /// All-day events have their stored date passed through ToUniversalTime, so a Local or
        /// Unspecified value is shifted by the machine's UTC offset; timed events are returned
        /// unchanged. The cast needs EventDate to hold a boxed DateTime.
        /// </summary>
        public DateTime getEventDate()
        {
                DateTime date = (DateTime)_metaImpl.getValue(SPCalendarItem.EVENT_DATE_KEY);
                if (isAllDayEvent())
                    date = date.ToUniversalTime();
                return date;
            
        }

        /// <summary>
        /// Follows the same rule as getEventDate: only all-day events are moved to UTC.
        /// </summary>
        public DateTime getEndTime()
        {
                DateTime date = (DateTime)_metaImpl.getValue(SPCalendarItem.END_DATE_KEY);
                if (isAllDayEvent()) date = date.ToUniversalTime();
                return date;
            
        }

        public String getDescription()
        {
            return VFMetadataItemExt.getStringValue(_metaImpl, SPCalendarItem.DESCRIPTION_KEY);
        }

        /// <summary>
        /// Needs both the fRecurrence flag and an EventType of RECURRING; a flag that is missing or
        /// is not a bool counts as false.
        /// </summary>
        public bool isRecurrent()
        {
            return getMetaDataBooleanValue(SPCalendarItem.RECURRENCE_KEY) && getEventType() == EventType.RECURRING;            
        }

        /// <summary>
        /// A missing or non-bool fAllDayEvent value yields false, so an item without the field is
        /// treated as a timed event.
        /// </summary>
        public bool isAllDayEvent()
        {
            /*should return bool type*/
            object result = getMetaDataBooleanValue(SPCalendarItem.ALL_DAY_EVENT_KEY);
            return (bool)result;
        }

        /// <summary>
        /// Unboxes Duration directly, so the field must hold a boxed int; a missing value makes the
        /// unboxing throw.
        /// </summary>
        public int getDuration()
        {
                return (int)_metaImpl.getValue(DURATION_KEY);
        }

        /// <summary>
        /// Returns the stored value only when it is a boxed bool; null or any other type gives
        /// false instead of throwing.
        /// </summary>
        private bool getMetaDataBooleanValue(string key)
        {
            /*should return bool type for sure*/
            object value = _metaImpl.getValue(key);
            return value is bool ? (bool)value : false;
        }

        /// <summary>
        /// Occurrence items report no recurrence data of their own, because the master check runs
        /// before the cache is consulted.
        /// </summary>
        public RecurrentData getRecurrentData()
        {
            if (getMasterItem() != null) return null;
            if (_recData == null)
            {
                string data = VFMetadataItemExt.getStringValue(_metaImpl, SPCalendarItem.RECURRENCE_DATA_KEY);
                // Empty data is not cached, so later calls read the metadata again.
                if (String.IsNullOrEmpty(data)) return null;
                _recData = SPRecurrenceData.Parse(data);
            }
            return _recData;
        }

        public string getMasterSeriesItemID()
        {
            return VFMetadataItemExt.getStringValue(_metaImpl, SPCalendarItem.MASTER_SERIES_KEY);
        }

        public bool isDeletedRecurrentInstance()
        {
            return false;
        }

        public CalendarItem getParentItem()
        {
            return null;
        }

        /// <summary>
        /// Looks the master up by ID in the parent calendar library's item cache; an item with no
        /// MasterSeriesItemID has no master. The cast assumes the parent library is an
        /// SPCalendarLibrary.
        /// </summary>
        public CalendarItem getMasterItem()
        {
            string masterId = getMasterSeriesItemID();
            if (CultureUtils.NotEmpty(masterId))
                return ((SPCalendarLibrary)getParentLibrary()).getItemFromCache(masterId);
            return null;
        }

        /// <summary>
        /// Reports attachments only when the library setting library.schema.EnableAttachments is
        /// on. The item's own Attachments field is checked first, and an occurrence also counts its
        /// master's attachments.
        /// </summary>
        public bool hasAttachments()
        {
            if (this._library.isTrue("library.schema.EnableAttachments"))
            {
                string hasAttachments = VFMetadataItemExt.getStringValue(_metaImpl, SPCalendarItem.ATTACHMENTS_KEY);
                if (SPUtils.IsTrue(hasAttachments))
                    return true;;
                if (getMasterItem() != null && getMasterItem().hasAttachments()) return true;
            }
            return false;
        }

        /// <summary>
        /// The item's own list is fetched once and cached, but the master's list is fetched on
        /// every call. When the master has any attachments, a new array is returned with the item's
        /// own attachments first. For example, 2 own and 3 master attachments give 5 entries, with
        /// the master's at indexes 2 to 4.
        /// </summary>
        public Attachment[] getAttachments()
        {
            if (_attachments == null)
                _attachments = SPUtils.getItemAttachments(_library, getId());

            /*In case of master series item, copy attachments from master*/
            string masterId = getMasterSeriesItemID();
            if (CultureUtils.NotEmpty(masterId))
            {
                Attachment[] masterAttachments = SPUtils.getItemAttachments(_library, masterId);                
                if (masterAttachments.Length > 0)///master attachments. It's SharePoint bug (41163) !!!
                {
                    Attachment[] cloneAttachments = new Attachment[masterAttachments.Length + _attachments.Length];
                    Array.Copy(_attachments, 0, cloneAttachments, 0, _attachments.Length);
                    Array.Copy(masterAttachments, 0, cloneAttachments, _attachments.Length, masterAttachments.Length);

                    return cloneAttachments;
                }
            }

            return _attachments;
        }

        public string getTimeZoneId()
        {
            return VFMetadataItemExt.getStringValue(_metaImpl, SPCalendarItem.TIME_ZONE_KEY);
        }

        /// <summary>
        /// Parses XMLTZone once; if the field is empty, the rule stays null and the field is read
        /// again on the next call.
        /// </summary>
        public TimeZoneRule getTimeZoneRule()
        {
            if (_timeZoneRule == null)
            {
                string data = VFMetadataItemExt.getStringValue(_metaImpl, SPCalendarItem.TIME_ZONE_RULE_KEY);
                if (CultureUtils.NotEmpty(data))
                    _timeZoneRule = SPTimeZoneRule.Parse(data);
            }
            return _timeZoneRule;
        }

        /// <summary>
        /// The value must be a boxed int, which is then cast to the EventType enum.
        /// </summary>
        public EventType getEventType() {
            return (EventType)(int)_metaImpl.getValue(SPCalendarItem.EVENT_TYPE_KEY);
        }

        /// <summary>
        /// A missing RecurrenceID gives DateTime.MinValue. The date is moved to UTC only when this
        /// item's master exists and is an all-day event.
        /// </summary>
        public DateTime getRecurrencyID()
        {
            object recItemID = _metaImpl.getValue(SPCalendarItem.RECURRENCE_ID_KEY);
            if (recItemID == null) return DateTime.MinValue;
            CalendarItem masterItem = getMasterItem();
            DateTime date = (DateTime)recItemID;
            if (masterItem != null && masterItem.isAllDayEvent())
                date = date.ToUniversalTime();//SP return recurrencyID in UTC+0
            return date;
        }

        /// <summary>
        /// Uses the item's own Workspace field first. When that is empty and the item is an
        /// occurrence, it takes the master's link and adds an instance parameter built from this
        /// item's recurrence ID after clientLocalToSpLocal conversion.
        /// </summary>
        public String getWorkspaceLink()
        {
            string result = VFMetadataItemExt.getStringValue(_metaImpl, WORKSPACE_LINK_KEY);
            if (String.IsNullOrEmpty(result) && CultureUtils.NotEmpty(getMasterSeriesItemID()))
            {
                result = getMasterItem().getWorkspaceLink();
                if (CultureUtils.NotEmpty(result))
                    result = CalendarUtils.addWorkspaceInstanceParam(result, CalendarUtils.clientLocalToSpLocal(getRecurrencyID(), this));                
            }

            return result;
        }


        /// <summary>
        /// Only recurrent items can be expanded; the work goes to the expander that the parsed
        /// recurrence data returns for this item.
        /// </summary>
        public CalendarItem[] expandInstances(DateTime from, DateTime to)
        {
            if (!isRecurrent()) throw new NotSupportedException("Expanding is only supported in recurrent events");
            return getRecurrentData().getExpander(this).expandInstances(from, to);
        }

        /// <summary>
        /// Asks the parent calendar library for items expanded over the single instant start.
        /// Returns the one starting exactly at start whose parent item is this object, compared by
        /// reference, or null when none matches.
        /// </summary>
        public CalendarItem getRecurrentInstanceAt(DateTime start)
        {
            if (!isRecurrent()) throw new NotSupportedException("Expanding is only supported in recurrent events");
            CalendarItem[] expanded = ((SPCalendarLibrary)getParentLibrary()).getExpandedCalendarItems(start, start);
            for (int i = 0; i < expanded.Length; i++)
                if (expanded[i].getEventDate().Equals(start))
                    if (expanded[i].getParentItem() == this)
                        return expanded[i];
            return null;
        }


        /// <summary>
        /// Walks up the parent chain and returns the first node that is a CalendarLibrary, or the
        /// first node whose library is one; returns null when the chain ends without one.
        /// </summary>
        public CalendarLibrary getParentLibrary()
        {
            for (ContentNode curr = this.getParent(); curr != null; curr = curr.getParent())
            {
                if (curr is CalendarLibrary) return curr as CalendarLibrary;
                else if (curr.getLibrary() is CalendarLibrary)
                    return curr.getLibrary() as CalendarLibrary;
            }
            return null;
        }
    }

}
