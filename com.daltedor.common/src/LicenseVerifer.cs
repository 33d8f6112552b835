/*
 * Declares an abstract check that subclasses implement by returning a boolean.
 */
using System;
using System.Runtime;

namespace com.daltedor.common
{
	public abstract class LicenseVerifer : java.lang.Object
	{
		public abstract bool verifyLicense();
	}
}
