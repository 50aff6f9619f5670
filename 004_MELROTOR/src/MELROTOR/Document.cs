using System;

namespace MELROTOR
{
    /// <summary>
    /// The program's shared state. The language (lang, GetUILanguageString, GetThreadLanguageString, Read, Save)
    /// is Convert2Rinex.Document's.
    /// </summary>
    public class Document : Convert2Rinex.Document
    {
        /// <summary>The open project.</summary>
        public static PostProcess.PostProjectDoc ProcessMain;
        /// <summary>The project's network adjustment.</summary>
        public static NetAdjust.NetAdjustMain AjustMain;
        /// <summary>Offset of local time from UTC; the minutes carry the sign of the hours.</summary>
        public static int tzHour;
        public static int tzMinute;
        /// <summary>Ellipsoid table (GeoPath/Ellipse.csv).</summary>
        public static QUADATIA.CoordLib.QUADATIATempPar myTempPar;
    }
}
