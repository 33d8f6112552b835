/*
 * Makes sure each positive process handle gets at most one waiter thread at a time. A shared
 * static set records the handles that already have a waiter. waitForProcess claims the handle
 * through isAlreadyOpen and, only on first claim, starts a WaitingProcessTerminatingThread with a
 * new RefreshFinalizer. close drops the entry and closes the OS handle, so the same value can
 * later be waited on again.
 */
namespace com.daltedor.sharepoint.sidebar
{
	using global::System;
	using global::java.util;
	using global::java.util.concurrent;
	using global::java.lang;
	using global::com.daltedor.common;
	using global::com.daltedor.sharepoint.sidebar.model;
	using global::ikvm.@internal;
	using global::org.eclipse.swt.@internal.win32;
	
	public class ProcessTerminationHandler : java.lang.Object
	{
		/// <summary>
		/// Handles are stored as decimal strings from String.valueOf, so 42L is kept as "42". The
		/// set also serves as the lock for isAlreadyOpen and close.
		/// </summary>
		private static java.util.HashSet openHandles;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 137, 162, 109, 104, 110, 237, 61, 
			206, 109, 235, 59
		})]
		private static bool isAlreadyOpen(long handle)
		{
			// The check and the add run under one lock, so two concurrent callers with the same
			// handle cannot both find it absent. Only the first gets false.
			lock (openHandles)
			{
				string text = java.lang.String.valueOf(handle);
				if (openHandles.contains(text))
				{
					return true;
				}
				openHandles.@add(text);
			}
			return false;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 139, 98, 11
		})]
		static ProcessTerminationHandler()
		{
			openHandles = new java.util.HashSet();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(11)]
		public ProcessTerminationHandler()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 138, 98, 110, 120
		})]
		public static void waitForProcess(long handle)
		{
			// Zero and negative handles are skipped before the set is touched, so they are never
			// recorded and never get a thread.
			if (handle > 0L && !isAlreadyOpen(handle))
			{
				WaitingProcessTerminatingThread val = new WaitingProcessTerminatingThread(handle, new RefreshFinalizer());
				val.start();
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 134, 130, 109, 114, 18, 214
		})]
		public static void close(long handle)
		{
			lock (openHandles)
			{
				// The entry is removed before the handle is closed, both under the lock, so a
				// later waitForProcess with this value starts a new waiter.
				openHandles.@remove(java.lang.String.valueOf(handle));
				OS.CloseHandle(global::com.daltedor.common.ExtLONG.create(handle).value);
			}
		}
	}
}
