// Stand-in for Microsoft Word (the Microsoft.Office.Interop.Word types), which is a host program and is not rebuilt.
// It is not Word and not its interop assembly: a plain in-process document with only the types and members that
// WordReportBuilder (004_MELROTOR/src/MELROTOR/ReportTools.cs) and ProjectReportBuilder.OutPutPDFReport call,
// written from those callers. It keeps what is typed (paragraphs with font size, bold and alignment, tables with
// their cells, page breaks, the page header, picture references); SaveAs writes the document in a plain text
// format that Documents.Open reads back (WordFile.cs); ExportAsFixedFormat writes a PDF holding the text
// (WordPdf.cs). No Word process is started, so killing "winword" processes finds none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Imitates the Word interop types with an in-memory model. Documents holds the open
    /// DocumentClass objects, and the last one opened is active. Each document has a main story and
    /// a header story, each a list of blocks with a caret. Selection, Range, Paragraphs, Tables and
    /// InlineShapes are short-lived views that edit a story's blocks and caret. View.SeekView
    /// chooses which story the selection edits.
    /// </summary>
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3 }
    public enum WdSeekView { wdSeekMainDocument = 0, wdSeekPrimaryHeader = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1 }
    public enum WdBreakType { wdPageBreak = 7 }
    public enum WdUnits { wdLine = 5, wdCell = 12 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdDefaultTableBehavior { wdWord8TableBehavior = 0 }
    public enum WdAutoFitBehavior { wdAutoFitContent = 1 }
    public enum WdRowAlignment { wdAlignRowLeft = 0, wdAlignRowCenter = 1 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1 }
    public enum WdSaveFormat { wdFormatDocument = 0 }
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0 }

    public interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        Selection Selection { get; }
        Window ActiveWindow { get; }
        Application Application { get; }
        float CentimetersToPoints(float centimeters);
        void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
        void Quit(object saveChanges, object originalFormat, object routeDocument);
    }

    public interface Application : _Application
    {
    }

    /// <summary>The application: its open documents; Selection and ActiveWindow are those of the last one opened.</summary>
    public class ApplicationClass : Application
    {
        private readonly Documents documents = new Documents();

        public bool Visible { get; set; }

        public Documents Documents
        {
            get { return documents; }
        }

        public Selection Selection
        {
            get { return documents.Active.Selection; }
        }

        public Window ActiveWindow
        {
            get { return documents.Active.Window; }
        }

        public Application Application
        {
            get { return this; }
        }

        public float CentimetersToPoints(float centimeters)
        {
            return centimeters * 72f / 2.54f;
        }

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
            // The three arguments are ignored. In Word, saveChanges can save or prompt; in this
            // stub, Quit only drops the documents.
            Quit(saveChanges, originalFormat, routeDocument);
        }

        /// <summary>Closes every open document without saving.</summary>
        public void Quit(object saveChanges, object originalFormat, object routeDocument)
        {
            documents.OpenList.Clear();
        }
    }

    public class Documents
    {
        internal readonly List<DocumentClass> OpenList = new List<DocumentClass>();

        internal DocumentClass Active
        {
            get
            {
                if (OpenList.Count == 0)
                {
                    throw new InvalidOperationException("This command is not available because no document is open.");
                }
                return OpenList[OpenList.Count - 1];
            }
        }

        /// <summary>A new empty document (one empty paragraph), which becomes the active one.</summary>
        public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
        {
            // Template, newTemplate, documentType and visible are ignored, so the new document
            // always starts empty. Word would base it on the given template.
            DocumentClass doc = new DocumentClass(this);
            OpenList.Add(doc);
            return doc;
        }

        /// <summary>Opens a file that SaveAs wrote; it becomes the active document.</summary>
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible,
            ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            DocumentClass doc = new DocumentClass(this);
            // Only the plain format that SaveAs writes can be read. Word would open .doc and .docx
            // files and convert other formats. The other arguments, such as readOnly and
            // passwords, are ignored.
            WordFile.Read(doc, (string)fileName);
            OpenList.Add(doc);
            return doc;
        }
    }

    public interface _Document
    {
        Paragraphs Paragraphs { get; }
        Tables Tables { get; }
        void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument);
        void Close(object saveChanges, object originalFormat, object routeDocument);
        void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
            ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter, ref object encoding,
            ref object insertLineBreaks, ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks);
        void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
            WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
            bool includeDocProps, bool keepIRM, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
            bool bitmapMissingFonts, bool useISO19005_1, ref object fixedFormatExtClassPtr);
    }

    public interface Document : _Document
    {
    }

    /// <summary>A document: the main text and the page header, each a story of blocks, and the page margins.</summary>
    internal class DocumentClass : Document
    {
        private readonly Documents owner;
        internal readonly Story Main;
        internal readonly Story Header;
        /// <summary>The story the selection works in (the header while the view shows it).</summary>
        internal Story Active;
        internal readonly Selection Selection;
        internal readonly Window Window;
        /// <summary>Page margins in points (Word's default 3.17 cm).</summary>
        internal float LeftMargin = 90;
        internal float RightMargin = 90;

        internal DocumentClass(Documents owner)
        {
            this.owner = owner;
            Main = new Story(this);
            Header = new Story(this);
            Active = Main;
            Selection = new Selection(this);
            Window = new Window(this);
        }

        public Paragraphs Paragraphs
        {
            get { return new Paragraphs(Main); }
        }

        public Tables Tables
        {
            get { return new Tables(Main, Main.AllTables()); }
        }

        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
            Close(saveChanges, originalFormat, routeDocument);
        }

        /// <summary>Closes the document without saving.</summary>
        public void Close(object saveChanges, object originalFormat, object routeDocument)
        {
            owner.OpenList.Remove(this);
        }

        /// <summary>Writes the document to the file in the stand-in's plain format, whatever the format asked.</summary>
        public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
            ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter, ref object encoding,
            ref object insertLineBreaks, ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
        {
            WordFile.Write(this, (string)fileName);
        }

        /// <summary>Writes the whole document as a PDF (the other arguments are not used).</summary>
        public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
            WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
            bool includeDocProps, bool keepIRM, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
            bool bitmapMissingFonts, bool useISO19005_1, ref object fixedFormatExtClassPtr)
        {
            WordPdf.Write(this, outputFileName);
        }
    }

    /// <summary>A run of text typed with one font.</summary>
    internal class Run
    {
        internal string Text;
        internal float Size;
        internal int Bold;
    }

    internal class ParagraphBlock
    {
        internal readonly List<Run> Runs = new List<Run>();
        internal WdParagraphAlignment Alignment;

        internal string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (Run r in Runs)
                {
                    sb.Append(r.Text);
                }
                return sb.ToString();
            }
        }
    }

    internal class BreakBlock
    {
    }

    internal class PictureBlock
    {
        internal string FileName;
        internal WdParagraphAlignment Alignment;
    }

    /// <summary>
    /// The blocks of a story (ParagraphBlock, Table, BreakBlock, PictureBlock; always ending with a paragraph) and
    /// the insertion point: the block it is in and, in a table, the cell.
    /// </summary>
    internal class Story
    {
        internal readonly DocumentClass Doc;
        internal readonly List<object> Blocks = new List<object>();
        internal int Caret;
        internal int CaretCell;
        /// <summary>The caret paragraph is selected as a whole: the next typing replaces its text.</summary>
        internal bool ReplaceOnType;

        internal Story(DocumentClass doc)
        {
            Doc = doc;
            Blocks.Add(new ParagraphBlock());
        }

        internal ParagraphBlock CaretParagraph
        {
            get { return Blocks[Caret] as ParagraphBlock; }
        }

        internal Table CaretTable
        {
            get { return Blocks[Caret] as Table; }
        }

        internal List<Table> AllTables()
        {
            List<Table> tables = new List<Table>();
            foreach (object b in Blocks)
            {
                if (b is Table)
                {
                    tables.Add((Table)b);
                }
            }
            return tables;
        }

        /// <summary>
        /// Puts a block (table, break, picture) at a paragraph: before it when it is empty, else after it and
        /// before a new empty paragraph, where the caret then goes if it was in that paragraph.
        /// </summary>
        internal void InsertAt(ParagraphBlock p, object block)
        {
            int i = Blocks.IndexOf(p);
            if (p.Text.Length == 0)
            {
                Blocks.Insert(i, block);
                if (Caret >= i)
                {
                    Caret++;
                }
            }
            else
            {
                ParagraphBlock next = new ParagraphBlock();
                next.Alignment = p.Alignment;
                Blocks.Insert(i + 1, block);
                Blocks.Insert(i + 2, next);
                Caret = Caret > i ? Caret + 2 : (Caret == i ? i + 2 : Caret);
            }
            ReplaceOnType = false;
        }

        internal ParagraphBlock RequireCaretParagraph()
        {
            if (CaretParagraph == null)
            {
                throw new NotSupportedException("The Word stand-in cannot do this inside a table.");
            }
            return CaretParagraph;
        }
    }

    /// <summary>The insertion point of a document, in the story its window shows.</summary>
    public class Selection
    {
        private readonly DocumentClass doc;
        /// <summary>Font of the next typing (Word's default 11 pt, not bold).</summary>
        private float size = 11;
        private int bold;

        internal Selection(DocumentClass doc)
        {
            this.doc = doc;
        }

        private Story Story
        {
            get { return doc.Active; }
        }

        public PageSetup PageSetup
        {
            get { return new PageSetup(doc); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(Story); }
        }

        public Font Font
        {
            // Setting this font changes only the text typed next. This holds even while a
            // paragraph is selected whole by Range.Select. Word would reformat the selected text
            // at once.
            get { return new Font(() => size, v => size = v, () => bold, v => bold = v); }
        }

        /// <summary>The cell the caret is in, else its paragraph.</summary>
        public Range Range
        {
            get
            {
                Table t = Story.CaretTable;
                return t != null ? new Range(Story, t.Cells[Story.CaretCell]) : new Range(Story, Story.CaretParagraph);
            }
        }

        /// <summary>The table the caret is in (none outside tables).</summary>
        public Tables Tables
        {
            get
            {
                List<Table> list = new List<Table>();
                if (Story.CaretTable != null)
                {
                    list.Add(Story.CaretTable);
                }
                return new Tables(Story, list);
            }
        }

        public InlineShapes InlineShapes
        {
            get { return new InlineShapes(Story); }
        }

        /// <summary>Adds the text at the end of the caret's paragraph or cell.</summary>
        public void InsertAfter(string text)
        {
            Append(text, false);
        }

        public void TypeText(string text)
        {
            Append(text, true);
        }

        private void Append(string text, bool replace)
        {
            Table t = Story.CaretTable;
            if (t != null)
            {
                // In a cell, the typed text takes on the cell's own Size and Bold, not the
                // selection's font. Word applies the selection's font to typed text.
                t.Cells[Story.CaretCell].Text += text;
                return;
            }
            ParagraphBlock p = Story.CaretParagraph;
            if (replace && Story.ReplaceOnType)
            {
                p.Runs.Clear();
                Story.ReplaceOnType = false;
            }
            Run run = new Run();
            run.Text = text;
            run.Size = size;
            run.Bold = bold;
            p.Runs.Add(run);
        }

        /// <summary>Ends the caret's paragraph and starts a new one (a new line in a cell).</summary>
        public void TypeParagraph()
        {
            Table t = Story.CaretTable;
            if (t != null)
            {
                t.Cells[Story.CaretCell].Text += "\n";
                return;
            }
            ParagraphBlock p = Story.CaretParagraph;
            if (Story.ReplaceOnType)
            {
                p.Runs.Clear();
                Story.ReplaceOnType = false;
            }
            ParagraphBlock next = new ParagraphBlock();
            next.Alignment = p.Alignment;
            Story.Blocks.Insert(Story.Caret + 1, next);
            Story.Caret++;
        }

        /// <summary>Inserts a page break at the caret (any break type).</summary>
        public void InsertBreak(ref object type)
        {
            Story.InsertAt(Story.RequireCaretParagraph(), new BreakBlock());
        }

        /// <summary>
        /// Moves the caret count lines down (table rows, or paragraphs and tables outside one); returns the lines
        /// moved. The stand-in keeps no extended selection, so wdExtend moves like wdMove.
        /// </summary>
        public int MoveDown(ref object unit, ref object count, ref object extend)
        {
            return Move(unit, count);
        }

        /// <summary>Moves the caret count cells forward in its table (wdCell) or count lines down (wdLine).</summary>
        public int Move(object unit, object count)
        {
            int n = Convert.ToInt32(count);
            WdUnits u = (WdUnits)Convert.ToInt32(unit);
            int moved = 0;
            Story.ReplaceOnType = false;
            if (u == WdUnits.wdCell)
            {
                Table t = Story.CaretTable;
                while (t != null && moved < n && Story.CaretCell + 1 < t.Cells.Length)
                {
                    Story.CaretCell++;
                    moved++;
                }
                return moved;
            }
            if (u != WdUnits.wdLine)
            {
                // Word also moves by characters, words, paragraphs and other units. This stub
                // throws for anything but wdCell and wdLine.
                throw new NotSupportedException("The Word stand-in moves by cells and lines only.");
            }
            // A wdLine step moves a whole paragraph or a table row, skipping breaks and pictures.
            // Word moves by displayed lines, so a wrapped paragraph would take several steps
            // there.
            while (moved < n)
            {
                Table t = Story.CaretTable;
                if (t != null && Story.CaretCell + t.ColumnCount < t.Cells.Length)
                {
                    Story.CaretCell += t.ColumnCount;
                }
                else
                {
                    int next = Story.Caret + 1;
                    while (next < Story.Blocks.Count && !(Story.Blocks[next] is ParagraphBlock) && !(Story.Blocks[next] is Table))
                    {
                        next++;
                    }
                    if (next >= Story.Blocks.Count)
                    {
                        break;
                    }
                    Story.Caret = next;
                    Story.CaretCell = 0;
                }
                moved++;
            }
            return moved;
        }
    }

    public class PageSetup
    {
        private readonly DocumentClass doc;

        internal PageSetup(DocumentClass doc)
        {
            this.doc = doc;
        }

        public float LeftMargin
        {
            get { return doc.LeftMargin; }
            set { doc.LeftMargin = value; }
        }

        public float RightMargin
        {
            get { return doc.RightMargin; }
            set { doc.RightMargin = value; }
        }
    }

    /// <summary>Alignment of the caret's paragraph (or cell).</summary>
    public class ParagraphFormat
    {
        private readonly Story story;

        internal ParagraphFormat(Story story)
        {
            this.story = story;
        }

        public WdParagraphAlignment Alignment
        {
            get
            {
                Table t = story.CaretTable;
                return t != null ? t.Cells[story.CaretCell].Alignment : story.CaretParagraph.Alignment;
            }
            set
            {
                Table t = story.CaretTable;
                if (t != null)
                {
                    t.Cells[story.CaretCell].Alignment = value;
                }
                else
                {
                    story.CaretParagraph.Alignment = value;
                }
            }
        }
    }

    public class Font
    {
        private readonly Func<float> getSize;
        private readonly Action<float> setSize;
        private readonly Func<int> getBold;
        private readonly Action<int> setBold;

        internal Font(Func<float> getSize, Action<float> setSize, Func<int> getBold, Action<int> setBold)
        {
            this.getSize = getSize;
            this.setSize = setSize;
            this.getBold = getBold;
            this.setBold = setBold;
        }

        public float Size
        {
            get { return getSize(); }
            set { setSize(value); }
        }

        public int Bold
        {
            get { return getBold(); }
            set { setBold(value); }
        }
    }

    public class Window
    {
        private readonly View view;
        private readonly Pane pane;

        internal Window(DocumentClass doc)
        {
            view = new View(doc);
            pane = new Pane(doc);
        }

        public View View
        {
            get { return view; }
        }

        public Pane ActivePane
        {
            get { return pane; }
        }
    }

    /// <summary>The view: SeekView chooses the story the selection works in (main text or page header).</summary>
    public class View
    {
        private readonly DocumentClass doc;

        internal View(DocumentClass doc)
        {
            this.doc = doc;
            Type = WdViewType.wdPrintView;
        }

        public WdViewType Type { get; set; }

        public WdSeekView SeekView
        {
            get { return doc.Active == doc.Header ? WdSeekView.wdSeekPrimaryHeader : WdSeekView.wdSeekMainDocument; }
            set { doc.Active = value == WdSeekView.wdSeekPrimaryHeader ? doc.Header : doc.Main; }
        }
    }

    public class Pane
    {
        private readonly DocumentClass doc;

        internal Pane(DocumentClass doc)
        {
            this.doc = doc;
        }

        public Selection Selection
        {
            get { return doc.Selection; }
        }
    }

    /// <summary>The range of a paragraph, a table cell or a whole table.</summary>
    public class Range
    {
        private readonly Story story;
        private readonly object target;

        internal Range(Story story, object target)
        {
            this.story = story;
            this.target = target;
        }

        internal object Target
        {
            get { return target; }
        }

        internal Story Story
        {
            get { return story; }
        }

        private IEnumerable<Cell> Cells
        {
            get { return target is Table ? (IEnumerable<Cell>)((Table)target).Cells : new Cell[] { (Cell)target }; }
        }

        public string Text
        {
            get
            {
                if (target is ParagraphBlock)
                {
                    // Word ends a paragraph's range text with its paragraph mark "\r". This stub
                    // returns the text without it.
                    return ((ParagraphBlock)target).Text;
                }
                List<string> texts = new List<string>();
                foreach (Cell c in Cells)
                {
                    texts.Add(c.Text);
                }
                // Word marks the end of a cell with "\r\a" characters. This stub returns bare cell
                // texts, joined with tabs for a whole table.
                return string.Join("\t", texts.ToArray());
            }
            set
            {
                if (target is ParagraphBlock)
                {
                    ParagraphBlock p = (ParagraphBlock)target;
                    Run run = new Run();
                    run.Text = value;
                    run.Size = p.Runs.Count > 0 ? p.Runs[0].Size : 11;
                    run.Bold = p.Runs.Count > 0 ? p.Runs[0].Bold : 0;
                    p.Runs.Clear();
                    p.Runs.Add(run);
                }
                else if (target is Cell)
                {
                    ((Cell)target).Text = value;
                }
                else
                {
                    // Word would replace the whole table with the text. This stub throws instead.
                    throw new NotSupportedException("The Word stand-in sets the text of paragraphs and cells only.");
                }
            }
        }

        public int Bold
        {
            get { return Font.Bold; }
            set { Font.Bold = value; }
        }

        public Font Font
        {
            get
            {
                if (target is ParagraphBlock)
                {
                    ParagraphBlock p = (ParagraphBlock)target;
                    // For a paragraph with runs of mixed size or boldness, Word reports
                    // wdUndefined (9999999). This stub reports the first run's size, and bold only
                    // when every run is bold. An empty paragraph reports 11 pt and not bold.
                    return new Font(
                        () => p.Runs.Count > 0 ? p.Runs[0].Size : 11,
                        v => { foreach (Run r in p.Runs) r.Size = v; },
                        () => p.Runs.TrueForAll(r => r.Bold != 0) && p.Runs.Count > 0 ? 1 : 0,
                        v => { foreach (Run r in p.Runs) r.Bold = v; });
                }
                return new Font(
                    () => { foreach (Cell c in Cells) return c.Size; return 11; },
                    v => { foreach (Cell c in Cells) c.Size = v; },
                    () => { foreach (Cell c in Cells) if (c.Bold == 0) return 0; return 1; },
                    v => { foreach (Cell c in Cells) c.Bold = v; });
            }
        }

        /// <summary>Moves the selection here: a paragraph is selected whole (typing replaces it), a cell or table gets the caret.</summary>
        public void Select()
        {
            story.Doc.Active = story;
            if (target is ParagraphBlock)
            {
                story.Caret = story.Blocks.IndexOf(target);
                story.CaretCell = 0;
                story.ReplaceOnType = true;
            }
            else if (target is Table)
            {
                ((Table)target).Select();
            }
            else
            {
                Cell c = (Cell)target;
                story.Caret = story.Blocks.IndexOf(c.Table);
                story.CaretCell = Array.IndexOf(c.Table.Cells, c);
                story.ReplaceOnType = false;
            }
        }
    }

    public class Paragraphs
    {
        private readonly Story story;

        internal Paragraphs(Story story)
        {
            this.story = story;
        }

        public Paragraph Last
        {
            get { return new Paragraph(story, (ParagraphBlock)story.Blocks[story.Blocks.Count - 1]); }
        }
    }

    public class Paragraph
    {
        private readonly Story story;
        private readonly ParagraphBlock block;

        internal Paragraph(Story story, ParagraphBlock block)
        {
            this.story = story;
            this.block = block;
        }

        public Range Range
        {
            get { return new Range(story, block); }
        }
    }

    public class InlineShapes
    {
        private readonly Story story;

        internal InlineShapes(Story story)
        {
            this.story = story;
        }

        /// <summary>Inserts a reference to the picture file at the caret, with the caret paragraph's alignment.</summary>
        public object AddPicture(string fileName, ref object linkToFile, ref object saveWithDocument, ref object range)
        {
            // A missing file gives a FileNotFoundException here, where Word raises a COM error.
            // The stub stores only the full path, not the picture's content.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("The picture file was not found.", fileName);
            }
            // The range, linkToFile and saveWithDocument arguments are ignored, and the picture
            // always goes at the caret. Word would insert it at the given range and also allows a
            // table cell. This stub throws inside a table.
            ParagraphBlock p = story.RequireCaretParagraph();
            PictureBlock picture = new PictureBlock();
            picture.FileName = Path.GetFullPath(fileName);
            picture.Alignment = p.Alignment;
            story.InsertAt(p, picture);
            return picture;
        }
    }

    public class Tables
    {
        private readonly Story story;
        private readonly List<Table> list;

        internal Tables(Story story, List<Table> list)
        {
            this.story = story;
            this.list = list;
        }

        /// <summary>1-based.</summary>
        public Table this[int index]
        {
            get
            {
                if (index < 1 || index > list.Count)
                {
                    throw new ArgumentOutOfRangeException("index", "The requested member of the collection does not exist.");
                }
                return list[index - 1];
            }
        }

        /// <summary>Adds an empty table at the range's paragraph (single borders with wdWord8TableBehavior).</summary>
        public Table Add(Range range, int numRows, int numColumns, ref object defaultTableBehavior, ref object autoFitBehavior)
        {
            ParagraphBlock p = range.Target as ParagraphBlock;
            if (p == null)
            {
                throw new NotSupportedException("The Word stand-in adds tables at a paragraph only.");
            }
            // autoFitBehavior is ignored. Word would also accept a range that is not a whole
            // paragraph, which this stub refuses.
            Table table = new Table(range.Story, numRows, numColumns);
            if (defaultTableBehavior is WdDefaultTableBehavior && (WdDefaultTableBehavior)defaultTableBehavior == WdDefaultTableBehavior.wdWord8TableBehavior)
            {
                table.Outside = WdLineStyle.wdLineStyleSingle;
                table.Inside = WdLineStyle.wdLineStyleSingle;
            }
            range.Story.InsertAt(p, table);
            return table;
        }
    }

    public class Table
    {
        internal readonly Story Story;
        internal readonly int RowCount;
        internal readonly int ColumnCount;
        /// <summary>Row by row.</summary>
        internal readonly Cell[] Cells;
        internal WdRowAlignment RowAlignment;
        internal WdLineStyle Outside;
        internal WdLineStyle Inside;

        internal Table(Story story, int rows, int columns)
        {
            if (rows < 1 || columns < 1)
            {
                throw new ArgumentOutOfRangeException("rows", "A table needs at least one row and one column.");
            }
            Story = story;
            RowCount = rows;
            ColumnCount = columns;
            Cells = new Cell[rows * columns];
            for (int i = 0; i < Cells.Length; i++)
            {
                Cells[i] = new Cell(this);
            }
        }

        public Rows Rows
        {
            get { return new Rows(this); }
        }

        public Borders Borders
        {
            get { return new Borders(this); }
        }

        public Range Range
        {
            get { return new Range(Story, this); }
        }

        public bool AllowAutoFit { get; set; }

        /// <summary>1-based row and column.</summary>
        public Cell Cell(int row, int column)
        {
            if (row < 1 || row > RowCount || column < 1 || column > ColumnCount)
            {
                throw new ArgumentOutOfRangeException("row", "The requested member of the collection does not exist.");
            }
            return Cells[(row - 1) * ColumnCount + column - 1];
        }

        /// <summary>Puts the caret in the first cell.</summary>
        public void Select()
        {
            // Word selects the whole table here. This stub only puts the caret in the first cell,
            // so typing goes into that cell.
            Story.Doc.Active = Story;
            Story.Caret = Story.Blocks.IndexOf(this);
            Story.CaretCell = 0;
            Story.ReplaceOnType = false;
        }
    }

    public class Rows
    {
        private readonly Table table;

        internal Rows(Table table)
        {
            this.table = table;
        }

        public WdRowAlignment Alignment
        {
            get { return table.RowAlignment; }
            set { table.RowAlignment = value; }
        }
    }

    public class Borders
    {
        private readonly Table table;

        internal Borders(Table table)
        {
            this.table = table;
        }

        public WdLineStyle OutsideLineStyle
        {
            get { return table.Outside; }
            set { table.Outside = value; }
        }

        public WdLineStyle InsideLineStyle
        {
            get { return table.Inside; }
            set { table.Inside = value; }
        }
    }

    public class Cell
    {
        internal readonly Table Table;
        internal string Text = "";
        internal float Size = 11;
        internal int Bold;
        internal WdParagraphAlignment Alignment;

        internal Cell(Table table)
        {
            Table = table;
        }

        public Range Range
        {
            get { return new Range(Table.Story, this); }
        }
    }
}
