/*
 * A fixed catalogue of file extensions, each a static instance recording its DocumentGroup, URL
 * templates for creating, viewing and editing that kind of file through SharePoint _layouts pages,
 * and a colon-separated token list in ShellExecuters. The templates hold placeholders in angle
 * brackets such as <site>, <docUrl>, <location>, <library> and <showlocation>, which this class
 * keeps as plain text and does not substitute. fromExtension turns an extension string into its
 * instance through FromString. Two sentinel instances cover empty input and lookups that find
 * nothing.
 */
using System;

namespace com.daltedor.utils
{
	/// <summary>
	/// A serializable enum that handles SharePoint-specific document types.
	/// See also <seealso cref="DocumentGroup"/>
	/// </summary>
	[Serializable]
	public class DocumentType : BaseHarmonyEnum<DocumentType>
	{

		/// <summary>
		/// Same text as the private CreateNewDocument below, which is only split into two literals
		/// joined at compile time. The instances here use the private one.
		/// </summary>
		public const string Office365CreateDocument = "<site>/_layouts/CreateNewDocument.aspx?id=<docUrl>&SaveLocation=<location>&Source=<library>/Forms/AllItems.aspx&DefaultItemOpen=1";

		private const string CreateNewDocument = "<site>/_layouts/CreateNewDocument.aspx?id=<docUrl>&SaveLocation=<location>&" + "Source=<library>/Forms/AllItems.aspx&DefaultItemOpen=1";
		private const string WordViewer = "<site>/_layouts/WordViewer.aspx?id=<docUrl>&source=<showlocation>";
		private const string WordEditor = "<site>/_layouts//WordEditor.aspx?id=<docUrl>&source=<showlocation>";
		/// <summary>
		/// The viewer and editor templates differ only in the PowerPointView value, ReadingView
		/// versus EditView.
		/// </summary>
		private const string PptViewer = "<site>/_layouts/PowerPoint.aspx?PowerPointView=ReadingView&PresentationId=<docUrl>&source=<showlocation>";
		private const string PptEditor = "<site>/_layouts/PowerPoint.aspx?PowerPointView=EditView&PresentationId=<docUrl>&source=<showlocation>";
		private const string ExcelViewer = "<site>/_layouts/xlviewer.aspx?id=<docUrl>&source=<showlocation>";
		/// <summary>
		/// Same page as the viewer; appending Edit=1 is the only difference.
		/// </summary>
		private const string ExcelEditor = "<site>/_layouts/xlviewer.aspx?id=<docUrl>&source=<showlocation>&Edit=1";
		/// <summary>
		/// Has no &lt;docUrl&gt; placeholder: new=1 starts a fresh workbook saved to
		/// &lt;location&gt;, unlike CreateNewDocument, which names an existing document through id.
		/// </summary>
		private const string ExcelCreator = "<site>/_layouts/xlviewer.aspx?new=1&SaveLocation=<location>&source=<library>/Forms/AllItems.aspx&DefaultItemOpen=1";

		private const string OneNoteViewer = "<site>/_layouts/OneNote.aspx?id=<docUrl>&source=<showlocation>";
		/// <summary>
		/// Unlike the Excel editor, Edit=1 sits before the source parameter rather than at the end.
		/// </summary>
		private const string OneNoteEditor = "<site>/_layouts/OneNote.aspx?id=<docUrl>&Edit=1&source=<showlocation>";

		//
		// Formats
		//

		public DocumentGroup Group;
		/// <summary>
		/// Holds the same string passed to the base constructor. For the two sentinels this is the
		/// bracketed name, not a real extension.
		/// </summary>
		public string Extension;
		/// <summary>
		/// A null CreateURL, ViewURL or EditURL means the entry has no template for that action.
		/// For example, doc has only ViewURL.
		/// </summary>
		public string CreateURL;
		public string ViewURL;
		public string EditURL;
		/// <summary>
		/// Colon-separated tokens, for example "webdav:webapps:editwebapps:previewtype_word" for
		/// docx. Token order is not uniform across entries: pps lists webapps last. The sentinels
		/// carry an empty string.
		/// </summary>
		public string ShellExecuters;

