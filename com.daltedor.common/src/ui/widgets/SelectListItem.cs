using System;
using java.lang;

namespace com.daltedor.common.ui.widgets {
	/// <summary>   Select page list item. </summary>

	public class SelectListItem : java.lang.Object {
		/// <summary>
		/// List entry whose display text and value may differ; equality and hashing use both.
		/// </summary>
		private string value;
		private string text;

		/// <summary>   Constructor. </summary>
		///
		/// <param name="text"> The text. </param>
		/// <param name="value">    The value. </param>

		public SelectListItem(string text,string value) {
			this.text = text;
			this.value = value;
		}

		/// <summary>   Constructor. </summary>
		///
		/// <param name="text"> The text. </param>
		public SelectListItem(string text):this(text,text) {
		}

		/// <summary>   Gets the value. </summary>
		///
		/// <returns>   The value. </returns>

		public virtual string getValue() {
			return value;
		}

		/// <summary>   Gets the text. </summary>
		///
		/// <returns>   The text. </returns>

		public virtual string getText() {
			return text;
		}

		/// <summary>   Gets the hash code. </summary>
		///
		/// <returns>   The hash code. </returns>

		public override int hashCode() {
			// Built from the same two fields that equals compares, so equal items hash the same.
			return JTextUtil.getHashCode(new object[]{text, value});
		}

		/// <summary>   Query if 'obj' equals this object. </summary>
		///
		/// <param name="obj">  The object or value. </param>
		///
		/// <returns>   true if the parameters are considered equivalent, false if not. </returns>

		public override bool equals(object obj) {
			// Also false for null, and subclasses are accepted.
			if (!(obj is SelectListItem)) {
				return false;
			}
			SelectListItem pageListItem = (SelectListItem)obj;
			// nullEquals is used so items with null text or value can still compare equal.
			if (JTextUtil.nullEquals(text, pageListItem.text) && JTextUtil.nullEquals(value, pageListItem.value)) return true;
			return false;
		}
	}
}
