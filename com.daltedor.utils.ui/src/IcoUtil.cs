/*
 * Finds embedded PNG images for file types and icons by building a resource name from a size and a
 * name, then opening it through BaseProvider. FileTypeProvider first reduces a filename or
 * extension to one of a fixed set of icon categories with mapFileExtension, so many extensions
 * share one image. IconProvider and InternalIconProvider take the name as given and probe their
 * own size lists for the largest image that exists. Each provider offers the result as a .NET
 * Stream or, through getJavaInputStream, as a java.io.InputStream.
 */
using com.daltedor.settings;
using System;
using System.IO;


namespace com.daltedor.utils.ui {
    public class FileTypeProvider : BaseProvider{
        private const string TopDir = "filetypes";
        /// <summary>
        /// Size list handed to BaseProvider.getImageSize, ordered largest first.
        /// </summary>
        private static readonly int[] Sizes = { 96, 64, 48, 32, 16 };
        /// <summary>
        /// Read as a .NET composite format string with 32 and pdf, this gives
        /// filetypes._32x32.pdf.png; {0} appears twice, so width and height are always equal.
        /// </summary>
        private const string SizeFormat = TopDir + "." + "_{0}x{0}.{1}.png";

        public static int getImageSize(int size) {
            return BaseProvider.getImageSize(Sizes, size);
        }

        /// <summary>
        /// TrimStart drops every leading dot, so .txt and ..txt both become txt; the letter case is
        /// kept.
        /// </summary>
        public static string getFileExtension(string filename) {
            string ext = Utils.GetExtension(filename);
            return ext.TrimStart(new char[] { '.' });
        }

        /// <summary>
        /// Example: an extension of DOCM is trimmed, then lowered inside the mapping, and comes
        /// back as docx; any unlisted extension comes back as genericfile.
        /// </summary>
        public static string getFabricFileExtension(string filename) {
            return mapFileExtension(getFileExtension(filename));
        }

        /// <summary>
        /// The mapping is applied here too, so callers may pass a raw extension such as mp3 and get
        /// the audio image. Passing an already-mapped category is harmless, because every value
        /// mapFileExtension returns maps to itself.
        /// </summary>
        public static Stream getFileExtensionStream(int size, string ext) {
            ext = mapFileExtension(ext);
            return getImageStream(getImageName(SizeFormat, size, ext));
        }

        /// <summary>
        /// Same lookup as getFileExtensionStream, with the resulting stream wrapped for Java
        /// callers.
        /// </summary>
        public static java.io.InputStream getFileExtensionJavaStream(int size, string ext) {
            return getJavaInputStream(getFileExtensionStream(size, ext));
        }

