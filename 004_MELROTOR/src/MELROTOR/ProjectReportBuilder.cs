/*
 * Builds a project report as a PDF. The processing and adjustment inputs are packed into a
 * PrjReportArgs, and ExportWordFile writes them to a temporary .doc in the project's report
 * directory. Every running Word process is then ended, and a fresh hidden Word instance reopens
 * the .doc and exports it as a PDF in the same directory. The temporary .doc is deleted
 * afterwards.
 */
using System;
using PostProcess;
using NetAdjust;
using Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace MELROTOR
{
    public partial class ProjectReportBuilder : iBuilder
    {
        /// <summary>
        /// Holds the temporary .doc path that OutPutPDFReport sets; being static, it keeps the last
        /// value after the call returns.
        /// </summary>
        public static string myoutputPath = "";
        private static string worstLineName = "";
        private static double worstLine_xStd = 0;
        private static double worstLine_yStd = 0;
        private static double worstLine_zStd = 0;
        private static double worstLine_Std = 0;
        private static Int64 worstLine_Relative = 0;

        private static string worstPtName = "";
        private static double worstPt_xStd = 0;
        private static double worstPt_yStd = 0;
        private static double worstPt_zStd = 0;
        private static double worstPt_Std = 0;

        /// <summary>
        /// 添加对报表输出控制的标志
        /// </summary>
        public static bool isOutputProjectPro = true;
        public static bool isOutputObsfile = true;
        public static bool isOutputbsresult = true;
        public static bool isOutputrtbsloop = true;
        public static bool isOutputnetadjust = true;
        public static bool isOutputAllDetailInfo = true;

        /// <summary>
        /// 输出PDF格式的项目报表
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="ProcessMain"></param>
        /// <param name="AjustMain"></param>
        /// <param name="outputPath"></param>
        /// <param name="adjcfg"></param>
        public static void OutPutPDFReport(string Title, PostProcess.PostProjectDoc ProcessMain, NetAdjust.NetAdjustMain AjustMain, string outputPath, NetAdjust.NetAdjustConfig adjcfg)
        {
            PrjReportArgs prjreportargs = new PrjReportArgs();
            prjreportargs.ProcessMain = ProcessMain;
            prjreportargs.AjustMain = AjustMain;
            prjreportargs.adjcfg = adjcfg;
            prjreportargs.Title = Title;
            // The path is built by plain concatenation, so ReportDirect must end with a separator:
            // ReportDirect "D:\R\" with Title "P1" gives "D:\R\TempP1.doc".
            myoutputPath = ProcessMain.ProInfo.ReportDirect + "Temp" + Title + ".doc";
            // outputPath is passed by value, so this assignment changes only the local copy and
            // the caller never sees it.
            outputPath = myoutputPath;
            ExportWordFile(prjreportargs);
            // Each running process named winword, compared in lower case, is ended before a new
            // Word instance opens the temporary file.
            Process[] process = Process.GetProcesses();
            foreach (Process p in process)
            {
                // Process id 0 is the Windows idle process, which cannot be inspected or ended, so
                // it is skipped.
                if (p.Id != 0)
                {
                    if (p.ProcessName.ToLower() == "winword")
                    {
                        p.Kill();
                    }
                }

            }

            // If ExportWordFile left no file, no PDF is made and the caller gets no signal.
            if (File.Exists(myoutputPath))
            {
                string inputPath = myoutputPath;
                                // The PDF name drops the "Temp" prefix, so the example above gives
                                // "D:\R\P1.pdf".
                                outputPath = ProcessMain.ProInfo.ReportDirect + Title + ".pdf";
                Microsoft.Office.Interop.Word._Application wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                Microsoft.Office.Interop.Word._Document wordDocument = null;
                //不使用缺少的值进行编程 
                object missing = System.Reflection.Missing.Value;

                try
                {
                   wordApp.Visible = false;
                    object inputFile = inputPath;
                    object outputFile = outputPath;
                  
                   // Every optional Open parameter receives Missing, so Word applies its defaults.
                   wordDocument = wordApp.Documents.Open(ref inputFile, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                  // Exports the whole document, content only, with no bookmarks; the 1, 1 page
                  // bounds have no effect because the range is the whole document.
                  wordDocument.ExportAsFixedFormat(@outputPath, WdExportFormat.wdExportFormatPDF,
                      false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument,
                      1, 1, WdExportItem.wdExportDocumentContent, false, true, 
                      WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false, ref missing);
                    
                }
                catch (Exception ex)
                {
                    // Failures are only written to the console and are not rethrown.
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (wordDocument != null)
                    {
                        wordDocument.Close(ref missing, ref missing, ref missing);
                    }
                    // Quit runs in finally, so the hidden Word instance closes even after a failed
                    // export.
                    wordApp.Quit(ref missing, ref missing, ref missing);
                    // The temporary .doc is deleted whether or not the PDF export succeeded.
                    File.Delete(ProcessMain.ProInfo.ReportDirect + "Temp" + Title + ".doc");

                }
            }
        }
    }

}
