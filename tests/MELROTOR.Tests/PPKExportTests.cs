/*
 * Drives frmExport's Convert button against a project whose Hisurvey folder was imported through
 * the workspace's Import menu, then reads the Result files back to check the DXF, shapefile, CSV,
 * CASS and point-list outputs and the failure messages. The constructor sets the static time zone
 * and sort-order flag before importing. Dispose restores the zone from values captured by field
 * initialisers and resets the order to ascending, so tests sharing these statics don't leak
 * settings into each other. Export uses a row index cast from ExportDataFormate, so each format's
 * enum value must equal its row in the result list. One test calls RawDataProcess.update directly
 * to check the epoch matching the exports rest on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELROTOR;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using PostProcess;
using Xunit;

namespace MELROTOR.Tests
{
    /// <summary>
    /// The PPK raw-data exports of frmExport on the sample Hisurvey folder data/hisurvey (Site.dam, Site.raw,
    /// Site.ppk). Local time UTC+8: raw P1 at 18:01:30 takes the epoch at GPS 10:01:48 (B 30, L 114, H 25, which
    /// the datum, central meridian 114 deg, puts at x 3320113.398, y 500000.000); P2 and P3 have epochs, P4 none.
    /// </summary>
    public class PPKExportTests : IDisposable
    {
        /// <summary>
        /// P1's local x, y and h as every local-coordinate export writes them, joined by commas;
        /// the CSV and point-list tests look for this exact text.
        /// </summary>
        private const string P1Local = "3320113.398,500000.000,25.000";
        private readonly PostProjectDoc doc;
        private readonly string site;
        /// <summary>
        /// Field initialisers run before the constructor body overwrites the statics, so these hold
        /// the values Dispose must put back.
        /// </summary>
        private readonly int tzHour = Document.tzHour, tzMinute = Document.tzMinute;

        /// <summary>Imports the sample folder through the Import menu's Hisurvey button, in UTC+8.</summary>
        public PPKExportTests()
        {
            doc = ImportTests.NewProject();
            // The import and every later export read these statics, so they are set before the
            // Import menu runs; UTC+8 is what maps raw local times near 18:01 onto GPS epochs near
            // 10:01.
            Document.tzHour = 8;
            Document.tzMinute = 0;
            frmhisurveyFileOption.IsAscendingOrder = true;
            // The static Instance is pointed at the workspace driven here, so code reaching the
            // workspace through it sees this one.
            frmWorkSpace ws = new frmWorkSpace();
            frmWorkSpace.Instance = ws;
            using (UiDriver ui = new UiDriver())
            {
                ui.FolderToChoose = Path.Combine(UiDriver.DataDir, "hisurvey");
                // Only the file filter dialog is answered, with its Hisurvey button; this callback
                // leaves every other form untouched.
                ui.OnForm = f =>
                {
                    if (f is frmFileFilter)
                    {
                        ((Button)UiDriver.Field(f, "hisurveybutton")).PerformClick();
                    }
                };
                UiDriver.Call(ws, "menuImport_Click", ws, EventArgs.Empty);
            }
            // The imported copy of the sample folder under the project's main directory; Result
            // builds output paths in its Result subfolder.
            site = Path.Combine(doc.ProInfo.ProMainDirect, "hisurvey");
        }

        public void Dispose()
        {
            Document.tzHour = tzHour;
            Document.tzMinute = tzMinute;
            frmhisurveyFileOption.IsAscendingOrder = true;
        }

        /// <summary>Runs Convert of frmExport on the given row (none when negative); returns the messages shown.</summary>
        private static List<string> Export(int row, Action<frmExport> before = null)
        {
            using (UiDriver ui = new UiDriver())
            using (frmExport f = new frmExport())
            {
                // Shown and pumped once, so the form is loaded before the callback and the row
                // selection touch it.
                f.Show();
                Application.DoEvents();
                if (before != null)
                {
                    before(f);
                }
                ListView list = (ListView)UiDriver.Field(f, "ResultFilelistView");
                // A negative row leaves nothing selected, which is how the no-row error case
                // reaches the first-choose message.
                if (row >= 0)
                {
                    // Both Selected and Focused are set, as a user's click on the row would set
                    // them.
                    list.Items[row].Selected = true;
                    list.Items[row].Focused = true;
                }
                UiDriver.Call(f, "button1_Click", f, EventArgs.Empty);
                // The messages this driver collected while Convert ran; they are returned before
                // the driver is disposed.
                return ui.Messages;
            }
        }

        private string Result(string ext)
        {
            // For example, Result(".csv") gives the site folder, then Result, then Site.csv.
            return Path.Combine(site, "Result", "Site" + ext);
        }

        [Fact]
        public void DxfDrawsEachPointAndItsNameAtItsPPKPosition()
        {
            // The first message must be the success text before the file is read.
            Assert.Equal(MELROTOR.Properties.Resources.MsgSucceed, Export((int)ExportDataFormate.DXF)[0]);
            string[] g = File.ReadAllLines(Result(".dxf"));
            // A DXF file must open with the HEADER section and close with ENDSEC followed by EOF.
            Assert.Equal(new[] { "0", "SECTION", "2", "HEADER" }, g.Take(4));
            Assert.Equal(new[] { "0", "ENDSEC", "0", "EOF" }, g.Skip(g.Length - 4));
            int point = Array.IndexOf(g, "POINT");
            // DXF puts X before Y, so east 500000.000 (local y) sits under group 10 and north
            // 3320113.398 (local x) under group 20; the TEXT entity repeats the position on layer
            // NAME with height 1.0 and the name P1.
            Assert.Equal(new[] { "POINT", "8", "POINT", "10", "500000.000", "20", "3320113.398", "30", "25.000", "0", "TEXT", "8", "NAME",
                "10", "500000.000", "20", "3320113.398", "30", "25.000", "40", "1.0", "1", "P1" }, g.Skip(point).Take(23));
            // Each point writes the word POINT twice, once as the entity type and once as its
            // layer, so half the count is 4 points.
            Assert.Equal(4, g.Count(s => s == "POINT") / 2);
        }

        [Fact]
        public void ShpHoldsThePointsWithTheirNames()
        {
            Export((int)ExportDataFormate.SHP);
            Assert.True(File.Exists(Result(".shx")));
            Feature[] features = Shapefile.ReadAllFeatures(Result(".shp"));
            // The features keep the point order, and each carries its name in the NAME attribute.
            Assert.Equal(new[] { "P1", "P2", "P3", "P4" }, features.Select(f => (string)f.Attributes["NAME"]));
            Point p1 = (Point)features[0].Geometry;
            // Rounded to millimetres because the stored doubles need not equal the decimals
            // exactly; X is east and Y is north, as in the DXF.
            Assert.Equal(new[] { 500000.000, 3320113.398, 25.0 }, new[] { Math.Round(p1.X, 3), Math.Round(p1.Y, 3), Math.Round(p1.Z, 3) });
            Assert.Equal("GATE", features[3].Attributes["CODE"]);
            // P4 has no epoch, yet it still carries a position, the same north value 3320335.2
            // that the CSV shows for it.
            Assert.Equal(3320335.2, features[3].Geometry.Coordinate.Y, 3);
        }

        [Fact]
        public void CsvInTheOrderSetInTheOptionDialogWithTheTimeZone()
        {
            // The callback opens the option dialog through btSet and picks descending order there,
            // so the export that follows runs with it.
            List<string> messages = Export((int)ExportDataFormate.CSV, f =>
            {
                using (UiDriver ui = new UiDriver())
                {
                    ui.OnForm = o =>
                    {
                        ((RadioButton)UiDriver.Field(o, "rbDescending")).Checked = true;
                        ((Button)UiDriver.Field(o, "btOK")).PerformClick();
                    };
                    UiDriver.Call(f, "btSet_Click", f, EventArgs.Empty);
                }
            });

            // The dialog's choice lands in the static flag, which Dispose resets.
            Assert.False(frmhisurveyFileOption.IsAscendingOrder);
            Assert.Equal(MELROTOR.Properties.Resources.MsgSucceed, messages[0]);
            string[] lines = File.ReadAllLines(Result(".csv"));
            // The time column's header carries the UTC+08:00 set in the constructor.
            Assert.StartsWith("Name,Code,Time(UTC+08:00),B(deg),L(deg),H(m),x(m),y(m),h(m)", lines[0]);
            // Descending gives P4, P2, P1, P3, the reverse of the ascending P3, P1, P2, P4 the
            // CASS test expects.
            Assert.Equal(new[] { "P4", "P2", "P1", "P3" }, lines.Skip(1).Select(l => l.Split(',')[0]));
            // The time shown is the raw record's own local time, not the GPS epoch; B, L and H
            // come from the matched epoch, followed by the local x, y and h.
            Assert.Equal("P1,TREE,2024-03-05 18:01:30.000,30.0000000000,114.0000000000,25.000," + P1Local + ",1.800,4,14,0.005,0.009", lines[3]);
            // For P2, only columns 3, 4, 5, 10 and 11 are checked: B, L, H and the two values
            // after the 1.800 column.
            Assert.Equal(new[] { "30.0010000000", "114.0020000000", "26.500", "5", "15" }, lines[2].Split(',').Where((s, i) => i == 3 || i == 4 || i == 5 || i == 10 || i == 11));
            // P4, which has no epoch, is still written as a full row.
            Assert.Equal("P4,GATE,2024-03-05 19:00:00.000,30.0020000000,114.0030000000,27.000,3320335.200,500289.300,27.000,1.800,1,9,0.800,1.200", lines[1]);
        }

        [Fact]
        public void CassListsNameCodeEastNorthHeightAscending()
        {
            Export((int)ExportDataFormate.CASS);
            string[] lines = File.ReadAllLines(Result(".dat"));
            // CASS follows the default ascending order, so P3 comes first.
            Assert.Equal(new[] { "P3", "P1", "P2", "P4" }, lines.Select(l => l.Split(',')[0]));
            // CASS writes east before north: y 500000.000 comes ahead of x 3320113.398.
            Assert.Equal("P1,TREE,500000.000,3320113.398,25.000", lines[1]);
        }

        [Theory]
        [InlineData(ExportDataFormate.SCSG, ".dat", true)]
        public void PointListsGiveNameAndLocalCoordinatesInTheChosenOrder(ExportDataFormate format, string ext, bool ascending)
        {
            // Sets the static order directly instead of through the dialog; Dispose resets it.
            frmhisurveyFileOption.IsAscendingOrder = ascending;
            Export((int)format);
            string[] lines = File.ReadAllLines(Result(ext));
            Assert.Equal(ascending ? new[] { "P3", "P1", "P2", "P4" } : new[] { "P4", "P2", "P1", "P3" }, lines.Select(l => l.Split(',')[0]));
            Assert.Contains("P1," + P1Local, lines);
        }

        [Fact]
        public void UpdateTakesTheNearestEpochWithinHalfASecondAndCountsThePointsMatched()
        {
            // Three epochs at GPS 10:01:47, 48 and 49, each with B set to its second divided by
            // 1000, so the B a raw point receives names the epoch it matched.
            List<PPKData> ppk = new[] { 47.0, 48.0, 49.0 }.Select(s => new PPKData { StoreTime = new DateTime(2024, 3, 5, 10, 1, 0).AddSeconds(s), BLH84 = new BLH { B = s / 1000, L = 2, H = 3 } }).ToList();
            string raw = Path.Combine(site, "Site.raw");
            // In UTC+8 these are GPS 10:01:48.4, 48.6 and 49.6: A is 0.4 s from the 48 epoch, B is
            // 0.4 s from 49, and C is 0.6 s from 49, so C lies beyond half a second of every
            // epoch.
            File.WriteAllLines(raw, new[] { "A,2024-03-05 18:01:48.400,0,0,0,0,0,0", "B,2024-03-05 18:01:48.600,0,0,0,0,0,0", "C,2024-03-05 18:01:49.600,0,0,0,0,0,0" });
            int res = 0;
            // The 8 passed here is the hour offset that matches the local times written above.
            GPSRawdataCollection col = RawDataProcess.update(raw, 8, 1, ppk, doc.ProInfo.myDatumPar, Document.myTempPar, ref res);
            Assert.Equal(2, res);
            // A takes 0.048 and B takes 0.049; C matches nothing and keeps B 0.0, so res counts 2.
            Assert.Equal(new[] { 0.048, 0.049, 0.0 }, col.Select(p => p.B));
        }

        [Theory]
        [InlineData("no matching epoch")]
        [InlineData("unreadable raw file")]
        [InlineData("no row chosen")]
        public void ExportErrors(string fault)
        {
            // Every case exports CSV; each one sets up a single fault and its expected sole
            // message, and no CSV may be written.
            int row = (int)ExportDataFormate.CSV;
            string expected = MELROTOR.Properties.Resources.MsgExportFailed;
            if (fault == "no matching epoch")
            {
                // With zone 0 the raw local times sit 8 hours away from the epochs' GPS times, so
                // no point matches.
                Document.tzHour = 0;
            }
            else if (fault == "unreadable raw file")
            {
                // The raw file is overwritten with a record whose third field isn't a number; the
                // message expected then is strPPK, not the export-failed text.
                File.WriteAllText(doc.rawfile, "P1,2024-03-05 18:01:30,not a number\n");
                expected = MELROTOR.Properties.Resources.strPPK;
            }
            else
            {
                // Row -1 makes Export select nothing.
                row = -1;
                expected = MELROTOR.Properties.Resources.MsgFirstChoose;
            }

            Assert.Equal(new[] { expected }, Export(row));
            Assert.False(File.Exists(Result(".csv")));
        }
    }
}
