// Stand-in for org.eclipse.osgi.internal.baseadaptor.AdaptorMsg (Equinox): the base adaptor's messages.
namespace org.eclipse.osgi.@internal.baseadaptor
{
    public class AdaptorMsg : org.eclipse.osgi.util.NLS
    {
        public static string ADAPTOR_DIRECTORY_CREATE_EXCEPTION = "The directory \"{0}\" could not be created";
    }
}
