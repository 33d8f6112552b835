/*
 * Wraps an Outlook attachment as an uploadable item that exposes its names, index, position and a
 * file path for upload. The path is resolved lazily, from the attachment's own PathName or else by
 * saving the attachment to a temp file. Only when such a temp file was made does this instance own
 * it and delete it on dispose, after releasing its COM reference. Name getters prefer base values,
 * then the attachment's FileName, then its DisplayName.
 */
using System;
using System.IO;

using log4net;

using Daltedor.Native;
using Daltedor.Utils;
namespace Daltedor.Harmony.AddIn.Conversion
{
	public class AttachmentUploadable : BaseUploadable
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(AttachmentUploadable));

		private readonly Microsoft.Office.Interop.Outlook.Attachment _attachment;
		private bool _needToDelete;

		private string _pathName;

		public AttachmentUploadable(Microsoft.Office.Interop.Outlook.Attachment attachment)
		{
			// Takes its own COM reference to the attachment, which DisposeManaged releases.
			_attachment = ComUtils.RefAdd(attachment);
			_needToDelete = false;
		}

		public override string DisplayName
		{
			get
			{
				if (base.DisplayName != null)
					return base.DisplayName;

				// Reading FileName can throw for some attachments, so DisplayName is the fallback.
				try
				{
					return _attachment.FileName;
				}
				catch
				{
					return _attachment.DisplayName;
				}
			}
		}

		public override string FileName
		{
			get
			{
				if (base.FileName != null)
					return base.FileName;

				try
				{
					return _attachment.FileName;
				}
				catch
				{
					return _attachment.DisplayName;
				}
			}
		}

		public override int Index
		{
			get
			{
				try
				{
					return _attachment.Index;
				}
				catch
				{
					// 0 is returned when the attachment's index cannot be read.
					return 0;
				}
			}
		}

		public override string PathName
		{
			// Computed once and cached, so a temp save happens at most once per instance.
			get { return _pathName ?? (_pathName = GetPathName()); }
		}

		public override int Position
		{
			get { return _attachment.Position; }
		}

		public override UploadableType Type
		{
			get { return UploadableType.Attachment; }
		}

		public override void Delete()
		{
			_attachment.Delete();
		}

		protected override void DisposeManaged()
		{
			base.DisposeManaged();
			ComUtils.RefRelease(_attachment);
			// Only a temp copy made by GetPathName is deleted; a path the attachment reports
			// itself is left in place.
			if (_needToDelete)
				PathMethods.SafeDelete(PathName, Log);
		}

		public Microsoft.Office.Interop.Outlook.Attachment Attachment
		{
			get { return _attachment; }
		}

		private string GetPathName()
		{
			string pathName = string.Empty;
			try
			{
				try
				{
					pathName = _attachment.PathName;
				}
				catch (Exception ex)
				{
					Log.Debug("Failed reading Path Name from attachment. Saving to temp.", ex);
				}
				//In some cases this value is empty and it should be calculated explicitly.
			}
			finally
			{
				// Runs in finally, so a path that was empty or could not be read falls through to
				// saving a temp copy.
				if (String.IsNullOrEmpty(pathName))
				{
					// GetTempFileName creates an empty file; SaveAsFile overwrites it, and a throw
					// there removes that file before propagating.
					pathName = Path.GetTempFileName();
					try
					{
						_attachment.SaveAsFile(pathName);
					}
					catch
					{
						PathMethods.SafeDelete(pathName, Log);
						throw;
					}
					// Set only after SaveAsFile succeeds, marking the temp file as owned by this
					// instance.
					_needToDelete = true;
				}
			}
			return pathName;
		}
	}
}
