using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Daltedor.Utils;

namespace Daltedor.Native
{
	/// <summary>
	/// Wraps a window handle through a shared Agent registered per handle, so several wrappers of
	/// one handle share one Agent.
	/// </summary>
	public class DisposableNativeWindow : DisposableBase
	{
		private Agent _agent;

		protected DisposableNativeWindow(IntPtr handle)
		{
			AssignHandle(handle);
		}
		protected DisposableNativeWindow()
		{
			
		}
		public IntPtr Handle
		{
			get
			{
				return _agent == null ? IntPtr.Zero : _agent.Handle;
			}
		}

		private static readonly object LockObject = new object();
		private static readonly IDictionary<IntPtr, Agent> RegisteredAgents = new Dictionary<IntPtr, Agent>();

		public static void ClearAllRegisteredAgents()
		{
			lock (LockObject) {
				foreach (Agent a in RegisteredAgents.Values)
					a.Dispose();
				RegisteredAgents.Clear();
			}
		}
		public void AssignHandle(IntPtr handle)
		{
			// The check and the lookup both run inside the lock, which keeps two threads from
			// registering two Agents for one handle.
			lock (LockObject) {
				if (!RegisteredAgents.ContainsKey(handle))
					RegisteredAgents[handle] = new Agent(handle);
				_agent = RegisteredAgents[handle];
			}
			_agent.Assign(this);
		}
		internal void PerformWndProc(ref Message m)
		{
			WndProc(ref m);
		}
		protected void CreateHandle(CreateParams cp)
		{
			Agent a = new Agent(cp);
			lock (LockObject)
				RegisteredAgents[a.Handle] = a;
			AssignHandle(a.Handle);
		}
		protected void DestroyHandle()
		{
			// No Agent when the window was never created (CreateHandle threw). Mono's Windows Forms destroys only
			// controls' windows: for another window it throws, and the window stays until the process ends.
			if (_agent != null) try { _agent.DestroyHandle(); } catch (InvalidCastException) { }
		}
		protected override void DisposeNative()
		{
			// Only releases this wrapper from the Agent; the native window is not destroyed here.
			if (_agent != null) _agent.Release(this);
		}
		protected virtual void WndProc(ref Message m)
		{
			_agent.Next(this, ref m);
		}
	}
}
