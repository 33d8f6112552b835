/*
 * Defines the operations the sidebar can ask of Outlook: drag and drop, rules folders, user
 * addresses, message lookup, and a generic command channel through sendToOutlook. The nested
 * TestsSuiteAPI keeps one IOutlookConnector given to its constructor and routes every test call
 * through sendToOutlook as a fixed command name plus arguments. Methods that return bool pass the
 * string reply to JTextUtil.isTrue, while parseTextForLinks returns the reply unchanged.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.extensions
{


	public interface IOutlookConnector
	{
		void startDnDToObvaro(string str, bool b);

		bool shouldUploadFolder(string str);

		void uploadOutlookRulesFolderNow(string str, int i);

		string[] getOutlookRuleFolderNameByUrl(string str);

		string[] getOutlookRuleFolderEntryIdByUrl(string str);

		bool isOutlookFolderNameTaken(string str1, string str2);

		bool isOutlookFolderExist(string str);

		bool createOutlookRulesFolder(string str1, string str2, string str3, bool b);

		bool attachOutlookRulesFolder(string str1, string str2, string str3, string str4, bool b);

		void stopFollowingOutlookRuleFolder(string str);

		string getCurrentUserEmailAddress();

		string getCurrentUserMailAddressExchangeFirst();

		string getOutlookUsername();

		/// <summary>
		/// Generic command channel: a command name plus any number of arguments, with a string
		/// reply. The test helpers below depend on it and on no other member of this interface.
		/// </summary>
		string sendToOutlook(string str, params object[] objarr);

		com.daltedor.common.win32.mapi.IMessage resolveFields(com.daltedor.common.win32.mapi.IMessage im, bool b1, bool b2, bool b3, bool b4, bool b5);

		global::java.util.List getFolderContent(string str);

		void finishDnDToObvaro(string str);

		void processItemsAfterDnDToObvaro(string str1, int i, string str2, bool b);

		string getMessageAsFile(string str);

		string getFileAsFile(string str);

		bool isOutlookFolderWithUrlExist(string str);

		bool isExplorerInComposeMode();

		void notifyOutlookRulesONoFavorites(string str);

		void updateGraphData(string str1, string str2);

		bool openMessageById(string str);

		void addCategoryById(string str1, string str2);

		void notifyAdHocShareFailed(string str1, string str2);

		void generateErrorReport(string str1, string str2);

		void generateMail(string str1, string str2);

		void closeDummyInspector(com.daltedor.common.ExtLONG elong);

		string getCurrentUserAddressesContains(string str);

		void connectOutlookRulesFolders(bool b);

		string getOutlookUserFullName();

		string getSelectedMailAddress(string str);

		string getSelectedEntryId(string str1, string str2);

		/// <summary>
		/// Thin wrapper over a connector. It builds no state of its own, so each call's outcome
		/// rests entirely on how the connector handles that command string.
		/// </summary>
		public class TestsSuiteAPI : global::java.lang.Object
		{
			
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 117, 98, 137, 104
			})]
			public TestsSuiteAPI(IOutlookConnector conn)
			{
				// The constructor does not check for null, so a null connector only fails once a
				// helper method calls sendToOutlook.
				this.conn = conn;
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 115, 66, 120
			})]
			public virtual void emptyOutlookRootFolder()
			{
				// An empty array, not null, is passed for commands without arguments, so the
				// params list always reaches the connector as an array.
				this.conn.sendToOutlook("EmptyOutlookRulesRootFolder", new object[0]);
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 114, 98, 124
			})]
			public virtual void removeOutlookFolder(string folderName)
			{
				this.conn.sendToOutlook("RemoveOutlookFolder", new object[]
				{
					folderName
				});
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 113, 130, 120
			})]
			public virtual void deleteOutlookRulesNotifications()
			{
				this.conn.sendToOutlook("DeleteOutlookRulesNotifications", new object[0]);
			}

			[global::IKVM.Attributes.LineNumberTable(123)]
			public virtual bool checkRootNotificationExists(string expectedMessage)
			{
				// The reply string is reduced to a bool by JTextUtil.isTrue; the result depends
				// only on how that helper reads the reply.
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("CheckRootNotificationExists", new object[]
				{
					expectedMessage
				}));
			}

			[global::IKVM.Attributes.LineNumberTable(128)]
			public virtual bool checkNotificationExist(string folderName, string notificationSubject)
			{
				// The command name sent is "CheckConflictNotificationExists", which differs from
				// this method's name, and the folder name is sent before the subject.
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("CheckConflictNotificationExists", new object[]
				{
					folderName,
					notificationSubject
				}));
			}

			[global::IKVM.Attributes.LineNumberTable(133)]
			public virtual bool uploadMailFromObvaroFolders(string folderName)
			{
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("UploadMailFromObvaroFolders", new object[]
				{
					folderName
				}));
			}

			[global::IKVM.Attributes.LineNumberTable(138)]
			public virtual string parseTextForLinks(string text)
			{
				// Unlike the bool helpers, this returns the raw reply string without interpreting
				// it.
				return this.conn.sendToOutlook("GetLinksFromEmailBody", new object[]
				{
					text
				});
			}

			[global::IKVM.Attributes.LineNumberTable(143)]
			public virtual bool testRestrictedMail()
			{
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("TestRestrictedMail", new object[0]));
			}

			[global::IKVM.Attributes.LineNumberTable(148)]
			public virtual bool mailWithAttachmentsTest()
			{
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("TestMailWithAttachment", new object[0]));
			}

			[global::IKVM.Attributes.LineNumberTable(153)]
			public virtual bool contextMenuTest()
			{
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("TestContextMenu", new object[0]));
			}

			[global::IKVM.Attributes.LineNumberTable(158)]
			public virtual bool isSelectedEmailMarked()
			{
				return global::com.daltedor.common.JTextUtil.isTrue(this.conn.sendToOutlook("IsSelectedEmailMarked", new object[0]));
			}

			
			/// <summary>
			/// Internal so other types in the assembly can reach the same connector; all helper
			/// methods read it.
			/// </summary>
			internal IOutlookConnector conn;
		} // end of class
	} // end of interface
} // end of namespace
