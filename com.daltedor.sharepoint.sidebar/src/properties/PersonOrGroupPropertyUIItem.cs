/*
 * Adapts a person-or-group field to the sidebar property model: it reads the field's value and
 * writes a UserInfo array back into it. It keeps two shared sentinel values, an empty one with
 * zero principals and a deleted one holding a single null principal. MyPersonOrGroupValue is the
 * read-only value type behind these sentinels, with equality and hash by array contents, so any
 * instance with zero principals equals the empty sentinel. The label provider and getStringValue
 * both format through PersonOrGroupPropertyDescriptor.toString, which gives semicolon-joined
 * display names.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using java.lang;

using java.util;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.properties {

/// <summary>
/// PersonOrGroup field
/// </summary>
public class PersonOrGroupPropertyUIItem : BasePropertyUIItem {
	private const string DELIM = ";";
	/// <summary>
	/// Deleted sentinel: the one slot is null, so hasValue is true (length 1), getUserNames gives
	/// {""} and toString then yields "".
	/// </summary>
	private static MyPersonOrGroupValue s_deletedValue = new MyPersonOrGroupValue(new UserInfo[1]);
	/// <summary>
	/// Empty sentinel: zero principals, so hasValue is false and getUserNames returns an empty
	/// array.
	/// </summary>
	private static MyPersonOrGroupValue s_emptyNullValue = new MyPersonOrGroupValue(new UserInfo[0]);

	public PersonOrGroupPropertyUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner) {
	}

	protected internal override FieldPropertyDescriptor createPropertyDescriptor() {
		return new PersonOrGroupPropertyDescriptor(this);
	}

	public override object getPropertyValue() {
		return _fieldInfo.getValue();
	}

	/// <summary>
	/// Unwraps the base decoding to the bare principal array, the same UserInfo[] form setValue
	/// casts its argument to; null passes through as null.
	/// </summary>
	public override object decodeValueWithoutDeleted(object val) {
		object v = base.decodeValueWithoutDeleted(val);
		if (v == null) return null;
		return ((PersonOrGroupValue)v).getPrincipals();
	}

	public override void setValue(object value) {
		((PersonOrGroupValue)_fieldInfo.getValue()).setValue((UserInfo[])value);
	}

	public override string getDisplayName(ValueFormatter formatter) {
		return formatter.getPersonOrGroupDisplayName(this);
	}

	public override object getEmptyValue() {
		return s_emptyNullValue;
	}

	/// <summary>
	/// Relies on the sentinel's content equality, so only a MyPersonOrGroupValue with zero
	/// principals counts as empty here.
	/// </summary>
	protected internal override bool isEmptyValue(object val) {
		return s_emptyNullValue.equals(val);
	}

	public virtual string getStringValue() {
		return PersonOrGroupPropertyDescriptor.toString((PersonOrGroupValue)getPropertyValue());
	}

	public override LabelProvider getDefaultLabelProvider() {
		LabelProvider lp = base.getDefaultLabelProvider();
		return new implLabelProvider(this, lp);
	}

	internal class implLabelProvider : LabelProvider {
		internal PersonOrGroupPropertyUIItem owner;
		private LabelProvider val_lp;

		internal implLabelProvider(PersonOrGroupPropertyUIItem pogpuii, LabelProvider lp) {
			owner = pogpuii;
			val_lp = lp;
		}

		/// <summary>
		/// A null element becomes "", and any other element must be a PersonOrGroupValue or the
		/// cast fails.
		/// </summary>
		public override string getText(object element) {
			string val;
			if (element != null) {
				val = PersonOrGroupPropertyDescriptor.toString((PersonOrGroupValue)element);
			} else {
				val = "";
			}

			// The wrapped default provider formats the joined string instead of the value object.
			return val_lp.getText(val);
		}
	}

	protected internal override object getDeletedValue() {
		return s_deletedValue;
	}

	public class MyPersonOrGroupValue : java.lang.Object, PersonOrGroupValue {
		public MyPersonOrGroupValue(UserInfo[] principals) {
			_principals = principals;
		}
		private readonly UserInfo[] _principals;

		/// <summary>
		/// Arrays.equals compares element by element, so two null arrays, or two arrays of equal
		/// principals, make equal values.
		/// </summary>
		public override bool equals(object obj) {
			if (this == obj) {
				return true;
			}
			if (!(obj is MyPersonOrGroupValue)) {
				return false;
			}
			MyPersonOrGroupValue other = (MyPersonOrGroupValue)obj;

			return Arrays.equals(_principals, other._principals);
		}

		/// <summary>
		/// A null or zero-length array counts as no value.
		/// </summary>
		public virtual bool hasValue() {
			if (_principals != null && _principals.Length > 0) return true;
			return false;
		}

		/// <summary>
		/// compareTo, getDefinition, resolve, search and setValue all throw
		/// UnsupportedOperationException, so these values can be read and compared for equality but
		/// not edited, resolved or searched.
		/// </summary>
		public virtual int compareTo(object arg0) {
			string msg = "MyPersonOrGroupValue doesn't support this method";
			throw new java.lang.UnsupportedOperationException(msg);
		}

		public virtual bool isDirty() {
			return false;
		}

		public virtual FieldDefinition getDefinition() {
			string msg = "MyPersonOrGroupValue doesn't support this method";
			throw new java.lang.UnsupportedOperationException(msg);
		}

		public virtual void resolve() {
			string msg = "MyPersonOrGroupValue doesn't support this method";
			throw new java.lang.UnsupportedOperationException(msg);
		}

		public virtual UserInfo[] getAllPrincipals() {
			return _principals;
		}

		public virtual UserInfo[] getPrincipals() {
			return _principals;
		}

		public virtual UserInfo[] search(string arg0) {
			string msg = "MyPersonOrGroupValue doesn't support this method";
			throw new java.lang.UnsupportedOperationException(msg);
		}

		public virtual void setValue(UserInfo[] arg0) {
			string msg = "MyPersonOrGroupValue doesn't support this method";
			throw new java.lang.UnsupportedOperationException(msg);
		}

		// you need to implement this method if you are using equals
		public override int hashCode() {
			// Arrays.hashCode follows the same content rule as equals, so equal sentinels hash
			// alike.
			return Arrays.hashCode(_principals);
		}

		public virtual string[] getUserNames() {
			// Returning a new empty array keeps callers such as toString free of null checks.
			if (!hasValue()) {
				string[] userNames = new string[0];
				return userNames;
			}
			string[] userNames2 = new string[_principals.Length];
			for (int i = 0; i < _principals.Length; i++) {
				// A null principal maps to "", which toString then skips, so the deleted sentinel
				// prints as an empty string.
				userNames2[i] = _principals[i] == null ? "" : _principals[i].getDisplayName();
			}
			return userNames2;
		}

		/// <summary>
		/// Both this and getNodeValue return null, so these values offer no sort keys or node
		/// value.
		/// </summary>
		public virtual object[] getComparableValues() {
			return null;
		}

		public virtual object getNodeValue() {
			return null;
		}
	}
}
}