        /// <summary>
        /// Null and any unlisted extension give genericfile. Matching ignores case through
        /// ToLowerInvariant. The compiler rejects duplicate case labels, so each extension can sit
        /// in only one group; to move one, remove it from its old group first.
        /// </summary>
        private static string mapFileExtension(string ext) {
            if (ext == null) return "genericfile";
            switch (ext.ToLowerInvariant()) {
                // These names return ext itself rather than the lowered copy, so ListItemIcon100
                // comes back with its original casing.
                case "listitemicon100":
                case "listitemicon103":
                case "listitemicon104":
                case "listitemicon105":
                case "listitemicon107":
                case "listitemicon1100":
                case "listitemicon171":
                    return ext;

                // The older database extension mdb shares the accdb image; MDB matches too because
                // of the lowering above.
                case "mdb":
                case "accdb":
                    return "accdb";

                // Each group also lists its own category name (archive here, audio and code
                // below), which is what makes an already-mapped value map to itself.
                case "7z":
                case "ace":
                case "arc":
                case "arj":
                case "dmg":
                case "gz":
                case "iso":
                case "lzh":
                case "pkg":
                case "rar":
                case "sit":
                case "tgz":
                case "tar":
                case "z":
                case "archive":
                    return "archive";
                // Example: Track.FLAC yields FLAC, which lowers to flac and lands in this group as
                // audio.
                case "aif":
                case "aiff":
                case "aac":
                case "amr":
                case "au":
                case "awb":
                case "dct":
                case "dss":
                case "dvf":
                case "flac":
                case "gsm":
                case "m4a":
                case "m4p":
                case "mid":
                case "mmf":
                case "mp3":
                case "ogg":
                case "oga":
                case "ra":
                case "rm":
                case "wav":
                case "wma":
                case "wv":
                case "audio":
                    return "audio";
                case "channelfolder":
                    return "channelfolder";
                // Source code, scripts, build files, configuration and markup dialects share the
                // code image. Labels with symbols, such as c++, h++ and bash_login, must match the
                // lowered extension exactly.
                case "abap":
                case "ada":
                case "adp":
                case "ahk":
                case "as":
                case "as3":
                case "asc":
                case "ascx":
                case "asm":
                case "asp":
                case "awk":
                case "bash":
                case "bash_login":
                case "bash_logout":
                case "bash_profile":
                case "bashrc":
                case "bat":
                case "bib":
                case "bsh":
                case "build":
                case "builder":
                case "c":
                case "c++":
                case "capfile":
                case "cc":
                case "cfc":
                case "cfm":
                case "cfml":
                case "cl":
                case "clj":
                case "cls":
                case "cmake":
                case "cmd":
                case "coffee":
                case "config":
                case "cpp":
                case "cpt":
                case "cpy":
                case "cs":
                case "cshtml":
                case "cson":
                case "csproj":
                case "css":
                case "ctp":
                case "cxx":
                case "d":
                case "ddl":
                case "di":
                case "disco":
                case "dml":
                case "dtd":
                case "dtml":
                case "el":
                case "emakefile":
                case "erb":
                case "erl":
                case "f":
                case "f90":
                case "f95":
                case "fs":
                case "fsi":
                case "fsscript":
                case "fsx":
                case "gemfile":
                case "gemspec":
                case "gitconfig":
                case "go":
                case "groovy":
                case "gvy":
                case "hcp":
                case "h":
                case "h++":
                case "haml":
                case "handlebars":
                case "hbs":
                case "hh":
                case "hpp":
                case "hrl":
                case "hs":
                case "htc":
                case "hxx":
                case "idl":
                case "iim":
                case "inc":
                case "inf":
                case "ini":
                case "inl":
                case "ipp":
                case "irbrc":
                case "jade":
                case "jav":
                case "java":
                case "js":
                case "json":
                case "jsp":
                case "jsx":
                case "l":
                case "less":
                case "lhs":
                case "lisp":
                case "log":
                case "lst":
                case "ltx":
                case "lua":
                case "m":
                case "mak":
                case "make":
                case "manifest":
                case "master":
                case "md":
                case "markdn":
                case "markdown":
                case "mdown":
                case "mkdn":
                case "ml":
                case "mli":
                case "mll":
                case "mly":
                case "mm":
                case "mud":
                case "nfo":
                case "opml":
                case "osascript":
                // Single-letter extensions such as p, r, s, l, m, d and f all fall into code.
                case "p":
                case "pas":
                case "patch":
                case "php":
                case "php2":
                case "php3":
                case "php4":
                case "php5":
                case "phtml":
                case "pl":
                case "pm":
                case "pod":
                case "pp":
                case "profile":
                case "ps1":
                case "ps1xml":
                case "psd1":
                case "psm1":
                case "pss":
                case "pt":
                case "py":
                case "pyw":
                case "r":
                case "rake":
                case "rb":
                case "rbx":
                case "rc":
                case "rdf":
                case "re":
                case "reg":
                case "rest":
                case "resw":
                case "resx":
                case "rhtml":
                case "rjs":
                case "rprofile":
                case "rpy":
                case "rss":
                case "rst":
                case "ruby":
                case "rxml":
                case "s":
                case "sass":
                case "scala":
                case "scm":
                case "sconscript":
                case "sconstruct":
                case "script":
                case "scss":
                case "sgml":
                case "sh":
                case "shtml":
                case "sml":
                case "svn-base":
                case "swift":
                case "sql":
                case "sty":
                case "tcl":
                case "tex":
                case "textile":
                case "tld":
                case "tli":
                case "tmpl":
                case "tpl":
                case "vb":
                case "vi":
                case "vim":
                case "vmg":
                case "webpart":
                case "wsp":
                case "wsdl":
                case "xhtml":
                case "xoml":
                case "xsd":
                case "xslt":
                case "yaml":
                case "yaws":
                case "yml":
                case "zsh":
                case "code":
                    return "code";
                // csv has its own image instead of joining the spreadsheet group that maps to
                // xlsx.
                case "csv":
                    return "csv";
                case "docset":
                    return "docset";
                // Word files are split in two: doc, docm, docx and docb give docx, while the
                // template forms dot, dotm and dotx give dotx.
                case "doc":
                case "docm":
                case "docx":
                case "docb":
                    return "docx";
                case "dot":
                case "dotm":
                case "dotx":
                    return "dotx";
                // Single messages and whole mailbox stores alike map to email.
                case "eml":
                case "msg":
                case "ost":
                case "pst":
                case "email":
                    return "email";
                // Installers and app packages from several platforms share the exe image.
                case "application":
                case "appref-ms":
                case "apk":
                case "app":
                case "appx":
                case "exe":
                case "ipa":
                case "msi":
                case "xap":
                    return "exe";
                case "folder":
                    return "folder";
                case "ttf":
                case "otf":
                case "woff":
                case "font":
                    return "font";
                case "genericfile":
                    return "genericfile";
                // mht is counted as html.
                case "htm":
                case "html":
                case "mht":
                    return "html";
                // Shortcut and web-link formats map to link.
                case "lnk":
                case "link":
                case "url":
                case "website":
                case "webloc":
                    return "link";
                case "linkedfolder":
                    return "linkedfolder";
                case "listitem":
                    return "listitem";
                case "loop":
                case "fluid":
                    return "loop";
                // 3D and CAD formats go to model, including the single letters t and x, while
                // other single letters went to code above.
                case "3ds":
                case "3mf":
                case "blend":
                case "cool":
                case "dae":
                case "df":
                case "dwfx":
                case "dwg":
                case "dxf":
                case "fbx":
                case "glb":
                case "gltf":
                case "holo":
                case "layout":
                case "max":
                case "mtl":
                case "obj":
                case "off":
                case "ply":
                case "skp":
                case "stp":
                case "stl":
                case "t":
                case "thl":
                case "x":
                case "model":
                    return "model";
                case "mpp":
                    return "mpp";
                case "mpt":
                    return "mpt";
                case "one":
                case "onepkg":
                    return "one";
                case "ms-one-stub":
                case "onetoc":
                case "onetoc2":
                    return "onetoc";
                case "pdf":
                    return "pdf";
                // Camera raw formats join the ordinary raster formats under photo; psd is here,
                // while ai and eps go to vector further down.
                case "arw":
                case "bmp":
                case "cr2":
                case "crw":
                case "dcr":
                case "dds":
                case "dib":
                case "dng":
                case "erf":
                case "gif":
                case "heic":
                case "heif":
                case "ico":
                case "jfi":
                case "jfif":
                case "jif":
                case "jpe":
                case "jpeg":
                case "jpg":
                case "kdc":
                case "mrw":
                case "nef":
                case "orf":
                case "pct":
                case "pict":
                case "png":
                case "pns":
                case "psd":
                case "raw":
                case "tga":
                case "tif":
                case "tiff":
                case "wdp":
                case "photo":
                    return "photo";
                case "photo360":
                    return "photo360";
                case "pot":
                case "potm":
                case "potx":
                    return "potx";
                case "pps":
                case "ppsm":
                case "ppsx":
                    return "ppsx";
                // Presentations from other suites (odp, gslides, key) also map to pptx, while the
                // pot and pps variants keep their own potx and ppsx images.
                case "ppt":
                case "pptm":
                case "pptx":
                case "sldx":
                case "sldm":
                case "odp":
                case "gslides":
                case "key":
                case "presentation":
                    return "pptx";
                case "pub":
                    return "pub";
                case "aspx":
                case "spo":
                    return "spo";
                case "sponews":
                    return "sponews";
                // Word-processor formats outside the Word group, including epub and pages, use the
                // rtf image.
                case "epub":
                case "gdoc":
                case "odt":
                case "rtf":
                case "wri":
                case "pages":
                    return "rtf";
                case "sharedfolder":
                    return "sharedfolder";
                case "sway":
                    return "sway";
                // Binary and system files: jar and class land here rather than under code, as do
                // the add-in formats ppa, ppam, xla, xlam and xll.
                case "bak":
                case "bin":
                case "cab":
                case "cache":
                case "cat":
                case "cer":
                case "class":
                case "dat":
                case "db":
                case "dbg":
                case "dl_":
                case "dll":
                case "ithmb":
                case "jar":
                case "kb":
                case "ldt":
                case "lrprev":
                case "ppa":
                case "ppam":
                case "pdb":
                case "rom":
                case "thm":
                case "thmx":
                case "vsl":
                case "xla":
                case "xlam":
                case "xll":
                case "sysfile":
                    return "sysfile";
                // Plain-text-like names, including diff and readme, give txt.
                case "dif":
                case "diff":
                case "readme":
                case "out":
                case "plist":
                case "properties":
                case "text":
                case "txt":
                    return "txt";
                // Vector and page-layout formats; ps is here, while ps1 went to code and psd to
                // photo.
                case "ai":
                case "dgn":
                case "gdraw":
                case "pd":
                case "emf":
                case "eps":
                case "fig":
                case "indd":
                case "indt":
                case "indb":
                case "ps":
                case "svg":
                case "svgz":
                case "wmf":
                case "oxps":
                case "xps":
                case "xd":
                case "sketch":
                case "vector":
                    return "vector";
                // ts maps to video, not code, because it appears only in this group.
                case "3g2":
                case "3gp":
                case "3gp2":
                case "3gpp":
                case "asf":
                case "avi":
                case "dvr-ms":
                case "flv":
                case "m1v":
                case "m4v":
                case "mkv":
                case "mod":
                case "mov":
                case "mm4p":
                case "mp2":
                case "mp2v":
                case "mp4":
                case "mpa":
                case "mpe":
                case "mpeg":
                case "mpg":
                case "mpv":
                case "mpv2":
                case "mts":
                case "qt":
                case "swf":
                case "ts":
                case "vob":
                case "webm":
                case "wlmp":
                case "wm":
                case "wmv":
                case "wmx":
                case "video":
                    return "video";
                case "video360":
                    return "video360";
                case "vsd":
                case "vsdm":
                case "vsdx":
                case "vdw":
                    return "vsdx";
                case "vss":
                case "vssm":
                case "vssx":
                    return "vssx";
                case "vst":
                case "vstm":
                case "vstx":
                    return "vstx";
                // Spreadsheets from other suites (ods, gsheet, numbers) also map to xlsx; csv
                // stays separate and the xlt variants use xltx.
                case "xls":
                case "xlsb":
                case "xlsm":
                case "xlsx":
                case "ods":
                case "gsheet":
                case "numbers":
                case "spreadsheet":
                    return "xlsx";
                case "xlt":
                case "xltm":
                case "xltx":
                    return "xltx";
                // xaml, xml and xsl share the xml image, while xsd and xslt went to code.
                case "xaml":
                case "xml":
                case "xsl":
                    return "xml";
                case "xsn":
                    return "xsn";
                case "zip":
                    return "zip";
            }
            // Reached by any lowered extension not listed above, such as qwe.
            return "genericfile";
        }
    }

