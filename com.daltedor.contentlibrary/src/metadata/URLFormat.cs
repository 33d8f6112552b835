/*
 * Closed set of URL field display formats on BaseHarmonyEnum; values exist only as the static
 * fields below, and parse resolves a name through the base class's FromString.
 */
using System;
using com.daltedor.utils;


namespace com.daltedor.contentlibrary.metadata
{
	/// <summary>
	/// URL field format enumeration
	/// </summary>
	[Serializable]
	public class URLFormat : BaseHarmonyEnum<URLFormat>
    {
        public static URLFormat parse(string name)
        {
            return FromString(name);
        }

        private URLFormat(string name) : base(name) { }

		public static readonly URLFormat Image     = new URLFormat("Image");
		public static readonly URLFormat Hyperlink = new URLFormat("Hyperlink");

		public static readonly URLFormat EventList = new URLFormat("EventList");
		}
}
