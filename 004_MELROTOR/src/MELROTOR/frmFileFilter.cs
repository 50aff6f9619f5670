/*
 * Shows a modal dialog where the user picks which input file types to import, then hands the
 * choice back through public fields and DialogResult. Load builds four fixed rows and restores
 * their checks from static flags. OK, double-click and the import-directory button each rebuild
 * the same filter outputs from the checked rows. Only import-directory sets IsLoadDir. All three
 * store the checks back into the statics, so the next dialog opens with them. A separate button
 * copies a chosen folder into the project's main directory, reads a datum file and a raw file from
 * the copy, and reports the outcome through the processing message channel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using MELROTOR.CommonTool;


namespace MELROTOR
{
    public partial class frmFileFilter : Form
    {
        /// <summary>
        /// Format is the labels, then "|", then each checked pattern followed by ";". With only the
        /// SP3 row checked, btOK gives "&lt;label&gt;(*.SP3) |*.SP3;", while the other two paths
        /// leave out the parenthesised pattern after the label.
        /// </summary>
        public string SelectedFilter = "";
        /// <summary>
        /// Holds three characters taken from index 2 of each checked pattern. "*.QUADATIA" gives
        /// "QUA", "*.??O;*.OBS" gives "??O", "*.SP3" gives "SP3" and "*.GNS" gives "GNS".
        /// </summary>
        public List<string> Filter = new List<string>();

        /// <summary>
        /// These flags are static so the checks survive across dialog instances. They map to rows
        /// 0..3 in the order Load adds them.
        /// </summary>
        public static bool IsQUADATIAChecked = true;
        public static bool IsRNXChecked = true;
        public static bool IsSP3Checked = true;
        public static bool IsGNSChecked = true;

        /// <summary>
        /// Only btImportDir_Click sets this to true. Nothing in this class resets it, so each new
        /// instance starts at false.
        /// </summary>
        public bool IsLoadDir = false;
        /// <summary>
        /// Copied from the combo's selected index, and only on a confirm path that had at least one
        /// checked row.
        /// </summary>
        public int mode = 0;

        public frmFileFilter()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.Filter.Clear();
            String Selected = "";
            String Filter = "";

            // Walks every row in display order, so SelectedFilter and Filter list the types in row
            // order.
            for (int i = 0; i < listViewNode.Items.Count; i++)
            {
                if (listViewNode.Items[i].Checked)
                {
                       Selected += listViewNode.Items[i].SubItems[0].Text + "(" + listViewNode.Items[i].SubItems[1].Text + ") ";
                       Filter += listViewNode.Items[i].SubItems[1].Text + ";";
                       // Substring(2, 3) needs a pattern of at least five characters. Each of the
                       // four patterns added in Load has that.
                       this.Filter.Add(listViewNode.Items[i].SubItems[1].Text.Substring(2, 3));
                }
            }

            // With nothing checked, it shows the message and returns without setting DialogResult.
            // The modal dialog therefore stays open for another try.
            if (Selected == "")
            {
                MessageBox.Show(Properties.Resources.strNoFileTypeSelected);
                return;
            }

            SelectedFilter = Selected + "|" + Filter;
            this.mode = cbStaticorDynamic.SelectedIndex;
            //记住上一次的选择
             KeepMyChoice();

            
            // Setting DialogResult on a form shown with ShowDialog closes it, so the caller reads
            // the public fields after this point.
            this.DialogResult = DialogResult.OK;

        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void frmFileFilter_Load(object sender, EventArgs e)
        {
            // The row order here is relied on by the index-based checks below and by KeepMyChoice.
            // Adding or reordering rows means updating both.
            this.listViewNode.Items.Clear();
            ListViewItem zhdfile = new ListViewItem(Properties.Resources.strQUADATIAFile);
            zhdfile.SubItems.Add("*.QUADATIA");
            this.listViewNode.Items.Add(zhdfile);

            ListViewItem rawfile = new ListViewItem(Properties.Resources.strRinexFile);
            // This one row carries two patterns, so SelectedFilter gets both, but Filter gets only
            // "??O" from the first.
            rawfile.SubItems.Add("*.??O;*.OBS");
            this.listViewNode.Items.Add(rawfile);

            ListViewItem sp3file = new ListViewItem(Properties.Resources.strSP3File);
            sp3file.SubItems.Add("*.SP3");
            this.listViewNode.Items.Add(sp3file);

            ListViewItem gnsFile = new ListViewItem(Properties.Resources.strGNSFile);
            gnsFile.SubItems.Add("*.GNS");
            this.listViewNode.Items.Add(gnsFile);

            if (IsQUADATIAChecked)
                this.listViewNode.Items[0].Checked = true;
            if (IsRNXChecked)
                this.listViewNode.Items[1].Checked = true;
            if (IsSP3Checked)
                this.listViewNode.Items[2].Checked = true;
            if (IsGNSChecked)
                this.listViewNode.Items[3].Checked = true;
           
            // The combo is reset to its first entry on each open. Unlike the checks, mode is not
            // remembered.
            cbStaticorDynamic.SelectedIndex = 0;

        }
        private void listViewNode_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// First checks every selected row, which includes the row under the double-click. It then
        /// builds the outputs and closes like btOK, except the labels lack the pattern in
        /// parentheses.
        /// </summary>
        private void listViewNode_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Filter.Clear();
            String Selected = "";
            String Filter = "";
            for (int j = 0; j < listViewNode.SelectedItems.Count; j++)
            {
                listViewNode.SelectedItems[j].Checked = true;
            }
            for (int i = 0; i < listViewNode.Items.Count; i++)
            {
                if (listViewNode.Items[i].Checked)
                {
                    Selected += listViewNode.Items[i].SubItems[0].Text + " ";
                    Filter += listViewNode.Items[i].SubItems[1].Text + ";";
                    this.Filter.Add(listViewNode.Items[i].SubItems[1].Text.Substring(2, 3));
                }
            }
            if (Selected == "")
            {
                MessageBox.Show(Properties.Resources.strNoFileTypeSelected);
                return;
            }
            SelectedFilter = Selected + "|" + Filter;
            this.mode = cbStaticorDynamic.SelectedIndex;
            //记住上一次的选择
            KeepMyChoice();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Works the same as the double-click path, but also sets IsLoadDir so the caller can tell
        /// a directory import from a file import.
        /// </summary>
        private void btImportDir_Click(object sender, EventArgs e)
        {

            this.Filter.Clear();
            String Selected = "";
            String Filter = "";

            for (int i = 0; i < listViewNode.Items.Count; i++)
            {
                if (listViewNode.Items[i].Checked)
                {
                    Selected += listViewNode.Items[i].SubItems[0].Text + " ";
                    Filter += listViewNode.Items[i].SubItems[1].Text + ";";
                    this.Filter.Add(listViewNode.Items[i].SubItems[1].Text.Substring(2, 3));
                }
            }
            if (Selected == "")
            {
                MessageBox.Show(Properties.Resources.strNoFileTypeSelected);
                return;
            }
            SelectedFilter = Selected + "|" + Filter;
            this.IsLoadDir = true;
            this.mode = cbStaticorDynamic.SelectedIndex;
            //记住上一次的选择
             KeepMyChoice();

            
            this.DialogResult = DialogResult.OK;

        }
        /// <summary>
        /// Uses fixed indexes 0..3, so it must run while the four rows from Load are present. It is
        /// called only after a non-empty selection.
        /// </summary>
        private void KeepMyChoice()
        {
            IsQUADATIAChecked = this.listViewNode.Items[0].Checked;
            IsRNXChecked = this.listViewNode.Items[1].Checked;
            IsSP3Checked = this.listViewNode.Items[2].Checked;
            IsGNSChecked = this.listViewNode.Items[3].Checked;

        }

        /// <summary>
        /// Flow: pick a folder, copy it under ProMainDirect, then find the copy and read its first
        /// .dam and .raw files. It then imports PPK solutions and closes with OK. If the copy is
        /// not found, nothing else happens and the dialog stays open.
        /// </summary>
        private void hisurveybutton_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)       
                {
                    string sSelectedPath = dialog.SelectedPath;
                    //拷贝
                    CopyDirectory(sSelectedPath, Document.ProcessMain.ProInfo.ProMainDirect);//拷贝到处理目录中去
                    // Takes the last path segment of the chosen folder. This is the same name
                    // CopyDirectory creates under ProMainDirect.
                    string folderName = sSelectedPath.Substring(sSelectedPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                    string dirpath = Document.ProcessMain.ProInfo.ProMainDirect + Path.DirectorySeparatorChar + folderName;
                    // Avoids a doubled separator when ProMainDirect already ends with one,
                    // matching how CopyDirectory builds its target.
                    if (Document.ProcessMain.ProInfo.ProMainDirect.LastIndexOf(Path.DirectorySeparatorChar) == Document.ProcessMain.ProInfo.ProMainDirect.Length - 1)
                    {
                        dirpath = Document.ProcessMain.ProInfo.ProMainDirect + folderName;
                    }
                    if (dirpath.Trim()!=null&& Directory.Exists(dirpath))
                    {
                        // Searches subfolders too and uses the first match, and GetFiles does not
                        // promise any order. The datum parameters and datum name are set before
                        // the raw-file check, so they stay set even if that check then fails.
                        string[] files = Directory.GetFiles(dirpath, "*.dam", SearchOption.AllDirectories);
                        if (files.Length > 0)
                        {
                            string damFilename = files[0];
                            bool localWGS84Diff = false;
                            string executablePath = System.Windows.Forms.Application.ExecutablePath;
                            // Cuts ExecutablePath down to its directory, keeping the trailing
                            // separator, and builds the GeoPath folder path from it.
                            executablePath = executablePath.Substring(0, executablePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                            string geoPath = executablePath + "//GeoPath";
                            Document.ProcessMain.ProInfo.myDatumPar = QUADATIA.CoordLib.DatumReader.ReadDatumPar(damFilename, ref localWGS84Diff, geoPath);
                            Document.ProcessMain.ProInfo.datumName = System.IO.Path.GetFileNameWithoutExtension(damFilename);
                        }
                        string[] allrawfile = Directory.GetFiles(dirpath, "*.raw", SearchOption.AllDirectories);
                        Document.ProcessMain.rawfile = string.Empty;
                        // A missing .raw or a missing .dam file counts as failure. It posts the
                        // failure message and closes the form without setting DialogResult.
                        if (allrawfile.Length ==0 || files.Length == 0)
                        {
                            String strMsg1 = Properties.Resources.StrimportHisurveyProFailed;
                            Document.ProcessMain.PostProinfoMsg(new PostProcess.ProcessInfoEventArgs(strMsg1, PostProcess.ProInfoType.CreateNewProject, PostProcess.ProInfoSourceType.BaseStationSelect, ""));
                            this.Close();
                            return;
                        }
                        if (allrawfile.Length >0)
                        {
                            Document.ProcessMain.rawfile = allrawfile[0];
                            // Loads the first raw file found before ImportPPKSolutions reads the
                            // same copied folder.
                            Document.ProcessMain.rawdata.loadFile(Document.ProcessMain.rawfile);
                            Document.ProcessMain.ImportPPKSolutions(dirpath);
                        }

                        // Refreshes the workspace's raw-file display, then reports success.
                        // Setting DialogResult to OK closes the dialog.
                        frmWorkSpace.Instance.UPdateRawFile();
                        String strMsg = Properties.Resources.StrimportHisurveyProSuccess;
                        Document.ProcessMain.PostProinfoMsg(new PostProcess.ProcessInfoEventArgs(strMsg, PostProcess.ProInfoType.CreateNewProject, PostProcess.ProInfoSourceType.BaseStationSelect, ""));
                        this.DialogResult = DialogResult.OK;
                    } 

                    
                }
            }
            catch (Exception)
            {
                // Any exception from copying, reading the datum or loading the raw file ends here.
                // It posts the failure message and closes the form.
                String strMsg = Properties.Resources.StrimportHisurveyProFailed;
                Document.ProcessMain.PostProinfoMsg(new PostProcess.ProcessInfoEventArgs(strMsg, PostProcess.ProInfoType.CreateNewProject, PostProcess.ProInfoSourceType.BaseStationSelect, ""));
                this.Close();
            }
        }

        /// <summary>
        /// 复制指定路径的文件夹srcdir到指定路径的文件夹desdir
        /// </summary>
        /// <param name="srcdir">需要复制的目录</param>
        /// <param name="desdir">复制到的目录</param>
        private void CopyDirectory(string srcdir, string desdir)
        {
            //复制到desdir目录下的dirName目录中
            string dirName = srcdir.Substring(srcdir.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            // Builds the target as desdir plus the source folder's last segment. For example,
            // srcdir "D:\data\job1" and desdir "C:\proj" give "C:\proj\job1".
            string targetDir=desdir+Path.DirectorySeparatorChar+dirName;
            if (desdir.LastIndexOf(Path.DirectorySeparatorChar) == desdir.Length - 1)
            {
                targetDir = desdir + dirName;
            }
            // Returns both files and subfolders of this level only. Deeper levels are reached
            // through the recursive call below.
            string[] fileList = Directory.GetFileSystemEntries(srcdir);
            foreach (string file in fileList)
            {
                if (Directory.Exists(file))
                {
                    // Creates the matching subfolder under targetDir before recursing. The
                    // recursion then copies the subfolder's contents into it.
                    string dirPath = targetDir + Path.DirectorySeparatorChar + file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                    if (!System.IO.Directory.Exists(dirPath))
                    {
                        System.IO.Directory.CreateDirectory(dirPath);
                    }

                       // Passes targetDir, not dirPath, as the destination. The recursive call
                       // appends the subfolder's own name, so "D:\data\job1\sub" copies to
                       // "C:\proj\job1\sub".
                       CopyDirectory(file, targetDir);

                }
                else
                {
                    string filename = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1); ;
                    string destfile = targetDir + Path.DirectorySeparatorChar + filename;
                    // Creates targetDir lazily. As a result, a source folder holding only
                    // subfolders still gets its target folder from the CreateDirectory call above.
                    if (!System.IO.Directory.Exists(targetDir))
                    {
                        System.IO.Directory.CreateDirectory(targetDir);
                    }
                    // Overwrite is true, so copying into an existing project replaces same-named
                    // files.
                    System.IO.File.Copy(file, destfile, true);
                }
            }
        }
    }
}
