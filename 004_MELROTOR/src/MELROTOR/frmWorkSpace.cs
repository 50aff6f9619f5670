/*
 * Shows the project held in Document.ProcessMain as a tree, routes its progress and info events to
 * the status bar and log pane, and runs the import and export commands. An import goes from the
 * filter dialog to ImportDirectory, which turns the filter's wildcard patterns into regular
 * expressions, or straight to ImportFiles; the project imports the files, the network in
 * Document.AjustMain is adjusted again over the whole project, and RefreshProject rebuilds the
 * tree. Tree nodes carry the baseline or observation-file objects in their Tag, which the context
 * menu commands read back. SubscribeProject runs before each operation so the handlers follow
 * whichever project object is current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NetAdjust;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// The main window: the project's stations, baselines, observation files and raw points, and its log.
    /// </summary>
    public partial class frmWorkSpace : Form
    {
        public static frmWorkSpace Instance;

        /// <summary>
        /// The project whose events are attached, kept so the handlers can be removed from that
        /// same object when the project changes or the form closes.
        /// </summary>
        private PostProjectDoc subscribedProject = null;

        public frmWorkSpace()
        {
            InitializeComponent();
        }

        private void frmWorkSpace_Load(object sender, EventArgs e)
        {
            RefreshProject();
        }

        private void frmWorkSpace_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The project can outlive this window, and its event delegates would keep the closed
            // form referenced and keep calling into it.
            if (subscribedProject != null)
            {
                // A new delegate for the same method and target compares equal to the one added,
                // so this removes the original handler.
                subscribedProject.ProStepMsg -= new ProStepEvent(Project_ProStepMsg);
                subscribedProject.ProInfoMsg -= new ProcessInfoEvent(Project_ProInfoMsg);
                subscribedProject = null;
            }
        }

        /// <summary>
        /// Follows the events of the open project.
        /// </summary>
        private void SubscribeProject()
        {
            // Comparing references: the same project object is already followed, and attaching
            // again would put every message in the log twice.
            if (subscribedProject == Document.ProcessMain)
            {
                return;
            }
            if (subscribedProject != null)
            {
                subscribedProject.ProStepMsg -= new ProStepEvent(Project_ProStepMsg);
                subscribedProject.ProInfoMsg -= new ProcessInfoEvent(Project_ProInfoMsg);
            }
            // May be null; nothing is attached then, and a later call attaches once a project
            // exists.
            subscribedProject = Document.ProcessMain;
            if (subscribedProject != null)
            {
                subscribedProject.ProStepMsg += new ProStepEvent(Project_ProStepMsg);
                subscribedProject.ProInfoMsg += new ProcessInfoEvent(Project_ProInfoMsg);
            }
        }

        private void Project_ProStepMsg(object sender, ProStepEventArgs e)
        {
            // The project may raise events on a worker thread, and controls may only be touched on
            // the UI thread. So the call is posted back with the same arguments, and this pass
            // returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ProStepEvent(Project_ProStepMsg), sender, e);
                return;
            }
            // A finished run, step at or past the total with an empty message, clears the label.
            // Otherwise the step is shown 1-based: CurrentStep 2 of 5 reads "(3/5)".
            if (e.CurrentStep >= e.TotalSteps && e.StepMsg == "")
            {
                this.statusLabel.Text = "";
            }
            else
            {
                this.statusLabel.Text = e.StepMsg + " (" + (e.CurrentStep + 1) + "/" + e.TotalSteps + ")";
            }
            // Repaints at once, so the label changes even while the UI thread is busy inside a
            // long import and its message loop does not run.
            this.statusStrip1.Refresh();
        }

        private void Project_ProInfoMsg(object sender, ProcessInfoEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ProcessInfoEvent(Project_ProInfoMsg), sender, e);
                return;
            }
            Log(e.Msg);
        }

        /// <summary>Adds a line to the log pane.</summary>
        private void Log(string msg)
        {
            this.listBoxLog.Items.Add(DateTime.Now.ToString("HH:mm:ss") + "  " + msg);
            // Scrolls the list so the newest line stays in view.
            this.listBoxLog.TopIndex = this.listBoxLog.Items.Count - 1;
        }

        private void menuImport_Click(object sender, EventArgs e)
        {
            // Done before the dialog opens, because the dialog may import a project itself and its
            // messages must reach the log.
            SubscribeProject();
            frmFileFilter formFilter = new frmFileFilter();
            // A Hisurvey project is imported by the dialog itself and leaves SelectedFilter empty.
            if (formFilter.ShowDialog(this) != DialogResult.OK || formFilter.SelectedFilter == "")
            {
                return;
            }
            if (formFilter.IsLoadDir)
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ImportDirectory(dialog.SelectedPath, formFilter.SelectedFilter, formFilter.mode);
                }
            }
            else
            {
                OpenFileDialog dialog = new OpenFileDialog();
                // SelectedFilter must have the "description|patterns" form that the file dialog's
                // Filter expects; an all-files entry is appended.
                dialog.Filter = formFilter.SelectedFilter + "|All files (*.*)|*.*";
                dialog.Multiselect = true;
                dialog.InitialDirectory = Document.ProcessMain.ProInfo.ProMainDirect;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ImportFiles(dialog.FileNames, formFilter.mode);
                }
            }
        }

        /// <summary>
        /// Imports every file of the folder that matches a pattern of the filter ("names|*.??O;*.OBS;..."),
        /// upper or lower case alike. Returns the number of observation files imported.
        /// </summary>
        public int ImportDirectory(string directory, string selectedFilter, int mode)
        {
            List<Regex> patterns = new List<Regex>();
            // Takes the text after the first '|', the pattern list; with no '|' IndexOf gives -1
            // and the whole string is used.
            foreach (string pattern in selectedFilter.Substring(selectedFilter.IndexOf('|') + 1).Split(';'))
            {
                if (pattern.Trim() != "")
                {
                    // Escapes the pattern, then turns the escaped * and ? back into .* and a
                    // single dot, anchored at both ends. For example "*.??O" becomes ^.*\...O$,
                    // which matches "base0010.21o".
                    patterns.Add(new Regex("^" + Regex.Escape(pattern.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase));
                }
            }
            List<string> files = new List<string>();
            // Only the folder's own files are listed, not its subfolders.
            foreach (string file in Directory.GetFiles(directory))
            {
                foreach (Regex pattern in patterns)
                {
                    if (pattern.IsMatch(Path.GetFileName(file)))
                    {
                        files.Add(file);
                        // Stops at the first matching pattern, so a file that fits several
                        // patterns is added once.
                        break;
                    }
                }
            }
            // An ordinal sort gives the same import order whatever the culture or the file
            // system's listing order.
            files.Sort(StringComparer.Ordinal);
            return ImportFiles(files.ToArray(), mode);
        }

        /// <summary>
        /// Imports the files into the project in the given mode (0 static, 1 kinematic, 2 stop and go), adjusts the
        /// network again and shows the project. Returns the number of observation files imported.
        /// </summary>
        public int ImportFiles(string[] files, int mode)
        {
            SubscribeProject();
            this.Cursor = Cursors.WaitCursor;
            int count = 0;
            try
            {
                count = Document.ProcessMain.ImportFiles(files, mode);
                // The adjustment object is created on the first import. Adjust then rebuilds the
                // control points and the free network result from the whole project each time.
                if (Document.AjustMain == null)
                {
                    Document.AjustMain = new NetAdjustMain();
                }
                Document.AjustMain.Adjust(Document.ProcessMain);
            }
            finally
            {
                // Restores the cursor even when the import or the adjustment throws; the exception
                // then propagates, and the tree is not refreshed.
                this.Cursor = Cursors.Default;
            }
            RefreshProject();
            return count;
        }

        private void menuExport_Click(object sender, EventArgs e)
        {
            SubscribeProject();
            frmExport formExport = new frmExport();
            formExport.ShowDialog(this);
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the selected control points to a .cp, .csv or .txt file that the user names: one point per line,
        /// name, B, L (decimal degrees, WGS-84), H, x, y, h (metres, project datum). Returns its path, null when
        /// cancelled.
        /// </summary>
        public string SaveCPFile()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Control points (*.cp)|*.cp|CSV (*.csv)|*.csv|Text (*.txt)|*.txt";
            dialog.InitialDirectory = Document.ProcessMain.ProInfo.ReportDirect;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            string path = dialog.FileName;
            // Invariant culture keeps '.' as the decimal mark, so no value can contain the comma
            // used as separator.
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            // Overwrites any existing file, in UTF-8 without a byte order mark.
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                sw.WriteLine("Name,B(deg),L(deg),H(m),x(m),y(m),h(m)");
                // Relies on Document.AjustMain having been created by an import.
                foreach (ControlPoint cp in Document.AjustMain.ControlPoints)
                {
                    if (cp.IsSelected)
                    {
                        // Latitude and longitude are held in radians and written in degrees, e.g.
                        // 0.5 rad gives 28.6478897565. The local n, e, u are written as the x, y,
                        // h columns.
                        sw.WriteLine(string.Join(",", new string[] { cp.Name,
                            (cp.WGS84Pos.b * 180 / Math.PI).ToString("F10", inv), (cp.WGS84Pos.l * 180 / Math.PI).ToString("F10", inv),
                            cp.WGS84Pos.h.ToString("F4", inv), cp.LocalPos.n.ToString("F4", inv), cp.LocalPos.e.ToString("F4", inv),
                            cp.LocalPos.u.ToString("F4", inv) }));
                    }
                }
            }
            return path;
        }

        /// <summary>A click of either button selects the node under the mouse, before the context menu opens.</summary>
        private void treeViewProject_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click does not select a tree node by itself; selecting it here makes the
            // context menu act on the node under the mouse.
            TreeNode node = this.treeViewProject.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                this.treeViewProject.SelectedNode = node;
            }
        }

        private object SelectedTag()
        {
            // The Tag is set in RefreshProject on baseline and observation-file nodes only; group,
            // station and raw-point nodes give null.
            return this.treeViewProject.SelectedNode == null ? null : this.treeViewProject.SelectedNode.Tag;
        }

        /// <summary>The save dialog of the tree's commands, in the project's Report folder; null when cancelled.</summary>
        private static SaveFileDialog AskSaveFile(string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = filter;
            dialog.InitialDirectory = Document.ProcessMain.ProInfo.ReportDirect;
            return dialog.ShowDialog() == DialogResult.OK ? dialog : null;
        }

        /// <summary>
        /// The context menu of the tree: Export track on a kinematic line, the single point positioning log on an
        /// observation file; none on other nodes.
        /// </summary>
        private void contextMenuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            object tag = SelectedTag();
            this.menuExportTrack.Visible = tag is DynamicLine;
            this.menuSppLog.Visible = tag is ObsFile;
            // Cancelling keeps an empty menu from opening over nodes that have no command.
            e.Cancel = !(tag is DynamicLine || tag is ObsFile);
        }

        /// <summary>
        /// Writes the selected kinematic line's track to the file the user names: text (*.txt) or 64-byte binary
        /// records (*.bin), as the filter chosen.
        /// </summary>
        private void menuExportTrack_Click(object sender, EventArgs e)
        {
            DynamicLine line = SelectedTag() as DynamicLine;
            // With no kinematic line selected, no dialog opens and the handler returns.
            SaveFileDialog dialog = line == null ? null : AskSaveFile("Text track (*.txt)|*.txt|Binary track (*.bin)|*.bin");
            if (dialog == null)
            {
                return;
            }
            // FilterIndex is 1-based, so 2 is the binary entry. Both exporters report failure
            // through their result rather than an exception.
            bool ok = dialog.FilterIndex == 2 ? GisDynamicInfoExport.ExportDynamicInfoHiRTK(dialog.FileName, line)
                : GisDynamicInfoExport.ExportDynamicInfo(dialog.FileName, line);
            Log((ok ? "Track of " + line.LineName + " written to " : "Exporting the track of " + line.LineName + " failed: ") + dialog.FileName);
        }

        /// <summary>
        /// Writes the single point positioning log of the selected observation file to the file the user names.
        /// </summary>
        private void menuSppLog_Click(object sender, EventArgs e)
        {
            ObsFile obs = SelectedTag() as ObsFile;
            SaveFileDialog dialog = obs == null ? null : AskSaveFile("Log (*.log)|*.log|All files (*.*)|*.*");
            if (dialog == null)
            {
                return;
            }
            // A failure while computing or writing the log is written to the log pane instead of
            // being thrown out of the click handler.
            try
            {
                SPPReportBuilder.OutputLogFile(dialog.FileName, obs.ObsFileName, Document.ProcessMain.GetSinglePosResult(obs));
                Log("Single point positioning log of " + obs.ObsFileName + " written to " + dialog.FileName);
            }
            catch (Exception ex)
            {
                Log("Writing the single point positioning log of " + obs.ObsFileName + " failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the points of the raw file just imported.
        /// </summary>
        public void UPdateRawFile()
        {
            RefreshProject();
            // The raw points node is added last, and only when a raw file is loaded; otherwise the
            // last root node is the observation files group.
            if (this.treeViewProject.Nodes.Count > 0)
            {
                TreeNode rawNode = this.treeViewProject.Nodes[this.treeViewProject.Nodes.Count - 1];
                rawNode.Expand();
                this.treeViewProject.SelectedNode = rawNode;
            }
        }

        /// <summary>
        /// Shows the project: stations, baselines, observation files and raw points.
        /// </summary>
        public void RefreshProject()
        {
            SubscribeProject();
            PostProjectDoc doc = Document.ProcessMain;
            // Suspends repainting while the whole tree is rebuilt, and EndUpdate below resumes it
            // even when no project is open.
            this.treeViewProject.BeginUpdate();
            // The tree is rebuilt from scratch, so earlier selection and collapsed nodes are not
            // kept.
            this.treeViewProject.Nodes.Clear();
            // With no project the tree stays empty and the title is left as it was.
            if (doc != null)
            {
                this.Text = "MELROTOR - " + doc.ProInfo.ProMainDirect;

                TreeNode stations = this.treeViewProject.Nodes.Add("Stations (" + doc.StationList.Count + ")");
                foreach (Station st in doc.StationList)
                {
                    stations.Nodes.Add(string.Format("{0}  B {1:F8}  L {2:F8}  H {3:F3}  x {4:F3}  y {5:F3}  h {6:F3}",
                        st.StationName, st.WGSGeoPosition.b * 180 / Math.PI, st.WGSGeoPosition.l * 180 / Math.PI, st.WGSGeoPosition.h,
                        st.LocalPlanePosition.n, st.LocalPlanePosition.e, st.LocalPlanePosition.u));
                }

                TreeNode lines = this.treeViewProject.Nodes.Add("Baselines (" + doc.BaselineList.Count + ")");
                foreach (BaseLine bl in doc.BaselineList)
                {
                    // Static lines show their vector, length and common epochs; other baselines
                    // show only their name. Both carry the object in Tag, so kinematic lines reach
                    // the track export.
                    StaticLine sl = bl as StaticLine;
                    if (sl != null)
                    {
                        lines.Nodes.Add(string.Format("{0}  dX {1:F3}  dY {2:F3}  dZ {3:F3}  length {4:F3}  epochs {5}",
                            sl.LineName, sl.DX, sl.DY, sl.DZ, sl.Length, sl.CommonEpochs)).Tag = bl;
                    }
                    else
                    {
                        lines.Nodes.Add(bl.LineName).Tag = bl;
                    }
                }

                TreeNode files = this.treeViewProject.Nodes.Add("Observation files (" + doc.ObsFileList.Count + ")");
                foreach (ObsFile of in doc.ObsFileList)
                {
                    // StartTime and EndTime wrap a DateTime; the count is of GPS ephemerides only.
                    files.Nodes.Add(string.Format("{0}  {1}  {2:yyyy-MM-dd HH:mm:ss} - {3:HH:mm:ss}  epochs {4}  interval {5} s  ephemerides {6}",
                        of.ObsFileName, of.StationName, of.StartTime.datetime, of.EndTime.datetime, of.EpochCount, of.Interval,
                        of.EphInfo.GPSEphemeris.Count)).Tag = of;
                }

                if (doc.rawfile != String.Empty)
                {
                    TreeNode raw = this.treeViewProject.Nodes.Add("Raw points (" + doc.rawdata.Count + ")  " + doc.rawfile);
                    foreach (GPSRawData p in doc.rawdata)
                    {
                        raw.Nodes.Add(string.Format("{0}  {1:yyyy-MM-dd HH:mm:ss}  B {2:F8}  L {3:F8}  H {4:F3}  x {5:F3}  y {6:F3}  h {7:F3}  {8}",
                            p.Name, p.Time, p.B * 180 / Math.PI, p.L * 180 / Math.PI, p.H, p.x, p.y, p.h, p.Code));
                    }
                }
                // Expands every level, so all stations, baselines, files and points are visible
                // after each refresh.
                this.treeViewProject.ExpandAll();
            }
            this.treeViewProject.EndUpdate();
        }
    }
}
