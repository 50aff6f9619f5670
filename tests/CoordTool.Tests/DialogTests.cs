/*
 * Drives the windows that frmMain opens, using reflection and timers in place of a user. Each test
 * starts a fresh frmMain whose datum, system and project folders point at a temporary folder for
 * that test. It opens a window by invoking a private menu handler, and while that handler pumps
 * messages, a WinForms timer edits the dialog and presses its buttons. Boxes closes every other
 * visible form, so an unexpected message box becomes a non-empty list instead of a stalled test.
 * The constructor resets the settings file, Document's angle formats, its datum name and the
 * thread cultures; Dispose restores the cultures and removes the files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CoordTool;
using QUADATIA.CoordLib;
using Xunit;

namespace CoordTool.Tests
{
    /// <summary>
    /// The windows frmMain opens from its menus: the coordinate-system dialog, the seven-parameter
    /// calculation and the projection window.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// The settings file sits beside the test assembly. Deleting it makes each test start from
        /// the form's defaults.
        /// </summary>
        static readonly string Settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoordSettings.txt");
        /// <summary>
        /// Each instance gets its own folder ending in a separator, because the tests build paths
        /// by plain concatenation such as dir + "T6.dam".
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "coordtool6-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Both cultures are captured when the test is constructed, so Dispose can put back
        /// whatever the runner had.
        /// </summary>
        readonly CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;
        frmMain form;

        public DialogTests()
        {
            Directory.CreateDirectory(dir);
            File.Delete(Settings);
            // Angle format code 3 on both sides; the tests write and expect angles such as
            // "030:30:00.00000N".
            Document.DMSstrIndex1 = Document.DMSstrIndex2 = 3;
            Document.Instance.DatumName = "";
            // English UI and en-US numbers, so message texts and decimal points match the asserted
            // strings.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            // The calculation and projection windows are reached through a static Instance rather
            // than through form, so they are disposed here explicitly.
            frmCalc7.Instance.Dispose();
            frmProjection.Instance.Dispose();
            // A test may already have closed the form; ASavedDamIsReloadedAtTheNextStart closes
            // its first form and leaves form pointing at the second.
            if (form != null && !form.IsDisposed) form.Close();
            File.Delete(Settings);
            // The recursive delete also removes the .dam and common-point files that the tests
            // wrote.
            Directory.Delete(dir, true);
            Thread.CurrentThread.CurrentUICulture = ui;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>
        /// Starts frmMain with its datum folder (GeoPath) in the test folder.
        /// </summary>
        void Start()
        {
            // Cleared before construction, so any datum name seen afterwards comes from what the
            // new form loads; the reload test relies on this.
            Document.Instance.DatumName = "";
            form = new frmMain();
            // All three folders point at the test folder, so .dam files saved by the dialog land
            // where Dispose removes them.
            form.GeoPath = form.SysPath = form.ProjectPath = dir;
            form.Show();
            // Pumps pending messages so the form's load and first-paint handlers run before the
            // test touches any control.
            Application.DoEvents();
        }

        static T Find<T>(Control c, string name) where T : Control
        {
            // Searches all descendants. Indexing [0] throws when no control has that name, which
            // fails the test.
            return (T)c.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Invokes a private frmMain click handler with a null sender, the way a menu click would.
        /// A Boxes object closes every visible form except frmMain and those that keep accepts. An
        /// empty returned list means the handler showed no other window.
        /// </summary>
        List<string> Menu(string handler, Func<Form, bool> keep)
        {
            using (Boxes boxes = new Boxes(f => f == form || keep(f)))
            {
                typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                // Seen is returned after Dispose stops the timer; the list itself stays readable.
                return boxes.Seen;
            }
        }

        /// <summary>
        /// Opens the coordinate-system dialog from its menu, edits it once shown and presses the
        /// button; a dialog still open afterwards is cancelled, so a failing OK cannot hang.
        /// </summary>
        List<string> Dialog(Action<ctlCoord> edit, string button)
        {
            // Counts the ticks on which frmCoord was visible. The first such tick edits the dialog
            // and presses button; any later tick presses btCancel.
            int ticks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The timer starts before the dialog is shown, so ticks before that do nothing.
                if (!frmCoord.Instance.Visible) return;
                if (ticks++ == 0) edit(frmCoord.Instance.ctlCoord);
                // On the first visible tick, ticks has just become 1, so button is pressed. If the
                // dialog is still open on the next tick, ticks is 2 and btCancel is pressed.
                Find<Button>(frmCoord.Instance, ticks == 1 ? button : "btCancel").PerformClick();
            };
            timer.Start();
            // frmCoord is kept out of Boxes so that the timer, not Boxes, closes it. The finally
            // block stops the timer even when the handler throws.
            try { return Menu("btCoordPara_Click", f => f is frmCoord); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Fills in the datum the tests look for: name T6, conversion model 1, DX of -100, and
        /// central meridian 117°E in the format of code 3.
        /// </summary>
        static void SetBursaDX(ctlCoord c)
        {
            Find<ComboBox>(c, "cbDatumName").Text = "T6";
            Find<ComboBox>(c, "cbConvertModel").SelectedIndex = 1;
            Find<TextBox>(c, "tbdx").Text = "-100";
            Find<TextBox>(c, "tbLo").Text = "117:00:00.00000E";
        }

        [Fact]
        public void OkAppliesTheDatumAndSavesItsDam()
        {
            Start();
            Document.Instance.myDatumPar.FPs.T = 0.1234567890123;   // plane model 0: not edited
            Coord.expandmethod = ExpandMethod.expand;   // the .dam write does not set it
            // An empty list means pressing OK raised no message box.
            Assert.Empty(Dialog(SetBursaDX, "btOK"));
            QUADATIADatumPar dp = Document.Instance.myDatumPar;
            // FPs.T must keep the value set before the dialog, down to its last digit, so OK
            // leaves values it did not edit untouched.
            Assert.Equal(new object[] { 1, -100.0, 39, 0.1234567890123 }, new object[] { dp.ConvertModel, dp.SPs.DX, dp.PPs.Add, dp.FPs.T });
            // 117° converted to radians, compared to 12 decimal places.
            Assert.Equal(117 * Math.PI / 180, dp.PPs.Lo, 12);
            Assert.Equal("T6", Document.Instance.DatumName);
            Assert.True(form.IsParaset);
            // OK moves Coord.expandmethod from expand to unknow, which is why the test set expand
            // beforehand.
            Assert.Equal(ExpandMethod.unknow, Coord.expandmethod);
            bool ok = true;
            // Reads the saved file back on its own; ok reports whether the read succeeded.
            QUADATIADatumPar saved = DatumReader.ReadDatumPar(dir + "T6.dam", ref ok, dir);
            Assert.True(ok);
            Assert.Equal(-100.0, saved.SPs.DX);
            Assert.Equal(1, saved.ConvertModel);
        }

        [Fact]
        public void CancelKeepsTheLiveDatum()
        {
            Start();
            QUADATIADatumPar live = Document.Instance.myDatumPar;
            // A second datum with processingmode and helmertformula set to 1, so loading it into
            // the dialog differs from Coord's values of 0.
            QUADATIADatumPar other = new QUADATIADatumPar();
            other.processingmode = 1; other.helmertformula = 1;
            using (StreamWriter sw = new StreamWriter(dir + "Other.dam")) other.DataTextOut(sw, null, true);
            Coord.processingmode = 0; Coord.helmertformula = 0;
            // Inside the dialog, the test loads Other.dam, makes the same edits that OK saves in
            // the first test, and then cancels.
            Assert.Empty(Dialog(c => { Assert.True(c.LoadDatum(dir + "Other.dam")); SetBursaDX(c); }, "btCancel"));
            // After Cancel, Coord's two values are still 0 even though the loaded file held 1.
            Assert.Equal(new[] { 0, 0 }, new[] { Coord.processingmode, Coord.helmertformula });
            // Cancel keeps the very same object, not just equal values.
            Assert.Same(live, Document.Instance.myDatumPar);
            Assert.Equal(0, live.ConvertModel);
            Assert.Equal(0.0, live.SPs.DX);
            Assert.False(form.IsParaset);
            Assert.False(File.Exists(dir + "T6.dam"));
        }

        [Fact]
        public void ASavedDamIsReloadedAtTheNextStart()
        {
            Start();
            // OK saves T6.dam. The form is then closed, and a fresh QUADATIADatumPar wipes the
            // live values, so the assertions can only pass if the second Start reloads T6.
            Dialog(SetBursaDX, "btOK");
            form.Close();
            Document.Instance.myDatumPar = new QUADATIADatumPar();
            Start();
            Assert.Equal("T6", Document.Instance.DatumName);
            Assert.Equal(-100.0, Document.Instance.myDatumPar.SPs.DX);
            Assert.Equal(117 * Math.PI / 180, Document.Instance.myDatumPar.PPs.Lo, 12);
        }

        [Fact]
        public void SevenParametersAreRecoveredFromPointsMadeWithThem()
        {
            Start();
            // A fresh default datum is the calculation's starting point; only bAdd is changed so
            // it matches the file.
            Document.Instance.myDatumPar = new QUADATIADatumPar();
            Document.Instance.myDatumPar.PPs.bAdd = true;   // the file's y carries the zone number
            // known holds the seven parameters used to generate the points. The fit must recover
            // them to 2 decimals for the shifts and to 3 for the rotations and scale.
            QUADATIADatumPar known = new QUADATIADatumPar();
            known.PPs.bAdd = true;
            known.ConvertModel = 1;
            known.SPs.DX = -120.5; known.SPs.DY = 65.25; known.SPs.DZ = 30.75;
            known.SPs.sWX = 1.5; known.SPs.sWY = -2.25; known.SPs.sWZ = 3.0; known.SPs.K = 4.5;
            List<string> lines = new List<string>();
            for (int i = 0; i < 6; i++)
            {
                // Six points on a grid of three latitudes and two longitudes; for example, i = 4
                // gives B = 30.4°, L = 113.5 + 0.8 = 114.3° and H = 50 + 40 = 90 m.
                double B = (30 + 0.4 * (i % 3)) * Math.PI / 180, L = (113.5 + 0.8 * (i / 3)) * Math.PI / 180, H = 50 + 10 * i;
                double x = 0, y = 0, h = 0;
                Coord.BLHtoxyh(known, new QUADATIATempPar(), B, L, H, ref x, ref y, ref h);
                // Each line holds the name, then B and L written by RadianStrOut with format 3,
                // then H, then the plane x, y and h in round-trip form.
                lines.Add("P" + i + "," + Coord.RadianStrOut(3, B, true) + "," + Coord.RadianStrOut(3, L, false) + ","
                    + H + "," + x.ToString("R") + "," + y.ToString("R") + "," + h.ToString("R"));
            }
            File.WriteAllLines(dir + "common.txt", lines);
            form.IsParaset = true;
            Assert.Empty(Menu("btCal7_Click", f => f is frmCalc7));
            frmCalc7 calc = frmCalc7.Instance;
            Assert.True(calc.Visible);
            Assert.True(calc.ReadFile(dir + "common.txt"));
            // Calculate fits the parameters, and Apply copies them into Document's live datum,
            // which is what the assertions then read.
            Find<Button>(calc, "btCalculate").PerformClick();
            Find<Button>(calc, "btApply").PerformClick();
            QUADATIASevenPar sp = Document.Instance.myDatumPar.SPs;
            Assert.Equal(1, Document.Instance.myDatumPar.ConvertModel);
            Assert.Equal(new[] { -120.5, 65.25, 30.75 }, new[] { Math.Round(sp.DX, 2), Math.Round(sp.DY, 2), Math.Round(sp.DZ, 2) });
            Assert.Equal(new[] { 1.5, -2.25, 3.0, 4.5 }, new[] { Math.Round(sp.sWX, 3), Math.Round(sp.sWY, 3), Math.Round(sp.sWZ, 3), Math.Round(sp.K, 3) });
            // The full-precision DX also appears in the result text.
            Assert.Contains(sp.DX.ToString(), Find<TextBox>(calc, "tbResult").Text);
        }

        [Theory]
        [InlineData("P1,030:30:00.00000N,114:20:00.00000E,50,3375588.9,531999.7,50\nP2,030:40:00.00000N,114:20:00.00000E,50,3394070.1,531990.2,50\n",
            true, "Notice|At least three common points are needed.")]
        [InlineData("P1,030:30:00.00000N,114:20:00.00000E,50,3375588.9,531999.7,50\n\nP2,030:40:00.00000N,114:20:00.00000E,50,3394070.1,53199x,50\n",
            false, "Notice|Incorrect file format. (3)")]
        public void TooFewPointsOrAnUnreadableLineGiveAMessage(string text, bool read, string message)
        {
            Start();
            form.IsParaset = true;
            Menu("btCal7_Click", f => f is frmCalc7);
            File.WriteAllText(dir + "common.txt", text);
            // A new Boxes keeps both windows and captures only the message boxes raised by
            // ReadFile and Calculate.
            using (Boxes boxes = new Boxes(f => f is frmMain || f is frmCalc7))
            {
                // Two well-formed points are read but refused by Calculate. The second text has a
                // blank line, and its third line has a non-numeric y, so ReadFile itself fails.
                Assert.Equal(read, frmCalc7.Instance.ReadFile(dir + "common.txt"));
                if (read) Assert.False(frmCalc7.Instance.Calculate());
                Assert.Equal(new[] { message }, boxes.Seen);
            }
            // Neither failure enables Apply.
            Assert.False(Find<Button>(frmCalc7.Instance, "btApply").Enabled);
        }

        [Fact]
        public void ProjectionWindowConvertsBothWays()
        {
            Start();
            QUADATIADatumPar dp = Document.Instance.myDatumPar = new QUADATIADatumPar();
            // WGS84 semi-major axis and inverse flattening, matching the reference values below.
            dp.LEAxis = 6378137;
            dp.LEOblate = 298.257223563;
            dp.PPs.bAdd = true;
            Assert.Empty(Menu("btProjection_Click", f => f is frmProjection));
            frmProjection p = frmProjection.Instance;
            Find<TextBox>(p, "tbB").Text = "030:30:00.00000N";
            Find<TextBox>(p, "tbL").Text = "114:20:00.00000E";
            Find<Button>(p, "btBtox").PerformClick();
            // Reference values: WGS84, 3-degree Gauss at 114E with the zone number 38.
            Assert.Equal("3375588.9767", Find<TextBox>(p, "tbx").Text);
            Assert.Equal("38531999.7306", Find<TextBox>(p, "tby").Text);
            // Clearing B and L means the reverse conversion must fill them back in from x and y.
            Find<TextBox>(p, "tbB").Text = Find<TextBox>(p, "tbL").Text = "";
            Find<Button>(p, "btxtoB").PerformClick();
            Assert.Equal("030:30:00.00000N", Find<TextBox>(p, "tbB").Text);
            Assert.Equal("114:20:00.00000E", Find<TextBox>(p, "tbL").Text);
            // List index 5 rewrites tbB in radians: 30.5 × π / 180 = 0.53232542….
            Find<ComboBox>(p, "cbAngleType").SelectedIndex = 5;
            Assert.StartsWith("0.53232542", Find<TextBox>(p, "tbB").Text);
        }
    }
}
