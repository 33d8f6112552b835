/*
 * Reads a MAPI message held in an OLE compound storage into a map of property values keyed by a
 * four-hex-digit property id. Loading first walks the storage's elements, decoding each substorage
 * or stream by the type code in its name, then parses the fixed-length entries of the properties
 * stream that the walk stored as bytes. Opened storages go to a reference manager so that dispose
 * can release them together. The typed getters read from the same map and fall back to zero, false
 * or an empty string when a key is absent.
 */
using IKVM.Runtime;
using java.io;
using java.lang;
using java.nio;
using java.text;
using java.util;
using java.util.logging;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;

namespace com.daltedor.common.win32.mapi
{
	public class MapiObject : Object, IMapiObject, org.eclipse.ui.services.IDisposable
	{
		public MapiObject() : base()
		{
			// The collections must exist before loadStorage runs, which is why the other
			// constructors chain to this one.
			this._referenceManager = new ReferenceManager();
			this._properties = new HashMap();
			this._subStorages = new HashSet();
			this._names = new HashMap();
		}

		/// <summary>
		/// Order matters: readMapiPropertiesFromPropertyStream reads the properties-stream bytes
		/// that enumerateProperties put in the map, so enumeration has to come first.
		/// </summary>
		protected internal virtual void loadStorage(org.eclipse.swt.@internal.ole.win32.IStorage storage)
		{
			this._storage = storage;
			this._referenceManager.addItem(this._storage);
			MapiObject.Log.fine("reading variable length properties");
			this.enumerateProperties(this._storage);
			MapiObject.Log.fine("reading fixed length properties");
			this.readMapiPropertiesFromPropertyStream();
		}

		public virtual object getMapiProperty(string propName)
		{
			return this._properties.get(propName);
		}

		/// <summary>
		/// Element names follow "__substg1.0_" plus four hex digits of id and four of type, so
		/// "__substg1.0_0037001F" is stored under key "0037" as a UTF-16LE string. Names without
		/// that prefix keep their full name as the key.
		/// </summary>
		private void enumerateProperties(org.eclipse.swt.@internal.ole.win32.IStorage storage)
		{
			org.eclipse.swt.@internal.ole.win32.IEnumSTATSTG enumerator = null;
			try
			{
				enumerator = ComWrapper.getEnumElements(storage);
				org.eclipse.swt.@internal.ole.win32.STATSTG statstg;
				while (true)
				{

					statstg = ComWrapper.getNextStatElement(enumerator);
					// A null entry ends the walk, and the finally block still releases the
					// enumerator.
					if (statstg == null) return;
					string name = ComWrapper.getElementName(statstg);

					MapiObject.Log.fine(new StringBuilder().append("pwcsName: ").append(name).toString());
					// storage or stream object
					if (statstg.type == 1 || statstg.type == 2)
					{
						// The names of storage elements, as distinct from streams, are also kept
						// in _subStorages.
						if (statstg.type == 1)
						{
							// sub-storage object
							this._subStorages.add(name);
						}
						bool handled = false;
						if (name.StartsWith(MapiObject.PROPERTIES_VALUE, System.StringComparison.Ordinal))
						{
							int mapiPropertyType;
							bool isMultiValueString = false;
							try
							{
								mapiPropertyType = this.getMapiPropertyType(name);
								// For type text "101F" the value is 0x101F = 4127: bit 4096 is set
								// and the low five bits are 31, so it counts as a multi-value
								// string.
								isMultiValueString = (mapiPropertyType & 4096) != 0 && (mapiPropertyType & 31) == 31;
							}
							catch (System.Exception e)
							{
								MapiObject.Log.log(Level.SEVERE, new StringBuilder().append("Exception caught while getting property ").append(
									name).toString(), e);
							}
							if (isMultiValueString)
							{
								handled = true;
								// Names containing "-" are the per-item streams for a multi-value
								// property; they are marked handled so they are not stored again
								// on their own.
								if (name.Contains("-"))
								{
									// Handled elsewhere
								}
								else
								{
									try
									{
										byte[] data = ComWrapper.readStream(storage, name);
										ByteBuffer byteBuffer = ByteBuffer.wrap(data);
										IntBuffer intBuffer = byteBuffer.asIntBuffer();
										string value = "";

										// The int count is the byte length divided by 4, and it
										// sets how many "-xxxxxxxx" item streams are read. A
										// 12-byte stream gives items -00000000 to -00000002.
										int limit = ((Buffer)intBuffer).limit();

										for (int i = 0; i < limit; i++)
										{
											string key = new StringBuilder().append(name).append("-").append(
												String.format("%08x", new object[] { Integer.valueOf(i) })).toString();
											// Each item is decoded as UTF-16LE and trimmed, and
											// the items are joined with commas, so three items
											// become "a,b,c".
											value = new StringBuilder().append(value).append(
												String.instancehelper_trim(this.getStreamAsString(storage, key, "UTF-16LE")))
												.toString();
											if (i < limit - 1) value = new StringBuilder().append(value).append(",").toString();
										}

										this.putMapiProperty(this.getMapiPropertyId(name), value);
									}
									catch (System.Exception e)
									{
										MapiObject.Log.log(Level.SEVERE, new StringBuilder().append("Exception caught while getting property ").append(
											name).toString(), e);
										// On failure the element falls through to the generic
										// decoding below.
										handled = false;
									}
								}
							}
						}
						if (!handled)
						{
							object unknownValue = this.getValueFromElement(storage, name);
							if (unknownValue != null)
							{
								if (name.StartsWith(MapiObject.PROPERTIES_VALUE, System.StringComparison.Ordinal))
								{
									name = this.getMapiPropertyId(name);
								}
								this.putMapiProperty(name, unknownValue);
							}
						}
					}

					// The element name string is freed after every element, whether or not it was
					// stored.
					if (statstg.pwcsName != 0L) OS.CoTaskMemFree(statstg.pwcsName);
				}
			}
			finally
			{
				if (enumerator != null) enumerator.Release();
			}
		}

