/*
 * Declares a calendar library that reads events in a date range and writes them back. Events can
 * be read as stored or through the Expanded variant. Writes cover adding, updating and deleting
 * events. They also cover adding an exception for one occurrence and deleting one occurrence, each
 * keyed by item ID plus the occurrence's original date. Attachments are added as raw bytes under a
 * file name and removed by their URL.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface CalendarLibrary : ContentLibrary {

	CalendarItem[] getExpandedCalendarItems(DateTime from, DateTime to);

	CalendarItem[] getCalendarItems(DateTime from, DateTime to);

	/**
	 * id can be "1250.384537012"(get single) or "1250.384537012;1250.384537013;1250.384537014"(get multiple)
	 */
	CalendarItem getCalendarItemByID(String id);

	DateTime getLastSyncTime();

	bool UpdateEvent(String id, String title, DateTime startTime,
                    DateTime endTime, String location, String description,
                    bool allDay, RecurrentData rData);
	
	/**
	 * id - "1250.384537012" - itemID
	 * originalDate - the original date of the instances
	 */
	String AddExceptionEvent(String id, DateTime originalDate, String title, DateTime startTime,
            DateTime endTime, String location, String description,
            bool allDay);
	
	String AddEvent(String title, DateTime startTime,
            DateTime endTime, String location, String description,
            bool allDay, RecurrentData rData, String timeZoneRuleXML);

	bool DeleteEvent(String id);

	/// <summary>
	/// Removes a single occurrence of a recurring item, chosen by the item ID together with that
	/// occurrence's original date.
	/// </summary>
	bool DeleteRecurrentInstanceEvent(String id, DateTime originalDate);
	
    String AddAttachment(
    	String itemID, String fileName, byte[] content); 
    
    void DeleteAttachment(
    	String itemID, String attachmentURL); 
}
}
