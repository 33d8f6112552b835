/*
 * Keeps one process-wide, lock-guarded list of distinct objects. When its single private instance
 * is finalized, it passes each object still in the list to Marshal.ReleaseComObject.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Daltedor.Utils.Storage
{
	class ReferenceManager
	{
		readonly List<object> _trackingObjects = new List<object>();
		private static readonly object _lockObject = new object ();
		private static readonly ReferenceManager Instance = new ReferenceManager();

		private ReferenceManager()
		{
		}

		~ReferenceManager()
		{
		    // Every object in the list must be a COM wrapper, because ReleaseComObject throws
		    // ArgumentException for any other object.
		    foreach (var t in _trackingObjects)
		    {
				Marshal.ReleaseComObject(t);
			}
		}
		
		public static void AddItem(object track)
		{
			lock (_lockObject)
			{
				// Contains uses Equals, so an object equal to one already in the list is stored
				// only once.
				if (!Instance._trackingObjects.Contains(track))
				{
					Instance._trackingObjects.Add(track);
				}
			}
		}
		
		public static void RemoveItem(object track)
		{
			lock (_lockObject)
			{
				if (Instance._trackingObjects.Contains(track))
				{
					Instance._trackingObjects.Remove(track);
				}
			}
		}
	}
}
