/*
 * Shows the model's friends in a checkable list and lets the user tick them, select or clear all,
 * sort by column and add people from the Outlook address book. Check state lives in each
 * FriendInfo.Selected: ItemChecked writes it, while select-all and address-book additions change
 * the model and then call RebuildList to repopulate. OnLoad installs the column sorter and message
 * body before the first rebuild, and Closing copies the edited body back. Only the address-book
 * path calls _model.Persist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Daltedor.Harmony.Viral.Properties;
using Daltedor.Windows.Forms;
using Daltedor.Utils;
using log4net;

namespace Daltedor.Harmony.Viral {
	public partial class InviteOutlookFriendsForm : BiDiForm {
		/// <summary>
		/// The count column, the third subitem; it sorts numerically and is owner-drawn as a rating
		/// image.
		/// </summary>
		private const int PopularityColumnIndex = 2;

		private readonly Outlook.Application _application;
		private readonly InviteOutlookFriendsModel _model;

		private InviteOutlookFriendsForm() {
			InitializeComponent();
		}

		internal InviteOutlookFriendsForm(Outlook.Application application, InviteOutlookFriendsModel model): this() {
			_model = model;
			_application = application;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// The sorter must exist before RebuildList, which sorts through it and reads its
			// column and direction for the header icon; it starts on popularity, highest first.
			_columnSorter = new ColumnSorter();
			_columnSorter.SortAscending = false;
			_columnSorter.SortColumn = PopularityColumnIndex;
			listViewEx1.ListViewItemSorter = _columnSorter;

			textBox1.Text = _model.MessageBody;
			// The body is copied back on every close, whichever button closed the dialog.
			Closing += (s, evt) => _model.MessageBody = textBox1.Text;

			RebuildList();
		}

		/// <summary>
		/// Returns a preselected FriendInfo from the entry's name and address, or for an Exchange
		/// user the name and primary SMTP address; distribution lists and other types return null,
		/// which the caller skips.
		/// </summary>
		static FriendInfo GetFriendInfo(Recipient recipient) {
			var entry = recipient.AddressEntry;

			switch (entry.AddressEntryUserType) {
				// single address listing
				case OlAddressEntryUserType.olOutlookContactAddressEntry:
				case OlAddressEntryUserType.olSmtpAddressEntry:
					var noramlAddressListing = new FriendInfo {
																	Friend = new Friend { Name = entry.Name, Email = entry.Address },
																	Selected = true
																};
					return noramlAddressListing;

				// exchange services
				case OlAddressEntryUserType.olExchangeUserAddressEntry:
					var exchangeUser = entry.GetExchangeUser();
					var exchangeAddressListing = new FriendInfo {
																	Friend = new Friend {	Name = exchangeUser.Name,	Email = exchangeUser.PrimarySmtpAddress },
																	Selected = true
																};
					return exchangeAddressListing;
				// list of addresses
				case OlAddressEntryUserType.olExchangeDistributionListAddressEntry:
				case OlAddressEntryUserType.olOutlookDistributionListAddressEntry:
				default:
					return null;
			}
		}

		private void RebuildList() {
			// ItemChecked is detached while items are created so setting Checked from the model
			// does not write back or refresh the select-all box once per item.
			listViewEx1.ItemChecked -= listViewEx1_ItemChecked;
			listViewEx1.BeginUpdate();
			listViewEx1.Items.Clear();

			if (_model.FriendInfos != null) {
				var helper = new PopularityHelper(_model.FriendInfos);

				foreach (var friendInfo in _model.FriendInfos) {
					var friend = friendInfo.Friend;
					ListViewItem item;
					item = new ListViewItem(new[] {
					                              	friend.Name,
					                              	friend.Email,
					                              	friend.Count.ToString(),
					                              	}) {					                              		
					                              		Checked = friendInfo.Selected,
					                              		Tag = friendInfo
					                              	};

					// DrawSubItem appends this popularity value to "Rating" to find the image,
					// while the subitem text holds Count for sorting.
					item.SubItems[2].Tag = helper.GetPopularity(friendInfo);
					listViewEx1.Items.Add(item);
				}
			}
			listViewEx1.Sort();

			listViewEx1.EndUpdate();
			listViewEx1.ItemChecked += listViewEx1_ItemChecked;

			ListViewSortIcon.Set(listViewEx1, _columnSorter.SortColumn, _columnSorter.SortAscending ? ListViewSortIcon.IconType.Ascending : ListViewSortIcon.IconType.Descending);

			UpdateCheckDependentControls();
		}

		/// <summary>
		/// With 5 items, 0 checked gives Unchecked and disables OK, 2 gives Indeterminate with the
		/// Select All text, and 5 gives Checked with Deselect All; an empty list counts as 0
		/// checked.
		/// </summary>
		void UpdateCheckDependentControls() {
			var totalCount = listViewEx1.Items.Count;
			var checkedCount = listViewEx1.CheckedIndices.Count;
			btnOK.Enabled = checkedCount > 0;
			if (checkedCount == 0) {
				chkSelectAll.CheckState = CheckState.Unchecked;
				chkSelectAll.Text = DisplayStrings.SelectAll;
			} else {
				if (checkedCount == totalCount) {
					chkSelectAll.CheckState = CheckState.Checked;
					chkSelectAll.Text = DisplayStrings.DeselectAll;
				} else {
					chkSelectAll.CheckState = CheckState.Indeterminate;
					chkSelectAll.Text = DisplayStrings.SelectAll;
				}
			}
		}

		void btnOK_Click(object sender, EventArgs e) {
			Close();
		}

		void chkSelectAll_Click(object sender, EventArgs e) {
			// AutoCheck is off, so the box's state comes only from UpdateCheckDependentControls:
			// Checked means deselect all, Unchecked or Indeterminate means select all.
			var newValue = chkSelectAll.CheckState != CheckState.Checked;
			if (_model.FriendInfos != null) {
				foreach (var friendInfo in _model.FriendInfos) {
					friendInfo.Selected = newValue;
				}
			}
			RebuildList();
		}

		#region ColumnSorter
		private ColumnSorter _columnSorter;

		private class ColumnSorter : System.Collections.IComparer {

			public bool SortAscending {
				get { return _sortAscending; }
				set { _sortAscending = value; }
			}

			public int SortColumn {
				get { return _sortColumn; }
				set { _sortColumn = value; }
			}

			bool _sortAscending;
			int _sortColumn;

			/// <summary>
			/// The popularity column compares parsed integers, so "10" ranks above "9"; other
			/// columns compare text ignoring case, and the result is negated for descending order.
			/// </summary>
			public int Compare(object x, object y) {
				var xx = ((ListViewItem)x).SubItems[SortColumn].Text;
				var yy = ((ListViewItem)y).SubItems[SortColumn].Text;
				var r = SortColumn == PopularityColumnIndex ? int.Parse(xx).CompareTo(int.Parse(yy)) : String.Compare(xx, yy, true);

				return SortAscending ? r : -r;
			}
		}
		#endregion

		private void listViewEx1_ColumnClick(object sender, ColumnClickEventArgs e) {			
			// Clicking the sorted column flips direction; a new column clears the old header icon
			// and starts descending.
			if (e.Column == _columnSorter.SortColumn)
				_columnSorter.SortAscending = !_columnSorter.SortAscending;
			else {
				ListViewSortIcon.Set(listViewEx1, _columnSorter.SortColumn, ListViewSortIcon.IconType.None);
				_columnSorter.SortAscending = false;
				_columnSorter.SortColumn = e.Column;				
			}
			listViewEx1.Sort();
			ListViewSortIcon.Set(listViewEx1, _columnSorter.SortColumn, _columnSorter.SortAscending ? ListViewSortIcon.IconType.Ascending : ListViewSortIcon.IconType.Descending);
		}


		private void listViewEx1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e) { 
      e.DrawDefault = true;
		}

		private void listViewEx1_DrawItem(object sender, DrawListViewItemEventArgs e) {
			e.DrawDefault = false;
		}

		private void listViewEx1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e) {
			// Only column 2 is custom painted: a background matching the selection state, then a
			// rating image on top.
			e.DrawDefault = e.ColumnIndex != 2;
			if (e.DrawDefault) return;
			// Do we need to highlight the item...
			if ((e.ItemState & ListViewItemStates.Selected) == 0) {
				e.DrawBackground();
			} else {
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
			}

			// Retrieve the image from the resources.
			// Draw the image over the item's background.
			var img = (Image)Resources.ResourceManager.GetObject("Rating" + e.SubItem.Tag);
			// A tag with no matching image leaves just the background.
			if (img == null) return;

			Size ratingSize;
			// Rating1 sets the size for every rating image; the rect is clipped to the cell and
			// centred vertically, so a 20-pixel cell with a 16-pixel image starts 2 pixels down.
			using (var rating1 = Resources.Rating1) ratingSize = rating1.Size;
			var rect = new Rectangle {
			   	Width = Math.Min(e.Bounds.Width, ratingSize.Width),
			   	Height = Math.Min(e.Bounds.Height, ratingSize.Height),
			   	Y = e.Bounds.Y + Math.Max(0, (e.Bounds.Height - ratingSize.Height) / 2),
			   	X = e.Bounds.X,
			   };
			e.Graphics.DrawImageUnscaledAndClipped(img, rect);
			img.Dispose();
		}

		void listViewEx1_ItemChecked(object sender, ItemCheckedEventArgs e) {
			var h = (FriendInfo)e.Item.Tag;
			h.Selected = e.Item.Checked;
			UpdateCheckDependentControls();
		}

		/// <summary>
		/// Adds the names chosen in the Outlook Select Names dialog to the model, skipping
		/// duplicates, then saves and rebuilds; cancelling changes nothing.
		/// </summary>
		void lnkAddressBook_Click(object sender, EventArgs e) {
			var selectNamesDialog = _application.Session.GetSelectNamesDialog();

			selectNamesDialog.AllowMultipleSelection = true;
			selectNamesDialog.SetDefaultDisplayMode(OlDefaultSelectNamesDisplayMode.olDefaultMembers);
			selectNamesDialog.Caption = "Find and add Outlook Address Book friends";
			selectNamesDialog.ToLabel = "Add Friend";

			if (!selectNamesDialog.Display())
				return;

			Comparison<FriendInfo> comparison = (l, r) => l.Friend.Email.CompareTo(r.Friend.Email);
			var comparer = Comparer<FriendInfo>.Create(comparison);
			if (_model.FriendInfos == null)
				_model.FriendInfos = new List<FriendInfo>();
			// BinarySearch needs the list sorted by the same email comparer, so the model list is
			// reordered by email first; display order still comes from the column sorter.
			_model.FriendInfos.Sort(comparer);

			foreach (Outlook.Recipient recipient in selectNamesDialog.Recipients) {
				var newFriendFriend = GetFriendInfo(recipient);
				if (newFriendFriend == null)
					continue;
				// A miss returns the complement of the insertion point: with emails a and c,
				// adding b gives ~1, so b goes in at index 1 and order holds; an existing email is
				// skipped.
				int i = _model.FriendInfos.BinarySearch(newFriendFriend, comparer);
				if (i < 0)
					_model.FriendInfos.Insert(~i, newFriendFriend);
			}

			_model.Persist();
			RebuildList();
		}
	}
}
