// Stand-in for the commercial SelectPdf HTML-to-PDF renderer: writes a one-page PDF whose only
// content is the plain text laid out by HtmlToPdf.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelectPdf
{
    public class PdfDocument
    {
        private readonly int width;
        private readonly int height;
        private readonly string content;

        internal PdfDocument(int width, int height, string content)
        {
            this.width = width;
            this.height = height;
            this.content = content;
        }

        /// <summary>
        /// Writes catalog, pages, page, Helvetica font and an uncompressed content stream, then the
        /// xref table with their byte offsets. The text is written as UTF-8 bytes.
        /// </summary>
        public byte[] Save()
        {
            byte[] stream = Encoding.UTF8.GetBytes(content);
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                $"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {width} {height}] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Length {stream.Length} >>\nstream\n"
            };
            using (var ms = new MemoryStream())
            {
                Write(ms, Ascii("%PDF-1.4\n"));
                Write(ms, new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' });
                var offsets = new List<long>();
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(ms.Position);
                    Write(ms, Ascii($"{i + 1} 0 obj\n{objects[i]}"));
                    if (i == objects.Length - 1)
                    {
                        Write(ms, stream);
                        Write(ms, Ascii("\nendstream"));
                    }
                    Write(ms, Ascii("\nendobj\n"));
                }
                long xref = ms.Position;
                var sb = new StringBuilder();
                sb.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    sb.Append($"{offset:D10} 00000 n \n");
                }
                sb.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
                Write(ms, Ascii(sb.ToString()));
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Nothing to release in this stand-in.
        /// </summary>
        public void Close()
        {
        }

        private static byte[] Ascii(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }

        private static void Write(Stream s, byte[] bytes)
        {
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
