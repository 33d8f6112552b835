using System;
using System.Collections.Generic;
using System.Threading;

using com.daltedor.utils.log;

namespace com.daltedor.utils
{
	/// <summary>
	/// Runs the queued tasks on the thread that calls runTasks, until stopRunning: each task once its
	/// DueDate has passed and, when its Interval (in minutes) is above zero, again every Interval.
	/// A task added with the TaskId of a task still waiting takes that task's place.
	/// </summary>
	public class QueuedTasksScheduler : IQueuedTasksScheduler
	{
		private readonly List<QueuedTask> _tasks = new List<QueuedTask>();
		private bool _stopped;

		public void addTask(QueuedTask task)
		{
			lock (_tasks)
			{
				if (task.TaskId != null)
					_tasks.RemoveAll(t => t.TaskId == task.TaskId);
				_tasks.Add(task);
				Monitor.PulseAll(_tasks);
			}
		}

		public void runTasks()
		{
			while (true)
			{
				QueuedTask task;
				lock (_tasks)
				{
					if (_stopped)
						return;
					task = null;
					foreach (QueuedTask t in _tasks)
						if (task == null || t.DueDate < task.DueDate)
							task = t;
					if (task == null)
					{
						Monitor.Wait(_tasks);
						continue;
					}
					TimeSpan wait = task.DueDate - DateTime.Now;
					if (wait > TimeSpan.Zero)
					{
						Monitor.Wait(_tasks, wait > TimeSpan.FromDays(1) ? TimeSpan.FromDays(1) : wait);
						continue;
					}
					_tasks.Remove(task);
				}
				try
				{
					task.RunTask();
				}
				catch (Exception e)
				{
					Logger.Error(e, "Queued task {0} failed", task.TaskName);
				}
				if (task.Interval > 0)
				{
					task.DueDate = DateTime.Now.AddMinutes(task.Interval);
					addTask(task);
				}
			}
		}

		public void stopRunning()
		{
			lock (_tasks)
			{
				_stopped = true;
				Monitor.PulseAll(_tasks);
			}
		}
	}
}
