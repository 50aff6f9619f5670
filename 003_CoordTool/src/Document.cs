using System;
using QUADATIA.CoordLib;

namespace CoordTool
{
    public class Document
    {
        public static readonly Document Instance = new Document();

        /// <summary>
        /// UI language: 0 zh-CN, 1 en, 2 ru, 3 pt, 4 tr, 5 es (the order of cbLanguage).
        /// </summary>
        public static int lang = 0;

        /// <summary>
        /// Angle format codes of the source and target B/L boxes; 3 is DDD:MM:SS.sssss.
        /// </summary>
        public static int DMSstrIndex1 = 3;
        public static int DMSstrIndex2 = 3;

        public QUADATIATempPar myTempPar = new QUADATIATempPar();
        public QUADATIADatumPar myDatumPar = new QUADATIADatumPar();
        public string DatumName = "";

        public void Save(System.IO.StreamWriter fs)
        {
            // Read expects exactly this "lang=N" form on the first line.
            fs.WriteLine("lang=" + lang.ToString());
        }

        /// <summary>
        /// Only the first line is read. A missing '=' or an unreadable number throws, is swallowed,
        /// and leaves lang unchanged.
        /// </summary>
        public void Read(System.IO.StreamReader fs)
        {
            try
            {
                string line = fs.ReadLine();
                string value = line.Split(new char[] { '=' })[1];
                lang = int.Parse(value);
            }
            catch { }
        }
    };

}
