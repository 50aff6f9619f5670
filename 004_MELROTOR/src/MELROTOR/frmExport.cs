/*
 * Shows an export dialog whose tabs list output formats and, when Export is clicked, turns the
 * loaded project into the chosen file. In normal mode, the tab and the text of the selected list
 * item pick a helper. The helpers read `Document.ProcessMain` and `Document.AjustMain` and pass
 * names and coordinates to report and file builders. When `Document.ProcessMain.rawfile` is set,
 * only the result-file tab stays. Export then collects post-processed PPK epochs, updates and
 * saves the raw file, and writes one format into a `Result` folder beside it. The Set button opens
 * per-format option dialogs whose settings the exports read later, such as the sort order used in
 * raw mode.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using BaseObsData;
using GPSData;
using CSV;
using DataExchanger;
using Position;
using NetAdjust;
using BaseGPSData;
using ShpFileOperation;
using MELROTOR.Code;
using PostProcess;
using System.Threading;
using System.Globalization;
using Microsoft.Office.Interop.Word;
using HQC;
using WeifenLuo.WinFormsUI.Docking;
namespace MELROTOR
{
    public partial class frmExport : Form
    {
        /// <summary>
        /// Holds an output location that two code paths fill. In raw-file mode `frmExport_Load`
        /// sets it to the `Result` folder with a trailing separator, and `button1_Click` builds the
        /// save path from it. `ExportControlPointFile` replaces it with the path returned by the
        /// control point save. `btOpenDirectory_Click` opens its directory only when it is not
        /// null.
        /// </summary>
        private string OutputCPFilePath = null;
        /// <summary>
        /// Directory of the raw file, set in `frmExport_Load` only in raw-file mode.
        /// </summary>
        string foldPath;
        /// <summary>
        /// Copied from `frmhisurveyFileOption.IsAscendingOrder` (inverted) just before a raw-mode
        /// export. It is passed to the CSV, CASS, SCSG, PREGEO and ASC writers.
        /// </summary>
        bool isDescending = false;
        public frmExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the three list views and then chooses the mode. Each list gets `MultiSelect` off,
        /// so `SelectedItems[0]` is the only selection that the Export and Set handlers ever read.
        /// </summary>
        private void frmExport_Load(object sender, System.EventArgs e)
        {
            this.listViewObs.Items.Clear();
            this.listViewObs.MultiSelect = false;
            this.listViewBsResult.Items.Clear();
            this.listViewBsResult.MultiSelect = false;
            this.listViewProReport.Items.Clear();
            this.listViewProReport.MultiSelect = false;

            // Each row pairs a localized label with a file pattern. The label text is also the key
            // that `button1_Click`, `btSet_Click` and `btOpenDirectory_Click` compare against, so
            // these labels must stay distinct.
            ListViewItem item = new ListViewItem(Properties.Resources.strRinexFile);
            item.SubItems.Add(@"*.??O, *.??N");
            this.listViewObs.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strPointsFile);
            item.SubItems.Add(@"*.CSV");
            this.listViewObs.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strPointsFile2);
            item.SubItems.Add(@"*.TXT");
            this.listViewObs.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strPointsFile3);
            item.SubItems.Add(@"*.KML");
            this.listViewObs.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strPlotDXF);
            item.SubItems.Add(@"*.DXF");
            this.listViewObs.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strControlPtFile);
            item.SubItems.Add(@"*.cp;*.csv;*.txt");
            this.listViewObs.Items.Add(item);
            // The second DXF entry is listed only when `Document.lang` is below 2. Without it,
            // `ExportDXFFile2` cannot be reached from the Export button.
            if (Document.lang < 2)
            {
                item = new ListViewItem(Properties.Resources.strPlotDXF2);
                item.SubItems.Add(@"*.DXF");
                this.listViewObs.Items.Add(item);
            }

            // Baseline result exchange formats for the second tab: an ASC export and a text
            // export.
            item = new ListViewItem(Properties.Resources.strTrimbleDataExchange);
            item.SubItems.Add(@"*.ASC");
            this.listViewBsResult.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strCosaDataExchange);
            item.SubItems.Add(@"*.TXT");
            this.listViewBsResult.Items.Add(item);

            // Report rows are added in a fixed order: text, Word, HTM, PDF, then the
            // baseline-and-loop report. Several handlers test these rows by `Index` rather than by
            // text (Word = 1, PDF = 3, loop report = 4), so reordering them changes what those
            // handlers do.
            item = new ListViewItem(Properties.Resources.strProReportTxt);
            item.SubItems.Add(@"*.TXT");
            this.listViewProReport.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strProReportWord);
            item.SubItems.Add(@"*.DOC");
            this.listViewProReport.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strProReportHtm);
            item.SubItems.Add(@"*.HTM");
            this.listViewProReport.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strProReportPDF);
            item.SubItems.Add(@"*.PDF");
            this.listViewProReport.Items.Add(item);
            item = new ListViewItem(Properties.Resources.strRtbsandLoop);
            item.SubItems.Add(@"*.DOC");
            this.listViewProReport.Items.Add(item);
            // An empty raw file path means normal project mode, where the raw-result tab is
            // removed. Otherwise only tabPage4 is kept and the `Result` output folder is prepared.
            if (Document.ProcessMain.rawfile == String.Empty)
            {
                this.tabControl1.TabPages.Remove(tabPage4);
            }
            else
            {
                // The selection moves to tabPage4 before the other pages are removed, because the
                // selected page must not be one that is being taken away.
                this.tabControl1.SelectedTab = tabPage4;//Mono shows no page when the selected one is removed
                this.tabControl1.TabPages.Remove(tabPage1);
                this.tabControl1.TabPages.Remove(tabPage2);
                this.tabControl1.TabPages.Remove(tabPage3);
                // Cuts the raw file path at its last directory separator. For example,
                // `C:\job\a.raw` gives foldPath `C:\job` and OutputCPFilePath `C:\job\Result\`,
                // and the folder is created if absent.
                foldPath = Document.ProcessMain.rawfile.Substring(0, Document.ProcessMain.rawfile.LastIndexOf(Path.DirectorySeparatorChar));
                OutputCPFilePath = foldPath + Path.DirectorySeparatorChar + "Result" + Path.DirectorySeparatorChar;
                if (!Directory.Exists(OutputCPFilePath))
                {
                    Directory.CreateDirectory(OutputCPFilePath);
                }
            }
        }

        /// <summary>
        /// 按钮——转换为所选文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // The Export button is disabled and the wait cursor shown for the whole export. Both
            // are restored after the try/catch, so a thrown exception still re-enables the button.
            button1.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Normal mode dispatches on the visible tab and the selected label. A tab with no
                // selection runs no export at all.
                if (Document.ProcessMain.rawfile == String.Empty)
                {
                    if (this.tabControl1.SelectedTab == this.tabPage1)
                    {
                        // Each branch checks `SelectedItems.Count` first, because indexing
                        // `SelectedItems[0]` on an empty selection would throw.
                        if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strRinexFile)
                        {
                            this.ExportRinexFile();
                        }
                        else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPointsFile)
                        {
                            this.ExportPointsFile(".CSV");
                        }
                        else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPointsFile2)
                        {
                            this.ExportPointsFile(".TXT");
                        }
                        else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPointsFile3)
                        {
                            this.ExportPointsFile(".KML");
                        }
                        else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPlotDXF)
                        {
                            this.ExportDXFFile();
                        }
                        else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strControlPtFile)
                        {
                            this.ExportControlPointFile();
                        }
                        else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPlotDXF2)
                        {
                            this.ExportDXFFile2();
                        }
                    }
                    else if (this.tabControl1.SelectedTab == this.tabPage2)
                    {
                        if (this.listViewBsResult.SelectedItems.Count > 0 && this.listViewBsResult.SelectedItems[0].Text == Properties.Resources.strTrimbleDataExchange)
                        {
                            this.ExportTrimbleBaseline();
                        }
                        else if (this.listViewBsResult.SelectedItems.Count > 0 && this.listViewBsResult.SelectedItems[0].Text == Properties.Resources.strCosaDataExchange)
                        {
                            this.ExportBaselines2COSA();
                        }
                    }
                    else
                    {
                        // On the report tab, the text report is type 0, HTM is type 1, Word is
                        // type 2 and PDF is type 3 for `ExportProjectReport`. These are separate
                        // `if` statements, not an else chain, and only one can match a single
                        // selection.
                        if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Text == Properties.Resources.strProReportTxt)
                        {
                            this.ExportProjectReport(0);
                        }
                        if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Text == Properties.Resources.strProReportHtm)
                        {
                            this.ExportProjectReport(1);
                        }
                        // The Word, PDF and loop reports first open `frmExportWordProjectSetting`.
                        // Export goes ahead only when that dialog returns OK, and Cancel writes
                        // nothing.
                        if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Text == Properties.Resources.strProReportWord)
                        {
                            frmExportWordProjectSetting formSetting1 = new frmExportWordProjectSetting();
                            if (formSetting1.ShowDialog() == DialogResult.OK)
                            {
                                this.ExportProjectReport(2);
                            }
                        }
                        // The row at index 4 (the baseline-and-loop report) is reached only
                        // through the `else` of the PDF test. Its branch matches by index rather
                        // than by label text.
                        if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Text == Properties.Resources.strProReportPDF)
                        {
                            frmExportWordProjectSetting formSetting1 = new frmExportWordProjectSetting();
                            if (formSetting1.ShowDialog() == DialogResult.OK)
                            {
                                this.ExportProjectReport(3);
                            }
                        }
                        else if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Index == 4)
                        {
                            frmExportWordProjectSetting formSetting1 = new frmExportWordProjectSetting();
                            if (formSetting1.ShowDialog() == DialogResult.OK)
                            {
                                this.ExportRtBslineAndLoopsReport();
                            }
                        }
                    }
                }
                else
                {
                    //PPK数据线处理
                    Dictionary<DateTime, PPKData> dic_time2ppk = new Dictionary<DateTime, PPKData>();
                    // Raw mode gathers PPK epochs from every baseline, keyed by UTC time. It uses
                    // only dynamic baselines that are solved, marked correct, use PPK_POST mode,
                    // and whose first result is a `DynamicSlovePPKResult`.
                    for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                    {
                        if (Document.ProcessMain.BaselineList[i] is DynamicLine)
                        {
                            DynamicLine bsline = (DynamicLine)Document.ProcessMain.BaselineList[i];
                            if (bsline.SolveResultManage.IsHaveSolved && bsline.SolveResultManage.IsSolveCorrect && bsline.SolveResultManage.SolveMode == DynamicSloveMode.PPK_POST && bsline.SolveResultManage.DynamicResultList.Count > 0 && bsline.SolveResultManage.DynamicResultList[0] is DynamicSlovePPKResult)
                            {
                                DynamicSlovePPKResult res = bsline.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult;

                                GPStime midTime = new GPStime();
                                // The middle epoch picks the leap-second count for the whole
                                // baseline. For example, 7 results use index 7 / 2 = 3. With no
                                // results, the default `GPStime` is used, and the epoch loop below
                                // adds nothing anyway.
                                if (res.GoResults.Count > 0)
                                {
                                    midTime = res.GoResults[res.GoResults.Count / 2].Gt;
                                }
                                // `changes_times` holds the table dates newest first, with the
                                // matching cumulative counts in `leaps_table` at the same index.
                                int leaps = 18;
                                DateTime[] changes_times = new DateTime[18];
                                int[] leaps_table = new int[18];
                                changes_times[17] = DateTime.Parse("1981-07-01 00:00:00");
                                leaps_table[17] = 1;

                                changes_times[16] = DateTime.Parse("1982-07-01 00:00:00");
                                leaps_table[16] = 2;

                                changes_times[15] = DateTime.Parse("1983-07-01 00:00:00");
                                leaps_table[15] = 3;

                                changes_times[14] = DateTime.Parse("1985-07-01 00:00:00");
                                leaps_table[14] = 4;

                                changes_times[13] = DateTime.Parse("1988-01-01 00:00:00");
                                leaps_table[13] = 5;

                                changes_times[12] = DateTime.Parse("1990-01-01 00:00:00");
                                leaps_table[12] = 6;

                                changes_times[11] = DateTime.Parse("1991-01-01 00:00:00");
                                leaps_table[11] = 7;

                                changes_times[10] = DateTime.Parse("1992-07-01 00:00:00");
                                leaps_table[10] = 8;

                                changes_times[9] = DateTime.Parse("1993-07-01 00:00:00");
                                leaps_table[9] = 9;

                                changes_times[8] = DateTime.Parse("1994-07-01 00:00:00");
                                leaps_table[8] = 10;

                                changes_times[7] = DateTime.Parse("1996-01-01 00:00:00");
                                leaps_table[7] = 11;

                                changes_times[6] = DateTime.Parse("1997-07-01 00:00:00");
                                leaps_table[6] = 12;

                                changes_times[5] = DateTime.Parse("1999-01-01 00:00:00");
                                leaps_table[5] = 13;

                                changes_times[4] = DateTime.Parse("2006-01-01 00:00:00");
                                leaps_table[4] = 14;

                                changes_times[3] = DateTime.Parse("2009-01-01 00:00:00");
                                leaps_table[3] = 15;

                                changes_times[2] = DateTime.Parse("2012-07-01 00:00:00");
                                leaps_table[2] = 16;

                                changes_times[1] = DateTime.Parse("2015-07-01 00:00:00");
                                leaps_table[1] = 17;

                                changes_times[0] = DateTime.Parse("2017-01-01 00:00:00");
                                leaps_table[0] = 18;

                                // Drops the time of day, so the comparison below uses only the
                                // date of the middle epoch.
                                DateTime midDate = DateTime.Parse(midTime.datetime.ToString("yyyy-MM-dd")+" 00:00:00");
                                // The scan runs newest to oldest and stops at the first change
                                // date not later than midDate. For example, a date between
                                // `changes_times[2]` and `changes_times[1]` fails indexes 0 and 1
                                // and matches index 2, so leaps = 16.
                                for (int i_time = 0; i_time < 18; i_time++)
                                {
                                    if (midDate >= changes_times[i_time])
                                    {
                                        leaps = leaps_table[i_time];
                                        break;
                                    }
                                }

                                // Copies each epoch's WGS-84 position, fix status, base position,
                                // standard deviations, satellite count and rover antenna height
                                // into a `PPKData` record.
                                for (int j = 0; j < res.GoResults.Count; j++)
                                {
                                    OneRTKResult node = res.GoResults[j];
                                    PPKData ppk_data = new PPKData();
                                    ppk_data.BLH84.B = node.b;
                                    ppk_data.BLH84.L = node.l;
                                    ppk_data.BLH84.H = node.h;//WGS-84椭球高大地高
                                    ppk_data.PosType=node.Status;
                                    ppk_data.baseb = node.baseb;
                                    ppk_data.basel = node.basel;
                                    ppk_data.baseh = node.baseh;
                                    ppk_data.sdx = node.sdx;
                                    ppk_data.sdy = node.sdy;
                                    ppk_data.sdz = node.sdz;
                                    ppk_data.SatNum = node.SateNum;
                                    ppk_data.roverAntHeight = node.roverAntHeight;
                                    // Subtracts the leap seconds from the GPS epoch time. For
                                    // example, with leaps = 18, 12:00:18 becomes 12:00:00. This
                                    // shifted time is both `StoreTime` and the dictionary key.
                                    ppk_data.StoreTime = node.Gt.datetime.AddSeconds(-leaps);//根据跳秒表，映射UTC时间
                                    // When two baselines produce the same UTC second, only the
                                    // first one added is kept. The later epoch is dropped silently
                                    // rather than throwing a duplicate-key error.
                                    if (!dic_time2ppk.ContainsKey(ppk_data.StoreTime))
                                    {
                                        dic_time2ppk.Add(ppk_data.StoreTime, ppk_data);
                                    }
                                }
                            }
                        }
                    }

                    // `SortDictionary_Desc` re-adds the entries in ascending time order. The loop
                    // below then copies them into `list_ppk` in that order for the raw-data
                    // update.
                    dic_time2ppk = frmExport.SortDictionary_Desc(dic_time2ppk);
                    List<PPKData> list_ppk = new List<PPKData>();
                    foreach (KeyValuePair<DateTime, PPKData> kvp in dic_time2ppk)
                    {
                        list_ppk.Add(kvp.Value);
                    }

                    // A format must be focused and selected in the result list before any raw data
                    // is read or rewritten.
                    if (this.ResultFilelistView.SelectedItems.Count > 0)
                    {
                        string rawPath = Document.ProcessMain.rawfile;
                        int res = 0;
                        GPSRawdataCollection rescol = new GPSRawdataCollection();
                        rescol.loadFile(rawPath);
                        // Merges the PPK epochs into the raw file's records, using the time zone
                        // offset in hours. For example, 8 h 30 min gives 8 + 30 / 60.0 = 8.5.
                        // `res` reports the outcome through `ref`, and a null result shows the PPK
                        // message and closes the dialog.
                        rescol = RawDataProcess.update(rawPath, Document.tzHour + Document.tzMinute / 60.0, Document.lang, list_ppk, Document.ProcessMain.ProInfo.myDatumPar, Document.myTempPar, ref res);
                        // The raw file is saved back only after a non-null update, so a failed
                        // merge leaves the file on disk as it was.
                        if (rescol == null)
                        {
                            MessageBox.Show(Properties.Resources.strPPK);
                            this.Close();
                            return;
                        }
                        rescol.saveFile(rawPath);

                        // The sort order comes from the static setting in `frmhisurveyFileOption`,
                        // which the Set button edits in this mode.
                        isDescending = !frmhisurveyFileOption.IsAscendingOrder;

                        // Builds the base output name in the Result folder from the raw file name
                        // without its extension. Each case below appends its own extension, for
                        // example `Result\a.csv`.
                        string savePath = OutputCPFilePath + Path.GetFileNameWithoutExtension(rawPath);
                        // A negative `res` counts as failure. It shows the export-failed warning,
                        // writes no file and keeps the dialog open.
                        if (res >= 0)
                        {
                            // The format is chosen by the position of the focused row in
                            // `ResultFilelistView`. It is compared against `ExportDataFormate`
                            // values, so the row order in the form resources must match that enum.
                            switch (this.ResultFilelistView.Items.IndexOf(this.ResultFilelistView.FocusedItem))
                            {

                                case (int)ExportDataFormate.DXF:
                                    savePath += ".dxf";
                                    DataExchanger<GPSRawData>.rawToDxf(rescol, savePath);
                                    break;
                                case (int)ExportDataFormate.SHP:
                                    savePath += ".shp";
                                    DataExchanger<GPSRawData>.rawToShp(rescol, savePath, Document.ProcessMain.ProInfo.myDatumPar);
                                    break;
                                case (int)ExportDataFormate.CSV:
                                    savePath += ".csv";
                                    DataExchanger<GPSRawData>.rawToCsv(rescol, isDescending, savePath, Document.tzHour + Document.tzMinute / 60.0);
                                    break;
                                case (int)ExportDataFormate.CASS:
                                    savePath += ".dat";
                                    DataExchanger<GPSRawData>.rawToCass(rescol, isDescending, savePath);
                                    break;
                                case (int)ExportDataFormate.SCSG:
                                    savePath += ".dat";
                                    DataExchanger<GPSRawData>.rawToScsg(rescol, isDescending, savePath);
                                    break;
                                case (int)ExportDataFormate.PREGEO:
                                    savePath += ".dat";
                                    DataExchanger<GPSRawData>.rawToPregeo(rescol, isDescending, savePath);
                                    break;
                                case (int)ExportDataFormate.ASC:
                                    savePath += ".asc";
                                    DataExchanger<GPSRawData>.rawToAsc(rescol, isDescending, savePath);
                                    break;
                                default:
                                    break;
                            }
                            MessageBox.Show(Properties.Resources.MsgSucceed);
                            // Opens Explorer with `/e,/select,` so that the written file is
                            // highlighted, then closes the dialog.
                            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                            psi.FileName = @"Explorer.exe";
                            psi.Arguments = "/e,/select," + savePath;
                            System.Diagnostics.Process.Start(psi);
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.MsgExportFailed, Properties.Resources.StrWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.MsgFirstChoose, Properties.Resources.StrWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the export helpers, such as a duplicate station name or a
                // file error, is shown as its message instead of escaping the click handler.
                MessageBox.Show(ex.Message);
            }

            this.Cursor = Cursors.Default;
            button1.Enabled = true;
        }
        /// <summary>
        /// 导出RINEX文件
        /// </summary>
        private void ExportRinexFile()
        {
            // Starts RINEX conversion on a worker thread and shows a modal progress form. Builder
            // step events are forwarded into the project's progress messages while the form is
            // open.
            if (Document.ProcessMain == null)
            {
                return;
            }

            // The worker thread gets the app's UI and formatting cultures, so the localized
            // resource strings and number formats it uses match the main thread.
            Thread threadConvert = new Thread(new ParameterizedThreadStart(RinexConvertThread));
            threadConvert.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            threadConvert.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            threadConvert.Start();

            // The handler is removed before it is added, so repeated exports never leave more than
            // one subscription of this handler.
            RinexBuilder.ConvertStepMsg -= new ConStepEvent(RovConStepMsg);
            RinexBuilder.ConvertStepMsg += new ConStepEvent(RovConStepMsg);

            // `ShowDialog` blocks here until the progress form closes. Only after that is the
            // builder event unsubscribed.
            frmImportFiles formPro = new frmImportFiles();
            formPro.Text = Properties.Resources.strConvertingRinex;
            formPro.ShowDialog();
            RinexBuilder.ConvertStepMsg -= new ConStepEvent(RovConStepMsg);
        }

        /// <summary>
        /// Relays each per-file conversion step as a level-1 progress message. Overall per-file
        /// progress is posted at level 0 by `RinexConvertThread`.
        /// </summary>
        private void RovConStepMsg(object sender, ConStepEventArgs e)
        {
            Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, e.CurrentStep, e.TotalSteps, e.StepMsg));
        }

        /// <summary>
        /// 转换RINEX线程
        /// </summary>
        private void RinexConvertThread(object obj)
        {
            // The worker waits 200 ms before setting the keep-running flag and posting its first
            // progress message.
            Thread.Sleep(200);
            Document.ProcessMain.KeepDataProcess = true;
            if (Document.ProcessMain != null)
            {
                FileStream fs = null;
                try
                {
                    // The loop checks `KeepDataProcess` before each file, so clearing that flag
                    // elsewhere stops the conversion between files rather than in the middle of
                    // one.
                    for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                    {
                        if (!Document.ProcessMain.KeepDataProcess)
                        {
                            break;
                        }

                        Document.ProcessMain.PostStepMsg(new ProStepEventArgs(0, i, Document.ProcessMain.ObsFileList.Count, Properties.Resources.strConverting + Document.ProcessMain.ObsFileList[i].ObsFileName));

                        // Each project observation file is read as a binary stream: a double
                        // interval, an int epoch count, then exactly that many `EpochObserv`
                        // objects. The reads must follow the order in which the file was written.
                        fs = System.IO.File.Open(Document.ProcessMain.ObsFileList[i].FileProjectPath, FileMode.Open);
                        BinaryFormatter bin = new BinaryFormatter();
                        double interval = (double)bin.Deserialize(fs);
                        int epochCount = (int)bin.Deserialize(fs);
                        EpochObserv[] epochs = new EpochObserv[epochCount];
                        for (int j = 0; j < epochCount; j++)
                        {
                            epochs[j] = (EpochObserv)bin.Deserialize(fs);
                        }
                        fs.Close();

                        // Passes the epochs and the file's GPS, GLONASS, BeiDou and Galileo
                        // ephemeris lists to the RINEX builder, which writes into
                        // `RinexBuilder.RnxPath`.
                        RinexBuilder.Convert2RinexFile(Document.ProcessMain.ObsFileList[i], epochs, Document.ProcessMain.ObsFileList[i].EphInfo.GPSEphemeris.ToArray(), Document.ProcessMain.ObsFileList[i].EphInfo.GLOEphemeris.ToArray(), Document.ProcessMain.ObsFileList[i].EphInfo.CMPEphemeris.ToArray(), Document.ProcessMain.ObsFileList[i].EphInfo.GALEphemeris.ToArray(), RinexBuilder.RnxPath);
                    }
                }
                catch (Exception)
                {
                    // A failure stops the whole loop, closes any open stream and shows one error
                    // message. The finish message below is still posted afterwards.
                    if (fs != null) fs.Close();
                    MessageBox.Show(Properties.Resources.strErrorInFile);
                }

                // Send finished message.
                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(0, Document.ProcessMain.ObsFileList.Count, Document.ProcessMain.ObsFileList.Count, ""));
            }
            else
            {
                MessageBox.Show(Properties.Resources.strNoDataFile);
            }
        }

        /// <summary>
        /// Marks every control point as selected before saving, so the saved file includes all of
        /// them. Returns without doing anything when no adjustment project exists.
        /// </summary>
        private void ExportControlPointFile()
        {
            if (Document.AjustMain == null)
                return;
            for (int i = 0; i < Document.AjustMain.ControlPoints.Count; i++)
            {
                Document.AjustMain.ControlPoints[i].IsSelected = true;
            }
            // The returned path replaces OutputCPFilePath. `btOpenDirectory_Click` later uses it
            // to open the folder that holds the saved control point file.
            OutputCPFilePath = frmWorkSpace.Instance.SaveCPFile();
        }

        /// <summary>
        /// 导出基线结果-COMSA成果交换格式(仅基线向量)
        /// </summary>
        private void ExportBaselines2COSA()
        {
            // The builder writes the report and gives back its path. The file is opened in WordPad
            // only if it exists, and a failed launch is ignored.
            if (Document.ProcessMain != null)
            {
                string path = "";
                // `path` is filled by the builder. If it names no file, nothing is opened.
                COSABaselineReportBuilder.OutPutReport(out path);
                if (System.IO.File.Exists(path))
                {
                    try
                    {
                        Process.Start("wordpad.exe", "\"" + path + "\"");
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        private void ExportTrimbleBaseline()
        {
            if (Document.ProcessMain != null)
            {
                string path = "";
                // Same flow as the text baseline export, but the builder writes the ASC exchange
                // file.
                COSABaselineReportBuilder.OutPutASCfile(out path);
                if (System.IO.File.Exists(path))
                {
                    try
                    {
                        Process.Start("wordpad.exe", "\"" + path + "\"");
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// 导出逐点文件（KML格式、CSV、TXT格式）
        /// </summary>
        /// <param name="EXT">文件后缀</param>
        private void ExportPointsFile(string EXT)
        {
            // Collects a name/marker pair and a 9-value coordinate row for each point. It uses
            // either the station list or one chosen adjustment result, then writes CSV, TXT or KML
            // by `EXT`.
            int i = 0;
            if (Document.ProcessMain != null && Document.AjustMain != null)
            {
                string path = "";
                // Slot 0 (raw station coordinates) is always available. Slots 1–4 become true only
                // when the free, WGS-84 constrained, local constrained or 2D adjustment result
                // exists. `SouceType` later uses the same indexes.
                bool[] isSourceVaild = new bool[] { true, false, false, false, false };


                bool IsUtmModel = false;
                // Projection model 4 is UTM. Only in that case are scale factors computed, and
                // otherwise slots 6–8 keep the default 0.
                int prjModel = Document.ProcessMain.ProInfo.myDatumPar.ProjModel;
                double semiMajorAxis = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].A;
                double inverseFlat = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].F;
                // `F` is used as inverse flattening to get the semi-minor axis. For example, a =
                // 1000 and F = 4 give b = 1000 × 3 / 4 = 750.
                double semiMinorAxis = semiMajorAxis * ((inverseFlat - 1) / inverseFlat);
                // Second eccentricity squared is (a² − b²) / b². With a = 1000 and b = 750 this
                // gives (1,000,000 − 562,500) / 562,500 ≈ 0.7778.
                double secondEccentricityPow2 = (semiMajorAxis * semiMajorAxis - semiMinorAxis * semiMinorAxis) / (semiMinorAxis * semiMinorAxis);
                double cent_meri = Document.ProcessMain.ProInfo.myDatumPar.PPs.Lo;
                if (prjModel == 4)//UTM
                {
                    IsUtmModel = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResultFree != null)
                {
                    isSourceVaild[1] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                {
                    isSourceVaild[2] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                {
                    isSourceVaild[3] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResult2D != null)
                {
                    isSourceVaild[4] = true;
                }
                // The source dialog gets the availability flags and returns the chosen index in
                // `SouceType`. Anything other than OK ends the export.
                frmExportPointSource formPointSource = new frmExportPointSource();
                formPointSource.SourceValid = isSourceVaild;
                if (formPointSource.ShowDialog() == DialogResult.OK)
                {
                    List<string[]> pt_properties = new List<string[]>();
                    List<double[]> pt_coords = new List<double[]>();

                    // Maps station name to marker number. `Add` throws on a duplicate station
                    // name, and `button1_Click` reports that exception.
                    Dictionary<string, string> dic_stationname2marker = new Dictionary<string, string>();
                    for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
                    {
                        dic_stationname2marker.Add(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i].MarkerNumber);
                    }
                    // Source 0 takes coordinates straight from the processing station list, so
                    // every station's marker is found.
                    if (formPointSource.SouceType == 0)
                    {
                        for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
                        {
                            string[] pt_pro = new string[2] { "", "" };
                            pt_pro[0] = Document.ProcessMain.StationList[i].StationName;
                            if (dic_stationname2marker.ContainsKey(pt_pro[0]))
                            {
                                pt_pro[1] = dic_stationname2marker[pt_pro[0]];
                            }
                            pt_properties.Add(pt_pro);

                            // Row layout: 0–2 are WGS-84 latitude, longitude and height; 3–5 are
                            // local n, e, u; 6–8 are the UTM point scale, elevation scale and
                            // their product.
                            double[] pt_crd = new double[9];//WGS-84经纬度坐标、坐标系下的顶心系下的坐标、比例因子、标高比例因子、大地比例因子
                            GeoPosition ptPosition_WGS84 = Document.ProcessMain.StationList[i].WGSGeoPosition;//WGS-84经纬度坐标
                            pt_crd[0] = ptPosition_WGS84.b;
                            pt_crd[1] = ptPosition_WGS84.l;
                            pt_crd[2] = ptPosition_WGS84.h;
                            PlanePosition ptPosition_local = Document.ProcessMain.StationList[i].LocalPlanePosition;//坐标系下的顶心系下的坐标
                            pt_crd[3] = ptPosition_local.n;
                            pt_crd[4] = ptPosition_local.e;
                            pt_crd[5] = ptPosition_local.u;
                            if (IsUtmModel)
                            {
                                double sea_scale = Constant.GetUTMSacleFactor(ptPosition_WGS84, secondEccentricityPow2, cent_meri);
                                double eleva_scale = Constant.GetUTMEleFactor(ptPosition_WGS84);
                                // The combined factor is the product of the two. For example,
                                // 0.9996 × 0.9999 = 0.99950004.
                                double geo_scale = sea_scale * eleva_scale;
                                pt_crd[6] = sea_scale;
                                pt_crd[7] = eleva_scale;
                                pt_crd[8] = geo_scale;
                            }
                            pt_coords.Add(pt_crd);
                        }
                    }
                    else
                    {
                        // Sources 1–4 read the adjusted points of one adjustment result. Names not
                        // found among the stations keep an empty marker.
                        AdjustBaseResult source = null;
                        if (formPointSource.SouceType == 1)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResultFree;
                        }
                        else if (formPointSource.SouceType == 2)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
                        }
                        else if (formPointSource.SouceType == 3)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResultLocalCont;
                        }
                        else if (formPointSource.SouceType == 4)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResult2D;
                        }
                        // A source that is null (or a type outside 1–4) produces empty lists,
                        // which are still passed to the writer.
                        if (source != null)
                        {
                            for (i = 0; i < source.UsedPoints.Count; i++)
                            {
                                string[] pt_pro = new string[2] { "", "" };
                                pt_pro[0] = source.UsedPoints[i].PName;
                                if (dic_stationname2marker.ContainsKey(pt_pro[0]))
                                {
                                    pt_pro[1] = dic_stationname2marker[pt_pro[0]];
                                }
                                pt_properties.Add(pt_pro);

                                double[] pt_crd = new double[9];//WGS - 84经纬度坐标、坐标系下的坐标、比例因子、标高比例因子、大地比例因子
                                GeoPosition ptPosition_WGS84 = source.UsedPoints[i].WGS84PosAjusted.ConvertToGeoPosition();//WGS-84经纬度坐标
                                pt_crd[0] = ptPosition_WGS84.b;
                                pt_crd[1] = ptPosition_WGS84.l;
                                pt_crd[2] = ptPosition_WGS84.h;
                                PlanePosition ptPosition_local = source.UsedPoints[i].LocalPosAjusted;//坐标系下的坐标
                                pt_crd[3] = ptPosition_local.n;
                                pt_crd[4] = ptPosition_local.e;
                                pt_crd[5] = ptPosition_local.u;
                                if (IsUtmModel)
                                {
                                    double sea_scale = Constant.GetUTMSacleFactor(ptPosition_WGS84, secondEccentricityPow2, cent_meri);
                                    double eleva_scale = Constant.GetUTMEleFactor(ptPosition_WGS84);
                                    double geo_scale = sea_scale * eleva_scale;
                                    pt_crd[6] = sea_scale;
                                    pt_crd[7] = eleva_scale;
                                    pt_crd[8] = geo_scale;
                                }
                                pt_coords.Add(pt_crd);
                            }
                        }
                    }

                    // KML gets only names and coordinates. CSV and TXT also get the extension and
                    // the UTM flag, which decides whether the scale factor columns are used.
                    if (EXT == ".KML")
                    {
                        COSABaselineReportBuilder.OutPutPointsFileKML(out path, pt_properties, pt_coords);
                    }
                    else
                    {
                        COSABaselineReportBuilder.OutPutPointsFile(out path, pt_properties, pt_coords, EXT, IsUtmModel);
                    }

                    // The written file is opened with its default associated program, and any
                    // launch error is ignored.
                    if (System.IO.File.Exists(path))
                    {
                        try
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = path;
                            p.Start();
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same point-gathering steps as `ExportPointsFile`, but with 6-value rows (no
        /// scale factors). It writes a DXF drawing, then opens the output folder and shows the
        /// saved path.
        /// </summary>
        private void ExportDXFFile()
        {
            int i = 0;
            if (Document.ProcessMain != null && Document.AjustMain != null)
            {
                string path = "";
                bool[] isSourceVaild = new bool[] { true, false, false, false, false };

                if (Document.AjustMain.AdjustResultMa.AdjustResultFree != null)
                {
                    isSourceVaild[1] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                {
                    isSourceVaild[2] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                {
                    isSourceVaild[3] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResult2D != null)
                {
                    isSourceVaild[4] = true;
                }
                frmExportPointSource formPointSource = new frmExportPointSource();
                formPointSource.SourceValid = isSourceVaild;
                if (formPointSource.ShowDialog() == DialogResult.OK)
                {
                    List<string[]> pt_properties = new List<string[]>();
                    List<double[]> pt_coords = new List<double[]>();

                    Dictionary<string, string> dic_stationname2marker = new Dictionary<string, string>();
                    for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
                    {
                        dic_stationname2marker.Add(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i].MarkerNumber);
                    }
                    if (formPointSource.SouceType == 0)
                    {
                        for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
                        {
                            string[] pt_pro = new string[2] { "", "" };
                            pt_pro[0] = Document.ProcessMain.StationList[i].StationName;
                            if (dic_stationname2marker.ContainsKey(pt_pro[0]))
                            {
                                pt_pro[1] = dic_stationname2marker[pt_pro[0]];
                            }
                            pt_properties.Add(pt_pro);

                            // Only WGS-84 b, l, h and local n, e, u are stored. The DXF writer
                            // gets no scale factors.
                            double[] pt_crd = new double[6];//WGS-84经纬度坐标、坐标系下的顶心系下的坐标
                            GeoPosition ptPosition_WGS84 = Document.ProcessMain.StationList[i].WGSGeoPosition;//WGS-84经纬度坐标
                            pt_crd[0] = ptPosition_WGS84.b;
                            pt_crd[1] = ptPosition_WGS84.l;
                            pt_crd[2] = ptPosition_WGS84.h;
                            PlanePosition ptPosition_local = Document.ProcessMain.StationList[i].LocalPlanePosition;//坐标系下的顶心系下的坐标
                            pt_crd[3] = ptPosition_local.n;
                            pt_crd[4] = ptPosition_local.e;
                            pt_crd[5] = ptPosition_local.u;

                            pt_coords.Add(pt_crd);
                        }
                    }
                    else
                    {
                        AdjustBaseResult source = null;
                        if (formPointSource.SouceType == 1)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResultFree;
                        }
                        else if (formPointSource.SouceType == 2)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
                        }
                        else if (formPointSource.SouceType == 3)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResultLocalCont;
                        }
                        else if (formPointSource.SouceType == 4)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResult2D;
                        }
                        if (source != null)
                        {
                            for (i = 0; i < source.UsedPoints.Count; i++)
                            {
                                string[] pt_pro = new string[2] { "", "" };
                                pt_pro[0] = source.UsedPoints[i].PName;
                                if (dic_stationname2marker.ContainsKey(pt_pro[0]))
                                {
                                    pt_pro[1] = dic_stationname2marker[pt_pro[0]];
                                }
                                pt_properties.Add(pt_pro);

                                double[] pt_crd = new double[6];//WGS-84经纬度坐标、坐标系下的顶心系下的坐标
                                GeoPosition ptPosition_WGS84 = source.UsedPoints[i].WGS84PosAjusted.ConvertToGeoPosition();//WGS-84经纬度坐标
                                pt_crd[0] = ptPosition_WGS84.b;
                                pt_crd[1] = ptPosition_WGS84.l;
                                pt_crd[2] = ptPosition_WGS84.h;
                                PlanePosition ptPosition_local = source.UsedPoints[i].LocalPosAjusted;//坐标系下的坐标
                                pt_crd[3] = ptPosition_local.n;
                                pt_crd[4] = ptPosition_local.e;
                                pt_crd[5] = ptPosition_local.u;

                                pt_coords.Add(pt_crd);
                            }
                        }
                    }

                    // The builder returns the written path. The folder is opened only if both the
                    // file and its directory exist.
                    COSABaselineReportBuilder.OutPutDXFFile(out path, pt_properties, pt_coords);

                    if (System.IO.File.Exists(path))
                    {
                        try
                        {
                            if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                            {
                                try
                                {
                                    Process.Start(System.IO.Path.GetDirectoryName(path));
                                    MessageBox.Show(Properties.Resources.strDxfisSavedAs + path);
                                }
                                catch (Exception)
                                { }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            else
            {
                // Unlike the point-file export, a missing processing or adjustment project gives a
                // warning here.
                MessageBox.Show(Properties.Resources.strNoDataFile, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Gathers exactly the same 6-value point rows as `ExportDXFFile`. The only difference is
        /// that it calls `OutPutDXFFile2` to write the drawing.
        /// </summary>
        private void ExportDXFFile2()
        {
            int i = 0;
            if (Document.ProcessMain != null && Document.AjustMain != null)
            {
                string path = "";
                bool[] isSourceVaild = new bool[] { true, false, false, false, false };

                if (Document.AjustMain.AdjustResultMa.AdjustResultFree != null)
                {
                    isSourceVaild[1] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                {
                    isSourceVaild[2] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                {
                    isSourceVaild[3] = true;
                }

                if (Document.AjustMain.AdjustResultMa.AdjustResult2D != null)
                {
                    isSourceVaild[4] = true;
                }
                frmExportPointSource formPointSource = new frmExportPointSource();
                formPointSource.SourceValid = isSourceVaild;
                if (formPointSource.ShowDialog() == DialogResult.OK)
                {
                    List<string[]> pt_properties = new List<string[]>();
                    List<double[]> pt_coords = new List<double[]>();

                    Dictionary<string, string> dic_stationname2marker = new Dictionary<string, string>();
                    for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
                    {
                        dic_stationname2marker.Add(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i].MarkerNumber);
                    }
                    if (formPointSource.SouceType == 0)
                    {
                        for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
                        {
                            string[] pt_pro = new string[2] { "", "" };
                            pt_pro[0] = Document.ProcessMain.StationList[i].StationName;
                            if (dic_stationname2marker.ContainsKey(pt_pro[0]))
                            {
                                pt_pro[1] = dic_stationname2marker[pt_pro[0]];
                            }
                            pt_properties.Add(pt_pro);

                            double[] pt_crd = new double[6];//WGS-84经纬度坐标、坐标系下的顶心系下的坐标
                            GeoPosition ptPosition_WGS84 = Document.ProcessMain.StationList[i].WGSGeoPosition;//WGS-84经纬度坐标
                            pt_crd[0] = ptPosition_WGS84.b;
                            pt_crd[1] = ptPosition_WGS84.l;
                            pt_crd[2] = ptPosition_WGS84.h;
                            PlanePosition ptPosition_local = Document.ProcessMain.StationList[i].LocalPlanePosition;//坐标系下的顶心系下的坐标
                            pt_crd[3] = ptPosition_local.n;
                            pt_crd[4] = ptPosition_local.e;
                            pt_crd[5] = ptPosition_local.u;

                            pt_coords.Add(pt_crd);
                        }
                    }
                    else
                    {
                        AdjustBaseResult source = null;
                        if (formPointSource.SouceType == 1)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResultFree;
                        }
                        else if (formPointSource.SouceType == 2)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
                        }
                        else if (formPointSource.SouceType == 3)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResultLocalCont;
                        }
                        else if (formPointSource.SouceType == 4)
                        {
                            source = Document.AjustMain.AdjustResultMa.AdjustResult2D;
                        }
                        if (source != null)
                        {
                            for (i = 0; i < source.UsedPoints.Count; i++)
                            {
                                string[] pt_pro = new string[2] { "", "" };
                                pt_pro[0] = source.UsedPoints[i].PName;
                                if (dic_stationname2marker.ContainsKey(pt_pro[0]))
                                {
                                    pt_pro[1] = dic_stationname2marker[pt_pro[0]];
                                }
                                pt_properties.Add(pt_pro);

                                double[] pt_crd = new double[6];//WGS-84经纬度坐标、坐标系下的顶心系下的坐标
                                GeoPosition ptPosition_WGS84 = source.UsedPoints[i].WGS84PosAjusted.ConvertToGeoPosition();//WGS-84经纬度坐标
                                pt_crd[0] = ptPosition_WGS84.b;
                                pt_crd[1] = ptPosition_WGS84.l;
                                pt_crd[2] = ptPosition_WGS84.h;
                                PlanePosition ptPosition_local = source.UsedPoints[i].LocalPosAjusted;//坐标系下的坐标
                                pt_crd[3] = ptPosition_local.n;
                                pt_crd[4] = ptPosition_local.e;
                                pt_crd[5] = ptPosition_local.u;

                                pt_coords.Add(pt_crd);
                            }
                        }
                    }

                    // The second DXF writer gets the same name/marker and coordinate lists as the
                    // first one.
                    COSABaselineReportBuilder.OutPutDXFFile2(out path, pt_properties, pt_coords);

                    if (System.IO.File.Exists(path))
                    {
                        try
                        {
                            if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                            {
                                try
                                {
                                    Process.Start(System.IO.Path.GetDirectoryName(path));
                                    MessageBox.Show(Properties.Resources.strDxfisSavedAs + path);
                                }
                                catch (Exception)
                                { }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.strNoDataFile, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// The button stays disabled while an option dialog is open and is re-enabled afterwards.
        /// Only the RINEX, CSV points, DXF, Word and PDF rows have option dialogs, which matches
        /// where the selection handlers enable this button.
        /// </summary>
        private void btSet_Click(object sender, EventArgs e)
        {
            btSet.Enabled = false;
            // In raw-file mode, the button always opens `frmhisurveyFileOption`. Its sort order
            // setting is read by `button1_Click` for the next export.
            if (Document.ProcessMain.rawfile == String.Empty)
            {
                if (this.tabControl1.SelectedTab == this.tabPage1)
                {
                    if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strRinexFile)
                    {
                        frmRinexBuilderOption form = new frmRinexBuilderOption();
                        form.ShowDialog();
                    }
                    else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPointsFile)
                    {
                        frmPointFileOption form = new frmPointFileOption();
                        form.ShowDialog();
                    }
                    else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPlotDXF)
                    {
                        frmDXFFileOption form = new frmDXFFileOption();
                        form.ShowDialog();
                    }
                }
                else if (this.tabControl1.SelectedTab == this.tabPage3)
                {
                    // Report rows are matched by index, with 1 for Word and 3 for PDF, and both
                    // open the same Word option dialog.
                    if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Index == 1)
                    {
                        frmExportWordOption formWord = new frmExportWordOption();
                        formWord.ShowDialog();
                    }
                    else if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Index == 3)//PDF
                    {
                        frmExportWordOption pdfWord = new frmExportWordOption();
                        pdfWord.ShowDialog();
                    }
                }
            }
            else
            {
                frmhisurveyFileOption form = new frmhisurveyFileOption();
                form.ShowDialog();
            }
            btSet.Enabled = true;
        }

        /// <summary>
        /// Requires at least one station and one baseline. `type` picks the report format (0 text,
        /// 1 HTM, 2 Word, 3 PDF, as dispatched by the Export button), and the result is opened with
        /// its associated program if the file exists.
        /// </summary>
        private void ExportProjectReport(int type)
        {
            if (Document.ProcessMain != null && Document.ProcessMain.StationList.Count > 0 && Document.ProcessMain.BaselineList.Count > 0)
            {
                string path = "";
                // Passes both the processing and adjustment projects along with the adjustment
                // configuration. The builder returns the output path through `out`.
                ProjectReportBuilder.OutPutReport(type, Properties.Resources.strProjectReport, Document.ProcessMain, Document.AjustMain, out path, Document.AjustMain.AjustConfig);
                if (System.IO.File.Exists(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.strProjectInvalid);
            }
        }
        /// <summary>
        /// Writes a Word-type report (type 2) that contains only project properties and the
        /// real-time baseline/loop section. Unlike `ExportProjectReport`, it does not open the
        /// result.
        /// </summary>
        private void ExportRtBslineAndLoopsReport()
        {
            if (Document.ProcessMain != null && Document.ProcessMain.StationList.Count > 0 && Document.ProcessMain.BaselineList.Count > 0)
            {
                string path = "";
                // The report builder reads these static section flags. They are narrowed for this
                // report only.
                ProjectReportBuilder.isOutputProjectPro = true;
                ProjectReportBuilder.isOutputObsfile = false;
                ProjectReportBuilder.isOutputbsresult = false;
                ProjectReportBuilder.isOutputrtbsloop = true;
                ProjectReportBuilder.isOutputnetadjust = false;
                ProjectReportBuilder.OutPutReport(2, Properties.Resources.strRtbsandLoop, Document.ProcessMain, Document.AjustMain, out path, Document.AjustMain.AjustConfig);
                // All five section flags are turned back on after the report, so later full
                // reports from `ExportProjectReport` include every section again.
                ProjectReportBuilder.isOutputProjectPro = true;
                ProjectReportBuilder.isOutputObsfile = true;
                ProjectReportBuilder.isOutputbsresult = true;
                ProjectReportBuilder.isOutputrtbsloop = true;
                ProjectReportBuilder.isOutputnetadjust = true;
            }
            else
            {
                MessageBox.Show(Properties.Resources.strProjectInvalid);
            }
        }

        /// <summary>
        /// 输出目录按钮-打开所在文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOpenDirectory_Click(object sender, EventArgs e)
        {
            // Picks the folder for the selected item. RINEX uses the builder's RINEX path, control
            // points use the folder of the last saved file (if any), and everything else uses the
            // project report directory.
            string path = "";
            if (this.tabControl1.SelectedTab == this.tabPage1)
            {
                if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strRinexFile)
                {
                    path = RinexBuilder.RnxPath;
                }
                else if (this.listViewObs.SelectedItems.Count > 0 && this.listViewObs.SelectedItems[0].Text == Properties.Resources.strControlPtFile)
                {
                    // If no control point file has been saved and the dialog is not in raw mode,
                    // the path stays empty, the directory check fails and nothing opens.
                    if (OutputCPFilePath!=null)
                    {
                        path = Path.GetDirectoryName(OutputCPFilePath);
                    }
                }
                else
                {
                    path = Document.ProcessMain.ProInfo.ReportDirect;
                }
            }
            else
            {
                path = Document.ProcessMain.ProInfo.ReportDirect;
            }

            // Only an existing directory is opened, and launch errors are ignored.
            if (System.IO.Directory.Exists(path))
            {
                try
                {
                    Process.Start(path);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Setting `DialogResult` closes the form when it was shown with `ShowDialog`.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// On every tab switch, selects and focuses the first row. The Set button is enabled on the
        /// observation tab and disabled on the baseline and report tabs. The raw-result tab is not
        /// handled here.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tabPage1)
            {
                if (this.listViewObs.Items.Count > 0)
                {
                    this.listViewObs.Items[0].Selected = true;
                    this.listViewObs.Focus();
                }

                // The button is enabled here even though `listViewObs_SelectedIndexChanged` may
                // disable it again for the row that was just selected.
                this.btSet.Enabled = true;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage2)
            {
                if (this.listViewBsResult.Items.Count > 0)
                {
                    this.listViewBsResult.Items[0].Selected = true;
                    this.listViewBsResult.Focus();
                }
                this.btSet.Enabled = false;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage3)
            {
                if (this.listViewProReport.Items.Count > 0)
                {
                    this.listViewProReport.Items[0].Selected = true;
                    this.listViewProReport.Focus();
                }
                this.btSet.Enabled = false;
            }
        }

        /// <summary>
        /// Restores a selection each time the form is activated. `listViewObs` is filled in
        /// `frmExport_Load` before any tab is removed, so it is never empty here, even in raw mode.
        /// </summary>
        private void frmExport_Activated(object sender, EventArgs e)
        {
            if (this.listViewObs.SelectedItems.Count == 0)
                this.listViewObs.Items[0].Selected = true;
            this.listViewObs.Focus();
        }

        /// <summary>
        /// Enables Set only for the RINEX, CSV points and first DXF rows, which are exactly the
        /// rows that `btSet_Click` opens options for on this tab.
        /// </summary>
        private void listViewObs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewObs.SelectedItems.Count > 0 && (this.listViewObs.SelectedItems[0].Text == Properties.Resources.strRinexFile
                || this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPointsFile || this.listViewObs.SelectedItems[0].Text == Properties.Resources.strPlotDXF))
            {
                this.btSet.Enabled = true;
            }
            else
                this.btSet.Enabled = false;
        }

        /// <summary>
        /// Rows 1 (Word) and 3 (PDF) have an option dialog in `btSet_Click`, so only they enable
        /// Set.
        /// </summary>
        private void listViewProReport_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Index == 1)//word
            {
                this.btSet.Enabled = true;
            }
            else if (this.listViewProReport.SelectedItems.Count > 0 && this.listViewProReport.SelectedItems[0].Index == 3)//PDF
            {
                this.btSet.Enabled = true;
            }
            else
                this.btSet.Enabled = false;
        }

        /// <summary>
        /// Copies the entries into a list, sorts them by time, then clears the dictionary that was
        /// passed in and re-adds the entries in that order. It returns that same instance, so the
        /// caller's dictionary is changed in place.
        /// </summary>
        public static Dictionary<DateTime, PPKData> SortDictionary_Desc(Dictionary<DateTime, PPKData> dic)
        {
            List<KeyValuePair<DateTime, PPKData>> lst = new List<KeyValuePair<DateTime, PPKData>>(dic);
            // `CompareTo` of s1 against s2 gives ascending order. For example, keys 10:02, 10:00
            // and 10:01 are re-added as 10:00, 10:01, 10:02.
            lst.Sort((s1, s2) => s1.Key.CompareTo(s2.Key));
            dic.Clear();
            foreach (KeyValuePair<DateTime, PPKData> item in lst)
            {
                dic.Add(item.Key, item.Value);
            }
            return dic;
        }

        /// <summary>
        /// Shows the Set button only for result formats at position 2 or later in the list. It is
        /// hidden for the first two rows.
        /// </summary>
        private void ResultFilelistView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The position comes from `FocusedItem`, the same item the Export switch uses, so the
            // button's visibility matches the format that will be exported.
            if (this.ResultFilelistView.Items.IndexOf(this.ResultFilelistView.FocusedItem) < 2)
            {
                this.btSet.Visible = false;
            }
            else
            {
                this.btSet.Visible = true;
                this.btSet.Enabled = true;
            }
        }
    }
}
