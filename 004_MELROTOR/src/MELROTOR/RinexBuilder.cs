/*
 * Turns one observation record, its epochs and its ephemerides into RINEX 2.11 text files.
 * Convert2RinexFile names every output after the observation file and the two-digit year of the
 * first epoch. It always writes the observation file, and writes a GPS or GLONASS navigation file
 * only when that array has entries. Each line is built from fixed-width helpers (HeaderLine, A, F,
 * I, D) that pad or cut fields to their columns using the invariant culture. While epochs are
 * written, progress goes out through the static ConvertStepMsg event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using BaseObsData;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// Signature of ConvertStepMsg handlers; OnStep raises it with a null sender.
    /// </summary>
    public delegate void ConStepEvent(object sender, ConStepEventArgs e);

    public class ConStepEventArgs : EventArgs
    {
        /// <summary>
        /// OnStep fills these from WriteObsFile: a 1-based count of epochs written, the total epoch
        /// count, and the observation file name.
        /// </summary>
        public int CurrentStep;
        public int TotalSteps;
        public string StepMsg;

        public ConStepEventArgs(int current, int total, string msg)
        {
            CurrentStep = current;
            TotalSteps = total;
            StepMsg = msg;
        }
    }

    /// <summary>
    /// Writes the project's observation files as RINEX 2.11 files: observations (*.yyO), GPS navigation (*.yyN) and
    /// GLONASS navigation (*.yyG). RINEX 2.11 has no navigation file for BeiDou and Galileo.
    /// </summary>
    public class RinexBuilder
    {
        /// <summary>Progress of the file being written (epochs written of all).</summary>
        public static event ConStepEvent ConvertStepMsg;

        /// <summary>Folder in which the RINEX files are written.</summary>
        private static string rnxPath = "";

        /// <summary>Folder of the RINEX files: the one set in frmRinexBuilderOption, else the Rinex folder of the project.</summary>
        public static string RnxPath
        {
            get
            {
                // An empty setting falls back to the project's Rinex folder; with no project
                // loaded, the result is the empty string.
                if (rnxPath == "" && Document.ProcessMain != null)
                {
                    return Path.Combine(Document.ProcessMain.ProInfo.ProMainDirect, "Rinex");
                }
                return rnxPath;
            }
            // Null is stored as "" so the getter's fallback test still applies.
            set { rnxPath = value == null ? "" : value; }
        }

        /// <summary>
        /// The invariant culture keeps '.' as the decimal separator whatever the machine locale, as
        /// RINEX columns need.
        /// </summary>
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Writes the epochs of obsRec as a RINEX 2.11 observation file and its ephemerides as navigation files into
        /// outDir, named as the observation file with the extension .yyO, .yyN, .yyG (yy the year of the first
        /// epoch). Returns the path of the observation file.
        /// </summary>
        public static string Convert2RinexFile(ObsFile obsRec, EpochObserv[] epochs, GPSEphemeris[] gps, GLOEphemeris[] glo, CMPEphemeris[] cmp, GALEphemeris[] gal, string outDir)
        {
            Directory.CreateDirectory(outDir);
            // With no epochs, the year comes from the record's start time. year % 100 formatted
            // "00" always gives two digits for the extension.
            DateTime first = epochs.Length > 0 ? epochs[0].Time.datetime : obsRec.StartTime.datetime;
            string name = Path.GetFileNameWithoutExtension(obsRec.ObsFileName);
            string yy = (first.Year % 100).ToString("00");
            string obsPath = Path.Combine(outDir, name + "." + yy + "O");

            WriteObsFile(obsPath, obsRec, epochs);
            // Empty arrays skip their navigation file, while a null array would throw here.
            if (gps.Length > 0)
            {
                WriteGPSNavFile(Path.Combine(outDir, name + "." + yy + "N"), gps);
            }
            if (glo.Length > 0)
            {
                WriteGLONavFile(Path.Combine(outDir, name + "." + yy + "G"), glo);
            }
            return obsPath;
        }

        private static void OnStep(int current, int total, string msg)
        {
            // Copying to a local keeps the handler from turning null between the check and the
            // call.
            ConStepEvent handler = ConvertStepMsg;
            if (handler != null)
            {
                handler(null, new ConStepEventArgs(current, total, msg));
            }
        }

        /// <summary>A header line: the 60 columns of content and the label.</summary>
        private static string HeaderLine(string content, string label)
        {
            // Cutting to 60 columns keeps the label always starting at column 61.
            if (content.Length > 60)
            {
                content = content.Substring(0, 60);
            }
            return content.PadRight(60) + label;
        }

        /// <summary>
        /// Left-justifies text in exactly width columns, cutting longer text and turning null into
        /// blanks.
        /// </summary>
        private static string A(string s, int width)
        {
            s = s == null ? "" : s;
            return s.Length > width ? s.Substring(0, width) : s.PadRight(width);
        }

        /// <summary>
        /// Right-justifies with fixed decimals, and never cuts, so a value too wide for its field
        /// pushes later columns right. F(2.11, 9, 2) gives "     2.11".
        /// </summary>
        private static string F(double v, int width, int decimals)
        {
            return v.ToString("F" + decimals, inv).PadLeft(width);
        }

        private static string I(int v, int width)
        {
            return v.ToString(inv).PadLeft(width);
        }

        /// <summary>Seconds of the minute, with the fraction.</summary>
        private static double Seconds(DateTime t)
        {
            // The remainder of ticks within one minute gives seconds with their fraction: a time
            // of 12:34:56.5 gives 56.5.
            return (t.Ticks % TimeSpan.TicksPerMinute) / (double)TimeSpan.TicksPerSecond;
        }

        private static string ProgramLine()
        {
            // Three 20-column fields: the program name, a blank run-by field and the UTC write
            // time.
            return HeaderLine(A("MELROTOR", 20) + A("", 20) + A(DateTime.UtcNow.ToString("yyyyMMdd HHmmss", inv) + " UTC", 20), "PGM / RUN BY / DATE");
        }

        private static string TimeOfObs(DateTime t)
        {
            // Six I6 date fields and an F13.7 seconds field; the time system is written as GPS in
            // every case.
            return I(t.Year, 6) + I(t.Month, 6) + I(t.Day, 6) + I(t.Hour, 6) + I(t.Minute, 6) + F(Seconds(t), 13, 7) + "     GPS";
        }

        private static void WriteObsFile(string path, ObsFile obsRec, EpochObserv[] epochs)
        {
            // satellite system of the file: G, R, E, C ... or M for mixed
            char system = ' ';
            // The system letter is the first PRN character, and any second, different letter makes
            // it M. An empty PRN counts as G, and no satellites at all leaves ' ', which is
            // written as GPS.
            foreach (EpochObserv epoch in epochs)
            {
                foreach (SatObserv sat in epoch.SatList)
                {
                    char s = sat.Prn.Length > 0 ? sat.Prn[0] : 'G';
                    system = system == ' ' || system == s ? s : 'M';
                }
            }
            // A single system other than GPS or mixed is written as its bare letter.
            string systemText = system == 'G' || system == ' ' ? "G (GPS)" : (system == 'M' ? "M (MIXED)" : system.ToString());

            List<string> types = obsRec.ObsTypes;
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.ASCII))
            {
                sw.WriteLine(HeaderLine(F(2.11, 9, 2) + new string(' ', 11) + A("OBSERVATION DATA", 20) + systemText, "RINEX VERSION / TYPE"));
                sw.WriteLine(ProgramLine());
                sw.WriteLine(HeaderLine(A(obsRec.StationName, 60), "MARKER NAME"));
                sw.WriteLine(HeaderLine(A(obsRec.MarkerNumber, 20), "MARKER NUMBER"));
                sw.WriteLine(HeaderLine(A(obsRec.Observer, 20) + A(obsRec.Agency, 40), "OBSERVER / AGENCY"));
                sw.WriteLine(HeaderLine(A(obsRec.ReceiverNumber, 20) + A(obsRec.ReceiverType, 20) + A(obsRec.ReceiverVersion, 20), "REC # / TYPE / VERS"));
                sw.WriteLine(HeaderLine(A(obsRec.AntennaNumber, 20) + A(obsRec.AntennaType, 20), "ANT # / TYPE"));
                sw.WriteLine(HeaderLine(F(obsRec.ApproxPosition.x, 14, 4) + F(obsRec.ApproxPosition.y, 14, 4) + F(obsRec.ApproxPosition.z, 14, 4), "APPROX POSITION XYZ"));
                sw.WriteLine(HeaderLine(F(obsRec.AntennaHeight, 14, 4) + F(obsRec.AntennaEast, 14, 4) + F(obsRec.AntennaNorth, 14, 4), "ANTENNA: DELTA H/E/N"));
                sw.WriteLine(HeaderLine(I(1, 6) + I(1, 6), "WAVELENGTH FACT L1/2"));
                // The k == 0 test writes one line even for zero types. With 11 types, the first
                // line holds the count and nine types, and the second line holds six blanks and
                // two types.
                for (int k = 0; k == 0 || k < types.Count; k += 9)
                {
                    StringBuilder sb = new StringBuilder(k == 0 ? I(types.Count, 6) : new string(' ', 6));
                    for (int n = k; n < k + 9 && n < types.Count; n++)
                    {
                        // Each type takes six columns: four blanks, then the code cut or padded to
                        // two characters.
                        sb.Append("    ").Append(A(types[n], 2));
                    }
                    sw.WriteLine(HeaderLine(sb.ToString(), "# / TYPES OF OBSERV"));
                }
                // A zero or negative interval leaves out the INTERVAL line.
                if (obsRec.Interval > 0)
                {
                    sw.WriteLine(HeaderLine(F(obsRec.Interval, 10, 3), "INTERVAL"));
                }
                if (epochs.Length > 0)
                {
                    sw.WriteLine(HeaderLine(TimeOfObs(epochs[0].Time.datetime), "TIME OF FIRST OBS"));
                    sw.WriteLine(HeaderLine(TimeOfObs(epochs[epochs.Length - 1].Time.datetime), "TIME OF LAST OBS"));
                }
                sw.WriteLine(HeaderLine("", "END OF HEADER"));

                // Progress is reported about every 1% of epochs, plus the last one. With 1000
                // epochs the step is 10, so reports come after epochs 1, 11, 21 ... 991 and 1000.
                int step = Math.Max(1, epochs.Length / 100);
                for (int i = 0; i < epochs.Length; i++)
                {
                    WriteEpoch(sw, epochs[i], types.Count);
                    if (i % step == 0 || i == epochs.Length - 1)
                    {
                        OnStep(i + 1, epochs.Length, obsRec.ObsFileName);
                    }
                }
            }
        }

        /// <summary>An epoch record: time, flag, satellites (12 a line), clock offset, then the observations (5 a line).</summary>
        private static void WriteEpoch(StreamWriter sw, EpochObserv epoch, int typeCount)
        {
            DateTime t = epoch.Time.datetime;
            StringBuilder sb = new StringBuilder();
            // Epoch line layout: a blank, a two-digit year, then month, day, hour and minute in
            // three columns each.
            sb.Append(' ').Append((t.Year % 100).ToString("00", inv)).Append(I(t.Month, 3)).Append(I(t.Day, 3)).Append(I(t.Hour, 3)).Append(I(t.Minute, 3));
            sb.Append(F(Seconds(t), 11, 7)).Append("  ").Append(I(epoch.Flag, 1)).Append(I(epoch.SatList.Count, 3));
            for (int k = 0; k < epoch.SatList.Count; k++)
            {
                // After every 12 satellites the line is written, and the next one starts with 32
                // blanks so the PRNs stay in the same columns.
                if (k > 0 && k % 12 == 0)
                {
                    sw.WriteLine(sb.ToString().TrimEnd());
                    sb = new StringBuilder(new string(' ', 32));
                }
                string prn = epoch.SatList[k].Prn;
                // Each PRN must be a letter followed by an integer, or Substring or int.Parse
                // throws. The number is written with two digits, so "G5" becomes "G05".
                sb.Append(prn.Substring(0, 1)).Append(int.Parse(prn.Substring(1), inv).ToString("00", inv));
                // The clock offset follows the last satellite of the first line and is padded to
                // column 69. With 5 satellites, k = 4: the line is 47 columns long, 21 blanks
                // bring it to 68, and F12.9 fills columns 69 to 80.
                if (k == Math.Min(epoch.SatList.Count, 12) - 1 && epoch.ClockOffset != 0)
                {
                    sb.Append(new string(' ', 3 * (11 - k))).Append(F(epoch.ClockOffset, 12, 9));
                }
            }
            // Trailing blanks are dropped, which also trims lines that end in empty observation
            // slots.
            sw.WriteLine(sb.ToString().TrimEnd());

            foreach (SatObserv sat in epoch.SatList)
            {
                sb = new StringBuilder();
                for (int n = 0; n < typeCount; n++)
                {
                    // Five observations per line, each 16 columns: F14.3, then one LLI and one SSI
                    // character.
                    if (n > 0 && n % 5 == 0)
                    {
                        sw.WriteLine(sb.ToString().TrimEnd());
                        sb = new StringBuilder();
                    }
                    // A missing entry, beyond the values array or NaN, becomes 16 blanks so later
                    // types keep their columns.
                    double v = n < sat.Values.Length ? sat.Values[n] : double.NaN;
                    if (double.IsNaN(v))
                    {
                        sb.Append(new string(' ', 16));
                        continue;
                    }
                    byte lli = n < sat.LLI.Length ? sat.LLI[n] : (byte)0;
                    byte ssi = n < sat.SSI.Length ? sat.SSI[n] : (byte)0;
                    // LLI or SSI of 0 is written as a blank; the layout assumes single-digit
                    // flags.
                    sb.Append(F(v, 14, 3)).Append(lli == 0 ? " " : lli.ToString(inv)).Append(ssi == 0 ? " " : ssi.ToString(inv));
                }
                sw.WriteLine(sb.ToString().TrimEnd());
            }
        }

        /// <summary>A value in the D19.12 form of the navigation records.</summary>
        private static string D(double v)
        {
            // With 12 fixed mantissa digits, 1.5 gives "1.500000000000D+00", right-justified to 19
            // columns.
            return v.ToString("0.000000000000E+00", inv).Replace('E', 'D').PadLeft(19);
        }

        private static string NavTime(DateTime t)
        {
            // The navigation epoch uses F5.1 for seconds, unlike the F11.7 of observation epochs.
            return " " + (t.Year % 100).ToString("00", inv) + I(t.Month, 3) + I(t.Day, 3) + I(t.Hour, 3) + I(t.Minute, 3) + F(Seconds(t), 5, 1);
        }

        private static void WriteGPSNavFile(string path, GPSEphemeris[] gps)
        {
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.ASCII))
            {
                sw.WriteLine(HeaderLine(F(2.11, 9, 2) + new string(' ', 11) + A("N: GPS NAV DATA", 40), "RINEX VERSION / TYPE"));
                sw.WriteLine(ProgramLine());
                sw.WriteLine(HeaderLine("", "END OF HEADER"));
                foreach (GPSEphemeris e in gps)
                {
                    // Seven broadcast orbit lines of four values each, except the last, which
                    // holds two.
                    double[][] rows = new double[][]
                    {
                        new double[] { e.IODE, e.Crs, e.DeltaN, e.M0 },
                        new double[] { e.Cuc, e.e, e.Cus, e.SqrtA },
                        new double[] { e.Toe, e.Cic, e.Omega0, e.Cis },
                        new double[] { e.i0, e.Crc, e.omega, e.OmegaDot },
                        new double[] { e.IDOT, e.CodesOnL2, e.Week, e.L2PFlag },
                        new double[] { e.SVAccuracy, e.SVHealth, e.TGD, e.IODC },
                        new double[] { e.TransTime, e.FitInterval }
                    };
                    // First line of each record: the PRN in two columns, the clock epoch, then
                    // af0, af1 and af2 as D19.12.
                    sw.WriteLine(I(e.PRN, 2) + NavTime(e.Toc) + D(e.af0) + D(e.af1) + D(e.af2));
                    WriteOrbitRows(sw, rows);
                }
            }
        }

        private static void WriteGLONavFile(string path, GLOEphemeris[] glo)
        {
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.ASCII))
            {
                sw.WriteLine(HeaderLine(F(2.11, 9, 2) + new string(' ', 11) + A("G: GLONASS NAV DATA", 40), "RINEX VERSION / TYPE"));
                sw.WriteLine(ProgramLine());
                sw.WriteLine(HeaderLine("", "END OF HEADER"));
                foreach (GLOEphemeris e in glo)
                {
                    // Three orbit lines holding position, velocity, acceleration and one extra
                    // value each.
                    double[][] rows = new double[][]
                    {
                        new double[] { e.X, e.Xdot, e.Xacc, e.Health },
                        new double[] { e.Y, e.Ydot, e.Yacc, e.FreqNum },
                        new double[] { e.Z, e.Zdot, e.Zacc, e.AgeOper }
                    };
                    sw.WriteLine(I(e.Slot, 2) + NavTime(e.Toc) + D(e.MinusTauN) + D(e.PlusGammaN) + D(e.MessageFrameTime));
                    WriteOrbitRows(sw, rows);
                }
            }
        }

        /// <summary>The broadcast orbit lines of a navigation record: 3X, 4D19.12.</summary>
        private static void WriteOrbitRows(StreamWriter sw, double[][] rows)
        {
            foreach (double[] row in rows)
            {
                // Each line starts with three blanks, then its values as D19.12. These lines are
                // not trimmed, unlike the observation lines.
                StringBuilder sb = new StringBuilder("   ");
                foreach (double v in row)
                {
                    sb.Append(D(v));
                }
                sw.WriteLine(sb.ToString());
            }
        }
    }
}
