/*
 * Turns an Outlook item into a .msg file for upload, named from its subject. The path is produced
 * lazily by GetPathName, which picks a save method from configuration and the item's state and
 * writes to a temp .msg file. When the chosen method reports nothing saved, Outlook's SaveAs in
 * Unicode MSG format writes the file instead. On dispose the wrapped item is disposed and the temp
 * file deleted.
 */
using System;
using System.Reflection;
using com.daltedor.configurations;
using log4net;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Win32;
using CultureUtils = com.daltedor.utils.CultureUtils;

namespace Daltedor.Harmony.AddIn.Conversion
{
	public class MsgUploadable : BaseUploadable
	{
		private readonly IOutlookItem _item;
		private string _pathName;
		private readonly IHarmony _harmony;
		private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public MsgUploadable(object item, HarmonyAddIn harmony)
		{
			_item = OutlookItem.Create(item, harmony);
			_harmony = harmony;
		}

		public override string DisplayName
		{
			get
			{
				// A non-empty base FileName overrides the subject-derived name.
				if (CultureUtils.NotEmpty(base.FileName))
					return base.FileName;

				string name = "Untitled";

				try
				{
					if (CultureUtils.NotEmpty(_item.Subject))
					{
						string subject = _item.Subject.Trim();
						if (CultureUtils.NotEmpty(subject))
						{
							// Slashes become spaces so the subject cannot form path segments, e.g.
							// "Q1/Q2 plan" gives "Q1 Q2 plan.msg".
							name = subject.Replace('\\', ' ').Replace('/', ' ');
						}
					}
				}
				catch (Exception ex)
				{
					Log.Warn("Failed getting message subject", ex);
				}
				return name + ".msg";
			}
		}

		public override string FileName
		{
			// DisplayName is further turned into a legal file name.
			get { return PathMethods.CreateLegalFileName(DisplayName); }
		}

		public override int Index
		{
			// -1 here and in Position marks that a whole item has no attachment index or position.
			get { return -1; }
		}

		public override string PathName
		{
			get { return _pathName ?? (_pathName = GetPathName()); }
		}

		public override int Position
		{
			get { return -1; }
		}

		public override UploadableType Type
		{
			get { return UploadableType.Msg; }
		}

		public override void Delete()
		{
		}

		public IOutlookItem Item
		{
			get { return _item; }
		}

		protected override void DisposeManaged()
		{
			base.DisposeManaged();
			_item.Dispose();
			// Reads the field rather than PathName, so disposing never triggers a save.
			PathMethods.SafeDelete(_pathName, Log);
		}

		private string GetPathName()
		{
			int method = EmailConfiguration2.SaveMessageWithRDOMethod.getInt();

			// Items with no EntryId always use method 1, and method 1 becomes method 2 for sent
			// S/MIME items; any other configured value saves nothing here and leaves the work to
			// SaveAs.
			if (CultureUtils.isEmpty(_item.EntryId))
				method = 1;
			else if (method == 1 && MailUtils.IsSMimeItem(_item) && _item.Sent)
				method = 2;

			bool saved = false;
			_pathName = PathMethods.GetTempFileNameWithExtension(".msg");

			try
			{
				switch (method)
				{
					case 1:
						saved = SaveWithRDO();
						break;
					case 2:
						saved = SaveAsMessageRDO();
						break;
					default:
						saved = false;
						break;
				}

				// S/MIME items are also saved in Outlook when configured, whichever method ran.
				if (MailUtils.IsSMimeItem(_item) && EmailConfiguration2.SMimeMessageSaveOnUpload.isTrue())
					_item.Save();

				if (!saved)
					_item.SaveAs(_pathName, Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSGUnicode);
			}
			catch
			{
				// On failure the temp file is removed and the cache cleared, so a later PathName
				// read tries again.
				PathMethods.SafeDelete(_pathName, Log);
				_pathName = null;
				throw;
			}

			return _pathName;

			bool SaveWithRDO()
			{
				return MailUtils.SaveMessageWithRDO(_harmony, _item, _pathName);
			}

			bool SaveAsMessageRDO()
			{
				return MailUtils.SaveMessageToFile(_harmony.Application, _item.EntryId, _pathName, null);
			}
		}
	}
}
