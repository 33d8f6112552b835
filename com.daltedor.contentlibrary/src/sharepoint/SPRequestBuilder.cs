/*
 * Builds the parts of a list query. The abstract base fixes the library, folder and row limit at
 * construction and leaves the query, query options and field nodes to subclasses; the calendar
 * builder supplies them for a whole library.
 */
using System;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint
{
	public abstract class BaseRequestBuilder : IRequestBuilder
	{
		private SPLibrary _lib;
		private Folder _folder;
		private int _rowLimit;

		public abstract XmlNode[] GetFieldsNodes(Boolean forStreamRender);

		public abstract XmlNode GetQueryOptions();

		public abstract XmlNode GetQuery();

		protected BaseRequestBuilder(SPLibrary lib, Folder folder, int rowLimit)
		{
			Library = lib;
			Folder = folder;
			RowLimit = rowLimit;
		}

		public SPLibrary Library
		{
			get { return _lib; }
			private set { _lib = value; }
		}

		public Folder Folder
		{
			get { return _folder; }
			private set { _folder = value; }
		}

		public int RowLimit
		{
			get { return _rowLimit; }
			private set { _rowLimit = value; }
		}
	}

	internal class SPCalendarRequestBuilder : BaseRequestBuilder
	{
		/// <summary>
		/// The library doubles as the folder, and Int32.MaxValue removes any practical row limit.
		/// </summary>
		internal SPCalendarRequestBuilder(SPLibrary library) : base(library, library, Int32.MaxValue)
		{
		}

		public override XmlNode GetQuery()
		{
			return SPXmlUtils.CreateEmptyQueryForChanges();
		}

		public override XmlNode[] GetFieldsNodes(bool forStreamRender)
		{
			// Returns the new document itself, not its ViewFields element, and ignores
			// forStreamRender.
			XmlDocument node = new XmlDocument();
			node.LoadXml("<ViewFields></ViewFields>");
			return new XmlNode[] { node };
		}

		public override XmlNode GetQueryOptions()
		{
			XmlNode root = SPXmlUtils.getOptionsXml();
			XmlElement rppXmlVersion = root.OwnerDocument.CreateElement("RecurrencePatternXMLVersion");
			rppXmlVersion.InnerText = "v3";
			root.AppendChild(rppXmlVersion);
			return root;
		}
	}
}
