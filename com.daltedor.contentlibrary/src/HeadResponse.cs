/*
 * Immutable pair of a status code and a redirected URL, both fixed at construction.
 */
namespace com.daltedor.contentlibrary
{
    public class HeadResponse
    {

        public readonly int status;
        public readonly string redirectedUrl;

        public HeadResponse(int status, string redirectedUrl)
        {
            this.status = status;
            this.redirectedUrl = redirectedUrl;
        }
    }
}
