/*
 * Kinds of calendar event, including deleted and exception recurrence instances.
 */
namespace com.daltedor.contentlibrary {

public enum EventType {
	REGULAR = 0, 
	RECURRING = 1, 
	NONE = 2,
	RECURRING_DELETED = 3,
	RECURRING_EXCEPTION = 4,
}
}