    /// <summary>
    /// Looks up named icons under the icons prefix with no extension mapping; sizes run from 64
    /// down to 14.
    /// </summary>
    public class IconProvider : BaseProvider {
        private const string TopDir = "icons";
        private static readonly int[] Sizes = { 64, 48, 32, 24, 16, 14 };
        private const string SizeFormat = TopDir + "." + "_{0}x{0}.{1}.png";

        /// <summary>
        /// Walks Sizes from largest to smallest, skips any size above the request, and returns the
        /// first size whose resource opens; each non-null probe stream is disposed at once by
        /// using. Example: a request of 40 skips 64 and 48, then tries 32, 24, 16 and 14. If none
        /// opens, including any request below 14, the result is 16 whether or not a 16 image
        /// exists.
        /// </summary>
        public static int getImageSize(int size, string name) {
            foreach (int s in Sizes) {
                if (size < s) continue;
                using (Stream iconstream = getIconStream(s, name)) {
                    if (iconstream != null) return s;
                }
            }
            return 16;
        }

        /// <summary>
        /// resource fills the {1} slot of SizeFormat unchanged, so the caller must pass the exact
        /// icon name, not a file extension.
        /// </summary>
        public static Stream getIconStream(int size, string resource) {
            return getImageStream(getImageName(SizeFormat, size, resource));
        }

