/*
 * Tracks the result of a change query over a content library: a change token and an optional page
 * token packed into one string, the IDs of deleted items, the updated nodes, and flags for full
 * synchronization and validity. The object is built from a stored token. ParseXmlChanges then
 * reads a changes XML element, replacing the change token and adding deletes and moves to the
 * deleted IDs. getToken packs the tokens again for the next call.
 */
using System;
using System.Collections;
using System.Xml;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
	internal class SPContentChanges : ContentChanges
	{
		private string _changeToken;
		private ContentNode[] _modifiedAndNewItems;
		private string[] _deletedIDs;
		private bool _isFullSynch;
		private bool _isValid;
		private string _pageToken;
		private const char TokenSeparator = '\n';

		internal SPContentChanges(string token)
		{
			// Starts empty so ParseXmlChanges can extend it, and deleted IDs pile up over repeated
			// calls.
			_deletedIDs = new string[0];
			string[] tokens = getChangeAndPageTokens(token);

			_changeToken = tokens[0];
			_pageToken = tokens[1];

			_isValid = true;
		}

		/// <summary>
		/// Splits at the newline: "abc\ndef" gives abc and def, "abc" gives abc and null, and null
		/// gives an empty change token; parts after a second separator are dropped.
		/// </summary>
		public static string[] getChangeAndPageTokens(string token)
		{
			string[] tokens = (token ?? string.Empty).Split(TokenSeparator);
			return new string[] {tokens[0], tokens.Length > 1 ? tokens[1] : null};
		}

		internal bool readMoreChanges(XmlElement elem)
		{
			return elem != null && SPUtils.IsTrue(elem.GetAttribute("MoreChanges"));
		}

		internal string readChangesToken(XmlElement elem)
		{
			return elem != null ? elem.GetAttribute("LastChangeToken") : null;
		}

		internal void setPageToken(string pageToken)
		{
			_pageToken = pageToken;
		}

		internal void ParseXmlChanges(XmlElement changesElement,
		                              string changeToken)
		{
			if (changesElement == null)
				return;

			// GetAttribute yields an empty string when LastChangeToken is absent, so the old token
			// is replaced anyway; the changeToken parameter only decides the List case below.
			_changeToken = readChangesToken(changesElement);

			XmlNodeList nodes = changesElement.ChildNodes;

			ArrayList deletedIds = new ArrayList(_deletedIDs);
			foreach (XmlNode node in nodes)
			{
				if (node.Name == "List")
				{
					// Without a previous change token this is a full content synchronization.
					// Otherwise a list-level change means the result is not valid.
					if (string.IsNullOrEmpty(changeToken))
						_isFullSynch = true;
					else
						_isValid = false;
				}
				else if (node.Name == "Id")
				{
					XmlElement changeNode = (XmlElement) node;

					// Get the ChangeType attribute. If the attribute cannot
					// be parsed, the change type stays None.
					ChangeType changeType = ChangeType.None;
					try
					{
						// Enum.Parse is case-sensitive and throws on an empty or unknown name,
						// which leaves None, and None matches no branch below.
						changeType =
							(ChangeType)
							Enum.Parse(typeof (ChangeType), changeNode.GetAttribute("ChangeType"));
					}
					catch
					{
					}

					// Invalid tokens and restores make the result invalid.
					// Moves & deletes are directly added to the list of deleted items.
					Change change = new Change(changeType, changeNode.InnerText);
					if (change.Type == ChangeType.InvalidToken)
						_isValid = false;
					else if (change.Type == ChangeType.Restore)
						_isValid = false;
					else if (change.Type == ChangeType.Delete || change.Type == ChangeType.MoveAway)
						deletedIds.Add(change.ItemId);
				}
			}

			_deletedIDs = (string[]) deletedIds.ToArray(typeof (string));
		}

		#region ContentChanges Members

		public bool IsFullSynch()
		{
			return _isFullSynch;
		}

		public void SetFullSynch(bool full)
		{
			this._isFullSynch = full;
		}

		public void SetModifiedAndNewItems(ContentNode[] modifiedAndNewItems)
		{
			this._modifiedAndNewItems = modifiedAndNewItems;
		}

		public void setDeletedNodeIds(string[] deletedIds)
		{
			this._deletedIDs = deletedIds;
		}

		public string getToken()
		{
			// Reverses getChangeAndPageTokens, joining both tokens with a newline only when
			// CultureUtils.NotEmpty accepts the page token.
			return CultureUtils.NotEmpty(_pageToken)
				? _changeToken + TokenSeparator + _pageToken
				: _changeToken;
		}

		internal string getChangesToken()
		{
			return _changeToken;
		}

		internal string getPageToken()
		{
			return _pageToken;
		}

		public string[] getDeletedNodeIds()
		{
			return _deletedIDs;
		}

		public com.daltedor.contentlibrary.ContentNode[] getUpdatedNodes()
		{
			return _modifiedAndNewItems;
		}

		public bool isValid()
		{
			return _isValid;
		}

		public void setNotValid()
		{
			_isValid = false;
		}

		public bool isFullContent()
		{
			return _isFullSynch;
		}

		public int getTotalResultsCount()
		{
			// Gives -1 when no page token is held and -2 when one is.
			return string.IsNullOrEmpty(_pageToken) ? -1 : -2;
		}

		public int getFolderItemCount()
		{
			return string.IsNullOrEmpty(_pageToken) ? -1 : -2;
		}
		#endregion

		#region Nested type: Change

		private class Change
		{
			public readonly string ItemId;
			public readonly ChangeType Type;

			public Change(ChangeType type, string id)
			{
				Type = type;
				ItemId = id;
			}
		}

		#endregion

		#region Nested type: ChangeType

		/// <summary>
		/// Member names must match the ChangeType attribute text exactly for parsing to succeed.
		/// </summary>
		private enum ChangeType
		{
			InvalidToken,
			Restore,
			Delete,
			MoveAway,
			SystemUpdate,
			Rename,
			None
		};

		#endregion
	}
}