		private void readMapiPropertiesFromPropertyStream()
		{
			byte[] data = (byte[])this.getMapiProperty(MapiObject.PROPERTIES_STREAM);
			ByteBuffer byteBuffer = ByteBuffer.allocate(16);

			byteBuffer.order(ByteOrder.LITTLE_ENDIAN);

			// Entries are 16 bytes each and start after a header whose size subclasses can change
			// through getPropHeaderSize. Bytes 0 and 1 of an entry hold the type in little-endian
			// order, bytes 2 and 3 the id, and bytes 8 to 15 the value.
			for (int fixedProperty = this.getPropHeaderSize(); fixedProperty < data.Length; fixedProperty += 16)
			{
				((Buffer)byteBuffer).clear();

				byteBuffer.put(data, fixedProperty, 4);

				int type = (int)byteBuffer.getShort(0);
				object value = null;

                        ((Buffer)byteBuffer).clear();

                        // The buffer is cleared and refilled with the 8 value bytes, so every
                        // getter below reads from offset 0.
                        byteBuffer.put(data, fixedProperty + 8, 8);

                        switch (type)
				{
					case 2:
						value = Short.valueOf(byteBuffer.getShort(0));
						break;
					case 3:
						value = Integer.valueOf(byteBuffer.getInt(0));
						break;
					case 4:
						value = Float.valueOf(byteBuffer.getFloat(0));
						break;
					case 5:
						value = Double.valueOf(byteBuffer.getDouble(0));
						break;
					// Type 6 and any type without a case leave value null, and no property is
					// stored for them.
					case 6:
						break;
					case 7:
						double dateDouble = (double)byteBuffer.getDouble(0);
						// The double counts days from BASE_APP_TIME: 1.5 gives 129,600,000 ms,
						// which is noon on 1899-12-31 GMT once getGmtDate adds the offset back.
						value = getGmtDate(IKVM.Runtime.ByteCodeHelper.d2l(dateDouble * MapiObject.MILLIS_IN_DAY + MapiObject.BASE_APP_TIME));
						break;
					case 10:
						value = Integer.valueOf(byteBuffer.getInt(0));

						break;
					case 11:
						int boolInt = (int)byteBuffer.getShort(0);
						value = (boolInt == 0) ? Boolean.FALSE : Boolean.TRUE;
						break;
					case 20:
						value = Long.valueOf(byteBuffer.getLong(0));
						break;
					case 64:
						// The long counts 100-nanosecond ticks from 1601, so dividing by 10,000
						// turns it into milliseconds from BASE_SYS_DATE.
						value = getGmtDate(byteBuffer.getLong(0) / 10000L + MapiObject.BASE_SYS_DATE);
						break;
				}
				
                if (value != null)
                {
                    // The two id bytes are swapped into big-endian order: bytes 0x37, 0x00 give
                    // "0037", the same key form getMapiPropertyId returns for stream elements.
                    byte[] tag = new byte[2]
                    {
                        data[(fixedProperty + 3)], data[(fixedProperty + 2)]
                    };
                    string propName = MapiObject.getHex(tag).Replace("-", "");
                    this.putMapiProperty(propName, value);
                }
			}
		}

