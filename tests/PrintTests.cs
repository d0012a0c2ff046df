/*
 * Exercises the HTML print pipeline of PrintHtmlHelper. A template is written under
 * print/templates, opened into a document object by OpenWorkbook and GetDoc, filled through
 * placeholder calls and released. The result is then read back both as bytes and from the temp
 * file named by DownloadFileName. Template lookup depends on the static CustomTemplateSubDir, and
 * address cleanup depends on Current.RegionCode, so tests that set either restore null in a
 * finally block.
 */
using System;
using System.IO;
using System.Text;
using IS.DaldeNia.BLL.Common.Parsers;
using IS.DaldeNia.BLL.Common.PrintHelper;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.BLL.Common.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Paths are relative to the working directory. Folders are created first because templates
        /// sit in nested subfolders, and an existing file is overwritten so each run starts from
        /// known text.
        /// </summary>
        private static void WriteTemplate(string path, string text)
        {
            path = Path.Combine("print", "templates", path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static string Load(string path)
        {
            object doc = PrintHtmlHelper.OpenWorkbook();
            PrintHtmlHelper.GetDoc(path, ref doc);
            return ((HtmlDocument)doc).Text;
        }

        [Fact]
        public async System.Threading.Tasks.Task TemplateIsFilledAndReleased()
        {
            WriteTemplate("Бланки/Акт.html", "<p>{NAME}</p><p>{DATE}|{NO_DATE}|{EMPTY}</p><p>{NOTE}</p>"
                + "<table><tr class=\"{display1}\"><td>Х</td></tr><tr {ROWS}><td class=\"c\"></td></tr></table>");
            object doc = PrintHtmlHelper.OpenWorkbook();
            PrintHtmlHelper.GetDoc("Бланки/Акт.html", ref doc);

            // The expected text shows the quotes and the ampersand escaped and the newline turned
            // into <br/>.
            PrintHtmlHelper.SetTemplate(null, doc, "NAME", "ООО \"Рога & Копыта\"\nг. Москва");
            PrintHtmlHelper.SetTemplate(null, doc, "DATE", new DateTime(2026, 3, 5));
            // A null date and a blank string each come out as one space, which gives the "| | " in
            // the expected text.
            PrintHtmlHelper.SetTemplate(null, doc, "NO_DATE", (DateTime?)null);
            PrintHtmlHelper.SetTemplate(null, doc, "EMPTY", "  ");
            PrintHtmlHelper.SetTemplateAddStartNewLine(null, doc, "NOTE", "Замечаний нет");
            // Two rows of two cells. The first row fills the tr holding {ROWS}, leaving "<tr >";
            // the second is added as a new tr. Each cell reuses the template's td with class "c",
            // and its value is HTML-escaped.
            PrintHtmlHelper.SetTableTR(null, doc, "ROWS", new[,] { { "Трактор", "МТЗ-82" }, { "Экскаватор", "<ЭО-2621>" } }, 2, 2);
            PrintHtmlHelper.SetCellCross(doc, 1, 1, 1);
            PrintHtmlHelper.ReleaseWord(doc);
            // Another user's print released meanwhile leaves this caller's file name as it was.
            await System.Threading.Tasks.Task.Run(() => PrintHtmlHelper.ReleaseWord(PrintHtmlHelper.OpenWorkbook("другой")));

            string nl = Environment.NewLine;
            string expected = "<p>ООО &quot;Рога &amp; Копыта&quot;<br/>г. Москва</p><p>05.03.2026| | </p><p><br/>Замечаний нет</p>"
                + "<table><tr class=\"hide\"><td>Х</td></tr><tr >" + nl + "<td class=\"c\">Трактор</td>" + nl + "<td class=\"c\">МТЗ-82</td>"
                + "</tr><tr><td class=\"c\">Экскаватор</td>" + nl + "<td class=\"c\">&lt;ЭО-2621&gt;</td></tr></table>";
            Assert.Equal(expected, Encoding.UTF8.GetString(PrintHtmlHelper.GetBytesDoc(doc)));
            string file = PrintHtmlHelper.DownloadFileName;
            var now = DateTime.Now;
            // The released file sits under Temp/yyyy/MM/dd of the base directory; doubled slashes
            // are collapsed before comparing.
            Assert.StartsWith(Path.Combine(AppContext.BaseDirectory, "Temp", now.ToString("yyyy"), now.ToString("MM"), now.ToString("dd")), file.Replace("//", "/"));
            Assert.Equal(expected, File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void RegionsCustomBlankIsPreferredWhenPresent()
        {
            WriteTemplate("Бланки/Свидетельство.html", "общий бланк");
            WriteTemplate("Бланки/custom/50/Свидетельство.html", "бланк Московской области");
            WriteTemplate("Акты/Свидетельство.html", "акт");
            try
            {
                // With "50" the custom copy wins and the Акты template loads its general file;
                // with "77" there is no custom copy, so the general blank is used.
                PrintHtmlHelper.CustomTemplateSubDir = "50";
                Assert.Equal("бланк Московской области", Load("Бланки/Свидетельство.html"));
                Assert.Equal("акт", Load("Акты/Свидетельство.html"));
                PrintHtmlHelper.CustomTemplateSubDir = "77";
                Assert.Equal("общий бланк", Load("Бланки/Свидетельство.html"));
            }
            finally
            {
                PrintHtmlHelper.CustomTemplateSubDir = null;
            }
        }

        [Fact]
        public void MissingTemplateFailsNamingIt()
        {
            // Assert.Throws requires exactly Exception; its message names the file and its inner
            // exception is an IOException.
            var error = Assert.Throws<Exception>(() => Load("Бланки/Нет такого.html"));
            Assert.Contains("Нет такого.html", error.Message);
            Assert.IsAssignableFrom<IOException>(error.InnerException);
        }

        [Fact]
        public void PdfCarriesTheSignatureNameplate()
        {
            // CER takes Thumbprint, INSPECTOR_CER takes the CN part of Subject, and the
            // certificate dates take From and Till as dd.MM.yyyy. POSITION and INPECTIONNAME take
            // Post and InitialsName, and DATE takes today.
            var sign = new SignField
            {
                Thumbprint = "3A9F04C2B1",
                Subject = "CN=Иванов Иван Иванович, SN=Иванов, G=Иван Иванович, C=RU",
                From = new DateTime(2026, 2, 1),
                Till = new DateTime(2027, 2, 1)
            };
            var inspector = new Inspector { Post = "Главный инспектор", InitialsName = "Иванов И. И." };
            string template = "<p>Сертификат {CER}</p><p>Владелец {INSPECTOR_CER}</p><p>с {CER_DATE_BEGIN} по {CER_DATE_END}</p>"
                              + "<p>{POSITION} {INPECTIONNAME}</p><p>Подписано {DATE}</p>";

            byte[] pdf = PrintHtmlHelper.PrintPDF(Encoding.UTF8.GetBytes(template), sign, inspector);

            // The checks look for the filled lines as parenthesized PDF string literals in the
            // UTF-8 text of the file.
            string text = Encoding.UTF8.GetString(pdf);
            Assert.StartsWith("%PDF", text);
            Assert.Contains("(Сертификат 3A9F04C2B1)", text);
            Assert.Contains("(Владелец Иванов Иван Иванович)", text);
            Assert.Contains("(с 01.02.2026 по 01.02.2027)", text);
            Assert.Contains("(Главный инспектор Иванов И. И.)", text);
            Assert.Contains("(Подписано " + DateTime.Today.ToString("dd.MM.yyyy") + ")", text);
        }

        [Fact]
        public void CommasAreRemovedOnRequestOrByTheRegionsSetting()
        {
            const string address = "г. Москва, , ул. Ленина,,д. 1";
            try
            {
                // Empty pieces between commas are dropped, and each remaining comma is followed by
                // one space.
                Assert.Equal("г. Москва, ул. Ленина, д. 1", StringParserAdapter.RemoveCommas(address));
                Current.RegionCode = "50";
                // With false, the cleanup depends on the region: code "50" cleans the address,
                // while code "7" returns it unchanged.
                Assert.Equal("г. Москва, ул. Ленина, д. 1", StringParserAdapter.RemoveCommas(address, false));
                Current.RegionCode = "7";
                Assert.Equal(address, StringParserAdapter.RemoveCommas(address, false));
            }
            finally
            {
                Current.RegionCode = null;
            }
        }

        [Fact]
        public void DistrictIsRemovedFromShortAddressOnly()
        {
            const string address = "140100, Московская обл., Раменский р-н, г. Раменское, , , ул. Ленина, 1, , 5";
            // With true, the "р-н" piece is dropped, the text is upper-cased and the spaces after
            // commas go, while empty pieces stay; with false, the address is returned as given.
            Assert.Equal("140100,МОСКОВСКАЯ ОБЛ.,Г. РАМЕНСКОЕ,,,УЛ. ЛЕНИНА,1,,5", StringParserAdapter.RemoveDistrictFromAddress(address, true));
            Assert.Equal(address, StringParserAdapter.RemoveDistrictFromAddress(address, false));
        }
    }
}
