/*
 * Builds a read-only retention label from a tag dictionary. Each value is read once in the
 * constructor through ExtJson and is then returned by the ILabel getters.
 */
using System.Collections.Generic;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary {
	public class RetentionLabel : ILabel {
		private readonly string _description;
		private readonly string _id;
		private readonly string _displayText;
		private readonly int _retentionPeriod;
		private readonly bool _blockEdit;
		private readonly bool _blockDelete;
		private readonly bool _isTagSuperLock;

		/// <summary>
		/// Keys read are TagId, TagName, Notes, TagDuration, BlockEdit, BlockDelete and SuperLock;
		/// what a missing key yields depends on ExtJson.
		/// </summary>
		public RetentionLabel(IDictionary<string, object> tag) {
			_id = ExtJson.getString(tag, "TagId");
			_displayText = ExtJson.getString(tag, "TagName");
			_description = ExtJson.getString(tag, "Notes");
			_retentionPeriod = ExtJson.getInt(tag, "TagDuration");
			_blockEdit = ExtJson.getBool(tag, "BlockEdit");
			_blockDelete = ExtJson.getBool(tag, "BlockDelete");
			_isTagSuperLock = ExtJson.getBool(tag, "SuperLock");
		}

		public string getDescription() {
			return _description;
		}

		public string getId() {
			return _id;
		}

		public string getDisplayText() {
			return _displayText;
		}

		public bool isRecordLabel() {
			return false; // Currently, this is always false.
		}

		/// <summary>
		/// Returns the TagDuration value as read, with no unit conversion applied.
		/// </summary>
		public int retentionPeriodInDays() {
			return _retentionPeriod;
		}

		public bool blockEdit() {
			return _blockEdit;
		}

		public bool blockDelete() {
			return _blockDelete;
		}

		public bool isTagSuperLock() {
			return _isTagSuperLock;
		}
	}
}
