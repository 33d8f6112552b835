/*
 * Reads WebDAV open settings from the merged settings provider with an empty key prefix. The
 * boolean flags default to false when unset, and setDownloadOfficeDocs writes the same key that
 * downloadOfficeDocs reads.
 */
using com.daltedor.common;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util.regex;
using System;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	public class OpenWebdavBehavior : ProvisionedItem
	{
		private const long serialVersionUID = 0L;

		private const string DownloadOfficeLocally = "DownloadOfficeDocuments";

		private const string DefaultFileAssociations = "DefaultFileAssociations";

		private const string OpenPDFWithWebDav = "OpenPDFWithWebDav";

		public OpenWebdavBehavior(IMergedSettingsProvider settings) : base(settings, "")
		{
		}

		public virtual bool openPDFWithWebDav()
		{
			return base.getBooleanValue(OpenWebdavBehavior.OpenPDFWithWebDav, false);
		}

		public virtual bool downloadOfficeDocs()
		{
			return base.getBooleanValue(OpenWebdavBehavior.DownloadOfficeLocally, false);
		}

		public virtual void setDownloadOfficeDocs(bool value)
		{
			this.setValue(OpenWebdavBehavior.DownloadOfficeLocally, java.lang.Boolean.toString(value));
		}

		/// <summary>
		/// DefaultFileAssociations is a semicolon-separated list, and each entry is matched whole
		/// and case-insensitively. With "pdf;docx", both docx and DOCX match, but doc does not
		/// because the next character is x. With no setting at all, the answer is false.
		/// </summary>
		public virtual bool ifOpenWithDefaultFileAssociation(string @extension)
		{
			string value = base.getValue(OpenWebdavBehavior.DefaultFileAssociations);
			if (value == null)
			{
				return false;
			}
			Pattern pattern = Pattern.compile(new java.lang.StringBuilder().append("(^|;)").append(@extension).append("($|;)").toString(), Pattern.CASE_INSENSITIVE);
			Matcher matcher = pattern.matcher(java.lang.CharSequence.Cast(value));
			return matcher.find();
		}

		/// <summary>
		/// The answer depends only on the Acrobat Reader version from the application
		/// configuration, not on any stored setting.
		/// </summary>
		public virtual bool openPDFWithWebDavInAcrobat()
		{
			return AcrobatVersionChecker.supportsWebDav(ApplicationConfiguration.getApplicationConfiguration().getAcrobatReaderVersion());
		}
	}
}
