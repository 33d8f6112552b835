/*
 * Four release labels whose enum values are their integer major version numbers.
 */
namespace com.daltedor.utils{
	public enum SharePointMajorVersions{
		SP2007=12,
		SP2010=14,
		SP2013=15,
		SP2016=16
	}
}
