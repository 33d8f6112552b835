/*
 * Implements a UI command whose Execute raises a cancelable Executing event, then Executed unless
 * a handler cancels. Caption, icon and id are set only at construction.
 */
using System;
using Daltedor.Utils;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Daltedor.Harmony.Utils
{
	public class BasicUICommand : DisposableBase, IUICommand
	{
		private EventHandler _executed;
		private System.ComponentModel.CancelEventHandler _executing;

		string caption;
		Image icon;
		string id;
		int weight;

		public BasicUICommand(string id, string caption, Image icon, int weight)
		{
			this.Id = id;
			this.Caption = caption;
			this.Icon = icon;
			this.Weight = weight;
		}

		/// <summary>
		/// Add and remove lock on the instance, so concurrent subscriptions cannot lose updates to
		/// the delegate field.
		/// </summary>
		public event EventHandler Executed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _executed += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _executed -= value; }
		}

		public event System.ComponentModel.CancelEventHandler Executing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _executing += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _executing -= value; }
		}

		public string Caption
		{
			get { return caption; }
			private set { caption = value; }
		}

		public Image Icon
		{
			get { return icon; }
			private set { icon = value; }
		}

		public string Id
		{
			get { return id; }
			private set { id = value; }
		}

		/// <summary>
		/// Always true here; subclasses override it to disable or hide the command.
		/// </summary>
		public virtual bool IsEnabled
		{
			get { return true; }
		}

		public virtual bool IsVisible
		{
			get { return true; }
		}

		public int Weight
		{
			get { return weight; }
			set { weight = value; }
		}

		public virtual void Execute()
		{
			if(_executing != null)
			{
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				this._executing(this, e);
				// Every Executing handler runs with the same arguments before this check, so any
				// one of them setting Cancel skips Executed.
				if (e.Cancel)
					return;
			}

			if(this._executed != null)
				this._executed(this, EventArgs.Empty);
		}

	}
}
