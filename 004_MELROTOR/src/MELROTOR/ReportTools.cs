 /*
  * Writes positioning results out as reports. Dynamic-line solutions go out as a fixed-width text
  * table or as a binary record stream, single-point results as a text log, and project reports
  * through Word automation. Both dynamic exporters choose the first result object by solve mode
  * (RTD, STOP_AND_GO or PPK), walk its epoch list, and differ only in how they encode each epoch.
  * WordReportBuilder keeps the Word application, document and current selection as instance state,
  * so CreateWord must run before any other member. SaveWord should come before CloseWord.
  */
 using System;
using Microsoft.Office.Interop.Word;
using System.Reflection;
using System.IO;

namespace MELROTOR
{
    public class GisDynamicInfoExport
    {
        /// <summary>
        /// Returns true once the header and any rows are written, and false if anything throws. A
        /// mode other than the three handled, an empty result list, or a first item of another type
        /// still returns true with only the "Ver:1.0" line in the file. Only DynamicResultList[0]
        /// is read; later items are ignored.
        /// </summary>
        public static bool ExportDynamicInfo(string outputPath, PostProcess.DynamicLine line)
        {
            StreamWriter sw = null;
            try
            {
                // Passing false overwrites any existing file at outputPath rather than appending
                // to it.
                sw = new StreamWriter(outputPath, false);
                sw.WriteLine("Ver:1.0");

                // Each branch needs both the matching mode and a non-empty list, because element 0
                // is indexed directly; the type test inside guards the cast.
                if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.RTD &&
                    line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSloveRTDResult)
                    {
                        PostProcess.DynamicSloveRTDResult rtdResult =
                            (line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveRTDResult);
                        string str;

                        for (int t = 0; t < rtdResult.EpochResults.Count; t++)
                        {
                            PostProcess.OneEpochResult epoch = rtdResult.EpochResults[t];

                            // b and l are radians turned into degrees and printed unsigned with
                            // eight decimals plus a hemisphere letter, so b = 0.5 gives
                            // 28.64788976N. The test is strictly greater than zero, so exactly 0
                            // gets S or W.
                            string lat = Math.Abs(epoch.b * 180 / Math.PI).ToString("f8") + (epoch.b > 0 ? "N" : "S");
                            string lon = Math.Abs(epoch.l * 180 / Math.PI).ToString("f8") + (epoch.l > 0 ? "E" : "W");
                            // Each row has the epoch index right-aligned in five characters, the
                            // date as eight digits, then the time as HHmmss plus two hundredths
                            // digits. The remaining fields are right-aligned in the widths shown.
                            // The last column divides Rms by 10 and then by 1000.0, so an Rms of
                            // 25000 prints as 2.500.
                            str = t.ToString().PadLeft(5) + epoch.Gt.datetime.ToString(",yyyyMMdd,HHmmssff") +
                                  string.Format(",{0,14},{1,14},{2,8:f3},{3,16:f3},{4,16:f3},{5,8:f3},{6,8:f3},",
                                      lat, lon, epoch.h, epoch.N, epoch.E, epoch.U, epoch.Rms/10/1000.0);
                            sw.WriteLine(str);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.STOP_AND_GO &&
                         line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSloveStopAndGoResult)
                    {
                        PostProcess.DynamicSloveStopAndGoResult stopandgoResult =
                            (line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveStopAndGoResult);
                        string str;

                        // Stop-and-go rows come from GoResults rather than EpochResults, and use
                        // the same row format and Rms scaling as the differential branch.
                        for (int t = 0; t < stopandgoResult.GoResults.Count; t++)
                        {
                            PostProcess.OneRTKResult rtk = stopandgoResult.GoResults[t];

                            string lat = Math.Abs(rtk.b*180/Math.PI).ToString("f8") + (rtk.b > 0 ? "N" : "S");
                            string lon = Math.Abs(rtk.l*180/Math.PI).ToString("f8") + (rtk.l > 0 ? "E" : "W");
                            str = t.ToString().PadLeft(5) + rtk.Gt.datetime.ToString(",yyyyMMdd,HHmmssff") +
                                  string.Format(",{0,14},{1,14},{2,8:f3},{3,16:f3},{4,16:f3},{5,8:f3},{6,8:f3},",
                                      lat, lon, rtk.h, rtk.N, rtk.E, rtk.U, rtk.Rms/10/1000.0);
                            sw.WriteLine(str);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.PPK &&
                         line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSlovePPKResult)
                    {
                        PostProcess.DynamicSlovePPKResult ppkResult =
                            (line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSlovePPKResult);
                        string str;

                        // PPK rows use the same layout as the other branches, but the last column
                        // is built from the two standard deviations instead of Rms.
                        for (int t = 0; t < ppkResult.GoResults.Count; t++)
                        {
                            PostProcess.OneRTKResult rtk = ppkResult.GoResults[t];

                            string lat = Math.Abs(rtk.b*180/Math.PI).ToString("f8") + (rtk.b > 0 ? "N" : "S");
                            string lon = Math.Abs(rtk.l*180/Math.PI).ToString("f8") + (rtk.l > 0 ? "E" : "W");
                            // The last column is the root sum of squares of Std_Hori and Std_Ver,
                            // each cast to double before squaring, then scaled like Rms: 30000 and
                            // 40000 give 50000, printed as 5.000.
                            str = t.ToString().PadLeft(5) + rtk.Gt.datetime.ToString(",yyyyMMdd,HHmmssff") +
                                  string.Format(",{0,14},{1,14},{2,8:f3},{3,16:f3},{4,16:f3},{5,8:f3},{6,8:f3},",
                                      lat, lon, rtk.h, rtk.N, rtk.E, rtk.U,
                                      Math.Sqrt((double)rtk.Std_Hori*(double)rtk.Std_Hori + (double)rtk.Std_Ver*(double)rtk.Std_Ver)/10/1000.0);
                            sw.WriteLine(str);
                        }
                    }
                }
                
                // Closing flushes the buffered rows to disk before true is returned.
                sw.Close();
            }
            catch (Exception ex)
            {
                // sw is null only if the constructor itself threw, so this check keeps the handler
                // from throwing again.
                if (sw != null) sw.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the text line "Ver:1.1" followed by binary records, one per epoch, taken from the
        /// same result selection as ExportDynamicInfo. Returns false on any exception and true
        /// otherwise, including when no records are written.
        /// </summary>
        public static bool ExportDynamicInfoHiRTK(string outputPath, PostProcess.DynamicLine line)
        {
            FileStream fWriter = null;
            try
            {
                // The header is written and closed through a text writer first. The file is then
                // reopened in Append mode, so the binary records start right after the header's
                // line ending.
                StreamWriter sw = new StreamWriter(outputPath, false);
                sw.WriteLine("Ver:1.1");
                sw.Close();
                fWriter = File.Open(outputPath,FileMode.Append);

                if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.RTD &&
                    line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSloveRTDResult)
                    {
                        PostProcess.DynamicSloveRTDResult rtdResult =
                            (line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveRTDResult);
                        byte[] data;
                        // Each record holds, in order: a tag as a four-byte int; year, month, day,
                        // hour, minute and second as four-byte ints; b, l, h; a dilution value;
                        // the satellite count as a two-byte short; then Std_Hori and Std_Ver. All
                        // three branches must keep this order because the file carries no field
                        // names. BitConverter uses the machine's byte order.
                        for (int t = 0; t < rtdResult.EpochResults.Count; t++)
                        {
                             data=new byte[0];
                            PostProcess.OneEpochResult epoch = rtdResult.EpochResults[t];
                            // Every differential epoch is tagged with solution type 3; the other
                            // modes derive the tag from the epoch status through
                            // GetHiRTKSolutionType.
                            data = BitConverter.GetBytes(3);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Year);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Month);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Day);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Hour);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Minute);
                            fWriter.Write(data, 0, data.Length);
                            // Second is an int like the fields before it, and fractional seconds are
                            // dropped, so two epochs inside the same second get identical time
                            // fields.
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Second);
                            fWriter.Write(data, 0, data.Length);

