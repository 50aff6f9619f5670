// Stand-in for Microsoft Word (see Word.cs): the PDF that the stand-in's ExportAsFixedFormat writes. A minimal
// PDF 1.4 written by hand: A4 pages, the standard Courier and Courier-Bold fonts (WinAnsi; other characters print
// as '?'), the page header on every page, paragraphs wrapped to the margins, tables with their borders, page
// breaks, and pictures as a line naming the file. Content streams are not compressed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal class WordPdf
    {
        private const float PageWidth = 595.28f;
        private const float PageHeight = 841.89f;
        /// <summary>
        /// The top and bottom margins are fixed at 72 points here, while Word's export takes them
        /// from the document's page setup.
        /// </summary>
        private const float TopMargin = 72;
        private const float BottomMargin = 72;
        private const float CellPadding = 2;

        private readonly DocumentClass doc;
        private readonly List<StringBuilder> pages = new List<StringBuilder>();
        private StringBuilder page;
        private float y;

        private WordPdf(DocumentClass doc)
        {
            this.doc = doc;
        }

        private float Left
        {
            get { return doc.LeftMargin; }
        }

        private float Width
        {
            get { return PageWidth - doc.LeftMargin - doc.RightMargin; }
        }

        internal static void Write(DocumentClass doc, string path)
        {
            WordPdf pdf = new WordPdf(doc);
            pdf.NewPage();
            foreach (object block in doc.Main.Blocks)
            {
                if (block is ParagraphBlock)
                {
                    pdf.Paragraph((ParagraphBlock)block);
                }
                else if (block is BreakBlock)
                {
                    pdf.NewPage();
                }
                else if (block is PictureBlock)
                {
                    PictureBlock pic = (PictureBlock)block;
                    pdf.Lines("[Picture: " + Path.GetFileName(pic.FileName) + "]", 11, 0, pic.Alignment);
                }
                else
                {
                    pdf.Table((Table)block);
                }
            }
            File.WriteAllBytes(path, pdf.Build());
        }

        private void NewPage()
        {
            page = new StringBuilder();
            pages.Add(page);
            // the header's paragraphs in the top margin
            float hy = PageHeight - 36;
            foreach (object block in doc.Header.Blocks)
            {
                ParagraphBlock p = block as ParagraphBlock;
                if (p != null && p.Text.Length > 0)
                {
                    float size = FontSize(p);
                    foreach (string line in Wrap(p.Text, Width, size))
                    {
                        hy -= size * 1.2f;
                        Text(line, AlignedX(line, size, Left, Width, p.Alignment == WdParagraphAlignment.wdAlignParagraphCenter), hy, size, Bold(p));
                    }
                }
            }
            y = PageHeight - TopMargin;
        }

        private static float FontSize(ParagraphBlock p)
        {
            float size = 0;
            foreach (Run r in p.Runs)
            {
                size = Math.Max(size, r.Size);
            }
            return size > 0 ? size : 11;
        }

        /// <summary>
        /// The whole paragraph is printed in its largest run size and with the first run's bold
        /// flag, whereas Word sets each run in its own size and weight.
        /// </summary>
        private static int Bold(ParagraphBlock p)
        {
            return p.Runs.Count > 0 ? p.Runs[0].Bold : 0;
        }

        private void Paragraph(ParagraphBlock p)
        {
            Lines(p.Text, FontSize(p), Bold(p), p.Alignment);
        }

        private void Lines(string text, float size, int bold, WdParagraphAlignment alignment)
        {
            foreach (string line in Wrap(text, Width, size))
            {
                float h = size * 1.2f;
                if (y - h < BottomMargin)
                {
                    NewPage();
                }
                y -= h;
                Text(line, AlignedX(line, size, Left, Width, alignment == WdParagraphAlignment.wdAlignParagraphCenter), y + size * 0.25f, size, bold);
            }
        }

        private void Table(Table t)
        {
            // column widths from the longest line of each column, shrunk to the page width if needed
            float[] widths = new float[t.ColumnCount];
            for (int i = 0; i < t.Cells.Length; i++)
            {
                Cell c = t.Cells[i];
                foreach (string line in c.Text.Split('\n'))
                {
                    widths[i % t.ColumnCount] = Math.Max(widths[i % t.ColumnCount], line.Length * CharWidth(c.Size) + 2 * CellPadding);
                }
            }
            float total = 0;
            for (int k = 0; k < widths.Length; k++)
            {
                widths[k] = Math.Max(widths[k], 2 * CellPadding + 4);
                total += widths[k];
            }
            if (total > Width)
            {
                for (int k = 0; k < widths.Length; k++)
                {
                    widths[k] *= Width / total;
                }
                total = Width;
            }
            float x0 = Left + (t.RowAlignment == WdRowAlignment.wdAlignRowCenter ? (Width - total) / 2 : 0);

            for (int row = 0; row < t.RowCount; row++)
            {
                List<string>[] lines = new List<string>[t.ColumnCount];
                float rowHeight = 0;
                for (int col = 0; col < t.ColumnCount; col++)
                {
                    Cell c = t.Cells[row * t.ColumnCount + col];
                    lines[col] = Wrap(c.Text, widths[col] - 2 * CellPadding, c.Size);
                    rowHeight = Math.Max(rowHeight, lines[col].Count * c.Size * 1.2f + 2 * CellPadding);
                }
                // A row that does not fit on the page moves whole to a new page and is never
                // split, whereas Word by default lets a table row break across pages.
                if (y - rowHeight < BottomMargin)
                {
                    NewPage();
                }
                float x = x0;
                for (int col = 0; col < t.ColumnCount; col++)
                {
                    Cell c = t.Cells[row * t.ColumnCount + col];
                    float ly = y - CellPadding;
                    foreach (string line in lines[col])
                    {
                        ly -= c.Size * 1.2f;
                        Text(line, AlignedX(line, c.Size, x + CellPadding, widths[col] - 2 * CellPadding,
                            c.Alignment == WdParagraphAlignment.wdAlignParagraphCenter), ly + c.Size * 0.25f, c.Size, c.Bold);
                    }
                    // Every border style other than none is drawn as the same 0.5 point line,
                    // while Word draws the chosen line style.
                    if (t.Inside != WdLineStyle.wdLineStyleNone)
                    {
                        Line(x, y, x, y - rowHeight);
                        Line(x, y - rowHeight, x + widths[col], y - rowHeight);
                        if (row == 0 && t.Outside == WdLineStyle.wdLineStyleNone)
                        {
                            Line(x, y, x + widths[col], y);
                        }
                    }
                    x += widths[col];
                }
                if (t.Outside != WdLineStyle.wdLineStyleNone)
                {
                    Line(x0, y, x0, y - rowHeight);
                    Line(x0 + total, y, x0 + total, y - rowHeight);
                    if (row == 0)
                    {
                        Line(x0, y, x0 + total, y);
                    }
                    if (row == t.RowCount - 1)
                    {
                        Line(x0, y - rowHeight, x0 + total, y - rowHeight);
                    }
                }
                y -= rowHeight;
            }
        }

        private static float CharWidth(float size)
        {
            return 0.6f * size;
        }

        private static float AlignedX(string line, float size, float left, float width, bool center)
        {
            // Only centring moves the text; right-aligned and justified paragraphs print flush
            // left here, unlike in Word.
            return center ? left + Math.Max(0, (width - line.Length * CharWidth(size)) / 2) : left;
        }

        /// <summary>Splits the text at line ends and wraps it at spaces (or anywhere in a long word) to the width.</summary>
        private static List<string> Wrap(string text, float width, float size)
        {
            int max = Math.Max(1, (int)(width / CharWidth(size)));
            List<string> result = new List<string>();
            foreach (string raw in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                string rest = raw.Replace('\t', ' ');
                while (rest.Length > max)
                {
                    int cut = rest.LastIndexOf(' ', max);
                    if (cut <= 0)
                    {
                        cut = max;
                    }
                    result.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart(' ');
                }
                result.Add(rest);
            }
            return result;
        }

        private void Text(string line, float x, float baseline, float size, int bold)
        {
            if (line.Length == 0)
            {
                return;
            }
            page.Append("BT /").Append(bold != 0 ? "F2 " : "F1 ").Append(Num(size)).Append(" Tf 1 0 0 1 ")
                .Append(Num(x)).Append(' ').Append(Num(baseline)).Append(" Tm (");
            foreach (char ch in line)
            {
                if (ch == '(' || ch == ')' || ch == '\\')
                {
                    page.Append('\\').Append(ch);
                }
                else if (ch >= 32 && ch < 127)
                {
                    page.Append(ch);
                }
                else
                {
                    // WinAnsi agrees with Latin-1 from 0xA0 on
                    int code = ch >= 0xA0 && ch <= 0xFF ? ch : '?';
                    page.Append('\\').Append(Convert.ToString(code, 8).PadLeft(3, '0'));
                }
            }
            page.Append(") Tj ET\n");
        }

        private void Line(float x1, float y1, float x2, float y2)
        {
            page.Append(Num(x1)).Append(' ').Append(Num(y1)).Append(" m ").Append(Num(x2)).Append(' ').Append(Num(y2)).Append(" l S\n");
        }

        private static string Num(float v)
        {
            return v.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>Objects: 1 catalog, 2 page tree, 3 and 4 fonts, then each page and its content stream.</summary>
        private byte[] Build()
        {
            MemoryStream ms = new MemoryStream();
            List<long> offsets = new List<long>();
            Action<string> write = s => { byte[] b = Encoding.ASCII.GetBytes(s); ms.Write(b, 0, b.Length); };
            Action<string> obj = s => { offsets.Add(ms.Position); write((offsets.Count) + " 0 obj\n" + s + "\nendobj\n"); };

            write("%PDF-1.4\n");
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                kids.Append(5 + 2 * i).Append(" 0 R ");
            }
            obj("<< /Type /Catalog /Pages 2 0 R >>");
            obj("<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pages.Count + " >>");
            obj("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            obj("<< /Type /Font /Subtype /Type1 /BaseFont /Courier-Bold /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                string content = "0.5 w\n" + pages[i];
                obj("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Num(PageWidth) + " " + Num(PageHeight) +
                    "] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
                obj("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            long xref = ms.Position;
            StringBuilder sb = new StringBuilder();
            sb.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long o in offsets)
            {
                sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            }
            sb.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            write(sb.ToString());
            return ms.ToArray();
        }
    }
}
