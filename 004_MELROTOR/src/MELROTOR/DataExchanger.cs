using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using QUADATIA.CoordLib;
using MELROTOR;

namespace MELROTOR
{
    /// <summary>
    /// The export formats of the PPK raw points, in the order of frmExport's ResultFilelistView.
    /// </summary>
    public enum ExportDataFormate
    {
        DXF,
        SHP,
        CSV,
        CASS,
        SCSG,
        PREGEO,
        ASC
    }
}

namespace DataExchanger
{
    /// <summary>
    /// Writes the raw points (GPSRawData) of a Hisurvey project to exchange files. Local coordinates: x north,
    /// y east, h height, in metres. Where a writer takes the order flag, the points are written by time,
    /// ascending, or descending when the flag is true.
    /// </summary>
    public class DataExchanger<T>
    {
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// ASCII DXF (R12) drawing: each point as a POINT on layer POINT at (y, x, h) and its name as a TEXT on
        /// layer NAME at the same place.
        /// </summary>
        public static void rawToDxf(GPSRawdataCollection col, string path)
        {
            using (StreamWriter sw = NewWriter(path))
            {
                WriteGroups(sw, "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1009", "0", "ENDSEC");
                WriteGroups(sw, "0", "SECTION", "2", "ENTITIES");
                foreach (GPSRawData p in col)
                {
                    string e = F3(p.y), n = F3(p.x), h = F3(p.h);
                    WriteGroups(sw, "0", "POINT", "8", "POINT", "10", e, "20", n, "30", h);
                    WriteGroups(sw, "0", "TEXT", "8", "NAME", "10", e, "20", n, "30", h, "40", "1.0", "1", p.Name);
                }
                WriteGroups(sw, "0", "ENDSEC", "0", "EOF");
            }
        }

        /// <summary>
        /// ESRI point shapefile (.shp, .shx, .dbf beside path): each point at (y, x) with z = h, and the
        /// attributes NAME and CODE.
        /// </summary>
        public static void rawToShp(GPSRawdataCollection col, string path, QUADATIADatumPar datumPar)
        {
            DbfCharacterField name = new DbfCharacterField("NAME", FieldLength(col.Select(p => p.Name)));
            DbfCharacterField code = new DbfCharacterField("CODE", FieldLength(col.Select(p => p.Code)));
            ShapefileWriterOptions options = new ShapefileWriterOptions(ShapeType.PointZM, name, code);
            options.Encoding = new UTF8Encoding(false);
            using (ShapefileWriter writer = Shapefile.OpenWrite(path, options))
            {
                foreach (GPSRawData p in col)
                {
                    writer.Geometry = new Point(p.y, p.x, p.h);
                    name.StringValue = p.Name;
                    code.StringValue = p.Code;
                    writer.Write();
                }
            }
        }

        /// <summary>
        /// CSV with a header line: name, code, local time (the header names its offset from UTC, tzHours), B and
        /// L in decimal degrees, H, x, y, h, antenna height, status, satellites, hrms, vrms.
        /// </summary>
        public static void rawToCsv(GPSRawdataCollection col, bool descending, string path, double tzHours)
        {
            using (StreamWriter sw = NewWriter(path))
            {
                sw.WriteLine("Name,Code,Time(UTC" + ZoneOffset(tzHours) + "),B(deg),L(deg),H(m),x(m),y(m),h(m),Antenna height(m),Status,Satellites,Hrms(m),Vrms(m)");
                foreach (GPSRawData p in Ordered(col, descending))
                {
                    sw.WriteLine(string.Join(",", new string[] {
                        p.Name, p.Code, p.Time.ToString(GPSRawdataCollection.TimeFormat, inv),
                        (p.B * 180.0 / Math.PI).ToString("F10", inv), (p.L * 180.0 / Math.PI).ToString("F10", inv), F3(p.H),
                        F3(p.x), F3(p.y), F3(p.h), F3(p.AntHeight), p.Status.ToString(inv), p.SatNum.ToString(inv),
                        F3(p.Hrms), F3(p.Vrms) }));
                }
            }
        }

        /// <summary>
        /// CASS coordinate list: name,code,east,north,height per line.
        /// </summary>
        public static void rawToCass(GPSRawdataCollection col, bool descending, string path)
        {
            using (StreamWriter sw = NewWriter(path))
            {
                foreach (GPSRawData p in Ordered(col, descending))
                {
                    sw.WriteLine(p.Name + "," + p.Code + "," + F3(p.y) + "," + F3(p.x) + "," + F3(p.h));
                }
            }
        }

        /// <summary>SCSG point list: see WritePointList.</summary>
        public static void rawToScsg(GPSRawdataCollection col, bool descending, string path)
        {
            WritePointList(col, descending, path);
        }

        /// <summary>PREGEO point list: see WritePointList.</summary>
        public static void rawToPregeo(GPSRawdataCollection col, bool descending, string path)
        {
            WritePointList(col, descending, path);
        }

        /// <summary>ASCII point list: see WritePointList.</summary>
        public static void rawToAsc(GPSRawdataCollection col, bool descending, string path)
        {
            WritePointList(col, descending, path);
        }

        /// <summary>
        /// The plain point list: name,x,y,h per line.
        /// </summary>
        private static void WritePointList(GPSRawdataCollection col, bool descending, string path)
        {
            using (StreamWriter sw = NewWriter(path))
            {
                foreach (GPSRawData p in Ordered(col, descending))
                {
                    sw.WriteLine(p.Name + "," + F3(p.x) + "," + F3(p.y) + "," + F3(p.h));
                }
            }
        }

        private static IEnumerable<GPSRawData> Ordered(GPSRawdataCollection col, bool descending)
        {
            return descending ? col.OrderByDescending(p => p.Time) : col.OrderBy(p => p.Time);
        }

        private static StreamWriter NewWriter(string path)
        {
            return new StreamWriter(path, false, new UTF8Encoding(false));
        }

        private static void WriteGroups(StreamWriter sw, params string[] lines)
        {
            foreach (string line in lines)
            {
                sw.WriteLine(line);
            }
        }

        private static string F3(double v)
        {
            return v.ToString("F3", inv);
        }

        /// <summary>"+08:00" for 8 hours, "-03:30" for -3.5.</summary>
        private static string ZoneOffset(double tzHours)
        {
            int minutes = (int)Math.Round(Math.Abs(tzHours) * 60.0);
            return (tzHours < 0 ? "-" : "+") + (minutes / 60).ToString("00", inv) + ":" + (minutes % 60).ToString("00", inv);
        }

        /// <summary>Width of a DBF text field holding the longest of the texts (1 to 254 bytes).</summary>
        private static int FieldLength(IEnumerable<string> texts)
        {
            int max = 1;
            foreach (string s in texts)
            {
                max = Math.Max(max, Encoding.UTF8.GetByteCount(s ?? ""));
            }
            return Math.Min(max, 254);
        }
    }
}
