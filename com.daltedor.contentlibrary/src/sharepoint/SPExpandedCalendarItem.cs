/*
 * Represents one occurrence of a recurrent calendar item: it wraps the master item and carries the
 * occurrence's own start and end times. Most other calls pass straight through to the master. It
 * presents itself as a plain, non-recurrent REGULAR event that cannot be expanded again. The
 * master is reached through getParentItem, since getMasterItem returns null, and
 * getMasterSeriesItemID gives the master's ID.
 */
using System;
using com.daltedor.contentlibrary.sharepoint.calendar;
using com.daltedor.contentlibrary.proxy;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// A delegate CalendarItem object For carry instance specific startTime and EndTime
    /// </summary>
    class SPExpandedCalendarItem : DocumentProxy, CalendarItem
    {
        private CalendarItem _masterItem;
        /// <summary>
        /// Instance-specific times set by the expander; getEventDate and getEndTime return these
        /// instead of the master's.
        /// </summary>
        private DateTime _startTime, _endTime;
        public SPExpandedCalendarItem(CalendarItem master, DateTime start, DateTime end)
            : base(master)
        {
            _masterItem=master;
            _startTime = start;
            _endTime = end;
        }

        public string getLocation()
        {
            return _masterItem.getLocation();
        }

        public DateTime getEventDate()
        {
            return _startTime;
        }

        public DateTime getEndTime()
        {
            return _endTime;
        }

        public string getDescription()
        {
            return _masterItem.getDescription();
        }

        public bool isRecurrent()
        {
            return false; 
        }

        public bool isAllDayEvent()
        {
            return _masterItem.isAllDayEvent();
        }

        public int getDuration()
        {
            return _masterItem.getDuration();
        }

        public RecurrentData getRecurrentData()
        {
            return null;
        }

        public string getMasterSeriesItemID()
        {
            return _masterItem.getId();
        }

        public bool isDeletedRecurrentInstance()
        {
            return false;
        }

        public CalendarItem[] expandInstances(DateTime from, DateTime to)
        {
            throw new Exception("This instance is already expanded.");
        }


        /// <summary>
        /// SPCalendarItem.getRecurrentInstanceAt compares this reference with the master to pick
        /// the matching occurrence.
        /// </summary>
        public CalendarItem getParentItem()
        {
            return _masterItem;
        }


        public CalendarLibrary getParentLibrary()
        {
            return _masterItem.getParentLibrary();
        }

        public CalendarItem getMasterItem()
        {
            return null;
        }

        public bool hasAttachments()
        {
            return _masterItem.hasAttachments();
        }

        public Attachment[] getAttachments()
        {
            return _masterItem.getAttachments();
        }

        public string getTimeZoneId()
        {
            return _masterItem.getTimeZoneId();
        }

        public TimeZoneRule getTimeZoneRule()
        {
            return _masterItem.getTimeZoneRule();
        }


        public DateTime getRecurrencyID()
        {
            return _masterItem.getRecurrencyID();
        }

        public EventType getEventType()
        {
            return EventType.REGULAR;
        }

        public CalendarItem getRecurrentInstanceAt(DateTime start)
        {
            throw new Exception("This instance is already expanded.");
        }

        /// <summary>
        /// Builds the link from the master's link and adds an instance parameter taken from this
        /// occurrence's own start time after clientLocalToSpLocal conversion; an empty master link
        /// is returned as is.
        /// </summary>
        public String getWorkspaceLink()
        {
            string result = _masterItem.getWorkspaceLink();
            if (CultureUtils.NotEmpty(result))
                result = CalendarUtils.addWorkspaceInstanceParam(result, CalendarUtils.clientLocalToSpLocal(getEventDate(), this));
            return result;
        }
    }
}
