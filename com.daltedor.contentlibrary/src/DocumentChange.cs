/*
 * Records one change to a document as an immutable triple of document, change kind and date. The
 * change kinds form a closed set of three singletons built through a private constructor. They
 * compare by reference and print their name through ToString.
 */
using System;

namespace com.daltedor.contentlibrary
{
	public sealed class DocumentChange
	{
		private readonly Document _doc;
		private readonly DocumentChangeType _changeType;
		/// <summary>
		/// Typed as object, so the date is whatever value the creator passed.
		/// </summary>
		private readonly object _changeDate;

		public Document getDocument()
		{
			return _doc;
		}

		public DocumentChangeType getChangeType()
		{
			return _changeType;
		}

		public object getChangeDate()
		{
			return _changeDate;
		}

		public DocumentChange(Document doc, DocumentChangeType changeType, object changeDate)
		{
			_doc = doc;
			_changeDate = changeDate;
			_changeType = changeType;
		}
	}

	public class DocumentChangeType
	{
		private readonly String _val;

		private DocumentChangeType(String val)
		{
			_val = val;
		}

		public override string ToString()
		{
			return _val;
		}

		public static readonly DocumentChangeType Delete = new DocumentChangeType("Delete");
		public static readonly DocumentChangeType Created = new DocumentChangeType("Created");
		public static readonly DocumentChangeType Modified = new DocumentChangeType("Modified");
	}
}