        /// <summary>
        /// Same lookup as getIconStream; the parameter named ext is passed on as the resource name.
        /// </summary>
        public static java.io.InputStream getIconJavaStream(int size, string ext) {
            return getJavaInputStream(getIconStream(size, ext));
        }
    }

    /// <summary>
    /// Same probing as IconProvider, but over the internal prefix and without a 14 size.
    /// </summary>
    public class InternalIconProvider : BaseProvider {
        private const string TopDir = "internal";
        private static readonly int[] Sizes = { 64, 48, 32, 24, 16 };
        private const string SizeFormat = TopDir + "." + "_{0}x{0}.{1}.png";

        /// <summary>
        /// Because 14 is absent, a request of 15 skips every size and falls back to 16, whereas
        /// IconProvider would try 14 first.
        /// </summary>
        public static int getImageSize(int size, string name) {
            foreach (int s in Sizes) {
                if (size < s) continue;
                using (Stream iconstream = getIconStream(s, name)) {
                    if (iconstream != null) return s;
                }
            }
            return 16;
        }

        public static Stream getIconStream(int size, string resource) {
            return getImageStream(getImageName(SizeFormat, size, resource));
        }

        public static java.io.InputStream getIconJavaStream(int size, string ext) {
            return getJavaInputStream(getIconStream(size, ext));
        }
    }
}
