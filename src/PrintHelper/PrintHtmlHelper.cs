/*
 * Builds printable documents from HTML template files. A caller creates an HtmlDocument with
 * OpenWorkbook and loads a template into it with GetDoc. It then replaces placeholders with the
 * SetTemplate methods, SetTableTR and SetCellCross, and takes UTF-8 bytes, a PDF, or a temp file
 * from ReleaseWord. Each replacement uses String.Replace on the document's Text, so every matching
 * occurrence changes. The nameplate helpers run this chain for signed documents, filling signer
 * and certificate fields before conversion to PDF.
 */
using System;
using System.IO;
using System.Net;
using SelectPdf;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Configuration.Print;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.BLL.Common.PrintHelper
{
    /// <summary>
    /// Fills HTML print templates by replacing "{NAME}" placeholders and renders the result to PDF.
    /// CustomTemplateSubDir is a static field that concurrent callers share; DownloadFileName is
    /// kept apart for each call flow, so each caller reads the file it released.
    /// </summary>
    public class PrintHtmlHelper
    {
        private static readonly System.Threading.AsyncLocal<string> downloadFileName = new System.Threading.AsyncLocal<string>();
        public static string DownloadFileName { get { return downloadFileName.Value; } set { downloadFileName.Value = value; } }

        public static string CustomTemplateSubDir;

        /// <summary>
        /// Read once from configuration when the type is first used; GetDoc resolves every template
        /// path under it.
        /// </summary>
        public static string TemplateFolder = ConfigurationManagerHelper.GetValueConfigByKey("DefaultPathTemplatesPrint");
        public const string BlankDirectory = "Бланки";

        public const string TemplatesDirectory = "templates";

        public const string CustomSubDirectory = "custom";

        public const string NewLine = "<br/>";
        public const string Enter = "\n";

        private const string cssLink = "<link rel='stylesheet' href='app/css/Tinymce/tinymce-content-css.css' type='text/css' media='all' />";

        public static object OpenWorkbook()
        {
            return new HtmlDocument();
        }

        public static object OpenWorkbook(string text)
        {
            return new HtmlDocument(text);
        }

        public static object GetDoc(string path, ref object hDoc)
        {
            string templateFolderPath = TemplateFolder;
            try
            {
                string templatePath = templateFolderPath + "/" + TemplatesDirectory + "/" + path;
                if (!string.IsNullOrWhiteSpace(CustomTemplateSubDir) && path.Contains(BlankDirectory))
                {
                    string templatesPath = templateFolderPath + "/" + TemplatesDirectory;
                    string fileName = Path.GetFileName(path);
                    if (Directory.Exists(templatesPath + "/" + BlankDirectory + "/" + CustomSubDirectory + "/" + CustomTemplateSubDir) && File.Exists(templatesPath + "/" + BlankDirectory + "/" + CustomSubDirectory + "/" + CustomTemplateSubDir + "/" + fileName))
                    {
                        templatePath = templatesPath + "/" + BlankDirectory + "/" + CustomSubDirectory + "/" + CustomTemplateSubDir + "/" + fileName;
                    }
                }
                ((HtmlDocument)hDoc).Text = System.IO.File.ReadAllText(templatePath);
                return null;
            }
            catch (Exception exc)
            {
                // The message shows the default path even when a custom one was tried; a wrong
                // hDoc type is also wrapped here.
                throw new Exception("Не удалось загрузить шаблон для экспорта " + templateFolderPath + "\\" + TemplatesDirectory + "\\" + path + Environment.NewLine, exc);
            }
        }

        public static void SetTemplate(object oDoc, object hDoc, string fieldName, DateTime? date)
        {
            var doc = hDoc as HtmlDocument;
            fieldName = "{" + fieldName + "}";
            string str;
            // A null date becomes a single space so the placeholder vanishes; otherwise the date
            // prints as dd.MM.yyyy.
            if (date == null)
                str = " ";
            else
                str = string.Format("{0:dd.MM.yyyy}", date);
            doc.Text = doc.Text.Replace(fieldName, str);
        }

        public static void SetTemplate(object oDoc, object hDoc, string fieldName, string text)
        {
            var doc = hDoc as HtmlDocument;
            fieldName = "{" + fieldName + "}";
            if (string.IsNullOrWhiteSpace(text))
            {
                text = " ";
            }
            else
            {
                // Encoding runs first, so only the inserted <br/> tags are markup. CRLF is
                // replaced before bare LF, otherwise each CRLF would leave a stray carriage return
                // before the break.
                text = WebUtility.HtmlEncode(text).Replace(Environment.NewLine, NewLine)
                           .Replace(Enter, NewLine).Trim();
            }
            doc.Text = doc.Text.Replace(fieldName, text);
        }

        public static void SetTemplateAddStartNewLine(object oDoc, object hDoc, string fieldName, string text)
        {
            var doc = hDoc as HtmlDocument;
            fieldName = "{" + fieldName + "}";
            if (string.IsNullOrWhiteSpace(text))
            {
                text = " ";
            }
            else
            {
                // The leading <br/> is prepended outside the encoding, so it stays markup and Trim
                // does not remove it.
                text = (NewLine + WebUtility.HtmlEncode(text)).Replace(Environment.NewLine, NewLine)
                                       .Replace(Enter, NewLine).Trim();
            }
            doc.Text = doc.Text.Replace(fieldName, text);
        }

        public static void SetTableTR(object oDoc, object hDoc, string fieldName, string[,] arrayCellValues, int countRows, int countColumns)
        {
            var doc = hDoc as HtmlDocument;
            fieldName = "{" + fieldName + "}";

            string rows = string.Empty;
            string templateTR;
            // Each cell reuses the first cell found after the placeholder: everything from its
            // "<td" up to its "</td>" becomes a prefix. Each value is HTML-encoded and closed with
            // "</td>". For example, the template cell <td class='c'> and value a give <td
            // class='c'>a</td>.
            if (!string.IsNullOrEmpty(doc.Text) && countRows > 0)
            {
                for (int i = 0; i < countRows; i++)
                {
                    if (GetIndexOfLabel(doc, fieldName) != -1 && countColumns > 0)
                        if ((GetStartTD(doc, fieldName) != -1) && (GetEndTD(doc, fieldName) != -1))
                        {
                            var td = doc.Text.Substring(GetStartTD(doc, fieldName), GetEndTD(doc, fieldName) - GetStartTD(doc, fieldName));
                            for (int j = 0; j < countColumns; j++)
                            {
                                rows += td + (arrayCellValues[i, j] != null ? WebUtility.HtmlEncode(arrayCellValues[i, j]) : string.Empty) + "</td>";
                                if (j != countColumns - 1)
                                    rows += Environment.NewLine;
                            }
                        }
                    // Rows are joined with "</tr><tr>", so generated rows after the first get a
                    // bare <tr> without the template's attributes. For example, 2×2 values a, b,
                    // c, d give <td>a</td>, newline, <td>b</td></tr><tr><td>c</td>, newline,
                    // <td>d</td>.
                    if (i != countRows - 1)
                        rows += "</tr><tr>";
                }
            }
            // The span from the placeholder to the next "</tr>" is replaced by ">" plus the rows,
            // so the placeholder must sit inside the opening tag, as in <tr {ROWS}>. With no rows,
            // the sample cells are removed and an empty row remains. A missing placeholder makes
            // the index -1 and this line throws.
            templateTR = doc.Text.Substring(GetIndexOfLabel(doc, fieldName), doc.Text.IndexOf("</tr>", GetIndexOfLabel(doc, fieldName)) - GetIndexOfLabel(doc, fieldName));
            doc.Text = doc.Text.Replace(templateTR, ">" + Environment.NewLine + rows);
        }

        private static int GetIndexOfLabel(HtmlDocument obj, string label)
        {
            return obj.Text.IndexOf(label);
        }

        private static int GetStartTD(HtmlDocument obj, string label)
        {
            return obj.Text.IndexOf("<td", GetIndexOfLabel(obj, label));
        }

        private static int GetEndTD(HtmlDocument obj, string label)
        {
            return obj.Text.IndexOf("</td>", GetIndexOfLabel(obj, label));
        }

        public static byte[] GetBytesDoc(object hDoc)
        {
            // Encoding.GetBytes writes no byte-order mark.
            return System.Text.Encoding.UTF8.GetBytes(((HtmlDocument)hDoc).Text);
        }

        public static bool IsHtmlContent(string content)
        {
            // Dots are removed before comparing, so ".html" and "HTML" match but ".htm" does not.
            return !string.IsNullOrWhiteSpace(content) && (content.ToLowerInvariant().Replace(".", "").Equals("html"));
        }

        public static byte[] GetByteSavePdf(object word)
        {
            int webPageWidth = 768;
            int webPageHeight = 1024;
            var converter = new HtmlToPdf();
            converter.Options.PdfPageSize = PdfPageSize.A4;
            converter.Options.PdfPageOrientation = PdfPageOrientation.Portrait;
            converter.Options.WebPageWidth = webPageWidth;
            converter.Options.WebPageHeight = webPageHeight;
            converter.Options.MarginTop = 30;
            converter.Options.MarginLeft = 30;
            converter.Options.MarginRight = 30;
            converter.Options.MarginBottom = 30;
            // The stylesheet link is prepended, and its relative href resolves against the
            // application base directory, given as the base URL. The page renders in a 768×1024
            // viewport onto A4 portrait with margins of 30 on each side.
            PdfDocument pdfFile = converter.ConvertHtmlString(cssLink + ((HtmlDocument)word).Text, AppDomain.CurrentDomain.BaseDirectory);
            byte[] btFile = pdfFile.Save();
            pdfFile.Close();
            return btFile;
        }

        public static void SetCellCross(object oDoc, int? tableNumber, int row, int? column)
        {
            var doc = oDoc as HtmlDocument;
            // Only the row number forms the placeholder; for example, row 3 turns {display3} into
            // hide. This method works on oDoc, not on hDoc as the other setters do.
            string templateCrossNotBreak = "{" + string.Format("display{0}", row) + "}";
            doc.Text = doc.Text.Replace(templateCrossNotBreak, "hide");
        }

        /// <summary>
        /// Writes the document to Temp/yyyy/MM/dd under the application directory with a GUID name
        /// and stores the path in DownloadFileName for this call flow.
        /// </summary>
        public static void ReleaseWord(object word)
        {
            string extension = ".html";
            string folderTemp = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "/Temp";
            // The date sub-folders come from local time; CreateDirectory also creates any missing
            // parent folders.
            string folderTempDate = string.Format("{0}/{1:yyyy}/{1:MM}/{1:dd}", folderTemp, DateTime.Now);
            if (!Directory.Exists(folderTempDate))
            {
                Directory.CreateDirectory(folderTempDate);
            }
            string name = folderTempDate + "/html" + Guid.NewGuid().ToString() + extension;
            System.IO.File.WriteAllText(name, ((HtmlDocument)word).Text);
            DownloadFileName = name;
        }

        public static void SetNameplate(object word, SignField signField, Inspector inspector, Object doc = null)
        {
            // word is passed as hDoc, which is the document SetTemplate actually edits.
            SetTemplate(doc, word, "DATE", DateTime.Today);
            SetTemplate(doc, word, "CER", signField.Thumbprint);
            // Surname and given name are cut from the certificate subject: the text after the
            // first "SN=" and after the first "G=", each up to the next comma. For example, "...,
            // SN=X, G=Y Z, ..." gives "X Y Z". A value with no following comma makes Substring
            // throw.
            var tempCerSn = signField.Subject.Remove(0, signField.Subject.IndexOf("SN=") + 3);
            tempCerSn = tempCerSn.Substring(0, tempCerSn.IndexOf(','));
            var tempCerG = signField.Subject.Remove(0, signField.Subject.IndexOf("G=") + 2);
            tempCerG = tempCerG.Substring(0, tempCerG.IndexOf(','));
            SetTemplate(doc, word, "INSPECTOR_CER", string.Format("{0} {1}", tempCerSn, tempCerG));
            SetTemplate(doc, word, "CER_DATE_BEGIN", signField.From);
            SetTemplate(doc, word, "CER_DATE_END", signField.Till);
            SetTemplate(doc, word, "POSITION", inspector.Post);
            SetTemplate(doc, word, "INPECTIONNAME", inspector.InitialsName);
        }

        public static object GetDocumentWithNameplate(byte[] byteDocument, SignField signField, Inspector inspector)
        {
            // Bytes are decoded as UTF-8, matching GetBytesDoc.
            var doc = PrintHtmlHelper.OpenWorkbook(System.Text.Encoding.UTF8.GetString(byteDocument));
            PrintHtmlHelper.SetNameplate(doc, signField, inspector);
            return doc;
        }

        public static object GetDocumentWithNameplate(string documentText, SignField signField, Inspector inspector)
        {
            var doc = PrintHtmlHelper.OpenWorkbook(documentText);
            PrintHtmlHelper.SetNameplate(doc, signField, inspector);
            return doc;
        }

        public static byte[] PrintPDF(byte[] byteDocument, SignField signField, Inspector inspector)
        {
            return PrintHtmlHelper.GetByteSavePdf(GetDocumentWithNameplate(byteDocument, signField, inspector));
        }

        public static byte[] PrintPDF(string documentText, SignField signField, Inspector inspector)
        {
            return PrintHtmlHelper.GetByteSavePdf(GetDocumentWithNameplate(documentText, signField, inspector));
        }
    }
}
