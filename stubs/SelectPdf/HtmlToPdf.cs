// Stand-in for the commercial SelectPdf HTML-to-PDF renderer: it renders only the plain text of
// the HTML, one line per block, in Helvetica 10 pt on a single page.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SelectPdf
{
    public enum PdfPageSize
    {
        A4
    }

    public enum PdfPageOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Page settings; sizes and margins are in points. The web page size is kept but not used.
    /// </summary>
    public class HtmlToPdfOptions
    {
        public PdfPageSize PdfPageSize { get; set; }

        public PdfPageOrientation PdfPageOrientation { get; set; }

        public int WebPageWidth { get; set; }

        public int WebPageHeight { get; set; }

        public int MarginTop { get; set; }

        public int MarginLeft { get; set; }

        public int MarginRight { get; set; }

        public int MarginBottom { get; set; }
    }

    public class HtmlToPdf
    {
        private const int FontSize = 10;
        private const int LineHeight = 12;

        public HtmlToPdfOptions Options { get; } = new HtmlToPdfOptions();

        /// <summary>
        /// baseUrl is ignored: no stylesheets or images are loaded.
        /// </summary>
        public PdfDocument ConvertHtmlString(string html, string baseUrl)
        {
            int width = 595;
            int height = 842;
            if (Options.PdfPageOrientation == PdfPageOrientation.Landscape)
            {
                (width, height) = (height, width);
            }
            var content = new StringBuilder();
            int y = height - Options.MarginTop - FontSize;
            foreach (string line in GetTextLines(html))
            {
                if (y < Options.MarginBottom)
                {
                    break;
                }
                string text = line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                content.Append($"BT /F1 {FontSize} Tf {Options.MarginLeft} {y} Td ({text}) Tj ET\n");
                y -= LineHeight;
            }
            return new PdfDocument(width, height, content.ToString());
        }

        /// <summary>
        /// Collapses white space as a browser does, breaks lines at &lt;br&gt;, &lt;/p&gt;, &lt;/tr&gt;
        /// and &lt;/div&gt;, separates table cells by a space, strips the other tags and the contents
        /// of style and script elements, and decodes entities. Blank lines are dropped.
        /// </summary>
        private static List<string> GetTextLines(string html)
        {
            string s = Regex.Replace(html ?? string.Empty, @"<(style|script)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\s+", " ");
            s = Regex.Replace(s, @"<br\s*/?>|</(p|tr|div)\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</t[dh]\s*>", " ", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            var lines = new List<string>();
            foreach (string part in s.Split('\n'))
            {
                string line = Regex.Replace(WebUtility.HtmlDecode(part), @"\s+", " ").Trim();
                if (line.Length > 0)
                {
                    lines.Add(line);
                }
            }
            return lines;
        }
    }
}
