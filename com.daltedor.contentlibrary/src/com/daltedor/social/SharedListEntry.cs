/*
 * Adds an owner and a permissions URL that subclasses must supply to list entries.
 */
using com.daltedor.utils;
using System.Runtime.Remoting.Messaging;

namespace com.daltedor.social
{
    public abstract class SharedListEntry: ListEntryBase
    {
		public abstract string getPermissionsUrl();

		public abstract ISharingAssignment getOwner();
    }
}
