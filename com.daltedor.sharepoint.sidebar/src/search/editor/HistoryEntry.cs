/*
 * Stores one search history record, its text and date, and caches an upper-cased copy of the text
 * once it is first requested.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor {
	using System;
	using com.daltedor.common;
	using java.util;

	[Serializable()]
	internal class HistoryEntry : java.lang.Object, java.io.Serializable.__Interface {
		private const long serialVersionUID = -9210376249366642986L;
		private string _text;
		private Date _date;
		/// <summary>
		/// Not serialized, so after deserialization it is null and getUpperText computes it again
		/// on first use.
		/// </summary>
		[NonSerialized]
		private string _upperText;

		public HistoryEntry(string text, Date date) {
			this._text = text;
			this._date = date;
		}

		public virtual string getText() {
			return _text;
		}

		public virtual Date getDate() {
			return _date;
		}

		public virtual string getUpperText() {
			if (null == _upperText) {
				_upperText = JTextUtil.toUpper(_text);
			}
			return _upperText;
		}
	}
}
