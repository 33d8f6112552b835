/*
 * Holds a display name and a resource URL, both fixed by the constructor and exposed only through
 * the two getters.
 */
using System;

namespace com.daltedor.social
{
	public class FollowedResource
	{
		readonly string resourceUrl;
		readonly string displayName;

		public FollowedResource(string displayName, string resourceUrl)
		{
			this.displayName = displayName;
			this.resourceUrl = resourceUrl;
		}

		public String getDisplayName()
		{
			return displayName;
		}

		public String getResourceUrl()
		{
			return resourceUrl;
		}
	}
}
