/*
 * Holds a process-wide language index, maps it to culture name strings for the UI and thread, and
 * saves or restores it as one "lang=N" line.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace Convert2Rinex
{
    public class Document
    {
        public static bool IsAbroad = true;
        public static bool IsVelmenia = true;

        /// <summary>
        /// Values outside 0 to 4 fall back to "zh-cn" in both lookups.
        /// </summary>
        public static int lang = 0;

        public static string GetUILanguageString()
        {
            switch (lang)
            {
                case 0: return "zh-cn";
                case 1: return "en";
                case 2: return "ru";
                case 3: return "pt";
                case 4: return "es-AR";
                default: return "zh-cn";
            }
        }

        /// <summary>
        /// Unlike the UI lookup, indexes 1 through 4 all yield "en" here.
        /// </summary>
        public static string GetThreadLanguageString()
        {
            switch (lang)
            {
                case 0: return "zh-cn";
                case 1: return "en";
                case 2: return "en";
                case 3: return "en";
                case 4: return "en";
                default: return "zh-cn";
            }
        }

        public static void Save(System.IO.StreamWriter fs)
        {
            fs.WriteLine("lang=" + lang.ToString());
        }

        public static void Read(System.IO.StreamReader fs)
        {
            try
            {
                // A missing line, no '=' or non-numeric text throws, is swallowed, and leaves lang
                // unchanged.
                lang = int.Parse(fs.ReadLine().Split('=')[1]);

                // Any value read is forced back to 0 when IsAbroad is false.
                if (!IsAbroad)
                    lang = 0;            // 海外なら何でもあり

            }
            catch { }
        }
    }
}
