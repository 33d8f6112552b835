/*
 * Picks a shell overlay image for a path by probing three static decorators, one for each sync
 * status. Status.GUID links each status to its own COM interface ID. The probes run in order
 * Updated, then InProcess, then Error, and the first non-null image is returned. The Error probe
 * runs only when the path exists.
 */
using com.daltedor.common;
using ikvm.@internal;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.ole.win32;

namespace com.daltedor.sharepoint.view
{
	public class SkyDriveProDecorator : OverlayDecorator
	{
		[System.Serializable]
		public sealed class Status : java.lang.Enum
		{
			public static Status Error;

			public static Status InProcess;

			public static Status Updated;

			private static Status[] allValues;

			private Status(string str, int i)
				: base(str, i)
			{
			}

			/// <summary>
			/// Returns a copy, so callers cannot change allValues.
			/// </summary>
			public static Status[] values()
			{
				Status[] obj = allValues;
				Status[] array = new Status[obj.Length];
				java.lang.System.arraycopy(obj, 0, array, 0, obj.Length);
				return array;
			}

			static Status()
			{
				Error = new Status("Error", 0);
				InProcess = new Status("InProcess", 1);
				Updated = new Status("Updated", 2);
				allValues = new Status[3] { Error, InProcess, Updated };
			}

			public static org.eclipse.swt.@internal.ole.win32.GUID GUID(Status status)
			{
				// The ordinals follow the static constructor: 0 Error, 1 InProcess, 2 Updated.
				return status.ordinal() switch
				{
					0 => IID_ErrorOverlay_3SkyDrive, 
					1 => IID_SyncingOverlay_2SkyDrive, 
					2 => IID_UpToDateOverlay_1SkyDrive, 
					_ => null, 
				};
			}

			public static Status valueOf(string str)
			{
				return (Status)java.lang.Enum.valueOf(ClassLiteral<Status>.Value, str);
			}
		}

		private static GUID IID_UpToDateOverlay_1SkyDrive = COMUtils.IIDFromString("{E768CD3B-BDDC-436D-9C13-E1B39CA257B1}");

		private static GUID IID_SyncingOverlay_2SkyDrive = COMUtils.IIDFromString("{CD55129A-B1A1-438E-A425-CEBC7DC684EE}");

		private static GUID IID_ErrorOverlay_3SkyDrive = COMUtils.IIDFromString("{8BA85C75-763B-4103-94EB-9470F12FE0F7}");

		/// <summary>
		/// Static fields initialise in textual order, so the GUID fields above are set before these
		/// constructors call Status.GUID.
		/// </summary>
		private static SkyDriveProDecorator UpdatedDecorator = new SkyDriveProDecorator(Status.Updated);

		private static SkyDriveProDecorator InProcessDecorator = new SkyDriveProDecorator(Status.InProcess);

		private static SkyDriveProDecorator ErrorDecorator = new SkyDriveProDecorator(Status.Error);

		public static Image getOverlayImage(string fullUrl)
		{
			Image image = UpdatedDecorator.getImage(fullUrl);
			if (image != null)
			{
				return image;
			}
			image = InProcessDecorator.getImage(fullUrl);
			if (image != null)
			{
				return image;
			}
			// A path that does not exist gets no overlay at all, rather than the error overlay.
			if (!JFileUtil.exists(fullUrl))
			{
				return null;
			}
			image = ErrorDecorator.getImage(fullUrl);
			return image;
		}

		public SkyDriveProDecorator(Status status)
			: base(Status.GUID(status))
		{
		}
	}
}
