// Stand-in for Microsoft Word (see Word.cs): the plain text file format in which the stand-in's SaveAs writes a
// document and Documents.Open reads it back. It is not Word's .doc format. UTF-8, one item a line, fields separated
// by tabs, text escaped (\\ \t \n \r):
//   WORD-STAND-IN 1
//   MARGINS <left pt> <right pt>
//   STORY HEADER | STORY MAIN           the blocks that follow belong to that story
//   PARA <alignment>                    a paragraph, followed by its runs
//   RUN <size> <bold> <text>
//   BREAK                               a page break
//   PICTURE <alignment> <file>          a picture reference
//   TABLE <rows> <columns> <row alignment> <outside border> <inside border> <autofit>, followed by rows x columns
//   CELL <size> <bold> <alignment> <text>  lines, row by row
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal static class WordFile
    {
        private const string Magic = "WORD-STAND-IN 1";

        internal static void Write(DocumentClass doc, string path)
        {
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                sw.WriteLine(Magic);
                // Only the left and right margins are stored; Word's saved file also keeps the top
                // and bottom margins, the page size and the rest of the page setup, which this
                // format drops.
                sw.WriteLine("MARGINS\t" + Num(doc.LeftMargin) + "\t" + Num(doc.RightMargin));
                WriteStory(sw, "HEADER", doc.Header);
                WriteStory(sw, "MAIN", doc.Main);
            }
        }

        private static void WriteStory(StreamWriter sw, string name, Story story)
        {
            sw.WriteLine("STORY\t" + name);
            foreach (object block in story.Blocks)
            {
                if (block is ParagraphBlock)
                {
                    ParagraphBlock p = (ParagraphBlock)block;
                    sw.WriteLine("PARA\t" + (int)p.Alignment);
                    foreach (Run r in p.Runs)
                    {
                        // A run keeps only its size, bold flag and text, while Word's saved file
                        // also keeps its font name, italics and other character formatting.
                        sw.WriteLine("RUN\t" + Num(r.Size) + "\t" + r.Bold + "\t" + Escape(r.Text));
                    }
                }
                else if (block is BreakBlock)
                {
                    sw.WriteLine("BREAK");
                }
                else if (block is PictureBlock)
                {
                    PictureBlock pic = (PictureBlock)block;
                    sw.WriteLine("PICTURE\t" + (int)pic.Alignment + "\t" + Escape(pic.FileName));
                }
                else
                {
                    Table t = (Table)block;
                    sw.WriteLine("TABLE\t" + t.RowCount + "\t" + t.ColumnCount + "\t" + (int)t.RowAlignment + "\t" + (int)t.Outside +
                                 "\t" + (int)t.Inside + "\t" + (t.AllowAutoFit ? 1 : 0));
                    foreach (Cell c in t.Cells)
                    {
                        sw.WriteLine("CELL\t" + Num(c.Size) + "\t" + c.Bold + "\t" + (int)c.Alignment + "\t" + Escape(c.Text));
                    }
                }
            }
        }

        internal static void Read(DocumentClass doc, string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            // Only files written by Write are accepted; a real .doc or .docx, which Word's
            // Documents.Open reads, is rejected here with an IOException.
            if (lines.Length == 0 || lines[0] != Magic)
            {
                throw new IOException("Not a document of the Word stand-in: " + path);
            }
            Story story = null;
            ParagraphBlock para = null;
            Table table = null;
            int cell = 0;
            for (int i = 1; i < lines.Length; i++)
            {
                string[] f = lines[i].Split('\t');
                switch (f[0])
                {
                    case "MARGINS":
                        doc.LeftMargin = ParseNum(f[1]);
                        doc.RightMargin = ParseNum(f[2]);
                        break;
                    case "STORY":
                        story = f[1] == "HEADER" ? doc.Header : doc.Main;
                        story.Blocks.Clear();
                        break;
                    case "PARA":
                        para = new ParagraphBlock();
                        para.Alignment = (WdParagraphAlignment)int.Parse(f[1]);
                        story.Blocks.Add(para);
                        break;
                    case "RUN":
                        Run run = new Run();
                        run.Size = ParseNum(f[1]);
                        run.Bold = int.Parse(f[2]);
                        run.Text = Unescape(f[3]);
                        para.Runs.Add(run);
                        break;
                    case "BREAK":
                        story.Blocks.Add(new BreakBlock());
                        break;
                    case "PICTURE":
                        PictureBlock pic = new PictureBlock();
                        pic.Alignment = (WdParagraphAlignment)int.Parse(f[1]);
                        pic.FileName = Unescape(f[2]);
                        story.Blocks.Add(pic);
                        break;
                    case "TABLE":
                        table = new Table(story, int.Parse(f[1]), int.Parse(f[2]));
                        table.RowAlignment = (WdRowAlignment)int.Parse(f[3]);
                        table.Outside = (WdLineStyle)int.Parse(f[4]);
                        table.Inside = (WdLineStyle)int.Parse(f[5]);
                        table.AllowAutoFit = f[6] == "1";
                        story.Blocks.Add(table);
                        cell = 0;
                        break;
                    case "CELL":
                        Cell c = table.Cells[cell++];
                        c.Size = ParseNum(f[1]);
                        c.Bold = int.Parse(f[2]);
                        c.Alignment = (WdParagraphAlignment)int.Parse(f[3]);
                        c.Text = Unescape(f[4]);
                        break;
                    default:
                        throw new IOException("Unknown line " + (i + 1) + " in " + path);
                }
            }
            foreach (Story s in new Story[] { doc.Header, doc.Main })
            {
                if (s.Blocks.Count == 0 || !(s.Blocks[s.Blocks.Count - 1] is ParagraphBlock))
                {
                    s.Blocks.Add(new ParagraphBlock());
                }
                s.Caret = s.Blocks.Count - 1;
            }
        }

        private static string Num(float v)
        {
            return v.ToString("R", CultureInfo.InvariantCulture);
        }

        private static float ParseNum(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
