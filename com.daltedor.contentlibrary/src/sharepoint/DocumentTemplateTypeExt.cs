/*
 * Maps new-document app names to DocumentTemplateType values and supplies, for each template type,
 * a localized display name, an icon key and a file extension. parseAppName turns the app-name
 * string into a type, and getName, getIcon and getFileExtension are extension methods on that
 * parsed value. getIcon builds on getFileExtension. Unknown names and types fall through to
 * Invalid or to an empty string rather than throwing.
 */
namespace com.daltedor.contentlibrary.sharepoint
{
    static class DocumentTemplateTypeExt
    {
        /// <summary>
        /// A null or unknown name reaches the default branch and yields Invalid, since a C# string
        /// switch sends null to default. isExcelForms is cleared first, so it is false on every
        /// path but one.
        /// </summary>
        public static DocumentTemplateType parseAppName(string sppName, out bool isExcelForms )
        {
            isExcelForms = false;
            switch (sppName)
            {
                case "NewDOC":
                    {
                        return DocumentTemplateType.Word;
                    }
                case "NewXSL":
                    {
                        return DocumentTemplateType.Excel;
                    }
                case "NewPPT":
                    {
                        return DocumentTemplateType.PowerPoint;
                    }
                case "NewONE":
                    {
                        return DocumentTemplateType.OneNote;
                    }
                // NewXSLSurvey and NewXSLForms both yield ExcelForms. Only NewXSLForms sets
                // isExcelForms, which is the only way callers can tell the two apart.
                case "NewXSLSurvey":
                    {
                        return DocumentTemplateType.ExcelForms;
                    }
                case "NewXSLForms":
                    {   
                        isExcelForms = true;
                        return DocumentTemplateType.ExcelForms;
                    }
                case "NewVSDX":
                    {
                        return DocumentTemplateType.Visio;
                    }
                default:
                    {
                        return DocumentTemplateType.Invalid;
                    }
            }

        }


        /// <summary>
        /// Returns a localized string from the DisplayStrings resources. Invalid and any other
        /// unlisted value give an empty string.
        /// </summary>
        public static string getName(this DocumentTemplateType that)
        {
            switch (that)
            {
                case DocumentTemplateType.Word:
                    {
                        return Properties.DisplayStrings.NewWordDocument;
                    }
                case DocumentTemplateType.Excel:
                    {
                        return Properties.DisplayStrings.NewExcelWorkbook;
                    }
                case DocumentTemplateType.PowerPoint:
                    {
                        return Properties.DisplayStrings.NewPowerpointPresentation;
                    }
                case DocumentTemplateType.OneNote:
                    {
                        return Properties.DisplayStrings.NewOneNoteNotebook;
                    }
                case DocumentTemplateType.ExcelForms:
                    {
                        return Properties.DisplayStrings.NewExcelForm;
                    }
                case DocumentTemplateType.Visio:
                    {
                        return Properties.DisplayStrings.NewVisioDrawing;
                    }
                default:
                    {
                        return string.Empty;
                    }
            }

        }

        /// <summary>
        /// OneNote is special-cased because getFileExtension returns an empty string for it. Every
        /// other type uses its extension as the icon key; for example, Visio gives "vsdx" and
        /// Invalid gives an empty string.
        /// </summary>
        public static string getIcon(this DocumentTemplateType that)
        {
            switch (that)
            {
                case DocumentTemplateType.OneNote:
                    {
                        return "one";
                    }
                default:
                    {
                        return that.getFileExtension();
                    }
            }
        }

        public static string getFileExtension(this DocumentTemplateType that)
        {
            switch (that)
            {
                case DocumentTemplateType.Word:
                    {
                        return "docx";
                    }
                case DocumentTemplateType.Excel:
                    {
                        return "xlsx";
                    }
                case DocumentTemplateType.PowerPoint:
                    {
                        return "pptx";
                    }
                case DocumentTemplateType.OneNote:
                    {
                        return string.Empty;
                    }
                // ExcelForms shares "xlsx" with Excel, so the two cannot be told apart by
                // extension alone.
                case DocumentTemplateType.ExcelForms:
                    {
                        return "xlsx";
                    }
                case DocumentTemplateType.Visio:
                    {
                        return "vsdx";
                    }
                default:
                    {
                        return string.Empty;
                    }
            }

        }

    }
}
