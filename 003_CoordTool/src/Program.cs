using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QUADATIA.CoordLib;

namespace CoordTool
{
    static class Program
    {
        /// <summary>
        /// The language saved in CoordSettings.txt beside the executable picks the UI culture;
        /// numbers always use a culture with '.' as the decimal separator.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoordSettings.txt");
            if (File.Exists(settings))
            {
                using (StreamReader sr = new StreamReader(settings))
                {
                    Document.Instance.Read(sr);
                }
            }
            string ui;
            switch (Document.lang)
            {
                case 1: ui = "en"; break;
                case 2: ui = "ru"; break;
                case 3: ui = "pt"; break;
                case 4: ui = "tr"; break;
                case 5: ui = "es"; break;
                default: ui = "zh-CN"; break;
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ui);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Document.lang == 0 ? "zh-CN" : "en-US");

            // The expiry date of an encrypted datum is checked against this date.
            Coord.Now_Year = DateTime.Today.Year;
            Coord.Now_Month = DateTime.Today.Month;
            Coord.Now_Day = DateTime.Today.Day;

            Application.Run(new frmMain());
        }
    }
}
