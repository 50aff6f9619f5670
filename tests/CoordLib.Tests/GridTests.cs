using System;
using System.IO;
using System.Text;
using QUADATIA.CoordLib;
using Xunit;

namespace CoordLib.Tests
{
    /// <summary>
    /// Grid jobs on small files written here in the layouts the readers in the library read.
    /// </summary>
    public class GridTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "coordgrid-" + Guid.NewGuid().ToString("N"));

        public GridTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Height anomaly over lat 30..32, lon 100..103 (0.5 degree steps), linear so that any
        // bilinear read is exact.
        internal static double Zeta(double lat, double lon)
        {
            return 10 + 2 * (lat - 30) + 3 * (lon - 100);
        }

        const int Nla = 5, Nlo = 7;

        /// <summary>Writes the height grid in format 1 ZGF, 2 GGF, 3 BIN or 4 GRD.</summary>
        internal static void WriteHeightGrid(string file, int format)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                if (format == 1)
                {
                    w.Write(new byte[8]);
                    foreach (double v in new[] { 30.0, 32.0, 100.0, 103.0, 0.5, 0.5 }) w.Write(v);
                    foreach (uint v in new uint[] { Nla, Nlo, 1, 1, 1 }) w.Write(v); // imove 1: rows stored north first
                    w.Write(new byte[10]);
                    w.Write(Encoding.ASCII.GetBytes("TESTGEOID "));
                }
                else if (format == 2)
                {
                    w.Write(new byte[16]);
                    w.Write(Encoding.ASCII.GetBytes("TEST GGF GEOID".PadRight(32)));
                    foreach (double v in new[] { 30.0, 32.0, 100.0, 103.0, 0.5, 0.5 }) w.Write(v);
                    w.Write((uint)Nla); w.Write((uint)Nlo);
                    w.Write(new byte[32]);
                    w.Write((ushort)1);
                    w.Write(new byte[8]);
                }
                else if (format == 3)
                {
                    foreach (double v in new[] { 30.0, 100.0, 0.5, 0.5 }) w.Write(v);
                    w.Write(Nla); w.Write(Nlo); w.Write(1);
                }
                else
                {
                    foreach (double v in new[] { 100.0, 103.0, 30.0, 32.0, 0.5, 0.5 }) w.Write(v);
                }
                bool northFirst = format == 1 || format == 2;
                for (int r = 0; r < Nla; r++)
                    for (int c = 0; c < Nlo; c++)
                    {
                        int row = northFirst ? Nla - 1 - r : r;
                        w.Write((float)Zeta(30 + 0.5 * row, 100 + 0.5 * c));
                    }
            }
        }

        [Theory]
        [InlineData(1, "g.zgf")]
        [InlineData(2, "g.ggf")]
        [InlineData(3, "g.bin")]
        [InlineData(4, "g.grd")]
        public void HeightGrid_ValueAtPoint(int format, string name)
        {
            ZHDBINHead head = new ZHDBINHead();
            head.FilePath = Path.Combine(dir, name);
            WriteHeightGrid(head.FilePath, format);
            head.Model = format;
            double z = Grid.GridFixHeight(head, LibraryJobTests.Rad(31.2), LibraryJobTests.Rad(101.3));
            LibraryJobTests.Near(Zeta(31.2, 101.3), z, 1e-4);
            Assert.Equal(format, head.Model);
            if (format != 4)
                return;
            // The XY header reader gives a GRD its node counts too: row 2, column 3.
            Assert.True(ZHDBINHead.ReadXYGridFileHead(head.FilePath, 4, ref head));
            using (BinaryReader r = new BinaryReader(File.OpenRead(head.FilePath)))
                LibraryJobTests.Near(Zeta(31, 101.5), head.GetValueAt(r, 2, 3, 1, 1), 1e-4);
        }

        // XY grid (GRD) and XYZ grid (GSF): header x0, x1, y0, y1, dx, dy (x east), then east,
        // north (and up) shifts per node, rows from y0. Shifts are linear in position. With dx 0.1
        // the east span over dx comes out just below 11.
        internal static void WriteShiftGrid(string file, bool withUp, double dx = 1000.0)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                foreach (double v in new[] { 400000.0, 400000 + 11 * dx, 3500000.0, 3508000.0, dx, 1000.0 }) w.Write(v);
                for (int r = 0; r <= 8; r++)
                    for (int c = 0; c <= 11; c++)
                    {
                        double e = 400000 + dx * c, n = 3500000 + 1000 * r;
                        w.Write(ShiftE(n, e)); w.Write(ShiftN(n, e));
                        if (withUp) w.Write(ShiftU(n, e));
                    }
            }
        }

        static double ShiftE(double n, double e) { return 0.1 + 1e-6 * (e - 400000); }
        static double ShiftN(double n, double e) { return -0.2 + 2e-6 * (n - 3500000); }
        static double ShiftU(double n, double e) { return 0.05 + 1e-6 * (n - 3500000) - 1e-6 * (e - 400000); }

        // GridCorrectModel 3 interpolates bilinearly, others by B-spline; a point within one cell
        // of the edge gets no correction (-1) and the shifts keep their values.
        [Theory]
        [InlineData(3, 3504321.0, 405678.0)]
        [InlineData(0, 3504321.0, 405678.0)]
        [InlineData(3, 3500500.0, 405678.0)]
        [InlineData(3, 3504321.0, 400000.5678, 0.1)]
        public void XYGrid_Shift(int correctModel, double x, double y, double dx0 = 1000.0)
        {
            ZHDBINHead head = new ZHDBINHead();
            string file = Path.Combine(dir, "xy.grd");
            WriteShiftGrid(file, false, dx0);
            Assert.True(ZHDBINHead.ReadXYGridFileHead(file, 4, ref head));
            head.Model = correctModel;
            double dy = 9, dx = 9;
            double ret = Grid.GridFixXY(head, x, y, ref dy, ref dx);
            if (x < 3501000)
            {
                Assert.Equal(-1, ret);
                Assert.Equal(9, dy); Assert.Equal(9, dx);
                return;
            }
            Assert.Equal(0, ret);
            LibraryJobTests.Near(ShiftE(x, y), dy, 1e-9);
            LibraryJobTests.Near(ShiftN(x, y), dx, 1e-9);
        }

        // GridCorrectModel 3 (bilinear) and 0 (B-spline) both give the up shift too.
        [Theory]
        [InlineData(3)]
        [InlineData(0)]
        [InlineData(3, 400000.5678, 0.1)]
        public void XYZGrid_Shift(int correctModel, double y = 405678.0, double dx0 = 1000.0)
        {
            ZHDBINHead head = new ZHDBINHead();
            string file = Path.Combine(dir, "xyz.gsf");
            WriteShiftGrid(file, true, dx0);
            Assert.True(ZHDBINHead.ReadXYGridFileHead(file, 5, ref head));
            head.Model = correctModel;
            double dy = 0, dx = 0, dh = 0;
            Assert.Equal(0, Grid.GridFixXYZ(head, 3504321.0, y, ref dy, ref dx, ref dh));
            LibraryJobTests.Near(ShiftE(3504321.0, y), dy, 1e-9);
            LibraryJobTests.Near(ShiftN(3504321.0, y), dx, 1e-9);
            LibraryJobTests.Near(ShiftU(3504321.0, y), dh, 1e-9);
        }
    }
}
