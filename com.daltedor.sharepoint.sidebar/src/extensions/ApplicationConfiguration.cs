/*
 * Exposes one shared, settings-backed object through which the sidebar reads and writes its
 * application options. A static constructor builds that single instance from the settings provider
 * that Activator returns, and getApplicationConfiguration hands it out. Getters read keys through
 * the inherited ProvisionedItem lookups, mostly with a per-key default. Setters store booleans as
 * text through setValue. The run-on-startup pair bypasses the settings store and delegates to
 * RunOnStartupManager.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;

using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.settings;
using com.daltedor.utils;


namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class ApplicationConfiguration : ProvisionedItem
	{
		private const string OpenTiled = "OpenTiled";

		private const string ConnectToOultook = "ConnectToOutlookMenu";

		private const string PreviewProcessMaxMemMBKey = "PreviewProcessMaxMemMB";

		private const string KeepPreviewWindowOpenKey = "KeepPreviewWindowOpen";

		private const string AcrobatReaderVersionKey = "AcrobatReaderVersion";

		private const string StoreUsageLogsInRoamingProfileKey = "StoreUsageLogsInRoamingProfile";

		private const string ReadAndDispatchEmptyQueueKey = "ReadAndDispatchEmptyQueue";

		public const string StoreConfigurationOnlyInRoamingProfileKey = "StoreConfigurationOnlyInRoamingProfile";

		public const string UseAccessRequest = "UseAccessRequest";

		public const string PropertyDialogModeOnTopKey = "PropertyDialogOnTop";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static ApplicationConfiguration config;

		[LineNumberTable(38)]
		public static ApplicationConfiguration getApplicationConfiguration()
		{
			return config;
		}

		[LineNumberTable(127)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getStoreConfigurationOnlyInRoamingProfile()
		{
			return getBooleanValue("StoreConfigurationOnlyInRoamingProfile", false);
		}

		[LineNumberTable(new byte[] { 159, 132, 162, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ApplicationConfiguration(IMergedSettingsProvider settings) : base(settings, "")
		{
		}

		[LineNumberTable(73)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOpenTiledReadOnly()
		{
			return isReadOnly("OpenTiled");
		}

		[LineNumberTable(new byte[] { 159, 125, 65, 67, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOpenTiled(bool value)
		{
			// Stores the flag as the text form of the boolean, which getOpenTiled reads back with
			// a default of true when the key has no value.
			setValue("OpenTiled", java.lang.Boolean.toString(value));
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 240, 45 })]
		static ApplicationConfiguration()
		{
			// Runs before the class is first used, so getApplicationConfiguration does not see
			// this field unset unless construction throws.
			config = new ApplicationConfiguration(Activator.getSettingsProvider());
		}

		[LineNumberTable(48)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool readAndDispatchEmptyQueue()
		{
			return getBooleanValue("ReadAndDispatchEmptyQueue", true);
		}

		[LineNumberTable(53)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getRunOnStartup()
		{
			// The value comes from RunOnStartupManager, not from the settings store, so
			// setRunOnStartup changes no key here.
			return RunOnStartupManager.getRunOnStartup();
		}

		[LineNumberTable(new byte[] { 159, 128, 129, 67 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int setRunOnStartup(bool value)
		{
			// Returns the manager's int result unchanged, and callers interpret it.
			return RunOnStartupManager.setRunOnStartup(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(63)]
		public virtual bool getOpenTiled()
		{
			return getBooleanValue("OpenTiled", true);
		}

		[LineNumberTable(78)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getConnectToOutlookEnabled()
		{
			// Both conditions must hold. Because of short-circuiting, the setting is read only
			// when the first check passes, and a missing key counts as false.
			if (BrandingProvider.evx.isTrue(new object[0]) && getBooleanValue("ConnectToOutlookMenu", false))
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(83)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getPreviewProcessMaxMemMB()
		{
			// Falls back to 400 when the key gives no value.
			return getLongValue("PreviewProcessMaxMemMB", 400L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(88)]
		public virtual bool getKeepPreviewWindowOpen()
		{
			return getBooleanValue("KeepPreviewWindowOpen", true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 97, 67, 116 })]
		public virtual void setKeepPreviewWindow(bool val)
		{
			setValue("KeepPreviewWindowOpen", java.lang.Boolean.toString(val));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(99)]
		public virtual string getProperty(string key)
		{
			// Returns the raw stored text with no default, unlike the typed getters.
			return getValue(key);
		}

		[LineNumberTable(104)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getPropertyDialogOnTop()
		{
			return getBooleanValue("PropertyDialogOnTop", false);
		}

		[LineNumberTable(new byte[] { 159, 115, 97, 67 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getBooleanProperty(string key, bool defaultValue)
		{
			return getBooleanValue(key, defaultValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 130, 108 })]
		public override void setProperty(string key, string name, string val)
		{
			// Forwards to the base class unchanged.
			base.setProperty(key, name, val);
		}

		[LineNumberTable(new byte[] { 159, 113, 130, 108, 173, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void upgrade(java.lang.Boolean openTiledWithNotes)
		{
			// A null argument or a key marked read-only leaves the stored OpenTiled value as it
			// is.
			if (!isOpenTiledReadOnly() && (object)openTiledWithNotes != null)
			{
				setOpenTiled(openTiledWithNotes.booleanValue());
			}
			// Runs in every case, after any OpenTiled change has been written.
			base.upgrade();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(131)]
		public virtual BooleanTriState getStoreUsageLogsInRoamingProfile()
		{
			// Unlike the other getters, this one supplies no default and returns a three-state
			// result instead of a plain boolean.
			return getBooleanValue("StoreUsageLogsInRoamingProfile");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 108, 66, 109, 127, 7, 151 })]
		public virtual string getAcrobatReaderVersion()
		{
			string value = getValue("AcrobatReaderVersion");
			// A value that JTextUtil.notEmpty rejects falls through to the empty result.
			if (JTextUtil.notEmpty(value))
			{
				// A value with no backslash also yields the empty result, even when it is not
				// empty.
				if (value.Contains("\\"))
				{
					// Keeps only the text after the last backslash, so "C:\Reader\11.0" yields
					// "11.0".
					return value.Substring(value.LastIndexOf('\\') + 1);
				}
			}
			return "";
		}
	}
}
