/*
 * Holds the values that describe one sidebar card: its URL, display title, image, out-of-process
 * flag and personal-control flag. The constructor stores all five, and each getter returns its
 * stored value as is, with no copying or checks.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.swt.graphics;
using Object = java.lang.Object;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class BrowserCardInfo : Object, ICardInfo
	{
		private string _url;
		/// <summary>
		/// Set only by the constructor and returned by isOutProc.
		/// </summary>
		private bool _ouptroc;
		private string _title;
		private Image _image;
		private bool _personalControlVisible;

		[LineNumberTable(34)]
		public virtual bool isOutProc()
		{
			return _ouptroc;
		}

		[LineNumberTable(29)]
		public virtual string getUrl()
		{
			return _url;
		}

		[LineNumberTable(new byte[]
			{
				159, 139, 97, 70, 137, 104, 104, 104, 105, 104
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BrowserCardInfo(string url, string title, bool outproc, Image image, bool personalControlVisible)
		{
			_title = title;
			_url = url;
			_ouptroc = outproc;
			_image = image;
			_personalControlVisible = personalControlVisible;
		}

		[LineNumberTable(new byte[]
			{
				159, 136, 66, 104
			})]
		public virtual void setUrl(string hookUrl)
		{
			// Replaces the value that later getUrl calls return; the title, image and both flags
			// keep their constructed values.
			_url = hookUrl;
		}

		[LineNumberTable(39)]
		public virtual string getDisplayName()
		{
			return _title;
		}

		[LineNumberTable(44)]
		public virtual Image getImage()
		{
			return _image;
		}

		[LineNumberTable(49)]
		public virtual bool ifPersonalControlVisible()
		{
			return _personalControlVisible;
		}
	}
}
