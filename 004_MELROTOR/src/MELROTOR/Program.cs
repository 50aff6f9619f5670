using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NetAdjust;
using PostProcess;
using QUADATIA.CoordLib;

namespace MELROTOR
{
    static class Program
    {
        /// <summary>
        /// Settings file beside the executable; its first line is "lang=N".
        /// </summary>
        public const string SettingFileName = "MELROTOR.ini";

        /// <summary>
        /// Starts MELROTOR on the project folder named on the command line (the current folder when none).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            string exePath = AppDomain.CurrentDomain.BaseDirectory;
            string settingFile = Path.Combine(exePath, SettingFileName);
            if (File.Exists(settingFile))
            {
                using (StreamReader sr = new StreamReader(settingFile))
                {
                    Document.Read(sr);
                }
            }
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());

            Document.myTempPar = new QUADATIATempPar();
            Document.myTempPar.pEllipser = DatumReader.ReadEllipses(Path.Combine(exePath, "GeoPath", "Ellipse.csv"));

            // The expiry date of an encrypted datum is checked against today.
            DateTime today = DateTime.Today;
            Coord.Now_Year = today.Year;
            Coord.Now_Month = today.Month;
            Coord.Now_Day = today.Day;

            TimeSpan utcOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
            Document.tzHour = utcOffset.Hours;
            Document.tzMinute = utcOffset.Minutes;

            OpenProject(args.Length > 0 ? args[0] : Environment.CurrentDirectory);

            Application.Run(frmWorkSpace.Instance = new frmWorkSpace());
        }

        /// <summary>
        /// Opens the project folder as Document.ProcessMain, with an empty adjustment: ReportDirect is its Report
        /// subfolder, the datum its first .dam file (the library's default datum when there is none or it cannot be
        /// read).
        /// </summary>
        public static PostProjectDoc OpenProject(string projectDirectory)
        {
            string dir = Path.GetFullPath(projectDirectory);
            PostProjectDoc doc = new PostProjectDoc();
            doc.ProInfo.ProMainDirect = dir;
            doc.ProInfo.ReportDirect = Path.Combine(dir, "Report") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(doc.ProInfo.ReportDirect);
            doc.ProInfo.myTempPar = Document.myTempPar != null ? Document.myTempPar : new QUADATIATempPar();

            string[] datumFiles = Directory.GetFiles(dir, "*.dam");
            Array.Sort(datumFiles, StringComparer.Ordinal);
            if (datumFiles.Length > 0)
            {
                bool succeed = false;
                QUADATIADatumPar datum = DatumReader.ReadDatumPar(datumFiles[0], ref succeed, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GeoPath"));
                if (succeed)
                {
                    doc.ProInfo.myDatumPar = datum;
                    doc.ProInfo.datumName = Path.GetFileNameWithoutExtension(datumFiles[0]);
                }
            }

            Document.ProcessMain = doc;
            Document.AjustMain = new NetAdjustMain();
            return doc;
        }
    }
}