                            // b, l and h are written as raw values, without the degree conversion
                            // the text export applies.
                            data=BitConverter.GetBytes(epoch.b);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.l);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.h);
                            fWriter.Write(data, 0, data.Length);

                            // In this branch the dilution field is the constant 40, and the ushort
                            // cast makes it two bytes.
                            data = BitConverter.GetBytes((ushort)40);//(damp) HDOP*10
                            fWriter.Write(data, 0, data.Length);

                            // The satellite count here is the constant 8, held as a byte and
                            // widened to a two-byte short to match the field size in the other
                            // branches.
                            byte satelliteCount = 8;
                            data = BitConverter.GetBytes((short)satelliteCount);
                            fWriter.Write(data, 0, data.Length);


                            data = BitConverter.GetBytes(epoch.Std_Hori);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Std_Ver);
                            fWriter.Write(data, 0, data.Length);


                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.STOP_AND_GO &&
                         line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSloveStopAndGoResult)
                    {
                        PostProcess.DynamicSloveStopAndGoResult stopandgoResult =
                            (line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveStopAndGoResult);
                        byte[] data;

                        for (int t = 0; t < stopandgoResult.GoResults.Count; t++)
                        {

                            data = new byte[0];
                            PostProcess.OneRTKResult epoch = stopandgoResult.GoResults[t];
                            // Status is narrowed to a byte by GetHiRTKSolutionType's signature,
                            // and the mapped tag is stored as a four-byte int.
                            data = BitConverter.GetBytes(GetHiRTKSolutionType(epoch.Status));
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Gt.datetime.Year);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Month);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Day);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Hour);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Minute);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Second);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.b);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.l);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.h);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Dop);//(damp) HDOP*10
                            fWriter.Write(data, 0, data.Length);

                            // The cast to short makes the count take two bytes whatever SateNum's
                            // own type is.
                            data = BitConverter.GetBytes((short)epoch.SateNum);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Std_Hori);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Std_Ver);
                            fWriter.Write(data, 0, data.Length);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.PPK &&
                         line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSlovePPKResult)
                    {
                        PostProcess.DynamicSlovePPKResult ppkResult =
                            (line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSlovePPKResult);

                        byte[] data;
                        for (int t = 0; t < ppkResult.GoResults.Count; t++)
                        {
                            data = new byte[0];
                            PostProcess.OneRTKResult epoch = ppkResult.GoResults[t];
                            // PPK records use the same status mapping and field order as
                            // stop-and-go.
                            data = BitConverter.GetBytes(GetHiRTKSolutionType(epoch.Status));
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Gt.datetime.Year);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Month);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Day);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Hour);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Minute);
                            fWriter.Write(data, 0, data.Length);
                            data = BitConverter.GetBytes(epoch.Gt.datetime.Second);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.b);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.l);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.h);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Dop);//(damp) HDOP*10
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes((short)epoch.SateNum);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Std_Hori);
                            fWriter.Write(data, 0, data.Length);

                            data = BitConverter.GetBytes(epoch.Std_Ver);
                            fWriter.Write(data, 0, data.Length);
                        }
                    }
                }

                // Only the append stream needs closing here, because the header writer was closed
                // before File.Open.
                fWriter.Close();
            }
            catch (Exception ex)
            {
                // fWriter is still null if the failure came before File.Open, for example while
                // the header was being written.
                if (fWriter != null) fWriter.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps status 0 to 7, 1 to 6, 2 to 3, both 3 and 4 to 1, and 5 to 2. Any other value, 6
        /// through 255, falls through to 6, the same tag as status 1.
        /// </summary>
        private static int GetHiRTKSolutionType(byte status)
        {
            if (status == 0) return 7;
            if (status == 1) return 6;
            if (status == 2) return 3;
            if (status == 3) return 1;
            if (status == 4) return 1;
            if (status == 5) return 2;
            return 6;
        }
     }

    public class SPPReportBuilder
    {
        /// <summary>
        /// Writes a plain-text log for a single-point result: a summary block, the average position
        /// as x, y, z, then one row per epoch. The writer is created outside any try, so an
        /// unwritable path throws to the caller.
        /// </summary>
        public static void OutputLogFile(string path, string resource, GPSData.SinglePosResult sppre)
        {
            StreamWriter sw = new StreamWriter(path, false);

            sw.WriteLine("             FileName: " + resource);
            sw.WriteLine("            StartTime: " + sppre.StartTime.datetime.ToString("yyyy/MM/dd HH:mm:ss"));
            sw.WriteLine("              EndTime: " + sppre.EndTime.datetime.ToString("yyyy/MM/dd HH:mm:ss"));
            sw.WriteLine("     Total Epochs num: " + sppre.EpochPosResultList.Count.ToString());
            // UsedSystem is read at indexes 0 to 3, and each entry equal to 1 adds one name. If
            // none is 1, the line ends after its label.
            string str = "";
            if (sppre.UsedSystem[0] == 1) str += " GPS ";
            if (sppre.UsedSystem[1] == 1) str += "  GLONASS ";
            if (sppre.UsedSystem[2] == 1) str += "  BDS ";
            if (sppre.UsedSystem[3] == 1) str += "  GALILEO ";
            sw.WriteLine("         Used Systems: " + str);


            // The averaged b, l, h are converted through GeoPosition.ConvertToSpatialPosition into
            // x, y, z before printing.
            Position.SpatialPosition pos =
                (new Position.GeoPosition(sppre.AverageResult.b, sppre.AverageResult.l,
                    sppre.AverageResult.h)).ConvertToSpatialPosition();
            // Values pass through Graphic.Unit.Convert with "m" and labels come from
            // Graphic.Unit.GetLabel, so number and unit text come from the same class. Each value
            // has four decimals, right-aligned in 14 characters.
            sw.WriteLine("Average Position X(" + Graphic.Unit.GetLabel("m") + "): " +
                         Graphic.Unit.Convert("m", pos.x).ToString("f4").PadLeft(14));
            sw.WriteLine("Average Position Y(" + Graphic.Unit.GetLabel("m") + "): " +
                         Graphic.Unit.Convert("m", pos.y).ToString("f4").PadLeft(14));
            sw.WriteLine("Average Position Z(" + Graphic.Unit.GetLabel("m") + "): " +
                         Graphic.Unit.Convert("m", pos.z).ToString("f4").PadLeft(14));
            sw.WriteLine("");

            // The header spacing is hand-matched to the PadLeft widths in the rows below, so
            // changing one means changing the other.
            string head = "   Time(GPS Time)      SateNum     PDOP            X" + Graphic.Unit.GetLabel("(m)") +
                          "          Y" + Graphic.Unit.GetLabel("(m)") +
                          "            Z" + Graphic.Unit.GetLabel("(m)") +
                          "          RovClk" + Graphic.Unit.GetLabel("(m)") +
                          " stdX" + Graphic.Unit.GetLabel("(m)") +
                          "  stdY" + Graphic.Unit.GetLabel("(m)") +
                          " stdZ" + Graphic.Unit.GetLabel("(m)") +
                          " stdClk" + Graphic.Unit.GetLabel("(m)");
            sw.WriteLine(head);
            // Rows follow the key order of EpochPosResultList, and each key gives both the printed
            // time and the entry looked up.
            foreach (GPSData.GPStime gt in sppre.EpochPosResultList.Keys)
            {
                GPSData.EpochPosResult epoch = sppre.EpochPosResultList[gt];

                Position.SpatialPosition pos1 =
                    (new Position.GeoPosition(epoch.b, epoch.l,
                        epoch.h)).ConvertToSpatialPosition();

                // PDOP uses f1 padded to 3, so 1.84 prints 1.8, and a value of 10 or more widens
                // the row. The std columns use ###.00, which drops a leading zero, so 0.5 prints
                // .50.
                sw.WriteLine(gt.datetime.ToString("yyyy/MM/dd HH:mm:ss") + "   " +
                             epoch.usedNum.ToString().PadLeft(5) +
                             "        " + epoch.PDOP.ToString("f1").PadLeft(3) + "        " +
                             Graphic.Unit.Convert("m", pos1.x).ToString("f4").PadLeft(14) +
                             Graphic.Unit.Convert("m", pos1.y).ToString("f4").PadLeft(14) +
                             Graphic.Unit.Convert("m", pos1.z).ToString("f4").PadLeft(14) +
                             Graphic.Unit.Convert("m", epoch.clk).ToString("f1").PadLeft(14) +
                             Graphic.Unit.Convert("m", epoch.StdX).ToString("###.00").PadLeft(8) +
                             Graphic.Unit.Convert("m", epoch.StdY).ToString("###.00").PadLeft(8) +
                             Graphic.Unit.Convert("m", epoch.StdZ).ToString("###.00").PadLeft(8) +
                             Graphic.Unit.Convert("m", epoch.StdClk).ToString("###.00").PadLeft(8));
            }

            // Closing flushes every row; nothing reaches the file reliably before this point.
            sw.Close();
        }
    }

    public class WordReportBuilder
    {
        private Microsoft.Office.Interop.Word._Application _wordApplication;
        private Microsoft.Office.Interop.Word._Document _wordDocument;
        /// <summary>
        /// Selection used by the two-argument WriteTable. CreateWord sets it, and InsertTable
        /// refreshes it after selecting the new table.
        /// </summary>
        private Microsoft.Office.Interop.Word.Selection sel;

        public void CreateWord()
        {
            // Word runs hidden, and every later member goes through this COM instance.
            this._wordApplication = new Microsoft.Office.Interop.Word.ApplicationClass();
            this._wordApplication.Visible = false;

            // Missing.Value stands for omitted optional COM arguments, so the new document takes
            // Word's defaults.
            object Nothing = Missing.Value;
            this._wordDocument = _wordApplication.Documents.Add(ref Nothing, ref Nothing, ref Nothing, ref Nothing);

            // Left and right margins are each 1 cm, which Word converts to points (about 28.35).
            this._wordApplication.Selection.PageSetup.LeftMargin = (float) this._wordApplication.CentimetersToPoints(
                float.Parse("1"));
            this._wordApplication.Selection.PageSetup.RightMargin = (float) this._wordApplication.CentimetersToPoints(
                float.Parse("1"));

            this.sel = this._wordApplication.Selection;
        }

        public void CloseWord()
        {
            // The arguments are left as Missing, so Word's own defaults decide what happens to
            // unsaved changes; call SaveWord first to keep the content.
            this._wordDocument.Close(Missing.Value, Missing.Value, Missing.Value);
            this._wordApplication.Quit(Missing.Value, Missing.Value, Missing.Value);
        }


        public void AddHeader(string pPageHeader)
        {
            // The header is reached by switching the view and seeking the primary header. The view
            // stays in outline mode after the method returns.
            this._wordApplication.ActiveWindow.View.Type = WdViewType.wdOutlineView;
            this._wordApplication.ActiveWindow.View.SeekView = WdSeekView.wdSeekPrimaryHeader;
            this._wordApplication.ActiveWindow.ActivePane.Selection.InsertAfter(pPageHeader);
            this._wordApplication.Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            // Seeking back to the main document makes later typing land in the body rather than
            // the header.
            this._wordApplication.ActiveWindow.View.SeekView = WdSeekView.wdSeekMainDocument;
        }

        /// <summary>
        /// Tracks whether the selection font is already 9-point non-bold. It starts false, so the
        /// first one-argument WriteLine always sets the font.
        /// </summary>
        private bool IsNormalFont;

        public void WriteTitleLine(string pText)
        {
            // Clearing the flag makes the next one-argument WriteLine restore the normal font
            // after this 15-point bold title.
            IsNormalFont = false;
            int fontSize = 15;
            int bold = 1;
            this._wordApplication.Application.Selection.Font.Size = fontSize;
            // In the interop API Font.Bold is an int: 1 turns bold on and 0 turns it off.
            this._wordApplication.Application.Selection.Font.Bold = bold;
            this._wordApplication.Application.Selection.TypeText(pText);
            this.NewLine();
        }

        public void WriteLine(string pText)
        {
            // The font is reset only when the flag is false, so after a two-argument WriteLine the
            // next lines keep that size.
            if (!IsNormalFont)
            {
                this._wordApplication.Application.Selection.Font.Size = 9f;
                this._wordApplication.Application.Selection.Font.Bold = 0;
                IsNormalFont = true;
            }
            this._wordApplication.Application.Selection.TypeText(pText);
            this.NewLine();
        }

        /// <summary>
        /// Does not clear bold or IsNormalFont, so text after a title keeps the title's bold.
        /// </summary>
        public void WriteLine(string pText, int fontsize)
        {
            this._wordApplication.Application.Selection.Font.Size = fontsize;
            this._wordApplication.Application.Selection.TypeText(pText);
            this.NewLine();
        }

        public void NewLine()
        {
            // TypeParagraph ends the current paragraph, so each written line becomes its own
            // paragraph in the formatting then in effect.
            this._wordApplication.Application.Selection.TypeParagraph();
        }

        public void NewPage()
        {
            object breakType = WdBreakType.wdPageBreak;
            this._wordApplication.Application.Selection.InsertBreak(ref breakType);
        }

        public void MoveDown()
        {
            object unit = WdUnits.wdLine;
            object count = 5;
            // wdExtend grows the selection five lines down instead of moving the insertion point,
            // which leaves a range selected rather than a collapsed cursor.
            object extend = WdMovementType.wdExtend;
            this._wordApplication.Selection.MoveDown(ref unit, ref count, ref extend);
        }

        public void Move2End()
        {
            // Selects the whole range of the last paragraph, not a collapsed point after it.
            _wordDocument.Paragraphs.Last.Range.Select();
        }

        public void InsertPicture(string pPictureFileName)
        {
            object linkToFile = Missing.Value;
            // The current paragraph is centred before the picture goes in, and that alignment
            // stays for text typed after it.
            this._wordApplication.Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            // Passing Missing for LinkToFile, SaveWithDocument and Range leaves Word's defaults,
            // so the picture is inserted at the selection.
            this._wordApplication.Application.Selection.InlineShapes.AddPicture(pPictureFileName, ref linkToFile,
                ref linkToFile, ref linkToFile);
        }

        public Table InsertTable(int row, int col)
        {
            // The two values fill the DefaultTableBehavior and AutoFitBehavior arguments of
            // Tables.Add, whatever their variable names suggest.
            object start = WdDefaultTableBehavior.wdWord8TableBehavior;
            object end = WdAutoFitBehavior.wdAutoFitContent;
            Table newTable = this._wordDocument.Tables.Add(this._wordApplication.Selection.Range,
                row, col, ref start, ref end);

            // Selecting the table first makes Selection.Tables[1] the new table for the centring
            // step.
            newTable.Select();
            this._wordApplication.Selection.Tables[1].Rows.Alignment = WdRowAlignment.wdAlignRowCenter;
                //表格位于窗口中部

            newTable.Borders.OutsideLineStyle
                = WdLineStyle.wdLineStyleSingle; //表格外框线
            newTable.Borders.InsideLineStyle
                = WdLineStyle.wdLineStyleSingle; // 表格内框线

            // The whole table starts as 8-point non-bold, so the bold argument of WriteTable can
            // only add bold.
            newTable.Range.Font.Size = 8;
            newTable.Range.Font.Bold = 0;

            newTable.AllowAutoFit = true;
            // sel is refreshed to the selection inside the new table, so the two-argument
            // WriteTable types within it.
            this.sel = this._wordApplication.Selection;

            return newTable;
        }

        public void WriteTable(Table table, int row, int col, string txt, int bold)
        {
            // Word cell indices are 1-based, and the text replaces the cell's content.
            table.Cell(row, col).Range.Text = txt;
            if (bold != 0)
            {
                table.Cell(row, col).Range.Bold = bold;
            }
        }

        public void WriteTable(string txt, int bold)
        {
            // Types at sel and then moves it one cell on, so successive calls fill the cells left
            // to right, row by row.
            this.sel.TypeText(txt);
            if (bold != 0)
            {
                this.sel.Range.Bold = bold;
            }
            this.sel.Move(WdUnits.wdCell, 1);
        }

        public void SaveWord(string pFileName)
        {
            Object Nothing = Missing.Value;

            // SaveAs takes positional arguments; the first two are the file name and the Word
            // document format.
            Object XInputfilename = pFileName;
            Object XFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;
            Object XFalse = false;
            Object XEmpty = "";
            Object XTrue = true;
            try
            {
                this._wordDocument.SaveAs(ref XInputfilename, ref XFormat, ref XFalse, ref XEmpty, ref XTrue, ref XEmpty,
                    ref XFalse, ref XFalse, ref XFalse, ref XFalse, ref Nothing, ref Nothing, ref Nothing, ref Nothing,
                    ref Nothing, ref Nothing);
            }
            catch (Exception e
                )
            {
                // Only the message is carried over, so callers get a plain Exception without the
                // inner exception or the original stack.
                throw new Exception(e.Message);
            }
        }
    }

    /// <summary>
    /// Holder for the inputs of a project report. It has no constructor, so each field starts null
    /// until the caller sets it.
    /// </summary>
    public class PrjReportArgs
    {
        public string Title;
        public PostProcess.PostProjectDoc ProcessMain;
        public NetAdjust.NetAdjustMain AjustMain;
        public NetAdjust.NetAdjustConfig adjcfg;
    }

}