		private short getMapiPropertyType(string propName)
		{
			// Characters 16 to 19 of the name are parsed as hexadecimal, for example "001F" gives
			// 31.
			return Short.parseShort(propName.Substring(16, 4), 16);
		}

		public virtual string getStreamAsString(org.eclipse.swt.@internal.ole.win32.IStorage storage,
			string propName, string charsetName)
		{
			byte[] data = ComWrapper.readStream(storage, propName);
			string str = "";
			try
			{
				// A missing stream gives an empty string, and so does an unsupported charset once
				// it has been logged.
				if (data != null) str = String.newhelper(data, charsetName);
			}
			catch (UnsupportedEncodingException e)
			{
				MapiObject.Log.log(Level.SEVERE, "", e);
			}

			return str;
		}

		private string getMapiPropertyId(string propName)
		{
			// Characters 12 to 15 come right after the 12-character "__substg1.0_" prefix.
			return propName.Substring(12, 4);
		}

		private void putMapiProperty(string propName, object value)
		{
			MapiObject.Log.fine(new StringBuilder().append(propName).append(" => ").append(value).toString());

			this._properties.put(propName, value);
		}

		private object getValueFromElement(org.eclipse.swt.@internal.ole.win32.IStorage storage, string propName)
		{
			// Elements without the prefix are treated as binary when they are the properties
			// stream and as a substorage otherwise.
			int type = 0;

			if (propName.StartsWith(MapiObject.PROPERTIES_VALUE, System.StringComparison.Ordinal))
			{
				type = this.getMapiPropertyType(propName);
			}
			else
			{
				if (propName.Equals(MapiObject.PROPERTIES_STREAM))
				{
					type = 258;
				}
				else
				{
					type = 13;
				}
			}
			switch (type)
			{
				case 11:
				case 13:
					// This opens from _storage, not from the storage argument; the two are the
					// same object when called from loadStorage. The opened storage is registered
					// so dispose releases it.
					org.eclipse.swt.@internal.ole.win32.IStorage subStorage = ComWrapper.openStorage(this._storage,
						propName);
					if (subStorage != null)
					{
						this._referenceManager.addItem(subStorage);
						return subStorage;
					}
					break;
				case 30:
					// Type 30 streams are decoded as UTF-8 and type 31 streams as UTF-16LE.
					return this.getStreamAsString(storage, propName, "UTF-8");
				case 31:
					return this.getStreamAsString(storage, propName, "UTF-16LE");
				case 258:
					return ComWrapper.readStream(storage, propName);
			}

			return null;
		}

		protected internal virtual int getPropHeaderSize()
		{
			return 32;
		}

		/// <summary>
		/// The bases are GMT midnight less the zone offset, so adding the zone offset moves them back to
		/// GMT. At UTC+1, the base of 1601-01-01 is 23:00 GMT the day before, and adding
		/// 3,600,000 ms restores midnight. ZONE_OFFSET excludes daylight saving.
		/// </summary>
		private static Date getGmtDate(long millis)
		{
			long tzOffset = Calendar.getInstance().get(Calendar.ZONE_OFFSET);
			Calendar gmtCalendar = Calendar.getInstance(TimeZone.getTimeZone("GMT"));
			gmtCalendar.setTimeInMillis(millis + tzOffset);
			return gmtCalendar.getTime();
		}

