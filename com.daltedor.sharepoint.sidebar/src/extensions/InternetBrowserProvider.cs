/*
 * Abstract base whose subclasses implement open with four strings; its constructor does nothing.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.extensions
{


	public abstract class InternetBrowserProvider : global::java.lang.Object
	{
		public abstract void open(string str1, string str2, string str3, string str4);

		public InternetBrowserProvider()
		{
		}
	}

}
