/*
 * Exercises frmMain directly. Each test builds the form, reaches private controls and handlers by
 * reflection, and checks what the handlers write to text boxes, output files, the settings file
 * and Document's static fields. Boxes is the shared message-box catcher: a WinForms timer that,
 * while a handler pumps messages, closes each visible form the keep predicate rejects and records
 * its caption and text. Test parallelization is switched off for the whole assembly because the
 * tests share the settings file, the GeoPath datum file, Document's static fields and the thread
 * cultures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CoordTool;
using QUADATIA.CoordLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CoordTool.Tests
{
    /// <summary>
    /// Closes every open form other than the one under test (message boxes) and records
    /// "caption|text" of each.
    /// </summary>
    sealed class Boxes : IDisposable
    {
        /// <summary>
        /// The "caption|text" of each closed form, in closing order. The text part is empty for a
        /// form that has no msgbox_text field.
        /// </summary>
        public readonly List<string> Seen = new List<string>();
        /// <summary>
        /// A WinForms timer ticks only while its thread pumps messages, for example inside a modal
        /// dialog or DoEvents, so it fires during the handler's own message boxes.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Boxes(Func<Form, bool> keep)
        {
            timer.Tick += (s, e) =>
            {
                // A copy is iterated because closing a form removes it from Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // A form that exists but is not yet visible is left alone until a later tick.
                    if (keep(f) || !f.Visible) continue;
                    // The message text is read from a private msgbox_text field; Text gives the
                    // caption.
                    FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Seen.Add(f.Text + "|" + (msg == null ? "" : msg.GetValue(f)));
                    f.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Stopping the timer ends the capture; Seen stays readable.
        /// </summary>
        public void Dispose() { timer.Dispose(); }
    }

    public class FrmMainTests : IDisposable
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Settings = Path.Combine(Base, "CoordSettings.txt");
        /// <summary>
        /// The datum file named in the settings test. It is deleted in both the constructor and
        /// Dispose, so no test starts with it.
        /// </summary>
        static readonly string Dam = Path.Combine(Base, "GeoPath", "T5.dam");
        /// <summary>
        /// No trailing separator here, so paths are built with Path.Combine.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "coordtool5-" + Guid.NewGuid().ToString("N"));
        readonly CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;
        frmMain form;

        public FrmMainTests()
        {
            Directory.CreateDirectory(dir);
            File.Delete(Settings);
            File.Delete(Dam);
            Document.lang = 1;
            Document.DMSstrIndex1 = Document.DMSstrIndex2 = 3;
            Document.Instance.DatumName = "";
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Close();
            File.Delete(Settings);
            File.Delete(Dam);
            Directory.Delete(dir, true);
            Thread.CurrentThread.CurrentUICulture = ui;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        frmMain Start()
        {
            // The folders are left as frmMain sets them, so T5.dam is looked up under GeoPath
            // beside the test assembly.
            form = new frmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        T Get<T>(string name)
        {
            // Reads a private field of the form by name. A wrong name makes GetField return null,
            // and the GetValue call then throws.
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        List<string> Call(string handler)
        {
            // Keeps only this form, so every message box the handler shows is closed and returned.
            using (Boxes boxes = new Boxes(f => f == form))
            {
                typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                return boxes.Seen;
            }
        }

        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        List<string> Convert(string handler, string input)
        {
            // Writes input to in.txt, points the two path boxes at it and at out.txt, and then
            // runs the handler.
            Get<TextBox>("tbConverFileInputPath").Text = Write("in.txt", input);
            Get<TextBox>("tbConverFileOutputPath").Text = Path.Combine(dir, "out.txt");
            return Call(handler);
        }

        [Fact]
        public void ProgramMainAppliesTheSavedLanguageAndTodaysDate()
        {
            // A language line followed by eleven more lines, the same twelve-line layout the exit
            // test expects back.
            File.WriteAllLines(Settings, new[] { "lang=0", "2", "3", "0", "-1", "", "", "", "", "", "", "" });
            // A wrong year, so the date assertion only holds if Main sets Coord's date.
            Coord.Now_Year = 2000;
            string title = null;
            using (Boxes boxes = new Boxes(f =>
            {
                // frmMain is closed here after its title is recorded, so Main returns; returning
                // true keeps Boxes from closing it a second time.
                if (f is frmMain && f.Visible) { title = f.Text; f.Close(); }
                return f is frmMain;
            }))
            {
                typeof(frmMain).Assembly.GetType("CoordTool.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            Assert.Equal("坐标转换工具", title);
            Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
            // Whatever UI culture Main picks, the number format still uses "." as the decimal
            // separator.
            Assert.Equal(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            Assert.Equal(DateTime.Today, new DateTime(Coord.Now_Year, Coord.Now_Month, Coord.Now_Day));
            // Ellipse.csv beside the program, read as GBK, rows in the default datum's order.
            QUADATIAEllipser[] ell = Document.Instance.myTempPar.pEllipser;
            Assert.Equal(new[] { "北京54", "西安80", "WGS84", "CGCS2000" }, ell.Take(4).Select(e => e.Name));
            // LocalEllips and SouceEllips index into pEllipser. The default local ellipsoid has a
            // = 6378245 m, and the source ellipsoid has 1/f = 298.257223563.
            Assert.Equal(6378245.0, ell[Document.Instance.myDatumPar.LocalEllips].A);
            Assert.Equal(298.257223563, ell[Document.Instance.myDatumPar.SouceEllips].F);
        }

        [Fact]
        public void StartRestoresSettingsAndDatumAndExitSavesThem()
        {
            QUADATIADatumPar dp = new QUADATIADatumPar();
            dp.PPs.Lo = 117 * Math.PI / 180;
            using (StreamWriter sw = new StreamWriter(Dam)) dp.DataTextOut(sw, null, true);
            // The first line is the language and the last is the datum name whose .dam is loaded
            // at start. The lines between set the radio buttons, the angle formats and the
            // point-box values checked below.
            string[] lines = { "lang=1", "1", "2", "3", "4", "-2830150.6998", "4651464.6082", "3310769.6076",
                "30.5N", "114.3333333333E", "12.3400", "T5" };
            File.WriteAllLines(Settings, lines);
            Start();
            Assert.True(Get<RadioButton>("rbXYZ1").Checked);
            Assert.True(Get<RadioButton>("rbBLH2").Checked);
            Assert.Equal(7, Document.DMSstrIndex1);
            Assert.Equal(1, Document.DMSstrIndex2);
            Assert.Equal("114.3333333333E", Get<TextBox>("tbV22").Text);
            // The 117° value comes from T5.dam, which shows the datum named on the last settings
            // line was loaded.
            Assert.Equal(117 * Math.PI / 180, Document.Instance.myDatumPar.PPs.Lo, 12);
            Assert.False(Get<ComboBox>("cbLanguage").Enabled);
            Assert.Equal(2, Get<TabControl>("tabControl1").TabPages.Count);
            Call("ToolStripMenuItemExit_Click");
            Assert.True(form.IsDisposed);
            // Exit writes the settings back line for line, so the file round-trips unchanged.
            Assert.Equal(lines, File.ReadAllLines(Settings));
        }

        [Theory]
        [InlineData(0, 3, "030:30:00.00000N")]
        [InlineData(1, 4, "030:30.00000000N")]
        [InlineData(2, 5, "30.3000000000N")]
        [InlineData(3, 7, "030°30′00.000000″N")]
        [InlineData(4, 1, "30.5N")]
        [InlineData(5, 8, "0.53232542185827")]
        public void AngleListPicksTheFormatOfEachSide(int index, int code, string text)
        {
            Start();
            // 30.5° on both sides. Each list index maps to a format code; for example, index 4
            // gives code 1 and the text "30.5N".
            form.B1 = form.B2 = 30.5 * Math.PI / 180;
            Get<RadioButton>("rbBLH2").Checked = true;
            Get<ComboBox>("cbAngleType1").SelectedIndex = index;
            Get<ComboBox>("cbAngleType2").SelectedIndex = index;
            Assert.Equal(code, Document.DMSstrIndex1);
            Assert.Equal(code, Document.DMSstrIndex2);
            Assert.Equal(text, Get<TextBox>("tbV11").Text);
            Assert.Equal(text, Get<TextBox>("tbV21").Text);
            // Switching the first side to XYZ relabels its first field.
            Get<RadioButton>("rbXYZ1").Checked = true;
            Assert.Equal("X:", Get<Label>("lb11").Text);
        }

        [Theory]
        [InlineData("btConvertFile_Click", "P1,030:30:00.00000,114:20:00.00000,50.0000\nP2,031:00:00.00000,113:40:30.00000,12.5000\n",
            "P1,3375588.9767,531999.7306,50.0000|P2,3431019.6634,468961.0360,12.5000", 2)]
        [InlineData("btConvertFile2_Click", "P1,3375588.9767,531999.7306,50.0000\n",
            "P1,030:30:00.00000N,114:20:00.00000E,50.0000", 1)]
        [InlineData("button1_Click", "$GPRMC,023000.00,A,3030.0000,N,11420.0000,E,0.0,0.0,010120,,,A*00\n$GPGGA,023000.00,3030.0000,N,11420.0000,E,4,12,0.8,50.000,M,-10.0,M,1.0,0000*4F\n",
            "023000.00,0.53232542185827,1.99549311144685,50,3375588.9767,531999.7306,50.0000,4,12", 1)]
        public void FileConversionsWriteEveryPoint(string handler, string input, string output, int count)
        {
            // Default datum: WGS84, no shift, 3-degree Gauss at 114E (reference values from an
            // independent transverse Mercator series on WGS84).
            Start();
            List<string> seen = Convert(handler, input);
            // The only box is the completion notice, with an empty caption and the number of
            // points converted.
            Assert.Equal(new[] { "|Finished. Points converted: " + count }, seen);
            // The lines of out.txt are joined with | for a single comparison. The NMEA case writes
            // one row per fix: time, B and L in radians, height, plane x, y and h, fix quality and
            // satellite count.
            Assert.Equal(output, string.Join("|", File.ReadAllLines(Path.Combine(dir, "out.txt"))));
        }

        [Fact]
        public void BrowsingAnInputProposesTheOutputBesideIt()
        {
            Start();
            string input = Write("pts.txt", "");
            // Ensures the file name is typed only once; on later ticks the dialog is kept while it
            // closes.
            bool typed = false;
            using (Boxes boxes = new Boxes(f =>
            {
                // Mono's file dialog is a form: type the name and press Open, as a user does.
                FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                // A form without an owner field is not the file dialog: frmMain is kept and
                // anything else is closed.
                if (owner == null) return f is frmMain;
                if (typed) return true;
                FileDialog fd = (FileDialog)owner.GetValue(f);
                Func<string, object> part = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd);
                ((ComboBox)part("fileNameComboBox")).Text = input;
                ((Button)part("openSaveButton")).PerformClick();
                typed = true;
                return true;
            }))
            {
                typeof(frmMain).GetMethod("btConverFileInput_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal(input, Get<TextBox>("tbConverFileInputPath").Text);
            // The proposed output is the input path with "_output.txt" appended.
            Assert.Equal(Path.Combine(dir, "pts.txt_output.txt"), Get<TextBox>("tbConverFileOutputPath").Text);
        }

        [Theory]
        [InlineData("rbxyh2", "3375588.9767", "38531999.7306", "50.0000")]
        [InlineData("rbBLH2", "030:30:00.00000N", "114:20:00.00000E", "50.0000")]
        [InlineData("rbXYZ2", "-2266399.9860", "5011743.4330", "3218279.9226")]
        public void PointConversionsGoBothWaysWithAZoneNumber(string target, string v1, string v2, string v3)
        {
            Start();
            QUADATIADatumPar dp = Document.Instance.myDatumPar;
            // Source and local ellipsoids are both set to WGS84, so no ellipsoid change enters the
            // conversion.
            dp.LEAxis = dp.SEAxis = 6378137;
            dp.LEOblate = dp.SEOblate = 298.257223563;
            // bAdd puts the zone number in front of y, as in 38 followed by 531999.7306.
            dp.PPs.bAdd = true;
            form.IsParaset = true;
            Get<ComboBox>("cbAngleType1").SelectedIndex = 0;
            Get<ComboBox>("cbAngleType2").SelectedIndex = 0;
            // target picks the output type; in each case the reverse call must then restore B and
            // L.
            Get<RadioButton>(target).Checked = true;
            Get<TextBox>("tbV11").Text = "030:30:00.00000N";
            Get<TextBox>("tbV12").Text = "114:20:00.00000E";
            Get<TextBox>("tbV13").Text = "50.0000";
            Assert.Empty(Call("btBLH2xyh_Click"));
            Assert.Equal(new[] { v1, v2, v3 }, new[] { "tbV21", "tbV22", "tbV23" }.Select(n => Get<TextBox>(n).Text));
            Get<TextBox>("tbV11").Text = Get<TextBox>("tbV12").Text = "";
            Assert.Empty(Call("xyh2BLH_Click"));
            Assert.Equal("030:30:00.00000N", Get<TextBox>("tbV11").Text);
            Assert.Equal("114:20:00.00000E", Get<TextBox>("tbV12").Text);
        }

        [Fact]
        public void LanguageChoicePromptsForARestartAndIsSaved()
        {
            Start();
            List<string> seen;
            using (Boxes boxes = new Boxes(f => f == form))
            {
                // Choosing a language shows the restart prompt in that language right away.
                Get<ComboBox>("cbLanguage").SelectedIndex = 4;
                seen = boxes.Seen;
            }
            Assert.Equal(new[] { "dikkat|Bu yazılımı yeniden lütfen." }, seen);
            // Closing the form writes the choice as the first settings line.
            form.Close();
            Assert.Equal("lang=4", File.ReadAllLines(Settings)[0]);
        }

        [Theory]
        [InlineData("btConvertFile_Click")]
        [InlineData("btConvertFile2_Click")]
        [InlineData("button1_Click")]
        public void AMissingInputFileIsReported(string handler)
        {
            Start();
            Get<TextBox>("tbConverFileInputPath").Text = Path.Combine(dir, "none.txt");
            Get<TextBox>("tbConverFileOutputPath").Text = Path.Combine(dir, "out.txt");
            Assert.Equal(new[] { "|The file does not exist." }, Call(handler));
            // Nothing is created when the input file is missing.
            Assert.False(File.Exists(Path.Combine(dir, "out.txt")));
        }

        [Theory]
        [InlineData("btConvertFile_Click")]
        [InlineData("btConvertFile2_Click")]
        [InlineData("button1_Click")]
        public void AnEmptyOutputPathIsReported(string handler)
        {
            Start();
            Get<TextBox>("tbConverFileInputPath").Text = Write("in.txt", "P1,3375588.9767,531999.7306,50.0000\n");
            Get<TextBox>("tbConverFileOutputPath").Text = "";
            // Exactly one message is expected, whatever its wording.
            Assert.Single(Call(handler));
        }

        [Theory]
        [InlineData("btConvertFile_Click", "P1,030:30:00.00000,114:20:00.00000,50.0000\nP2,031:00:00.00000\n", 1)]
        [InlineData("btConvertFile2_Click", "P1,3375588.9767,531999.7306\n", 0)]
        [InlineData("button1_Click", "$GPGGA,023000.00,3030.0000,N\n", 0)]
        public void ALineWithTooFewFieldsStopsWithAFormatMessage(string handler, string input, int rowsKept)
        {
            Start();
            Assert.Equal(new[] { "Notice|Incorrect file format." }, Convert(handler, input));
            // out.txt exists even when no row was written. Rows before the bad line are kept: P1
            // in the first case, none in the others.
            Assert.Equal(rowsKept, File.ReadAllLines(Path.Combine(dir, "out.txt")).Length);
        }

        [Theory]
        [InlineData("btBLH2xyh_Click", "tbV13", "|Invalid input.")]
        [InlineData("xyh2BLH_Click", "tbV23", "|Invalid input.")]
        [InlineData("btBLH2xyh_Click", null, "|Please set the coordinate system parameters first.")]
        public void ABadBoxOrNoParametersStopsAPointConversion(string handler, string box, string message)
        {
            Start();
            // A null box leaves every input valid but clears IsParaset, which gives the parameters
            // message.
            form.IsParaset = box != null;
            foreach (string n in new[] { "tbV11", "tbV12", "tbV13", "tbV21", "tbV22", "tbV23" })
                Get<TextBox>(n).Text = n == box ? "12,5x" : "1";
            Assert.Equal(new[] { message }, Call(handler));
        }
    }
}