		/// <summary>
		/// Looks up the document type of an extension, ie: given "xlsx" will return <see cref="xlsx"/>.
		/// </summary>
		/// <param name="ext"> the extension to return its document type </param>
		/// <returns> corresponding document type, <see cref="no_extension"/> if empty or <see cref="unknown"/> if not found. </returns>
		public static DocumentType fromExtension(string ext)
		{
			// ?: binds looser than ??, so this reads IsNullOrEmpty ? no_extension :
			// (FromString(ext) ?? unknown). Tracing it: null or "" gives no_extension without
			// calling FromString, "xlsx" gives the xlsx instance when FromString finds it, and a
			// string FromString cannot match gives unknown instead of null.
			return string.IsNullOrEmpty(ext) ? no_extension : FromString(ext) ?? unknown;
		}

		/// <summary>
		/// Being private, this constructor is only reached by the static fields below, so the set
		/// of instances is exactly those fields.
		/// </summary>
		private DocumentType(string ext, DocumentGroup group, string createUrl, string viewUrl, string editUrl,string shellExecuters) : base(ext)
		{
			Group = group;
			Extension = ext;
			CreateURL = createUrl;
			ViewURL = viewUrl;
			EditURL = editUrl;
			ShellExecuters = shellExecuters;
		}

		//
		// WORD
		//

		public static readonly DocumentType docx = new DocumentType("docx", DocumentGroup.Word, CreateNewDocument, WordViewer, WordEditor, "webdav:webapps:editwebapps:previewtype_word");
		public static readonly DocumentType dotx = new DocumentType("dotx", DocumentGroup.Word, CreateNewDocument, WordViewer, WordEditor, "webdav:webapps:editwebapps:previewtype_word");
		public static readonly DocumentType docm = new DocumentType("docm", DocumentGroup.Word, CreateNewDocument, WordViewer, WordEditor, "webdav:webapps:editwebapps:previewtype_word");
		/// <summary>
		/// This entry, and doc and dot after it, gets a view template but no create or edit
		/// template. Its tokens lack editwebapps, unlike docx, dotx and docm.
		/// </summary>
		public static readonly DocumentType dotm = new DocumentType("dotm", DocumentGroup.Word, null , WordViewer, null , "webdav:webapps:previewtype_word");
		public static readonly DocumentType doc = new DocumentType("doc", DocumentGroup.Word, null , WordViewer, null, "webdav:webapps:previewtype_word");
		public static readonly DocumentType dot = new DocumentType("dot", DocumentGroup.Word, null , WordViewer, null, "webdav:webapps:previewtype_word");
		/// <summary>
		/// rtf and odt carry no URL templates at all, only tokens.
		/// </summary>
		public static readonly DocumentType rtf = new DocumentType("rtf", DocumentGroup.Word, null, null, null, "webdav");
		public static readonly DocumentType odt = new DocumentType("odt", DocumentGroup.Word, null, null, null, "previewtype_word");

		//
		// PowerPoint
		//

