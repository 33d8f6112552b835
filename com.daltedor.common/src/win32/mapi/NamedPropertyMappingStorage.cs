/*
 * Walks every element of a COM storage, reading each as a stream and sorting it by name. Three
 * fixed stream names fill the GUID, entry and string byte arrays, and every other stream is parsed
 * into a PropertyName and stored in a map under an integer id cut from its name. The constructor
 * creates the map and then runs the walk once, so all reading happens during construction. Native
 * resources are freed as the walk goes: each element's name buffer after that element, and the
 * enumerator when the walk ends or fails.
 */
using System;
using System.Runtime.CompilerServices;

using RetargetedJavaException = java.lang.RuntimeException;

namespace com.daltedor.common.win32.mapi
{
	public class NamedPropertyMappingStorage : global::System.Object
	{
		/// <summary>
		/// The prefix is 12 characters long, which is why the id is cut from index 12 of an element
		/// name.
		/// </summary>
		private const global::System.String PROPERTIES_VALUE = "__substg1.0_";
		private const global::System.String GUID_STREAM_NAME = "__substg1.0_00020102";
		private const global::System.String ENTRY_STREAM_NAME = "__substg1.0_00030102";
		private const global::System.String STRING_STREAM_NAME = "__substg1.0_00040102";
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/Integer;Lcom/daltedor/common/win32/mapi/IPropertyName;>;")]
		private global::java.util.Map _propertyNames;
        private byte[] _guidStream;
        private byte[] _entryStream;
        private byte[] _stringStream;

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 134, 130, 163, 200, 104, 100, 166, 104, 105, 110, 141, 110, 138, 
            110, 170, 105, 108, 149, 110, 236, 41, 233, 92, 100, 136, 228, 61, 
            195
        })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void enumerateProperties(global::org.eclipse.swt.@internal.ole.win32.IStorage storage)
		{
			// Starts null so the outer finally releases an enumerator only when one was actually
			// obtained.
			global::org.eclipse.swt.@internal.ole.win32.IEnumSTATSTG enumElements = null;
			try
			{
				enumElements = global::com.daltedor.common.win32.mapi.ComWrapper.getEnumElements(storage);
				while (true)
				{
					// A null result marks the end of the enumeration and ends the loop.
					global::org.eclipse.swt.@internal.ole.win32.STATSTG statstg = global::com.daltedor.common.win32.mapi.ComWrapper.getNextStatElement(enumElements);
					if (statstg == null)
					{
						break;
					}
					try
					{
					global::System.String elementName = global::com.daltedor.common.win32.mapi.ComWrapper.getElementName(statstg);
					byte[] content = global::com.daltedor.common.win32.mapi.ComWrapper.readStream(storage, elementName);
					if (global::java.lang.String.instancehelper_equals(elementName, "__substg1.0_00020102"))
					{
						this._guidStream = content;
					}
					else
					{
						if (global::java.lang.String.instancehelper_equals(elementName, "__substg1.0_00030102"))
						{
							this._entryStream = content;
						}
						else
						{
							if (global::java.lang.String.instancehelper_equals(elementName, "__substg1.0_00040102"))
							{
								this._stringStream = content;
							}
							else
							{
								// The map key is the property id the stream's name carries, in hex
								// ("8001" in "__substg1.0_80010102"): a string-named entry's parsed
								// id is 0, so that id would not tell its entries apart.
								global::com.daltedor.common.win32.mapi.PropertyName propertyName = new global::com.daltedor.common.win32.mapi.PropertyName(content);
								// Characters 12 to 15 are the four hex digits after the prefix,
								// and they are parsed as base 16, so "8001" gives 32769. A name
								// shorter than 16 characters, or one with non-hex digits there,
								// throws and ends construction.
								elementName = global::java.lang.String.instancehelper_substring(elementName, 12, 16);
								this.putPropertyName(global::java.lang.Integer.valueOf(global::java.lang.Integer.parseInt(elementName, 16)), propertyName);
							}
						}
					}
					}
					finally
					{
					// Runs whether or not reading or parsing failed, so each element's name buffer
					// is freed once; a zero value means there is no buffer.
					if (statstg.pwcsName != 0L)
					{
						global::org.eclipse.swt.@internal.win32.OS.CoTaskMemFree(statstg.pwcsName);
					}
					}
				}
			}
			finally
			{
				if (enumElements != null)
				{
					((global::org.eclipse.swt.@internal.ole.win32.IUnknown)enumElements).Release();
				}
			}
		}

		
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 123, 66, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void putPropertyName(global::java.lang.Integer lid, global::com.daltedor.common.win32.mapi.IPropertyName propertyName)
		{
			this._propertyNames.put(lid, propertyName);
		}

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 130, 137, 108, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NamedPropertyMappingStorage(global::org.eclipse.swt.@internal.ole.win32.IStorage storage)
		{
            // Must come before the walk, because the walk stores into this map.
            this._propertyNames = new global::java.util.HashMap();
            this.enumerateProperties(storage);
		}
	}
}
