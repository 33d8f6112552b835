using com.daltedor.common;
using org.eclipse.swt.dnd;

namespace com.daltedor.sharepoint.sidebar.@internal
{
	/// <summary>
	/// Clipboard and drag-and-drop format for SharePoint items dragged or copied inside the
	/// sidebar (InternalDnDData[]). The items stay in this process: the native data carries only
	/// the number under which they are kept, the latest ones replacing the earlier.
	/// </summary>
	public class InternalFileTransfer : ByteArrayTransfer
	{
		private const string TYPE_NAME = "com.daltedor.sharepoint.sidebar.InternalFileTransfer";

		private static readonly int TYPE_ID = registerType(TYPE_NAME);

		private static readonly InternalFileTransfer _instance = new InternalFileTransfer();

		private static readonly object _lock = new object();

		private static int _lastId;

		private static InternalDnDData[] _lastData;

		private InternalFileTransfer()
		{
		}

		public static InternalFileTransfer getInstance()
		{
			return _instance;
		}

		protected internal override int[] getTypeIds()
		{
			return new int[] { TYPE_ID };
		}

		protected internal override string[] getTypeNames()
		{
			return new string[] { TYPE_NAME };
		}

		public virtual bool isSupportedType(string typeName)
		{
			return TYPE_NAME.Equals(typeName);
		}

		protected internal override bool validate(object @object)
		{
			return @object is InternalDnDData[];
		}

		public override void javaToNative(object @object, TransferData transferData)
		{
			if (!validate(@object) || !isSupportedType(transferData))
			{
				DND.error(DND.ERROR_INVALID_DATA);
			}
			int id;
			lock (_lock)
			{
				id = ++_lastId;
				_lastData = (InternalDnDData[])@object;
			}
			base.javaToNative(System.BitConverter.GetBytes(id), transferData);
		}

		public override object nativeToJava(TransferData transferData)
		{
			byte[] bytes = (byte[])base.nativeToJava(transferData);
			if (bytes == null || bytes.Length != sizeof(int))
			{
				return null;
			}
			lock (_lock)
			{
				return System.BitConverter.ToInt32(bytes, 0) == _lastId ? _lastData : null;
			}
		}
	}
}
