/*
 * An interactive five-star rating widget that keeps every control showing the same rating provider
 * in step. A static map groups live controls by provider id; a new control copies its state from
 * the first control already in its group, or from the provider's average rating if the group is
 * empty. Mouse listeners turn the pointer x position into a star number from 1 to 5 for hover
 * previews and clicks. A click sends the rating to the provider, and the provider's callback
 * stores it, updates the tooltip and copies the state to the other controls in the group. Disposal
 * removes the control from its group, and provider invalidation drops the whole group.
 */
using System;
using System.Collections;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using System.Threading;
using Monitor = System.Threading.Monitor;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class RatingControl : ReadonlyRatingControl, IRatingProvider.InvalidateListener
	{
		/// <summary>
		/// Hover marks a pointer preview, Click marks a star that was just clicked, and Show is the
		/// resting display; getStartImagePosition uses its alternate base offset only in Show.
		/// </summary>
		internal sealed class State : java.lang.Enum
		{
			public static readonly State Hover = new State("Hover", 0);
			public static readonly State Click = new State("Click", 1);
			public static readonly State Show = new State("Show", 2);
			private static readonly State[] @__enumArray = new State[] { Hover, Click, Show };
			public static State[] values()
			{
				return (State[])@__enumArray.Clone();
			}
			public static State valueOf(string str)
			{
				return (State)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<State>.Value, str);
			}
			private State(string str, int i) : base(str, i)
			{
				System.GC.KeepAlive(this);
			}

		}

		/// <summary>
		/// Maps a provider id to the ArrayList of live controls for that id; it is shared by all
		/// instances and locked during puts and removals.
		/// </summary>
		private static java.util.Map _controls;
		/// <summary>
		/// This is the star position the drawing offset is based on, while _currentPos holds the
		/// committed or average value that it returns to when the pointer leaves.
		/// </summary>
		private double _lastPos;
		private State _state;
		private bool _clicked;
		/// <summary>
		/// Init runs before registerWithPeers, so the peer list Init reads does not yet contain
		/// this control.
		/// </summary>
		protected internal RatingControl(IRatingProvider ratingProvider, Composite parent) : base(ratingProvider, parent)
		{
			_ratingProvider = ratingProvider;
			_ratingProvider.addInvlidateListener(this);
			Init();
			this.addMouseMoveListener(new RatingControl.MoveListener(this));
			this.addMouseListener(new RatingControl.ClickListener(this));
			this.addMouseTrackListener(new RatingControl.TrackListener(this));
			registerWithPeers();
		}

		/// <summary>
		/// With no peers, the state is seeded from the provider's average with _clicked false;
		/// otherwise the first peer's state is copied so that all views agree.
		/// </summary>
		private void Init()
		{
			java.util.ArrayList a = (java.util.ArrayList)_controls.get(_ratingProvider.getId());
			double b;
			if (a == null || a.size() == 0)
			{
				RatingControl d = this;
				b = _ratingProvider.getAverageRating();
				double f = b;
				_currentPos = (double)b;
				d._lastPos = (double)f;
				_state = State.Show;
				_clicked = false;
				
				return;
			}
			RatingControl c = (RatingControl)a.get(0);
			Reset(c);
		}

		/// <summary>
		/// The dispose listener is added first, so a disposed control always leaves its group; the
		/// list is created and stored on the first registration for an id.
		/// </summary>
		private void registerWithPeers()
		{
			this.addDisposeListener(new RatingControl.PeerDisposeListener(this));
			java.util.ArrayList a = (java.util.ArrayList)_controls.get(_ratingProvider.getId());
			java.util.Map b;
			if (a == null)
			{
				a = (java.util.ArrayList)new java.util.ArrayList(); Monitor.Enter((object)(b = _controls));
				bool f = false;
				try
				{
					_controls.put(_ratingProvider.getId(), a); Monitor.Exit((object)b); f = true;
				}
				finally
				{
					if (!f) Monitor.Exit((object)b);
				}
			}
			java.util.ArrayList c; Monitor.Enter((object)(c = a));
			bool g = false;
			try
			{
				a.add(this); Monitor.Exit((object)c); g = true;
			}
			finally
			{
				if (!g) Monitor.Exit((object)c);
			}
		}

		/// <summary>
		/// This skips itself and pushes its own state into every other control for the same
		/// provider.
		/// </summary>
		private void ResetPeers()
		{
			java.util.ArrayList a = (java.util.ArrayList)_controls.get(_ratingProvider.getId());
			if (a != null)
			{
				for (int b = 0; b < a.size(); b++)
				{
					RatingControl c = (RatingControl)a.get(b);
					if (c == this)
					{
						continue;
					}
					c.Reset(this);
				}
			}
		}

		/// <summary>
		/// This copies all five state fields and redraws, so the receiving control looks exactly
		/// like the source.
		/// </summary>
		private void Reset(RatingControl sourceState)
		{
			_lastPos = (double)sourceState._lastPos;
			_currentPos = (double)sourceState._currentPos;
			_personalRating = sourceState._personalRating;
			_state = sourceState._state;
			_clicked = sourceState._clicked;
			this.redraw();
		}

		private void clearPeers()
		{
			_controls.remove(_ratingProvider.getId());
		}

		/// <summary>
		/// This ends a hover preview by returning _lastPos to the committed position.
		/// </summary>
		private void onMouseExit()
		{
			_state = State.Show;
			_lastPos = (double)_currentPos;
			this.redraw();
		}

		/// <summary>
		/// The rating reaches this control only through the callback, so _personalRating stays
		/// unchanged until the provider calls done.
		/// </summary>
		private void setRating(int n)
		{
			_ratingProvider.setPersonalRating(n, new RatingControl.RatingCallback(this, n));
		}

		/// <summary>
		/// The disposal check guards the tooltip and peer updates, because the control may be
		/// disposed before the callback arrives.
		/// </summary>
		private void updatePersonalRating(int n)
		{
			_personalRating = n;
			_clicked = true;
			if (!this.isDisposed())
			{
				setToolTipText(SideBarMessages.RatingControl_RatingSubmitted);
				ResetPeers();
			}
		}
		static RatingControl() { _controls = (java.util.Map)new java.util.HashMap(); }

		public override Point computeSize(int widthHint, int heightHint, bool changed)
		{
			return new Point(JUIUtil.scale(80), JUIUtil.scale(16));
		}

		/// <summary>
		/// This fills the single placeholder with the "not rated yet" text when _personalRating is
		/// 0, and otherwise with the rating number.
		/// </summary>
		protected internal override void setToolTipText()
		{
			if (this.isDisposed())
			{
				return;
			}
			RatingControl a = this;
			String b = SideBarMessages.RatingControl_ClickToRate;
			System.Object[] c = new System.Object[1];
			System.Object[] d = c;
			int e = 0;
			System.Object f;
			if (_personalRating == 0) f = SideBarMessages.RatingControl_NotRatedYet; else f = java.lang.Integer.valueOf(_personalRating);
			d[e] = f;
			a.setToolTipText(JTextUtil.format(b, c));
		}

		/// <summary>
		/// When the last control for an id leaves, the map entry is removed, so the next control
		/// for that id starts again from the provider average.
		/// </summary>
		public virtual void unregisterWithPeers()
		{
			java.util.ArrayList a = (java.util.ArrayList)_controls.get(_ratingProvider.getId());
			if (a == null)
			{
				return;
			}
			java.util.ArrayList b; Monitor.Enter((object)(b = a));
			bool f = false;
			try
			{
				a.remove(this); Monitor.Exit((object)b); f = true;
			}
			finally
			{
				if (!f) Monitor.Exit((object)b);
			}
			if (a.size() == 0)
			{
				java.util.Map c; Monitor.Enter((object)(c = _controls));
				bool g = false;
				try
				{
					_controls.remove(_ratingProvider.getId()); Monitor.Exit((object)c); g = true;
				}
				finally
				{
					if (!g) Monitor.Exit((object)c);
				}
			}
		}

		/// <summary>
		/// Worked example at scale 1: hovering on star 3 gives 80 - 16*3 = 32; in Show, unclicked,
		/// with a whole average of 3 it gives 240 - 48 = 192, and with a non-whole 3.5 it gives 400
		/// - 32 - 48 = 320.
		/// </summary>
		protected internal override int getStartImagePosition()
		{
			int a = JUIUtil.scale(80);
			if (_lastPos > 0f && _state == State.Show && !_clicked)
			{
				a = !isWhole(_lastPos) ? JUIUtil.scale(80) * 5 - JUIUtil.scale(16) * 2 : JUIUtil.scale(80) * 3;
			}
			return a - JUIUtil.scale(16) * ((int)_lastPos);
		}

		/// <summary>
		/// Existing controls keep their state, but controls created later for this id no longer
		/// copy it and read the provider average instead.
		/// </summary>
		public virtual void invalidated()
		{
			clearPeers();
		}

		internal class MoveListener : java.lang.Object, MouseMoveListener
		{
			internal int _lastX;
			internal RatingControl _owner;
			internal MoveListener(RatingControl rc)
			{
				_owner = rc;
				_lastX = -1;
			}

			/// <summary>
			/// The star number is x divided by the scaled cell width, plus 1; for example, x=35
			/// with a width of 16 gives star 3, and x=80 gives 6, which counts as leaving the
			/// control.
			/// </summary>
			public virtual void mouseMove(MouseEvent e)
			{
				int b = e.x;
				int c = JUIUtil.scale(16);
				int a;
				if (c == -1) a = -b; else a = b / c;
				a = a + 1;
				// Repeated events inside the same cell are ignored, which avoids a redraw on every
				// pixel of movement.
				if (a == _lastX)
				{
					return;
				}
				_lastX = a;
				if (a > 5)
				{
					_owner.onMouseExit();
					return;
				}
				_owner._state = State.Hover;
				_owner._lastPos = a;
				((Control)_owner).redraw();
			}
		}

		internal class ClickListener : MouseAdapter
		{
			internal RatingControl _owner;
			internal ClickListener(RatingControl rc)
			{
				_owner = rc;
				return;
			}

			/// <summary>
			/// Only button 1 rates; a click past the fifth cell cancels the preview instead of
			/// submitting a rating.
			/// </summary>
			public override void mouseDown(MouseEvent e)
			{
				if (e.button != 1)
				{
					return;
				}
				int d = e.x;
				int f = JUIUtil.scale(16);
				int g;
				if (f == -1) g = -d; else g = d / f;
				int a = g + 1;
				if (a > 5)
				{
					_owner.onMouseExit();
					return;
				}
				double b = a;
				_owner._currentPos = (double)b;
				_owner._lastPos = b;
				_owner._state = State.Click;
				((Control)_owner).redraw();
				_owner.setRating(a);
			}
		}

		internal class TrackListener : MouseTrackAdapter
		{
			internal RatingControl _owner;
			internal TrackListener(RatingControl rc)
			{
				_owner = rc;
				return;
			}

			public override void mouseExit(MouseEvent e)
			{
				_owner.onMouseExit();
			}

			/// <summary>
			/// Unlike mouseMove, an entry past the fifth cell is ignored here rather than treated
			/// as an exit.
			/// </summary>
			public override void mouseEnter(MouseEvent e)
			{
				int b = e.x; int c = JUIUtil.scale(16); int d;
				if (c == -1) d = -b; else d = b / c; int a = d + 1;
				if (a > 5)
				{
					return;
				}
				_owner._state = State.Hover; _owner._lastPos = a;
				((Control)_owner).redraw();
			}
		}

		internal class RatingCallback : java.lang.Object, IRatingProvider.Callback
		{
			internal RatingControl _owner;
			private int _rating;
			internal RatingCallback(RatingControl rc, int i)
			{
				_owner = rc;
				_rating = i;
				return;
			}

			/// <summary>
			/// The data argument is ignored; the rating captured at click time is passed through
			/// JUIUtil.syncExec to updatePersonalRating.
			/// </summary>
			public virtual void done(object data)
			{
				JUIUtil.syncExec(new RatingControl.RatingCallback.UpdateRunnable(this, _rating));
			}

			internal class UpdateRunnable : java.lang.Object, java.lang.Runnable
			{
				internal RatingControl.RatingCallback _callback;
				private int _rating;
				internal UpdateRunnable(RatingControl.RatingCallback rc, int i)
				{
					_callback = rc;
					_rating = i;
					return;
				}

				public virtual void run()
				{
					_callback._owner.updatePersonalRating(_rating);
				}
			}
		}

		internal class PeerDisposeListener : java.lang.Object, DisposeListener
		{
			internal RatingControl _owner;
			internal PeerDisposeListener(RatingControl rc)
			{
				_owner = rc;
				return;
			}

			/// <summary>
			/// This ties group membership to the widget's lifetime.
			/// </summary>
			public virtual void widgetDisposed(DisposeEvent e)
			{
				_owner.unregisterWithPeers();
			}
		}
	}


}
