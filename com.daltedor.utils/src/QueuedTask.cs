using System;
using System.Threading;

namespace com.daltedor.utils
{
	/// <summary>
	/// A unit of work for an IQueuedTasksScheduler: RunTask is run once DueDate has passed and, when
	/// Interval is above zero, again every Interval after that. TaskId names the task for the
	/// scheduler, TaskName is for the log.
	/// </summary>
	public class QueuedTask : IQueuedTask
	{
		public string TaskId { get; set; }
		public string TaskName { get; set; }
		public DateTime DueDate { get; set; }
		public int Interval { get; set; }
		public ThreadStart RunTask { get; set; }
	}
}
