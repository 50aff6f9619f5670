using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Grid corrections: height anomaly (and B/L correction) grids read through ZHDBINHead, plane
    /// XY shift grids (GRD, or ZGF/GGF/BIN with two floats per node) and XYZ shift grids (GSF).
    /// </summary>
    public class Grid
    {
        public class GIClass
        {
            /// <summary>
            /// Height grid file format: ZGF, GGF, BIN (NGS GEOID99 layout), GRD.
            /// </summary>
            public enum GpcModelEnum
            {
                ModelOld = 1,
                Model2 = 2,
                ModelBin = 3,
                ModelNew = 4
            };
        }

        /// <summary>
        /// Value of the height grid at latitude B and longitude L (radians), bilinear between the
        /// four nodes around the point; 0 outside the grid. head.Model gives the file format
        /// (GpcModelEnum); any other value uses the header as already read.
        /// </summary>
        public static double GridFixHeight(ZHDBINHead head, double B, double L)
        {
            ZHDBINHead grid = head;
            if (head.Model >= (int)GIClass.GpcModelEnum.ModelOld && head.Model <= (int)GIClass.GpcModelEnum.ModelNew)
            {
                // The header read overwrites Model, so it goes into a copy.
                grid = head.Clone();
                if (!ZHDBINHead.ReadHGridFileHead(head.FilePath, head.Model, ref grid))
                    return 0.0;
            }
            double value;
            double l = L * 180.0 / Math.PI;
            // NGS grids give longitudes from 0 to 360 east.
            if (l < grid.GLOMN)
                l += 360.0;
            if (!GetBiLinear(grid, B * 180.0 / Math.PI, l, 1, 1, out value))
                return 0.0;
            return value;
        }

        /// <summary>
        /// Plane shift at north x, east y: dy (east) and dx (north). head.Model is the datum's
        /// GridCorrectModel: 3 interpolates bilinearly, any other uses the B-spline. Returns 0, or
        /// -1 when the grid gives no correction (outside, no-data node, unknown format).
        /// </summary>
        public static double GridFixXY(ZHDBINHead head, double x, double y, ref double dy, ref double dx)
        {
            string ext = GetExtension(head.FilePath);
            if (ext == "GRD")
            {
                Interpolation_2D interpolation = new Interpolation_2D(y, x, head.FilePath);
                if (interpolation.doInterpolation(GetMethod(head)) != 0)
                    return -1;
                dy = interpolation.getShift_value_E();
                dx = interpolation.getShift_value_N();
                return 0;
            }
            if (ext == "GSF")
            {
                double dh = 0.0;
                return GridFixXYZ(head, x, y, ref dy, ref dx, ref dh);
            }
            int fileType = ext == "ZGF" ? (int)LIMIT.GEOIDH_BINARY : ext == "GGF" ? (int)LIMIT.OLDFUGEOIDH_BIN : ext == "BIN" ? (int)LIMIT.HGRID_BINARY : 0;
            if (fileType == 0)
                return -1;
            ZHDBINHead grid = head.Clone();
            if (!ZHDBINHead.ReadHGridFileHead(head.FilePath, fileType, ref grid))
                return -1;
            // Two floats per node, east then north, as in the GRD layout.
            double east, north;
            if (!GetBiLinear(grid, x, y, 2, 1, out east) || !GetBiLinear(grid, x, y, 2, 2, out north))
                return -1;
            dy = east;
            dx = north;
            return 0;
        }

        /// <summary>
        /// Shift at north x, east y from a GSF grid (east, north, up per node): dy, dx and dh.
        /// Returns 0, or -1 when the grid gives no correction.
        /// </summary>
        public static double GridFixXYZ(ZHDBINHead head, double x, double y, ref double dy, ref double dx, ref double dh)
        {
            if (GetExtension(head.FilePath) != "GSF")
                return -1;
            Interpolation_3D interpolation = new Interpolation_3D(y, x, head.FilePath);
            if (interpolation.doInterpolation(GetMethod(head)) != 0)
                return -1;
            dy = interpolation.getShift_value_E();
            dx = interpolation.getShift_value_N();
            dh = interpolation.getShift_value_Z();
            return 0;
        }

        private static int GetMethod(ZHDBINHead head)
        {
            // GridCorrectModel 3 is bilinear; the interpolators take 1 for bilinear, 2 for B-spline.
            return head.Model == 3 ? 1 : 2;
        }

        private static string GetExtension(string file)
        {
            if (file == null || file.Length < 3)
                return "";
            return file.Substring(file.Length - 3, 3).ToUpper();
        }

        /// <summary>
        /// Bilinear value at (row coordinate b, column coordinate l) in header units; false outside
        /// the grid.
        /// </summary>
        private static bool GetBiLinear(ZHDBINHead grid, double b, double l, int dimention, int col, out double value)
        {
            value = 0.0;
            if (grid.NLA < 2 || grid.NLO < 2 || grid.DLA <= 0.0 || grid.DLO <= 0.0)
                return false;
            double r = (b - grid.GLAMN) / grid.DLA;
            double c = (l - grid.GLOMN) / grid.DLO;
            if (r < 0.0 || c < 0.0 || r > grid.NLA - 1 || c > grid.NLO - 1)
                return false;
            int Hi = Math.Min((int)r, grid.NLA - 2);
            int Wi = Math.Min((int)c, grid.NLO - 2);
            double u = r - Hi;
            double v = c - Wi;
            using (FileStream fs = new FileStream(grid.FilePath, FileMode.Open, FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(fs);
                double z00 = grid.GetValueAt(reader, Hi, Wi, dimention, col);
                double z01 = grid.GetValueAt(reader, Hi, Wi + 1, dimention, col);
                double z10 = grid.GetValueAt(reader, Hi + 1, Wi, dimention, col);
                double z11 = grid.GetValueAt(reader, Hi + 1, Wi + 1, dimention, col);
                value = z00 + (z01 - z00) * v + (z10 - z00) * u + (z00 - z01 - z10 + z11) * u * v;
            }
            return true;
        }
    }
}
