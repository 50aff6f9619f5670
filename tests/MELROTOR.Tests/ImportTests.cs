/*
 * Tests that drive the MELROTOR workspace's import and export paths end to end: starting
 * Program.Main on a project folder, importing RINEX observation files through the menu and the
 * file filter dialog, importing whole folders and Hisurvey project folders, and saving and
 * reloading raw point files. Most tests open a fresh project with NewProject, and the results land
 * in statics on Document (myTempPar, ProcessMain, AjustMain), so test parallelization is turned
 * off for the whole assembly. Dialogs are answered through UiDriver: a test sets OnForm to act on
 * each form as it appears, and sets FilesToChoose or FolderToChoose to answer file and folder
 * prompts. Private click handlers are then invoked by name through UiDriver.Call, and the asserts
 * read the project document, the adjustment result and the workspace tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using BaseObsData;
using MELROTOR;
using NetAdjust;
using PostProcess;
using QUADATIA.CoordLib;
using Xunit;

// once for the whole test project
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELROTOR.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Binding flags that reach instance members of any visibility.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Radians per degree; positions and meridians are held in radians, so 117 * Deg is about
        /// 2.042.
        /// </summary>
        private static readonly double Deg = Math.PI / 180;

        /// <summary>A new project in a new folder, as Program.Main opens it.</summary>
        internal static PostProjectDoc NewProject()
        {
            // myTempPar is a shared static, so the ellipsoid table from GeoPath/Ellipse.csv beside
            // the test binaries is loaded only on the first call and reused by every later
            // project.
            if (Document.myTempPar == null)
            {
                Document.myTempPar = new QUADATIATempPar();
                Document.myTempPar.pEllipser = DatumReader.ReadEllipses(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GeoPath", "Ellipse.csv"));
            }
            // Each call opens its project in a new empty folder, so no test sees another test's
            // files.
            return Program.OpenProject(UiDriver.NewFolder());
        }

        internal static string[] SampleObsFiles()
        {
            // Ordinal order makes the result fixed across machines and puts uppercase names first,
            // so the BASE file comes before the ROV files and before lowercase names such as
            // rov20650.24o.
            return Directory.GetFiles(UiDriver.DataDir).Where(PostProjectDoc.IsRinexObsFile).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Writes a default datum with only the central meridian changed; opening a project reads
        /// it back, and the file name without its extension becomes datumName, so Local.dam gives
        /// "Local".
        /// </summary>
        private static void WriteDatum(string path, double centralMeridian)
        {
            QUADATIADatumPar datum = new QUADATIADatumPar();
            datum.PPs.Lo = centralMeridian;
            using (StreamWriter sw = new StreamWriter(path))
            {
                datum.DataTextOut(sw, null, true);
            }
        }

        /// <summary>
        /// Reads a non-public field of the form by name and casts it; a field of another type
        /// throws InvalidCastException.
        /// </summary>
        private static T Control<T>(Form f, string name)
        {
            return (T)UiDriver.Field(f, name);
        }

        /// <summary>Shows the Import dialog from the menu and lets act drive it.</summary>
        private static void ImportThroughMenu(frmWorkSpace ws, UiDriver ui, Action<frmFileFilter> act)
        {
            // Forms other than frmFileFilter pass through untouched; the handler must be set
            // before the click below because the dialog is shown during that call.
            ui.OnForm = f =>
            {
                if (f is frmFileFilter)
                {
                    act((frmFileFilter)f);
                }
            };
            // Calls the private menu handler directly, with the workspace as sender.
            UiDriver.Call(ws, "menuImport_Click", ws, EventArgs.Empty);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MainOpensTheProjectFolderNamedOnTheCommandLine(bool withDatum)
        {
            string dir = UiDriver.NewFolder();
            if (withDatum)
            {
                // With the datum file present, opening the folder must pick up its name and its
                // 117 degree meridian.
                WriteDatum(Path.Combine(dir, "Local.dam"), 117 * Deg);
            }
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.SettingFileName);
            // Main reads this settings file beside the binaries; lang=1 must end up in
            // Document.lang and switch the UI culture to en-US.
            File.WriteAllText(ini, "lang=1\n");
            // Main changes both thread cultures, so they are saved here and restored in the
            // finally block.
            CultureInfo ui0 = Thread.CurrentThread.CurrentUICulture, c0 = Thread.CurrentThread.CurrentCulture;
            string uiCulture;
            bool shown = false;
            try
            {
                using (UiDriver ui = new UiDriver())
                {
                    ui.OnForm = f =>
                    {
                        if (f is frmWorkSpace)
                        {
                            // Main only returns once the workspace closes, so the form is closed
                            // as soon as it shows, after noting whether it is the registered
                            // instance.
                            shown = f == frmWorkSpace.Instance;
                            f.Close();
                        }
                    };
                    // Main is private and static; the project folder is passed as its only command
                    // line argument.
                    typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[] { dir } });
                }
                // Read before the finally block puts the original culture back.
                uiCulture = Thread.CurrentThread.CurrentUICulture.Name;
                Assert.Equal(1, Document.lang);
            }
            finally
            {
                // Removes the settings file and resets language and cultures so the following
                // tests run with the defaults.
                File.Delete(ini);
                Document.lang = 0;
                Thread.CurrentThread.CurrentUICulture = ui0;
                Thread.CurrentThread.CurrentCulture = c0;
            }

            Assert.True(shown);
            Assert.Equal("en-US", uiCulture);
            PostProjectDoc doc = Document.ProcessMain;
            Assert.Equal(dir, doc.ProInfo.ProMainDirect);
            // The report folder path keeps a trailing separator and must already exist on disk.
            Assert.Equal(Path.Combine(dir, "Report") + Path.DirectorySeparatorChar, doc.ProInfo.ReportDirect);
            Assert.True(Directory.Exists(doc.ProInfo.ReportDirect));
            Assert.Equal("", doc.rawfile);
            Assert.Equal(withDatum ? "Local" : "", doc.ProInfo.datumName);
            // Without a datum file the meridian stays at a new QUADATIADatumPar's default.
            Assert.Equal(withDatum ? 117 * Deg : new QUADATIADatumPar().PPs.Lo, doc.ProInfo.myDatumPar.PPs.Lo, 9);
            Assert.True(Document.myTempPar.pEllipser.Length > 0);
            Assert.Same(Document.myTempPar, doc.ProInfo.myTempPar);
            Assert.Equal(DateTime.Today, new DateTime(Coord.Now_Year, Coord.Now_Month, Coord.Now_Day));
            // Offset in minutes; for example UTC+8 needs tzHour 8 and tzMinute 0, giving 480.
            Assert.Equal(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes, Document.tzHour * 60 + Document.tzMinute);
            Assert.NotNull(Document.AjustMain);
        }

        [Fact]
        public void ImportMenuImportsTheChosenRinexFilesIntoTheProject()
        {
            PostProjectDoc doc = NewProject();
            List<ProStepEventArgs> steps = new List<ProStepEventArgs>();
            // Every progress event is kept so the last one can be checked after the import.
            doc.ProStepMsg += (s, e) => steps.Add(e);
            frmWorkSpace ws = new frmWorkSpace();
            using (UiDriver ui = new UiDriver())
            {
                ui.FilesToChoose = SampleObsFiles();
                // Pressing OK with the default checks makes the import take all files in
                // FilesToChoose.
                ImportThroughMenu(ws, ui, f => Control<Button>(f, "btOK").PerformClick());
            }

            Assert.Equal(new[] { "BASE", "ROV1", "ROV2" }, doc.StationList.Select(s => s.StationName).OrderBy(n => n).ToArray());
            Station bas = doc.StationList.Single(s => s.StationName == "BASE");
            Assert.Equal("M-BASE", bas.MarkerNumber);
            Assert.Equal(30.5 * Deg, bas.WGSGeoPosition.b, 9);
            Assert.Equal(114.3 * Deg, bas.WGSGeoPosition.l, 9);
            Assert.Equal(25.0, bas.WGSGeoPosition.h, 3);
            double x = 0, y = 0, h = 0;
            Coord.BLHtoxyh(doc.ProInfo.myDatumPar, doc.ProInfo.myTempPar, bas.WGSGeoPosition.b, bas.WGSGeoPosition.l, bas.WGSGeoPosition.h, ref x, ref y, ref h);
            // The local plane position must equal BLHtoxyh's output exactly, with x as n, y as e
            // and h as u.
            Assert.Equal(new[] { x, y, h }, new[] { bas.LocalPlanePosition.n, bas.LocalPlanePosition.e, bas.LocalPlanePosition.u });
            // A northing between 3.3 and 3.4 million metres fits the station's latitude of 30.5
            // degrees.
            Assert.InRange(x, 3300000, 3400000);

            // one static baseline per overlapping pair, vector end minus start
            Assert.Equal(3, doc.BaselineList.Count);
            ObsFile obsBase = doc.ObsFileList.Single(o => o.StationName == "BASE");
            ObsFile obsRov1 = doc.ObsFileList.Single(o => o.StationName == "ROV1");
            StaticLine line = (StaticLine)doc.BaselineList.Single(l => l.StartStation == "BASE" && l.EndStation == "ROV1");
            Assert.Equal(obsRov1.ApproxPosition.x - obsBase.ApproxPosition.x, line.DX, 6);
            Assert.Equal(obsRov1.ApproxPosition.z - obsBase.ApproxPosition.z, line.DZ, 6);
            // BASE holds five epochs but only four are shared with ROV1.
            Assert.Equal(4, line.CommonEpochs);
            Assert.True(line.StdX > 0.005);

            // the epochs as frmExport's RINEX thread reads them
            EpochObserv[] epochs;
            // The project copy of an observation file is a BinaryFormatter stream: the interval as
            // a double (60 s here), then the epoch count as an int, then each EpochObserv; it must
            // be read in that order.
            using (FileStream fs = File.OpenRead(obsBase.FileProjectPath))
            {
                BinaryFormatter bin = new BinaryFormatter();
                Assert.Equal(60.0, (double)bin.Deserialize(fs));
                epochs = new EpochObserv[(int)bin.Deserialize(fs)];
                for (int j = 0; j < epochs.Length; j++)
                {
                    epochs[j] = (EpochObserv)bin.Deserialize(fs);
                }
            }
            Assert.Equal(5, epochs.Length);
            Assert.Equal(new[] { "C1", "L1", "L2", "P2", "S1" }, obsBase.ObsTypes);
            // With a 60 s interval, epoch 2 at 10:02:00 puts epoch 0 at 10:00:00.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 2, 0), epochs[2].Time.datetime);
            Assert.Equal(new[] { "G05", "G12", "G25", "G29" }, epochs[2].SatList.Select(s => s.Prn).ToArray());
            // Index 3 in ObsTypes is P2, so G29's missing P2 value is stored as NaN.
            Assert.True(double.IsNaN(epochs[2].SatList[3].Values[3]));
            // LLI and SSI are kept per observation type; index 1 is L1, and Values[4] is S1.
            Assert.Equal(1, epochs[0].SatList[0].LLI[1]);
            Assert.Equal(7, epochs[0].SatList[0].SSI[1]);
            Assert.Equal(45.0, epochs[0].SatList[0].Values[4]);
            ObsFile obsRov2 = doc.ObsFileList.Single(o => o.StationName == "ROV2");
            // ROV2 carries six observation types against five for BASE, so each file keeps its own
            // list.
            Assert.Equal(6, obsRov2.ObsTypes.Count);

            // the navigation file of the same name goes with BASE
            Assert.Equal(new[] { 5, 12 }, obsBase.EphInfo.GPSEphemeris.Select(e => e.PRN).ToArray());
            // M0 is checked to 12 decimals, so the orbit values must survive import without loss.
            Assert.Equal(0.123456789, obsBase.EphInfo.GPSEphemeris[0].M0, 12);
            Assert.Equal(5153.7, obsBase.EphInfo.GPSEphemeris[0].SqrtA, 9);
            Assert.Equal(4.0, obsBase.EphInfo.GPSEphemeris[0].FitInterval);
            // ROV1 has no navigation file beside it, so its ephemeris list is empty.
            Assert.Empty(obsRov1.EphInfo.GPSEphemeris);

            // adjustment: control points and the free network with BASE held
            Assert.Equal(3, Document.AjustMain.ControlPoints.Count);
            AdjustBaseResult free = Document.AjustMain.AdjustResultMa.AdjustResultFree;
            Assert.Equal("BASE", free.UsedPoints[0].PName);
            AdjustedPoint rov1 = free.UsedPoints.Single(p => p.PName == "ROV1");
            Assert.Equal(obsRov1.ApproxPosition.y, rov1.WGS84PosAjusted.y, 6);
            Assert.True(rov1.StdX > 0.001);
            // With BASE held, 3 baselines give 9 observations and ROV1 and ROV2 give 6 unknowns,
            // leaving 3.
            Assert.Equal(3, free.Freedom);

            ProStepEventArgs last = steps.Last();
            // The last progress event reports step 3 of 3 with kind 0 and an empty message.
            Assert.Equal(new object[] { 0, 3, 3, "" }, new object[] { last.Kind, last.CurrentStep, last.TotalSteps, last.StepMsg });
            TreeView tree = Control<TreeView>(ws, "treeViewProject");
            // The first tree node shows the station count, so the tree is rebuilt after the
            // import.
            Assert.Equal("Stations (3)", tree.Nodes[0].Text);
        }

        [Fact]
        public void OtherFileTypesRepeatedAndBrokenFilesAreRefusedWithAMessage()
        {
            PostProjectDoc doc = NewProject();
            List<string> messages = new List<string>();
            doc.ProInfoMsg += (s, e) => messages.Add(e.Msg);
            string broken = Path.Combine(doc.ProInfo.ProMainDirect, "BAD10650.24O");
            // The file declares RINEX 3.02 in its only line, so the import must refuse it.
            File.WriteAllText(broken, "     3.02           OBSERVATION DATA    M                   RINEX VERSION / TYPE\n");
            string obs = SampleObsFiles()[0];

            // The second argument is the import mode, matching the index in the dialog's
            // cbStaticorDynamic list. Of the six names only the first is imported: SP3, QUADATIA
            // and GNS give "type not supported", the 3.02 file gives its own message and the
            // repeated obs file gives "Already imported".
            int n = doc.ImportFiles(new[] { obs, "SAMPLE.SP3", "RAW.QUADATIA", "a.GNS", broken, obs }, 0);

            // The return value counts only the files actually imported.
            Assert.Equal(1, n);
            Assert.Single(doc.ObsFileList);
            Assert.Equal(3, messages.Count(m => m.StartsWith("File type not supported")));
            Assert.Contains(messages, m => m.Contains("BAD10650.24O") && m.Contains("not a RINEX 2 observation file"));
            Assert.Contains(messages, m => m.StartsWith("Already imported"));
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 2)]
        public void FileFilterGivesTheCheckedTypesAndTheImportMode(bool doubleClick, int mode)
        {
            using (frmFileFilter f = new frmFileFilter())
            {
                f.Show();
                ListView list = Control<ListView>(f, "listViewNode");
                Assert.Equal(4, list.Items.Count);
                // Items 0 and 2 are unchecked and item 3 only in the double-click case, so RINEX
                // alone or RINEX with GNS remains.
                list.Items[0].Checked = false;
                list.Items[2].Checked = false;
                list.Items[3].Checked = doubleClick;
                Control<ComboBox>(f, "cbStaticorDynamic").SelectedIndex = mode;
                if (doubleClick)
                {
                    list.Items[1].Selected = true;
                    // A left double-click on a selected item closes the dialog like OK.
                    UiDriver.Call(f, "listViewNode_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal("RINEX file GNS file |*.??O;*.OBS;*.GNS;", f.SelectedFilter);
                    Assert.Equal(new[] { "??O", "GNS" }, f.Filter);
                }
                else
                {
                    Control<Button>(f, "btOK").PerformClick();
                    Assert.Equal("RINEX file(*.??O;*.OBS) |*.??O;*.OBS;", f.SelectedFilter);
                    Assert.Equal(new[] { "??O" }, f.Filter);
                }
                // These flags are static, so after this test the QUADATIA check stays cleared.
                Assert.False(frmFileFilter.IsQUADATIAChecked);
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(mode, f.mode);
                Assert.False(f.IsLoadDir);
            }
            // Sets the static flags back to true so later tests start with every type checked.
            frmFileFilter.IsQUADATIAChecked = frmFileFilter.IsSP3Checked = frmFileFilter.IsGNSChecked = true;
        }

        [Theory]
        [InlineData("btOK")]
        [InlineData("btImportDir")]
        public void FileFilterWithNoTypeCheckedSaysSoAndStaysOpen(string button)
        {
            using (UiDriver ui = new UiDriver())
            using (frmFileFilter f = new frmFileFilter())
            {
                f.Show();
                foreach (ListViewItem item in Control<ListView>(f, "listViewNode").Items)
                {
                    item.Checked = false;
                }
                Control<Button>(f, button).PerformClick();
                // Both buttons must show the same message box when nothing is checked.
                Assert.Equal(new[] { "No file type selected." }, ui.Messages);
                // DialogResult None leaves the dialog open instead of closing it.
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.False(f.IsLoadDir);
            }
        }

        [Fact]
        public void ImportFolderImportsEveryMatchingFileInTheChosenMode()
        {
            PostProjectDoc doc = NewProject();
            string folder = UiDriver.NewFolder();
            // The nav files come along too, so the folder import must take only observation files.
            foreach (string file in Directory.GetFiles(UiDriver.DataDir))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            // A file that matches no checked pattern must be skipped quietly.
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not an observation file");
            frmWorkSpace ws = new frmWorkSpace();
            using (UiDriver ui = new UiDriver())
            {
                ui.FolderToChoose = folder;
                ImportThroughMenu(ws, ui, f =>
                {
                    // Mode 1 is chosen before the folder button, whose folder prompt is answered
                    // from FolderToChoose.
                    Control<ComboBox>(f, "cbStaticorDynamic").SelectedIndex = 1;
                    Control<Button>(f, "btImportDir").PerformClick();
                });
            }

            // File names keep their case on import, and the list follows the order shown.
            Assert.Equal(new[] { "BASE0650.24O", "ROV10650.24O", "rov20650.24o" }, doc.ObsFileList.Select(o => o.ObsFileName).ToArray());
            Assert.All(doc.ObsFileList, o => Assert.Equal(1, o.ImportMode));
            // Files imported in mode 1 form no baselines, so no free network adjustment is run.
            Assert.Empty(doc.BaselineList);
            Assert.Null(Document.AjustMain.AdjustResultMa.AdjustResultFree);
        }

        private static string HisurveyFolder(bool withRaw)
        {
            // The folder is named Site1 inside a new folder, so its copy in the project can be
            // found by that name.
            string folder = Path.Combine(UiDriver.NewFolder(), "Site1");
            Directory.CreateDirectory(Path.Combine(folder, "RAW"));
            WriteDatum(Path.Combine(folder, "Local.dam"), 111 * Deg);
            if (withRaw)
            {
                // The P1 line has all fields; the P2 line stops after the code, and the loader
                // must still accept it.
                File.WriteAllText(Path.Combine(folder, "RAW", "points.raw"), GPSRawdataCollection.Header + "\n" +
                    "P1,2024-03-05 18:01:30.000,30.5000000000,114.3000000000,25.0000,0,0,0,TREE,1.8000,4,12,0.0100,0.0200\n" +
                    "P2,2024-03-05 18:02:10.500,30.5100000000,114.3200000000,31.2000,0,0,0,POLE\n");
            }
            return folder;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HisurveyImportCopiesTheFolderAndLoadsItsDatumAndRawPoints(bool withRaw)
        {
            PostProjectDoc doc = NewProject();
            string folder = HisurveyFolder(withRaw);
            List<string> messages = new List<string>();
            doc.ProInfoMsg += (s, e) => messages.Add(e.Msg);
            frmWorkSpace ws = new frmWorkSpace();
            // The workspace is also registered as the shared instance before the import starts.
            frmWorkSpace.Instance = ws;
            using (UiDriver ui = new UiDriver())
            {
                ui.FolderToChoose = folder;
                ImportThroughMenu(ws, ui, f => Control<Button>(f, "hisurveybutton").PerformClick());
            }

            // The import copies the chosen folder into the project folder under its own name.
            string copy = Path.Combine(doc.ProInfo.ProMainDirect, "Site1");
            Assert.True(File.Exists(Path.Combine(copy, "Local.dam")));
            // The datum from the copied folder is loaded whether or not a raw file exists.
            Assert.Equal("Local", doc.ProInfo.datumName);
            Assert.Equal(111 * Deg, doc.ProInfo.myDatumPar.PPs.Lo, 9);
            if (withRaw)
            {
                Assert.Equal(new[] { "The Hisurvey project was imported." }, messages);
                Assert.Equal(Path.Combine(copy, "RAW", "points.raw"), doc.rawfile);
                Assert.Equal(2, doc.rawdata.Count);
                GPSRawData p1 = doc.rawdata[0];
                Assert.Equal(new DateTime(2024, 3, 5, 18, 1, 30), p1.Time);
                Assert.Equal(30.5 * Deg, p1.B, 12);
                // The fields after the code load as antenna height, status, satellite count and,
                // from the last field, Vrms.
                Assert.Equal(new object[] { "TREE", 1.8, 4, 12, 0.02 }, new object[] { p1.Code, p1.AntHeight, p1.Status, p1.SatNum, p1.Vrms });
                Assert.Equal("POLE", doc.rawdata[1].Code);
                TreeView tree = Control<TreeView>(ws, "treeViewProject");
                // The raw points node is the last one in the tree and begins with its count.
                Assert.StartsWith("Raw points (2)", tree.Nodes[tree.Nodes.Count - 1].Text);
            }
            else
            {
                // With no points.raw the import reports failure and rawfile stays empty, though
                // the datum is still loaded.
                Assert.Equal(new[] { "Importing the Hisurvey project failed." }, messages);
                Assert.Equal("", doc.rawfile);
            }
        }

        [Fact]
        public void RawFileSavedIsReadBackAndAMalformedFileIsRefused()
        {
            string dir = UiDriver.NewFolder();
            GPSRawdataCollection col = new GPSRawdataCollection();
            // The time carries 600 ms so the round trip also checks the milliseconds.
            col.Add(new GPSRawData { Name = "A", Time = new DateTime(2024, 1, 2, 3, 4, 5, 600), B = 0.5, L = 2.0, H = 10.25, x = 3000000.1234, y = 500000.5678, h = 9.5, Code = "C", Status = 4 });
            string path = Path.Combine(dir, "a.raw");
            Assert.True(col.saveFile(path));
            GPSRawdataCollection back = new GPSRawdataCollection();
            Assert.True(back.loadFile(path));
            GPSRawData p = back.Single();
            Assert.Equal(new object[] { "A", col[0].Time, 10.25, 3000000.1234, 500000.5678, 9.5, "C", 4 }, new object[] { p.Name, p.Time, p.H, p.x, p.y, p.h, p.Code, p.Status });
            // B goes through text, so it is compared to 10 decimals while the other values must
            // match exactly.
            Assert.Equal(0.5, p.B, 10);

            // A line with only four fields is malformed, so loading must fail.
            File.WriteAllText(path, "A,2024-01-02 03:04:05,30.5,114.3\n");
            Assert.False(back.loadFile(path));
            // A failed load leaves the collection empty instead of keeping the earlier point.
            Assert.Empty(back);
            // A missing file returns false too, rather than throwing.
            Assert.False(back.loadFile(Path.Combine(dir, "missing.raw")));
        }

        [Fact]
        public void ExportMenuOpensFrmExportWithDistinctListTexts()
        {
            // Only the new project set up as a side effect is needed; the returned document is not
            // used.
            NewProject();
            frmWorkSpace ws = new frmWorkSpace();
            List<string> texts = new List<string>();
            int tabs = 0, ppkRows = 0;
            using (UiDriver ui = new UiDriver())
            {
                ui.OnForm = f =>
                {
                    if (f is frmExport)
                    {
                        TabControl tc = Control<TabControl>(f, "tabControl1");
                        tabs = tc.TabPages.Count;
                        ppkRows = Control<ListView>(f, "ResultFilelistView").Items.Count;
                        // Item texts from all four lists are gathered so duplicates across lists
                        // can be spotted.
                        foreach (string name in new[] { "listViewObs", "listViewBsResult", "listViewProReport", "ResultFilelistView" })
                        {
                            texts.AddRange(Control<ListView>(f, name).Items.Cast<ListViewItem>().Select(i => i.Text));
                        }
                        // The dialog is closed at once so the menu handler can return.
                        f.Close();
                    }
                };
                UiDriver.Call(ws, "menuExport_Click", ws, EventArgs.Empty);
            }

            Assert.Equal(3, tabs);
            Assert.Equal(7, ppkRows);
            // 7 + 2 + 5 + 7 = 21 items across the four lists.
            Assert.Equal(7 + 2 + 5 + 7, texts.Count);
            // Equal counts after Distinct mean no two items in these lists share a text.
            Assert.Equal(texts.Count, texts.Distinct().Count());
        }
    }
}