		private static string getHex(byte[] raw)
		{
			if (raw == null)
			{
				return null;
			}
			StringBuilder hex = new StringBuilder(2 * raw.Length);
			foreach (byte b in raw)
			{
				int i = b;
				// Each byte is split into its high and low nibble, so 0x3A becomes "3A".
				hex.append(MapiObject.HEXES[(i & 240) >> 4]).append(MapiObject.HEXES[i & 15]);
			}
			return hex.toString();
		}

		static MapiObject()
		{
			MapiObject.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<MapiObject>.Value.getName());
			// The bases are computed once, when the class loads, with the zone offset in force at
			// that time.
			long tzOffset = Calendar.getInstance().get(Calendar.ZONE_OFFSET);
			Calendar calendar = Calendar.getInstance(TimeZone.getTimeZone("GMT"));
			calendar.set(1601, Calendar.JANUARY, 1, 0, 0, 0);
			calendar.set(Calendar.MILLISECOND, 0);
			// BASE_SYS_DATE is GMT midnight of 1601-01-01 minus the zone offset, in milliseconds.
			MapiObject.BASE_SYS_DATE = calendar.getTimeInMillis() - tzOffset;
			calendar.set(1899, Calendar.DECEMBER, 30, 0, 0, 0);
			MapiObject.BASE_APP_TIME = calendar.getTimeInMillis() - tzOffset;
		}

		public MapiObject(string storageFilePath) : this()
		{
			this.loadStorage(ComWrapper.openStorage(storageFilePath));
		}

		public MapiObject(org.eclipse.swt.@internal.ole.win32.IStorage storage) : this()
		{
			this.loadStorage(storage);
		}

		public virtual string getMapiPropertyString(string propName)
		{
			object objValue = this.getMapiProperty(propName);
			if (objValue is string)
			{
				return (string)objValue;
			}

			// Byte arrays, such as the properties stream, are decoded as UTF-8. Any other value,
			// or a missing one, returns an empty string.
			if (objValue is byte[])
			{
				try
				{
					byte[] byteValue = (byte[])objValue;
					return String.newhelper(byteValue, "UTF-8");
				}
				catch (UnsupportedEncodingException e)
				{
					MapiObject.Log.log(Level.SEVERE, "", e);
				}
			}

			return "";
		}

		public virtual bool getMapiPropertyBoolean(string propName)
		{
			object objValue = this.getMapiProperty(propName);
			// A missing property reads as false; any value that is present is cast to Boolean.
			return objValue != null && ((Boolean)objValue).booleanValue();
		}

		public virtual short getMapiPropertyInt16(string propName)
		{
			object objValue = this.getMapiProperty(propName);
			return (objValue == null) ? (short)0 : ((Short)objValue).shortValue();
		}

		public virtual int getMapiPropertyInt32(string propName)
		{
			object objValue = this.getMapiProperty(propName);
			return (objValue == null) ? 0 : ((Integer)objValue).intValue();
		}

		public virtual byte[] getMapiPropertyBytes(string propName)
		{
			return (byte[])this.getMapiProperty(propName);
		}

		public virtual Date getMapiPropertyDate(string propName)
		{
			return (Date)this.getMapiProperty(propName);
		}

		public virtual void dispose()
		{
			// A second call does nothing, since _disposed is set after the first call releases the
			// references.
			if (!this._disposed && this._referenceManager != null)
			{
				this._referenceManager.dispose();
			}
			this._disposed = true;
		}

		private const string PROPERTIES_VALUE = "__substg1.0_";

		private const string PROPERTIES_STREAM = "__properties_version1.0";

		private const string NAMED_PROPERTY_MAPPING = "__nameid_version1.0";

		private const string HEXES = "0123456789ABCDEF";

		private const long MILLIS_IN_DAY = 86400000L;

		private static Logger Log;

		private static long BASE_SYS_DATE;

		private static long BASE_APP_TIME;

		private ReferenceManager _referenceManager;

		/// <summary>
		/// Values are boxed Java objects whose type depends on how the property was decoded:
		/// strings, byte arrays, numbers, dates, booleans or opened storages.
		/// </summary>
		protected internal Map _properties;

		protected internal Set _subStorages;

		protected internal Map _names;

		protected internal org.eclipse.swt.@internal.ole.win32.IStorage _storage;

		private bool _disposed;
    }
}
