/*
 * Enum-style type with one constant, ContentLinksFlag. The constant keeps a string setting under
 * its preference key in a shared ProvisionedItem, and the type also holds a static list of content
 * links. setValue and setContentLinks notify listeners registered through addListener, but only
 * when the value or list actually changes. The static constructor creates the constant before
 * config and the publisher exist. That order works only because the instance constructors touch
 * neither of them.
 */
using java.util;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	[System.Serializable]
	public sealed class ContentLinksConfiguration : java.lang.Enum, ISettingsEnum
	{
		internal static ContentLinksConfiguration contentLinksFlag;

		private string _defVal;

		protected internal string _prefKey;

		private static List _contnetLinks;

		private static ProvisionedItem config;

		private static ListenerContainer _publisher;

		private static ContentLinksConfiguration[] allValues;

		public static ContentLinksConfiguration ContentLinksFlag
		{
			get
			{
				return ContentLinksConfiguration.contentLinksFlag;
			}
		}

		/// <summary>
		/// Copies useDefaultView into ViewConfiguration.UseDefaultView unless the argument is null
		/// or that setting is read-only. config.upgrade() runs in every case.
		/// </summary>
		public static void upgrade(java.lang.Boolean useDefaultView)
		{
			if (!ViewConfiguration.UseDefaultView.isReadOnly() && useDefaultView != null)
			{
				JTextUtil.setValue(ViewConfiguration.UseDefaultView, useDefaultView.booleanValue());
			}
			ContentLinksConfiguration.config.upgrade();
		}

		private ContentLinksConfiguration(string str, int i, string defVal) : this(str, i, null, defVal)
		{
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Any exception thrown by a listener is swallowed, so a failing listener cannot make a
		/// setter fail.
		/// </summary>
		private void fireChange()
		{
			try
			{
				((ISettingsEnumChange)ContentLinksConfiguration._publisher.getPublisher()).changed(this);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// A child's key is the parent's key, two backslashes, then the child's name. A constant
		/// with no parent uses its enum name, so ContentLinksFlag's key is "ContentLinksFlag".
		/// </summary>
		private ContentLinksConfiguration(string str, int i, ContentLinksConfiguration parent, string defVal) : base(str, i)
		{
			this._prefKey = ((parent != null) ? $"{parent._prefKey}\\\\{this}" : base.toString());
			this._defVal = defVal;
			System.GC.KeepAlive(this);
		}

		private ContentLinksConfiguration(string str, int i) : this(str, i, (string)null)
		{
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// An int default is stored as its decimal string, for example 5 becomes "5".
		/// </summary>
		private ContentLinksConfiguration(string str, int i, int defVal) : this(str, i, defVal.ToString())
		{
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// The stored value is passed to JTextUtil.valOrDefault along with _defVal.
		/// ContentLinksFlag was built with a null default.
		/// </summary>
		public string getValue()
		{
			return JTextUtil.valOrDefault(ContentLinksConfiguration.config.getValue(this._prefKey), this._defVal);
		}

		public void setValue(string value)
		{
			// The change check compares against the old value before the write. Listeners fire
			// after the write, so they read the new value.
			bool changed = !JTextUtil.emptyEquals(value, getValue());
			ContentLinksConfiguration.config.setValue(this._prefKey, value);
			if (changed)
			{
				this.fireChange();
			}
		}

		public static ContentLink[] getContentLinks()
		{
			// Copies the list into a new ContentLink array, so replacing array elements does not
			// alter the stored list.
			return (ContentLink[])((object[])ContentLinksConfiguration._contnetLinks.toArray(new ContentLink[ContentLinksConfiguration._contnetLinks.size()]));
		}

		public bool isReadOnly()
		{
			return ContentLinksConfiguration.config.isReadOnly(this._prefKey);
		}

		public static void setContentLinks(List contentLinks)
		{
			// Locks on the shared config. A list equal to the current one in both elements and
			// order is ignored, and no event is sent.
			lock (ContentLinksConfiguration.config)
			{
				if (JColl.equalsWithOrder(ContentLinksConfiguration._contnetLinks, contentLinks))
				{
					return;
				}
				// Keeps the caller's list reference as it is.
				ContentLinksConfiguration._contnetLinks = contentLinks;
			}
			// Notification happens outside the lock, and the change is reported with
			// contentLinksFlag as the changed item.
			ContentLinksConfiguration.contentLinksFlag.fireChange();
		}

		static ContentLinksConfiguration()
		{
			ContentLinksConfiguration.contentLinksFlag = new ContentLinksConfiguration("ContentLinksFlag", 0);
			ContentLinksConfiguration.allValues = new ContentLinksConfiguration[]
			{
				ContentLinksConfiguration.contentLinksFlag
			};
			ContentLinksConfiguration._contnetLinks = new ArrayList();
			ContentLinksConfiguration.config = new ProvisionedItem(Activator.getSettingsProvider(), "");
			ContentLinksConfiguration._publisher = new ListenerContainer(ikvm.@internal.ClassLiteral<ISettingsEnumChange>.Value);
		}

		public static DisposableBase addListener(ISettingsEnumChange listener)
		{
			return ContentLinksConfiguration._publisher.addListener(listener);
		}

		/// <summary>
		/// Returns a fresh copy, so callers cannot modify allValues.
		/// </summary>
		public static ContentLinksConfiguration[] values()
		{
			ContentLinksConfiguration[] array = ContentLinksConfiguration.allValues;
			int destPos = 0;
			int num;
			ContentLinksConfiguration[] array2 = new ContentLinksConfiguration[num = array.Length];
			ContentLinksConfiguration[] result = array2;
			System.Array.Copy(array, 0, array2, destPos, num);
			return result;
		}

		public static ContentLinksConfiguration valueOf(string str)
		{
			return (ContentLinksConfiguration)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ContentLinksConfiguration>.Value, str);
		}
	}
}
