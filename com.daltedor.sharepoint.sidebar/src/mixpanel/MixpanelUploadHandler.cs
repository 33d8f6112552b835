/*
 * Sends one analytics event after a finished upload, and sends nothing when the upload was
 * canceled or the list is empty. onAfterUpload takes the destination folder, site settings and
 * upload method from the first item alone. It uses the whole list only for the file count, the
 * action type and the check for mail items. It fills an UploadTransaction and passes it to
 * MixpanelGate.Track. The folder path is sent in hashed form: it is lowercased and split on "/",
 * and each segment becomes the first 16 hex characters of its SHA-256 digest.
 */
using System;

using java.lang;
using java.util;

using java.security;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using Obvaro.SDK;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.utils;

using com.daltedor.usagelogs;

namespace com.daltedor.sharepoint.sidebar.mixpanel
{

	public class MixpanelUploadHandler : UploadFilesAdapter
	{

		/// <summary>
		/// Used with JColl.isAny to find out whether the batch holds any mail item; the object
		/// overload casts, so an argument that is not an IUploadItemData fails with a cast
		/// exception.
		/// </summary>
		internal sealed class IsMailItemPredicate : java.lang.Object, Predicate
		{

			public bool evaluate(IUploadItemData item)
			{
				return item is IUploadMailData;
			}

			public bool evaluate(object obj)
			{
				return evaluate((IUploadItemData)obj);
			}

			internal IsMailItemPredicate()
			{
			}
		}

		private enum AppName
		{
			Unknown,
			Offline,
			Teams,
			OneDrive,
			SharePoint
		}

		private enum UploadType
		{
			Email,
			Document,
			OutlookFolder
		}

		private enum ViewName
		{
			AllLocations,
			SidebarView
		}

		/// <summary>
		/// Returns "" for null or empty input and for any exception, including the one hashSegment
		/// throws, so a tracking call never fails on the path.
		/// </summary>
		private static string hashPath(string path)
		{
			if (JTextUtil.IsNullOrEmpty(path))
			{
				return "";
			}
			string result;
			try
			{
				// Lowercasing makes paths that differ only in case hash the same; Java split drops
				// trailing empty strings, so a trailing slash adds no segment.
				string[] array = global::java.lang.String.instancehelper_split(global::java.lang.String.instancehelper_toLowerCase(path), "/");
				StringBuilder stringBuilder = new StringBuilder();
				string[] array2 = array;
				for(int i = 0; i < array2.Length; i = i + 1)
				{
					string path2 = array2[i];
					string value = hashSegment(path2);
					stringBuilder.append(value).append("/");
				}
				// Drops the "/" appended after the last segment, e.g. "sites/a" becomes
				// "h(sites)/h(a)".
				result = JFileUtil.removeTrailingSlash(stringBuilder.toString());
				return result;
			}
			catch(global::System.Exception)
			{
				return "";
			}
		}

		private static string hashSegment(string segment)
		{
			string result;
			try
			{
				MessageDigest instance = MessageDigest.getInstance("SHA-256");
				// The no-argument getBytes encodes with the platform default charset.
				byte[] hash = instance.digest(global::java.lang.String.instancehelper_getBytes(segment));
				string hex = bytesToHex(hash);
				// Keeps 16 of the 64 hex characters, that is 64 of the digest's 256 bits.
				string shortHex = global::java.lang.String.instancehelper_substring(hex, 0, 16);
				result = shortHex;
				return result;
			}
			catch(NoSuchAlgorithmException ex)
			{
				string message = "SHA-256 not supported";
				throw new RuntimeException(message, ex);
			}
		}

		private static string bytesToHex(byte[] hash)
		{
			StringBuilder stringBuilder = new StringBuilder(2 * hash.Length);
			for(int i = 0; i < hash.Length; i++)
			{
				// The mask maps a signed byte to 0..255, so -1 gives "ff"; one-digit results such
				// as 10 -> "a" are padded to "0a".
				string hexByte = Integer.toHexString(255 & (sbyte)hash[i]);
				if (global::java.lang.String.instancehelper_length(hexByte) == 1)
				{
					stringBuilder.append('0');
				}
				stringBuilder.append(hexByte);
			}
			return stringBuilder.toString();
		}

