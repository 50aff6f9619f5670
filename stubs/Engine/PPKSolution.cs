// Plain stand-in for the missing processing engine (assembly PostProcess): instead of solving kinematic
// baselines, it reads their PPK solutions from text files (*.ppk): those in an imported Hisurvey folder into
// solved PPK_POST DynamicLines, the one beside a kinematic or stop-and-go observation file into a PPK or
// STOP_AND_GO line (Import.cs). Not the engine's code: written from the callers in 004_MELROTOR/src.
//
// File layout (plain text, invariant culture, one epoch per line, fields separated by blanks; lines starting
// with '%' or '#' and blank lines are skipped):
//   date time B L H Q ns sdx sdy sdz baseB baseL baseH antH
//   date time    GPS time of the epoch, yyyy/MM/dd HH:mm:ss[.fff] (GPS time scale, not UTC)
//   B L H        rover position, WGS-84: latitude and longitude in decimal degrees, ellipsoidal height in m
//   Q            solution status, 0-255 (0 single ... 4 fixed)
//   ns           number of satellites
//   sdx sdy sdz  standard deviations of the rover position in m
//   baseB baseL baseH  base position, WGS-84, as B L H
//   antH         rover antenna height in m
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GPSData;
using QUADATIA.CoordLib;

namespace PostProcess
{
    public partial class PostProjectDoc
    {
        /// <summary>
        /// Reads every *.ppk file in the folder and its subfolders (in name order) into a solved PPK_POST
        /// DynamicLine named after the file and adds it to BaselineList. A file with a line that is not an epoch
        /// is refused with an info message. Returns the number of lines added.
        /// </summary>
        public int ImportPPKSolutions(string folder)
        {
            string[] files = Directory.GetFiles(folder, "*.ppk", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            int added = 0;
            foreach (string file in files)
            {
                if (AddSolvedLine(file, DynamicSloveMode.PPK_POST) != null)
                {
                    added++;
                }
            }
            return added;
        }

        /// <summary>
        /// Adds the PPK solution file as a solved DynamicLine named after the file, in the given solve mode
        /// (a DynamicSloveStopAndGoResult for STOP_AND_GO, else a DynamicSlovePPKResult). A file with a line that
        /// is not an epoch is refused with an info message and gives null.
        /// </summary>
        private DynamicLine AddSolvedLine(string file, DynamicSloveMode mode)
        {
            try
            {
                List<OneRTKResult> epochs = ReadPPKSolution(file);
                DynamicLine line = new DynamicLine();
                line.LineName = Path.GetFileNameWithoutExtension(file);
                if (mode == DynamicSloveMode.STOP_AND_GO)
                {
                    DynamicSloveStopAndGoResult result = new DynamicSloveStopAndGoResult();
                    result.GoResults.AddRange(epochs);
                    line.SolveResultManage.DynamicResultList.Add(result);
                }
                else
                {
                    DynamicSlovePPKResult result = new DynamicSlovePPKResult();
                    result.GoResults.AddRange(epochs);
                    line.SolveResultManage.DynamicResultList.Add(result);
                }
                line.SolveResultManage.IsHaveSolved = true;
                line.SolveResultManage.IsSolveCorrect = true;
                line.SolveResultManage.SolveMode = mode;
                BaselineList.Add(line);
                return line;
            }
            catch (Exception ex)
            {
                PostProinfoMsg(new ProcessInfoEventArgs("Error in PPK solution file " + Path.GetFileName(file) + ": " + ex.Message,
                    ProInfoType.ImportFile, ProInfoSourceType.DataImport, file));
                return null;
            }
        }

        /// <summary>
        /// The epochs of a PPK solution file (layout at the top of this file), with N, E, U in the project datum
        /// and the standard deviations also as Std_Hori, Std_Ver and Rms (0.1 mm).
        /// </summary>
        private List<OneRTKResult> ReadPPKSolution(string file)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            double deg = Math.PI / 180.0;
            List<OneRTKResult> epochs = new List<OneRTKResult>();
            int lineNumber = 0;
            foreach (string text in File.ReadAllLines(file))
            {
                lineNumber++;
                string s = text.Trim();
                if (s.Length == 0 || s.StartsWith("%") || s.StartsWith("#"))
                {
                    continue;
                }
                string[] f = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length != 14)
                {
                    throw new FormatException("line " + lineNumber + ": 14 fields expected");
                }
                OneRTKResult r = new OneRTKResult();
                r.Gt = new GPStime(DateTime.ParseExact(f[0] + " " + f[1], new string[] { "yyyy/MM/dd HH:mm:ss.FFF", "yyyy/MM/dd HH:mm:ss" }, inv, DateTimeStyles.None));
                r.b = double.Parse(f[2], inv) * deg;
                r.l = double.Parse(f[3], inv) * deg;
                r.h = double.Parse(f[4], inv);
                r.Status = byte.Parse(f[5], inv);
                r.SateNum = byte.Parse(f[6], inv);
                r.sdx = double.Parse(f[7], inv);
                r.sdy = double.Parse(f[8], inv);
                r.sdz = double.Parse(f[9], inv);
                r.baseb = double.Parse(f[10], inv) * deg;
                r.basel = double.Parse(f[11], inv) * deg;
                r.baseh = double.Parse(f[12], inv);
                r.roverAntHeight = double.Parse(f[13], inv);
                Coord.BLHtoxyh(ProInfo.myDatumPar, ProInfo.myTempPar, r.b, r.l, r.h, ref r.N, ref r.E, ref r.U);
                r.Std_Hori = (float)(Math.Sqrt(r.sdx * r.sdx + r.sdy * r.sdy) * 1e4);
                r.Std_Ver = (float)(r.sdz * 1e4);
                r.Rms = (float)(Math.Sqrt(r.sdx * r.sdx + r.sdy * r.sdy + r.sdz * r.sdz) * 1e4);
                epochs.Add(r);
            }
            return epochs;
        }
    }
}
