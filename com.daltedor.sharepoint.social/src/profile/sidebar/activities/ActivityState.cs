using Obvaro.SDK.Social.Internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	/// <summary>
	/// Whether activities of one type pass a view's filter; a type is shown until the user turns
	/// it off. The text form "type:state" is what the view saves and reads back.
	/// </summary>
	public class ActivityState : java.lang.Object, IActivityFilterState
	{
		private readonly string _type;

		private bool _state;

		public ActivityState(string type, object data) : this(type, true, data)
		{
		}

		public ActivityState(string type, bool state, object data)
		{
			_type = type;
			_state = state;
		}

		public virtual bool getState()
		{
			return _state;
		}

		public virtual void setState(bool state)
		{
			_state = state;
		}

		public override string toString()
		{
			return _type + ":" + java.lang.Boolean.toString(_state);
		}
	}
}