		public MixpanelUploadHandler() : base()
		{
		}

		public override int getPriority()
		{
			return 1400;
		}

		public override void onAfterUpload(IWrappedList wrappedList, bool canceled)
		{
			List javaWrappedList = wrappedList.GetJavaWrappedList();
			if (canceled || javaWrappedList.size() == 0)
			{
				return;
			}
			// The first item stands for the whole batch.
			IUploadItemData itemData = (IUploadItemData)javaWrappedList.get(0);
			Folder destinationFolder = UploadFilesAdapter.getDestinationFolder(itemData);
			ISiteConfiguration siteConfiguration = SiteHelper.findSiteConfiguration(destinationFolder.getUrl());
			NavigationContent navigationContent = this.getUICtx().getViewPart().getNavigationContent();
			UploadTransaction obj = new UploadTransaction();
			// Joins the site's server-relative URL, given a trailing slash, with the folder path.
			string path = JFileUtil.appendTrailingSlash(destinationFolder.getSite().getString("site.ServerRelativeUrl")) + destinationFolder.getPath();
			obj.Path = MixpanelUploadHandler.hashPath(path);
			obj.ItemType = ActionInformation.ItemType.cmg.toTitleString();
			obj.ActionType = ActionInformation.ActionType.clq.toString();
			// Starts as clq; one item that does not exist yet or is set to CreateNew switches it
			// to cln, and later items never switch it back.
			Iterator enumerator = javaWrappedList.iterator();
			while (enumerator.hasNext())
			{
				IUploadItemData iUploadItemData = (IUploadItemData)enumerator.next();
				if (!UploadFilesAdapter.exists(iUploadItemData) || iUploadItemData.OverwriteAction == OverwriteAction.CreateNew)
				{
					obj.ActionType = ActionInformation.ActionType.cln.toString();
				}
			}
			obj.NumberOfFiles = javaWrappedList.size();
			// Later checks override earlier ones, so Offline wins over OneDrive, OneDrive over
			// Teams, and Teams over the SharePoint default; OneDrive is checked only when the site
			// is not offline.
			MixpanelUploadHandler.AppName appName = MixpanelUploadHandler.AppName.SharePoint;
			if (Office365GroupsHelper.getContainingOffice365Team(destinationFolder.getUrl()) != null)
			{
				appName = MixpanelUploadHandler.AppName.Teams;
			}
			if (destinationFolder.getSite().isTrue("site.IsOffline"))
			{
				appName = MixpanelUploadHandler.AppName.Offline;
			}
			else
			{
				if (ISiteConfiguration.Properties.fbp.isTrue(siteConfiguration))
				{
					appName = MixpanelUploadHandler.AppName.OneDrive;
				}
			}
			obj.TargetApp = appName.ToString();
			obj.TargetView = Utils.mixedCaseToTitle((!navigationContent.isVirtualLocation()) ? ((object)MixpanelUploadHandler.ViewName.SidebarView) : ((object)MixpanelUploadHandler.ViewName.AllLocations));
			MixpanelUploadHandler.UploadType uploadType = MixpanelUploadHandler.UploadType.Document;
			if (itemData.UploadMethod == UploadMethod.DragDropFolder)
			{
				uploadType = MixpanelUploadHandler.UploadType.OutlookFolder;
			}
			// Any mail item makes the type Email, even for a DragDropFolder upload.
			if (JColl.isAny(javaWrappedList, new MixpanelUploadHandler.IsMailItemPredicate()))
			{
				uploadType = MixpanelUploadHandler.UploadType.Email;
			}
			obj.UploadType = Utils.mixedCaseToTitle(uploadType);
			obj.UploadMethod = Utils.mixedCaseToTitle(itemData.UploadMethod);
			MixpanelGate.Track(obj);
		}
	}
}
