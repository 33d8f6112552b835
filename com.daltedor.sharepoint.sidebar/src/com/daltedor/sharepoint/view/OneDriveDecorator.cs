/*
 * Supplies OneDrive sync-state overlay images for local paths. The static constructor reads five
 * COM class IDs, loads three scaled icons and builds one decorator per status. Each decorator asks
 * the base OverlayDecorator to create that COM object and query its overlay interface, which then
 * decides whether a path matches. Unlike the base, a matching decorator draws its bundled icon
 * rather than an image from the shell handler.
 */
using System;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;
using com.daltedor.common;
using org.eclipse.core.runtime;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.ole.win32;
using com.daltedor.sharepoint.sidebar;
using org.eclipse.ui.plugin;

namespace com.daltedor.sharepoint.view
{
	public class OneDriveDecorator : OverlayDecorator
	{
		private static GUID IID_OneDrive1_NotSyncing;
		private static GUID IID_OneDrive2_SyncedShared;
		private static GUID IID_OneDrive3_SyncingShared;
		private static GUID IID_OneDrive4_Synced;
		private static GUID IID_OneDrive5_Syncing;
		private static ImageDescriptor SYNCED_OVERLAY;
		private static ImageDescriptor PENDING_OVERLAY;
		private static ImageDescriptor ERROR_OVERLAY;
		private ImageDescriptor _imageDescriptor;
		private static OneDriveDecorator SyncedDecorator;
		private static OneDriveDecorator SyncedSharedDecorator;
		private static OneDriveDecorator SyncingSharedDecorator;
		private static OneDriveDecorator SyncingDecorator;
		private static OneDriveDecorator NotSyncingDecorator;
		
		
		/// <summary>
		/// Checks run in a fixed order and the first non-null image wins, so a path matched by both
		/// the synced and syncing handlers shows the synced overlay.
		/// </summary>
		public static Image getOverlayImage(string fullUrl)
		{
			Image image = SyncedDecorator.getImage(fullUrl);
			if (image != null)
			{
				return image;
			}
			image = SyncingDecorator.getImage(fullUrl);
			if (image != null)
			{
				return image;
			}

			// A path that does not exist returns null here, so it never gets the not-syncing error
			// overlay.
			if (!JFileUtil.exists(fullUrl))
			{
				return null;
			}
			image = NotSyncingDecorator.getImage(fullUrl);
			return image;
		}
		
		/// <summary>
		/// The status is mapped to its class GUID for the base constructor; if that COM object
		/// cannot be created, getImage on this decorator returns null for every path.
		/// </summary>
		public OneDriveDecorator(OneDriveDecorator.Status status, ImageDescriptor image) : base(OneDriveDecorator.Status.GUID(status))
		{
			_imageDescriptor = image;
		}
		
		
		/// <summary>
		/// The GUID fields must be assigned before the decorators are built, because each
		/// constructor calls Status.GUID, which reads them.
		/// </summary>
		static OneDriveDecorator()
		{
			IID_OneDrive1_NotSyncing = COMUtils.IIDFromString("{BBACC218-34EA-4666-9D7A-C78F2274A524}");
			IID_OneDrive2_SyncedShared = COMUtils.IIDFromString("{5AB7172C-9C11-405C-8DD5-AF20F3606282}");
			IID_OneDrive3_SyncingShared = COMUtils.IIDFromString("{A78ED123-AB77-406B-9962-2A5D9D2F7F30}");
			IID_OneDrive4_Synced = COMUtils.IIDFromString("{F241C880-6982-4CE5-8CF7-7085BA96DA5A}");
			IID_OneDrive5_Syncing = COMUtils.IIDFromString("{A0396A93-DC06-4AEF-BEE9-95FFCCAEF20E}");
			{
				SYNCED_OVERLAY = JUIUtil.createScaledImageDescriptor(ImageDescriptor.createFromFile((java.lang.Class)typeof(OneDriveDecorator), "/icons/SkyDriveOK.png"));
				PENDING_OVERLAY = JUIUtil.createScaledImageDescriptor(ImageDescriptor.createFromFile((java.lang.Class)typeof(OneDriveDecorator), "/icons/SkyDrivePending.png"));
				ERROR_OVERLAY = JUIUtil.createScaledImageDescriptor(ImageDescriptor.createFromFile((java.lang.Class)typeof(OneDriveDecorator), "/icons/SkyDriveError.png"));
				// Synced and synced-shared share one icon, and both syncing variants share the
				// pending icon.
				SyncedDecorator = new OneDriveDecorator(OneDriveDecorator.Status.Synced, SYNCED_OVERLAY);
				SyncedSharedDecorator = new OneDriveDecorator(OneDriveDecorator.Status.SyncedShared, SYNCED_OVERLAY);
				SyncingSharedDecorator = new OneDriveDecorator(OneDriveDecorator.Status.SyncingShared, PENDING_OVERLAY);
				SyncingDecorator = new OneDriveDecorator(OneDriveDecorator.Status.Syncing, PENDING_OVERLAY);
				NotSyncingDecorator = new OneDriveDecorator(OneDriveDecorator.Status.NotSyncing, ERROR_OVERLAY);
			}
		}
		
		/// <summary>
		/// Enum-style class whose ordinal drives the GUID mapping below, so reordering the
		/// constants changes which COM class each status uses.
		/// </summary>
		public sealed class Status : java.lang.Enum
		{
			public static readonly Status NotSyncing = new Status("NotSyncing", 0);
			public static readonly Status SyncedShared = new Status("SyncedShared", 1);
			public static readonly Status SyncingShared = new Status("SyncingShared", 2);
			public static readonly Status Synced = new Status("Synced", 3);
			public static readonly Status Syncing = new Status("Syncing", 4);
			
			private static readonly Status[] _values = new Status[] { NotSyncing, SyncedShared, SyncingShared, Synced, Syncing };
			
			private Status(string name, int ordinal) : base(name, ordinal)
			{
			}
			
			public static Status[] values()
			{
				// A clone is returned so callers cannot change the internal array.
				return (Status[])_values.Clone();
			}
			
			/// <summary>
			/// Matching is exact and case-sensitive; null throws NullPointerException and an
			/// unknown name throws IllegalArgumentException.
			/// </summary>
			public static Status valueOf(string name)
			{
				if (name == null)
				{
					throw new java.lang.NullPointerException("Name is null");
				}
				foreach (Status status in _values)
				{
					if (status.name().Equals(name))
					{
						return status;
					}
				}
				throw new java.lang.IllegalArgumentException("No enum constant " + name);
			}
			
			/// <summary>
			/// Maps by ordinal: Synced has ordinal 3, so it yields IID_OneDrive4_Synced; any
			/// ordinal outside 0–4 yields null.
			/// </summary>
			public static GUID GUID(Status status)
			{
				switch (status.ordinal())
				{
					
					case 0: 
						return IID_OneDrive1_NotSyncing;
					
					case 1: 
						return IID_OneDrive2_SyncedShared;
					
					case 2: 
						return IID_OneDrive3_SyncingShared;
					
					case 3: 
						return IID_OneDrive4_Synced;
					
					case 4: 
						return IID_OneDrive5_Syncing;
					
					default:
						return null;
					
				}
			}
		}
		
		
		/// <summary>
		/// fullUrl is ignored; the icon is created from the descriptor, and because _hasImage is
		/// set, getImage reuses it for later matches.
		/// </summary>
		protected internal override Image createOverlayImage(string fullUrl)
		{
			_image = _imageDescriptor.createImage();
			_hasImage = true;
			return _image;
		}
	}
}