		public static readonly DocumentType pptx = new DocumentType("pptx", DocumentGroup.PowerPoint, CreateNewDocument, PptViewer, PptEditor, "webdav:webapps:editwebapps:previewtype_ppt");
		/// <summary>
		/// Has view and edit templates but no create template. The older PowerPoint formats below
		/// keep only the viewer.
		/// </summary>
		public static readonly DocumentType ppsx = new DocumentType("ppsx", DocumentGroup.PowerPoint, null, PptViewer, PptEditor, "webdav:webapps:previewtype_ppt");
		public static readonly DocumentType pptm = new DocumentType("pptm", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:webapps:previewtype_ppt");
		public static readonly DocumentType potx = new DocumentType("potx", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:webapps:previewtype_ppt");
		public static readonly DocumentType potm = new DocumentType("potm", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:webapps:previewtype_ppt");
		public static readonly DocumentType ppt = new DocumentType("ppt", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:webapps:previewtype_ppt");
		public static readonly DocumentType pot = new DocumentType("pot", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:webapps:previewtype_ppt");
		public static readonly DocumentType pps = new DocumentType("pps", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:previewtype_ppt:webapps");
		public static readonly DocumentType ppsm = new DocumentType("ppsm", DocumentGroup.PowerPoint, null, PptViewer, null, "webdav:previewtype_ppt");
		/// <summary>
		/// ppa and odp have no templates. Their token lists hold a single entry.
		/// </summary>
		public static readonly DocumentType ppa = new DocumentType("ppa", DocumentGroup.PowerPoint, null, null, null, "webdav");
		public static readonly DocumentType odp = new DocumentType("odp", DocumentGroup.PowerPoint, null, null, null, "previewtype_ppt");

		//
		// Excel
		//

		public static readonly DocumentType xlsx = new DocumentType("xlsx", DocumentGroup.Excel, ExcelCreator, ExcelViewer, ExcelEditor, "webdav:webapps:editwebapps:script:previewtype_excel");
		/// <summary>
		/// xlsx and xlsm are the only Excel entries with all three templates, and their create
		/// template is ExcelCreator rather than CreateNewDocument. Most Excel tokens include
		/// script.
		/// </summary>
		public static readonly DocumentType xlsm = new DocumentType("xlsm", DocumentGroup.Excel, ExcelCreator, ExcelViewer, ExcelEditor, "webdav:webapps:editwebapps:script:previewtype_excel");
		/// <summary>
		/// xls is viewable but not creatable or editable through a template. The remaining Excel
		/// entries carry no templates.
		/// </summary>
		public static readonly DocumentType xls = new DocumentType("xls", DocumentGroup.Excel, null, ExcelViewer, null, "webdav:script");
		public static readonly DocumentType xlm = new DocumentType("xlm", DocumentGroup.Excel, null, null, null, "previewtype_excel");
		public static readonly DocumentType xlsb = new DocumentType("xlsb", DocumentGroup.Excel, null, null, null, "webdav:script:previewtype_excel");
		public static readonly DocumentType xltx = new DocumentType("xltx", DocumentGroup.Excel, null, null, null, "webdav:webapps:script:previewtype_excel");
		public static readonly DocumentType xltm = new DocumentType("xltm", DocumentGroup.Excel, null, null, null, "webdav:script");
		public static readonly DocumentType xlt = new DocumentType("xlt", DocumentGroup.Excel, null, null, null, "webdav:script");
		public static readonly DocumentType xlam = new DocumentType("xlam", DocumentGroup.Excel, null, null, null, "webdav:script");
		public static readonly DocumentType xla = new DocumentType("xla", DocumentGroup.Excel, null, null, null, "webdav:script");
		public static readonly DocumentType xsn = new DocumentType("xsn", DocumentGroup.Excel, null, null, null, "webdav");

		//
		// Visio
		//

		public static readonly DocumentType vsd = new DocumentType("vsd", DocumentGroup.Visio, null, null, null, "webdav:webapps:previewtype_word");
		public static readonly DocumentType vsdx = new DocumentType("vsdx", DocumentGroup.Visio, null, null, null, "webdav:webapps:editwebapps:previewtype_word");
		/// <summary>
		/// Every Visio entry, vsd and vsdx included, has all three templates null.
		/// </summary>
		public static readonly DocumentType vss = new DocumentType("vss", DocumentGroup.Visio, null, null, null, "webdav");
		public static readonly DocumentType vssx = new DocumentType("vssx", DocumentGroup.Visio, null, null, null, "webdav");
		public static readonly DocumentType vst = new DocumentType("vst", DocumentGroup.Visio, null, null, null, "webdav");
		public static readonly DocumentType vstx = new DocumentType("vstx", DocumentGroup.Visio, null, null, null, "webdav");
		public static readonly DocumentType vdx = new DocumentType("vdx", DocumentGroup.Visio, null, null, null, "webdav");
		public static readonly DocumentType vsx = new DocumentType("vsx", DocumentGroup.Visio, null, null, null, "webdav");
		public static readonly DocumentType vtx = new DocumentType("vtx", DocumentGroup.Visio, null, null, null, "webdav");

		//
		// OneNote
		//

		public static readonly DocumentType one = new DocumentType("one", DocumentGroup.OneNote, CreateNewDocument, OneNoteViewer, OneNoteEditor, "webdav:webapps:editwebapps");
		/// <summary>
		/// Has a create template but no view or edit template, unlike one.
		/// </summary>
		public static readonly DocumentType onepkg = new DocumentType("onepkg", DocumentGroup.OneNote, CreateNewDocument, null, null, "webdav:webapps:editwebapps");

		//
		// Images
		//

		public static readonly DocumentType png = new DocumentType("png", DocumentGroup.Image, null, null, null, "previewtype_image");
		/// <summary>
		/// Images and media carry only a preview token and no templates.
		/// </summary>
		public static readonly DocumentType bmp = new DocumentType("bmp", DocumentGroup.Image, null, null, null, "previewtype_image");
		public static readonly DocumentType jpg = new DocumentType("jpg", DocumentGroup.Image, null, null, null, "previewtype_image");
		public static readonly DocumentType jpeg = new DocumentType("jpeg", DocumentGroup.Image, null, null, null, "previewtype_image");
		public static readonly DocumentType gif = new DocumentType("gif", DocumentGroup.Image, null, null, null, "previewtype_image");

		//
		// Media
		//

		public static readonly DocumentType mp3 = new DocumentType("mp3", DocumentGroup.Media, null, null, null, "previewtype_media");
		public static readonly DocumentType mp4 = new DocumentType("mp4", DocumentGroup.Media, null, null, null, "previewtype_media");
		public static readonly DocumentType wmv = new DocumentType("wmv", DocumentGroup.Media, null, null, null, "previewtype_media");

		//
		// Mail
		//

		public static readonly DocumentType msg = new DocumentType("msg", DocumentGroup.Mail, null, null, null, "previewtype_mail:noedit");
		/// <summary>
		/// msg and eml carry noedit, oft does not, and eml uses the browser token instead of
		/// webdav.
		/// </summary>
		public static readonly DocumentType oft = new DocumentType("oft", DocumentGroup.Mail, null, null, null, "webdav");
		public static readonly DocumentType eml = new DocumentType("eml", DocumentGroup.Mail, null, null, null, "browser:noedit");

		//
		// Others
		//

		public static readonly DocumentType loop = new DocumentType("loop", DocumentGroup.NoGroup, null, null, null, "browser:previewtype_url");
		/// <summary>
		/// loop and fluid share the same browser and URL-preview tokens under NoGroup.
		/// </summary>
		public static readonly DocumentType fluid = new DocumentType("fluid", DocumentGroup.NoGroup, null, null, null, "browser:previewtype_url");
		/// <summary>
		/// pdf is the only entry in DocumentGroup.PDF.
		/// </summary>
		public static readonly DocumentType pdf = new DocumentType("pdf", DocumentGroup.PDF, null, null, null, "webdav:previewtype_pdf");
		public static readonly DocumentType txt = new DocumentType("txt", DocumentGroup.NoGroup, null, null, null, "previewtype_url");
		public static readonly DocumentType mpp = new DocumentType("mpp", DocumentGroup.Project, null, null, null, "webdav");
		public static readonly DocumentType thmx = new DocumentType("thmx", DocumentGroup.NoGroup, null, null, null, "webdav");
		public static readonly DocumentType pub = new DocumentType("pub", DocumentGroup.NoGroup, null, null, null, "webdav");
		public static readonly DocumentType aspx = new DocumentType("aspx", DocumentGroup.NoGroup, null, null, null, "browser");
		public static readonly DocumentType xml = new DocumentType("xml", DocumentGroup.NoGroup, null, null, null, "browser");
		/// <summary>
		/// Returned by fromExtension for null or empty input. It sits in DocumentGroup.Other, while
		/// unknown sits in NoGroup, which keeps the two cases distinguishable by group as well as
		/// by instance.
		/// </summary>
		public static readonly DocumentType no_extension = new DocumentType("===no_extension===", DocumentGroup.Other, null, null, null, string.Empty);
		/// <summary>
		/// Returned by fromExtension when FromString finds no match. It has no templates and an
		/// empty ShellExecuters.
		/// </summary>
		public static readonly DocumentType unknown = new DocumentType("===unknown===", DocumentGroup.NoGroup, null, null, null, string.Empty);

	}

}
