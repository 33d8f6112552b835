/*
 * Immutable pair of resource type and resource id that a FollowEvent carries as its data; both
 * values are set once by the constructor and read through the getters.
 */
namespace com.daltedor.sharepoint.sidebar.events.bizcard.follow
{
	using System.Runtime.CompilerServices;

	using FollowEventType = com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowEventType;

	/// <summary>
	/// Event data for <seealso cref="FollowEventType"/>
	/// </summary>
	public class FollowData : java.lang.Object
	{
		private readonly string _resourceType;
		private readonly string _resourceId;

		/// <summary>
		/// Neither argument is checked, so a null is stored and returned as given.
		/// </summary>
		public FollowData(string resourceType, string resourceId)
		{
			_resourceType = resourceType;
			_resourceId = resourceId;
		}

		public virtual string getResourceType()
		{
			return _resourceType;
		}

		public virtual string getResourceId()
		{
			return _resourceId;
		}
	}

}
