namespace com.daltedor.sharepoint.sidebar.events.personal
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Container for passing object properties to activity update listeners. </summary>
	/// <seealso cref= ActivityUpdateEvent </seealso>
	public class ActivityUpdateEventData : java.lang.Object
	{
		/// <summary>
		/// Public mutable fields, so any listener that receives this data can change it for the
		/// listeners after it.
		/// </summary>
		public com.daltedor.sharepoint.sidebar.controls.PersonalControl personalControl;
		public string updatedLocation;
		public string messageId;
		public com.daltedor.social.IListEntry postResult;
		public string feedName;

		/// <summary>
		/// creates event data with <seealso cref="personalControl"/> only, for passing empty data. </summary>
		/// <param name="personalControlP"> </param>
		public ActivityUpdateEventData(com.daltedor.sharepoint.sidebar.controls.PersonalControl personalControlP)
		{
			// Only the control is set here; the remaining fields stay null, so listeners must
			// allow for missing values.
			personalControl = personalControlP;
		}

		/// <summary>
		/// creates event data from all props </summary>
		/// <param name="personalControlP"> </param>
		/// <param name="updatedLocationP"> </param>
		/// <param name="messageIdP"> </param>
		/// <param name="postResultP"> </param>
		/// <param name="feedNameP"> </param>
		public ActivityUpdateEventData(com.daltedor.sharepoint.sidebar.controls.PersonalControl personalControlP, string updatedLocationP, string messageIdP, com.daltedor.social.IListEntry postResultP, string feedNameP) : this(personalControlP)
		{
			// The chained constructor has already set personalControl, so only the other fields
			// are assigned here, without checks.
			updatedLocation = updatedLocationP;
			messageId = messageIdP;
			postResult = postResultP;
			feedName = feedNameP;
		}
	}

}
