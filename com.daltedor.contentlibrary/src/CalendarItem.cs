using System;

namespace com.daltedor.contentlibrary {

/// <summary>
/// A calendar event. A recurring series has a master item, and its instances may be deleted or
/// changed one by one.
/// </summary>
public interface CalendarItem : Document {
	String getLocation();

	DateTime getEventDate();

	DateTime getEndTime();

	String getDescription();

	bool isRecurrent();

	bool isAllDayEvent();

	RecurrentData getRecurrentData();

	/**
	 * If this is an instance of repeating event the field get a link to the
	 * master
	 */
	String getMasterSeriesItemID();

	/**
	 * Master of the reoccurring event
	 */
	CalendarItem getMasterItem();

	/**
	 * if this is an instance of repeating event, if the instance was deleted
	 * from the sequence the field is true
	 */
	bool isDeletedRecurrentInstance();

	bool hasAttachments();

	/// <summary>
	/// Length of the event in minutes.
	/// </summary>
	int getDuration(); // Duration in minuts

	/**
	 * Parent of an instance
	 */
	CalendarItem getParentItem();

	/// <summary>
	/// Returns the instances of a recurring event that fall between from and to.
	/// </summary>
	CalendarItem[] expandInstances(
		DateTime from, DateTime to);


	CalendarItem getRecurrentInstanceAt(
		DateTime start);
	
	/**
	 * The method parses the RecurrenceID field of the instance to extract its value.
	 */
	DateTime getRecurrencyID();

	CalendarLibrary getParentLibrary();
	
	Attachment[] getAttachments();
	
	String getTimeZoneId();
	
	TimeZoneRule getTimeZoneRule();
	
	EventType getEventType();

	String getWorkspaceLink();

}
}
