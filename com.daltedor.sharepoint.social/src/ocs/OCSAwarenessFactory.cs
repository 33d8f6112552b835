namespace com.daltedor.sharepoint.social.ocs
{
	/// <summary>
	/// The Office Communicator (OCS) presence provider of the social plug-in; its bundle holds the
	/// presence icons (/icons/ocs/...), which are loaded relative to this class.
	/// </summary>
	public class OCSAwarenessFactory : java.lang.Object
	{
	}
}
