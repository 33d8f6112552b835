/*
 * Looks up per-extension launch parameters in the settings section named LaunchParams, which is
 * held by a single ParamsConfiguration built once in its static constructor.
 */
using com.daltedor.common;
using com.daltedor.settings;
using com.daltedor.utils;
using System;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	public class ParamsConfiguration : ProvisionedItem
	{
		private static ParamsConfiguration config;

		private ParamsConfiguration() : base(Activator.getSettingsProvider(), "LaunchParams")
		{
		}

		internal static ParamsConfiguration getConfig()
		{
			return ParamsConfiguration.config;
		}

		static ParamsConfiguration()
		{
			ParamsConfiguration.config = new ParamsConfiguration();
		}
	}

	internal class LaunchParams : object
	{
		internal LaunchParams()
		{
		}

		public static DocumentGroup getExtensionsGroup(string ext)
		{
			return DocumentType.fromExtension(JTextUtil.toLower(ext)).Group;
		}

		private static string getAttributeValue(string attrName)
		{
			// A missing property becomes an empty string and is then trimmed, so absent and blank
			// entries both read as empty.
			string text = JTextUtil.nullToEmpty(ParamsConfiguration.getConfig().getProperty(attrName, null));
			return java.lang.String.instancehelper_trim(text);
		}

		public static string getParameter(string ext)
		{
			ext = JTextUtil.toLower(ext);
			string text = LaunchParams.getAttributeValue(ext);
			// Falls back to the document group's extension when the extension itself has no entry.
			// For example, "XYZ" is looked up as "xyz", then as its group's extension, and the
			// result stays empty if both lookups miss.
			if (JTextUtil.IsNullOrEmpty(text))
			{
				string extension = LaunchParams.getExtensionsGroup(ext).Extension;
				if (JTextUtil.notEmpty(extension))
				{
					text = LaunchParams.getAttributeValue(extension);
				}
			}
			return text;
		}
	}
}
