/*
 * Declares how cached objects are written back, how the log is flushed and how a trace is
 * obtained.
 */
#pragma warning disable 109
namespace org.h2.util
{
	public interface CacheWriter
	{
		void writeBack(org.h2.util.CacheObject co);
		void flushLog();
		org.h2.message.Trace getTrace();
	}
}
