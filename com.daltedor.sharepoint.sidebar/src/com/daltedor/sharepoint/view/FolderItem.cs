/*
 * Presents a Folder content node as a sidebar view item, mostly by delegating to the folder or its
 * metadata. It supplies the name, title, dates, author fields, tooltip, per-column display and
 * sort values, and an overlay for retention records. Created-by and modified-by user info is
 * fetched lazily: the getter starts a job when its field is null, and the job stores the folder's
 * answer with null replaced by the shared NullUserInfo sentinel. checkUserInfo then turns the
 * sentinel back into null for callers. Equality compares id, library id and site URL ignoring
 * case, and static helpers test whether arrays hold folders.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.license;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.view
{
	public class FolderItem : ViewItem
	{
		private string _checkinComment;
		private UserInfo _createdByInfo;
		private UserInfo _modifiedByInfo;
		/// <summary>
		/// Sentinel stored when the folder reports no user, so a non-null field means the lookup
		/// has already run. Callers never see it, because checkUserInfo maps it to null.
		/// </summary>
		private static UserInfo NullUserInfo;
		[SpecialName]
		public static void ClassInit()
		{
		}
		[LineNumberTable(51)]
		public virtual Folder getFolder()
		{
			return (Folder)this.getContentNode();
		}
		/// <summary>
		/// True only when the array is non-empty and every element is a Folder. Null or empty gives
		/// false, and the first non-Folder node stops the scan; for example, [Folder, non-Folder]
		/// returns false at index 1.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			76,
			162,
			104,
			99,
			110,
			105,
			3,
			169
		})]
		public static bool ItemsAreFolders(ContentNode[] items)
		{
			bool result;
			if (items == null || items.Length == 0)
			{
				result = false;
			}
			else
			{
				ContentNode[] array = items;
				checked
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (!(array[i] is Folder))
						{
							result = false;
							return result;
						}
					}
					result = true;
				}
			}
			return result;
		}
		[LineNumberTable(98)]
		public virtual string getCreatedBy()
		{
			return this.getFolder().getCreatedBy();
		}
		/// <summary>
		/// If the field is still null, a CreatedByInfoJob is handed to JUIUtil.execJob to fill it.
		/// The value read afterwards passes through checkUserInfo, so both a null field and the
		/// sentinel come back as null. Once a value is stored, including the sentinel, later calls
		/// start no new job.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			106,
			130,
			105,
			172
		})]
		public virtual UserInfo getCreatedByInfo()
		{
			checked
			{
				UserInfo result;
				if (this._createdByInfo == null)
				{
					JUIUtil.execJob(new CreatedByInfoJob(this));
				}
				result = this.checkUserInfo(this._createdByInfo);
				return result;
			}
		}
		/// <summary>
		/// Same lazy pattern as getCreatedByInfo, using ModifiedByInfoJob and the modified-by
		/// field.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			104,
			162,
			105,
			172
		})]
		public virtual UserInfo getModifiedByInfo()
		{
			checked
			{
				UserInfo result;
				if (this._modifiedByInfo == null)
				{
					JUIUtil.execJob(new ModifiedByInfoJob(this));
				}
				result = this.checkUserInfo(this._modifiedByInfo);
				return result;
			}
		}
		[LineNumberTable(108)]
		public virtual string getModifiedBy()
		{
			return this.getFolder().getModifiedBy();
		}
		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			107
		})]
		public FolderItem(Folder folder, ISiteConfiguration configuration) : base(folder, configuration)
		{
		}
		/// <summary>
		/// When the BrandingProvider.ewu flag reports true, the base name is wrapped with
		/// JTextUtil.useRightToLeftEmbedding; otherwise it is returned unchanged.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			115,
			54
		})]
		public override string getName()
		{
			return (!BrandingProvider.ewu.isTrue(new object[0])) ? base.getName() : JTextUtil.useRightToLeftEmbedding(base.getName());
		}
		[LineNumberTable(103)]
		public virtual object getModified()
		{
			return this.getFolder().getModified();
		}
		[LineNumberTable(93)]
		public virtual object getCreated()
		{
			return this.getFolder().getCreated();
		}
		/// <summary>
		/// Compares by reference against the sentinel, so only the NullUserInfo instance itself is
		/// mapped to null.
		/// </summary>
		[LineNumberTable(141)]
		private UserInfo checkUserInfo(UserInfo info)
		{
			UserInfo result;
			if (info == FolderItem.NullUserInfo)
			{
				result = null;
			}
			else
			{
				result = info;
			}
			return result;
		}
		[LineNumberTable(77)]
		public override ViewItemType getType()
		{
			return ViewItemType.Folder;
		}
		[LineNumberTable(169)]
		public override string getApproverComments()
		{
			return this.getFolder().getApprovalComments();
		}
		/// <summary>
		/// Without metadata the content type is the empty string rather than null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			104
		})]
		public virtual string getContentType()
		{
			checked
			{
				MetadataItem metadata = this.getMetadata();
				string result;
				if (metadata == null)
				{
					result = "";
				}
				else
				{
					result = metadata.getContentTypeName();
				}
				return result;
			}
		}
		/// <summary>
		/// Turns a missing result into the sentinel, so the field becomes non-null and the lazy
		/// getters stop starting jobs.
		/// </summary>
		[LineNumberTable(136)]
		private UserInfo assignUserInfo(UserInfo info)
		{
			UserInfo result;
			if (info == null)
			{
				result = FolderItem.NullUserInfo;
			}
			else
			{
				result = info;
			}
			return result;
		}
		/// <summary>
		/// Runs the base class initialisation, then builds the single NullUserInfo sentinel shared
		/// by every folder item.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			133,
			135,
			12
		})]
		static FolderItem()
		{
			ViewItem.ClassInit();
			FolderItem.NullUserInfo = new UserInfoAdapter(null);
		}
		[LineNumberTable(62)]
		public override string getTitle()
		{
			return this.getFolder().getTitle();
		}
		[LineNumberTable(67)]
		public override int getIdAsInt()
		{
			return ViewItem.internalGetIdAsInt(this.getId());
		}
		[LineNumberTable(72)]
		public override string getCheckedOutUser()
		{
			return null;
		}
		[LineNumberTable(88)]
		public virtual string getFileSize()
		{
			return null;
		}
		[LineNumberTable(113)]
		public virtual string getCheckinComment()
		{
			return this._checkinComment;
		}
		[LineNumberTable(118)]
		public override string getFolderPath()
		{
			return this.getFolder().getPath();
		}
		/// <summary>
		/// Without metadata, the offline pattern gets only the name and the modified date.
		/// Otherwise the full pattern gets name, creator, created date, modifier, modified date and
		/// an approval suffix. That suffix stays empty unless content approval is enabled and the
		/// folder has an approval status.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			112,
			162,
			105,
			159,
			12,
			103,
			118,
			127,
			2,
			110,
			127,
			2,
			26
		})]
		protected internal override string protectedGetTooltipText(bool refresh)
		{
			string result;
			checked
			{
				if (this.getMetadata() == null)
				{
					result = JTextUtil.format(SideBarMessages.FolderItemOfflineTooltipPattern, new object[]
					{
						this.getName(),
						ViewItem.getDateTimePresentation(this.getModified())
					});
				}
				else
				{
					string str = "";
					if (this.isContentApprovalEnabled() && this.getFolder().getApprovalStatus() != null)
					{
						str = SideBarMessages.ApprovalStatusToolTip + this.getApprovalStatusAsString();
					}
					result = JTextUtil.format(SideBarMessages.FolderItemTooltipPattern, new object[]
					{
						this.getName(),
						this.getCreatedBy(),
						ViewItem.getDateTimePresentation(this.getCreated()),
						this.getModifiedBy(),
						ViewItem.getDateTimePresentation(this.getModified()),
						str
					});
				}
			}
			return result;
		}
		[LineNumberTable(164)]
		public override ApprovalStatus getApprovalStatus()
		{
			return this.getFolder().getApprovalStatus();
		}
		[LineNumberTable(174)]
		public override RatedSocialData getRatedSocialData()
		{
			return this.getFolder().getRatedSocialData();
		}
		/// <summary>
		/// Lowercasing id and library id matches the case-insensitive comparison in equals. Leaving
		/// out the site URL, which equals also compares, still keeps equal items hashing alike.
		/// </summary>
		[LineNumberTable(179)]
		protected internal override int protectedHashCode()
		{
			return JTextUtil.getHashCode(new object[]
			{
				this.getType(),
				JTextUtil.toLower(this.getId()),
				JTextUtil.toLower(this.getLibraryId())
			});
		}
		/// <summary>
		/// Any non-FolderItem, including null, is unequal; all three string comparisons ignore
		/// case.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			96,
			66,
			105,
			99,
			104,
			127,
			8,
			55
		})]
		public override bool equals(object obj)
		{
			return obj is FolderItem && java.lang.String.instancehelper_equalsIgnoreCase(this.getId(), ((FolderItem)obj).getId()) && java.lang.String.instancehelper_equalsIgnoreCase(this.getLibraryId(), ((FolderItem)obj).getLibraryId()) && java.lang.String.instancehelper_equalsIgnoreCase(this.getSiteUrl(), ((FolderItem)obj).getSiteUrl());
		}
		/// <summary>
		/// This case applies to the CreatedBy column on an item without metadata. The folder's
		/// creator string is split on semicolons, so "a;b" gives ["a", "b"], and a value
		/// JTextUtil.notEmpty rejects gives an empty array. All other cases defer to the base
		/// class.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			94,
			98,
			123,
			109,
			157
		})]
		public override object[] getComparableValuesForColumn(TableVisibleColumn column)
		{
			object[] array;
			checked
			{
				if (this.getMetadata() == null && java.lang.String.instancehelper_equals("CreatedBy", column.getName()))
				{
					string createdBy = this.getFolder().getCreatedBy();
					if (!JTextUtil.notEmpty(createdBy))
					{
						array = new object[]
						{
							
						};
					}
					else
					{
						array = java.lang.String.instancehelper_split(createdBy, ";");
					}
				}
				else
				{
					array = base.getComparableValuesForColumn(column);
				}
			}
			return array;
		}
		/// <summary>
		/// Modified and Created compare as dates through DateTimeComparable rather than as display
		/// strings; other columns use the base comparison. Column names match case-sensitively.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			92,
			130,
			110,
			111,
			110,
			111
		})]
		public override IComparable getComparableValueForColumn(string columnName, string fieldName)
		{
			IComparable result;
			checked
			{
				if (java.lang.String.instancehelper_equals("Modified", columnName))
				{
					result = new ViewItem.DateTimeComparable(this.getModified());
				}
				else if (java.lang.String.instancehelper_equals("Created", columnName))
				{
					result = new ViewItem.DateTimeComparable(this.getCreated());
				}
				else
				{
					result = base.getComparableValueForColumn(columnName, fieldName);
				}
			}
			return result;
		}
		/// <summary>
		/// The base value wins when it is non-empty or the column name is empty. Otherwise the
		/// first character picks a branch, 77 being 'M' and 67 'C', and the full name is then
		/// matched exactly; unknown names give the empty string. Example: if the base returns ""
		/// for "ModifiedBy", charAt gives 77 and getModifiedBy() is returned.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			90,
			162,
			105,
			113,
			163,
			105,
			102,
			110,
			111,
			
			110,
			106,
			110,
			106,
			110,
			138,
			
			102,
			110,
			106,
			110,
			111,
			110,
			138
		})]
		protected internal override string getValueForColumn(string columnName)
		{
			string valueForColumn = base.getValueForColumn(columnName);
			string result;
			if (JTextUtil.notEmpty(valueForColumn) || JTextUtil.IsNullOrEmpty(columnName))
			{
				result = valueForColumn;
			}
			else
			{
				int num = java.lang.String.instancehelper_charAt(columnName, 0);
				checked
				{
					if (num != 77)
					{
						if (num == 67)
						{
							if (java.lang.String.instancehelper_equals("ContentType", columnName))
							{
								result = this.getContentType();
								return result;
							}
							if (java.lang.String.instancehelper_equals("Created", columnName))
							{
								result = ViewItem.getDateTimePresentation(this.getCreated());
								return result;
							}
							if (java.lang.String.instancehelper_equals("CreatedBy", columnName))
							{
								result = this.getCreatedBy();
								return result;
							}
						}
					}
					else
					{
						if (java.lang.String.instancehelper_equals("Modified", columnName))
						{
							result = ViewItem.getDateTimePresentation(this.getModified());
							return result;
						}
						if (java.lang.String.instancehelper_equals("ModifiedBy", columnName))
						{
							result = this.getModifiedBy();
							return result;
						}
						if (java.lang.String.instancehelper_equals("ModerationComments", columnName))
						{
							result = this.getApproverComments();
							return result;
						}
						if (java.lang.String.instancehelper_equals("ModerationStatus", columnName))
						{
							result = this.getApprovalStatusAsString();
							return result;
						}
					}
					result = "";
				}
			}
			return result;
		}
		/// <summary>
		/// Version is blanked for folders, matched ignoring case; every other column goes to the
		/// base class.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			82,
			66,
			110,
			103
		})]
		public override string getValueForColumn(string columnName, string fieldName)
		{
			string result;
			if (java.lang.String.instancehelper_equalsIgnoreCase("Version", columnName))
			{
				result = "";
			}
			else
			{
				result = base.getValueForColumn(columnName, fieldName);
			}
			return result;
		}
		/// <summary>
		/// True as soon as one element is a FolderItem; null, empty or folder-free arrays give
		/// false. Example: [non-folder, FolderItem] returns true at index 1.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			81,
			162,
			104,
			99,
			110,
			105,
			3,
			169
		})]
		public static bool SomeItemsAreFolders(ViewItem[] items)
		{
			bool result;
			if (items == null || items.Length == 0)
			{
				result = false;
			}
			else
			{
				ViewItem[] array = items;
				checked
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (array[i] is FolderItem)
						{
							result = true;
							return result;
						}
					}
					result = false;
				}
			}
			return result;
		}
		/// <summary>
		/// ViewItem counterpart of the ContentNode overload: true only for a non-empty array whose
		/// every element is a FolderItem.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			78,
			98,
			104,
			99,
			110,
			105,
			3,
			169
		})]
		public static bool ItemsAreFolders(ViewItem[] items)
		{
			bool result;
			if (items == null || items.Length == 0)
			{
				result = false;
			}
			else
			{
				ViewItem[] array = items;
				checked
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (!(array[i] is FolderItem))
						{
							result = false;
							return result;
						}
					}
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// Retention-label records get the lock overlay shared with DocumentItemDecorator; other
		/// folders get no overlay.
		/// </summary>
		[LineNumberTable(277)]
		public virtual ImageDescriptor getOverlayImage()
		{
			ImageDescriptor result;
			if (!this.isRetentionLabelRecord())
			{
				result = null;
			}
			else
			{
				result = DocumentItemDecorator.LOCK_RECORD;
			}
			return result;
		}
		/// <summary>
		/// Static accessors through which the nested jobs reach the private assignUserInfo method
		/// and the user-info fields.
		/// </summary>
		[LineNumberTable(134)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static UserInfo accessAssignUserInfo(FolderItem fi, UserInfo ui)
		{
			return fi.assignUserInfo(ui);
		}
		[LineNumberTable(41)]
		internal static void accessSetCreatedByInfo(FolderItem fi, UserInfo ui)
		{
			fi._createdByInfo = ui;
		}
		[LineNumberTable(42)]
		internal static void accessSetModifiedByInfo(FolderItem fi, UserInfo ui)
		{
			fi._modifiedByInfo = ui;
		}
		/// <summary>
		/// Reads the folder's creator info and swaps null for the sentinel. It then writes the
		/// result into the item's created-by field, which getCreatedByInfo reads.
		/// </summary>
		internal class CreatedByInfoJob : SecondJob
		{
			internal FolderItem _folderItem;
			internal CreatedByInfoJob(FolderItem folderItem)
			{
				this._folderItem = folderItem;
			}
			protected internal override void run()
			{
				FolderItem.accessSetCreatedByInfo(this._folderItem, FolderItem.accessAssignUserInfo(this._folderItem, this._folderItem.getFolder().getCreatedByInfo()));
			}
		}
		/// <summary>
		/// Modified-by counterpart of CreatedByInfoJob.
		/// </summary>
		internal class ModifiedByInfoJob : SecondJob
		{
			internal FolderItem _folderItem;
			internal ModifiedByInfoJob(FolderItem folderItem)
			{
				this._folderItem = folderItem;
			}
			protected internal override void run()
			{
				FolderItem.accessSetModifiedByInfo(this._folderItem, FolderItem.accessAssignUserInfo(this._folderItem, this._folderItem.getFolder().getModifiedByInfo()));
			}
		}
	}
}
