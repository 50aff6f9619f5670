namespace MELROTOR
{
    partial class frmExport
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MELROTOR.frmExport));
            this.listViewBsResult = new System.Windows.Forms.ListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOpenDirectory = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listViewObs = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.listViewProReport = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.ResultFilelistView = new System.Windows.Forms.ListView();
            this.Header1 = new System.Windows.Forms.ColumnHeader();
            this.ListviewHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btSet = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewBsResult
            // 
            resources.ApplyResources(this.listViewBsResult, "listViewBsResult");
            this.listViewBsResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17});
            this.listViewBsResult.FullRowSelect = true;
            this.listViewBsResult.GridLines = true;
            this.listViewBsResult.HideSelection = false;
            this.listViewBsResult.Name = "listViewBsResult";
            this.listViewBsResult.UseCompatibleStateImageBehavior = false;
            this.listViewBsResult.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // columnHeader17
            // 
            resources.ApplyResources(this.columnHeader17, "columnHeader17");
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOpenDirectory
            // 
            resources.ApplyResources(this.btOpenDirectory, "btOpenDirectory");
            this.btOpenDirectory.Name = "btOpenDirectory";
            this.btOpenDirectory.UseVisualStyleBackColor = true;
            this.btOpenDirectory.Click += new System.EventHandler(this.btOpenDirectory_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.listViewObs);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listViewObs
            // 
            resources.ApplyResources(this.listViewObs, "listViewObs");
            this.listViewObs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.listViewObs.FullRowSelect = true;
            this.listViewObs.GridLines = true;
            this.listViewObs.HideSelection = false;
            this.listViewObs.Name = "listViewObs";
            this.listViewObs.UseCompatibleStateImageBehavior = false;
            this.listViewObs.View = System.Windows.Forms.View.Details;
            this.listViewObs.SelectedIndexChanged += new System.EventHandler(this.listViewObs_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.listViewBsResult);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.listViewProReport);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // listViewProReport
            // 
            resources.ApplyResources(this.listViewProReport, "listViewProReport");
            this.listViewProReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewProReport.FullRowSelect = true;
            this.listViewProReport.GridLines = true;
            this.listViewProReport.HideSelection = false;
            this.listViewProReport.Name = "listViewProReport";
            this.listViewProReport.UseCompatibleStateImageBehavior = false;
            this.listViewProReport.View = System.Windows.Forms.View.Details;
            this.listViewProReport.SelectedIndexChanged += new System.EventHandler(this.listViewProReport_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.ResultFilelistView);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // ResultFilelistView
            // 
            resources.ApplyResources(this.ResultFilelistView, "ResultFilelistView");
            this.ResultFilelistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Header1,
            this.ListviewHeader2});
            this.ResultFilelistView.FullRowSelect = true;
            this.ResultFilelistView.GridLines = true;
            this.ResultFilelistView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ResultFilelistView.Items6")))});
            this.ResultFilelistView.Name = "ResultFilelistView";
            this.ResultFilelistView.UseCompatibleStateImageBehavior = false;
            this.ResultFilelistView.View = System.Windows.Forms.View.Details;
            this.ResultFilelistView.SelectedIndexChanged += new System.EventHandler(this.ResultFilelistView_SelectedIndexChanged);
            // 
            // Header1
            // 
            resources.ApplyResources(this.Header1, "Header1");
            // 
            // ListviewHeader2
            // 
            resources.ApplyResources(this.ListviewHeader2, "ListviewHeader2");
            // 
            // btSet
            // 
            resources.ApplyResources(this.btSet, "btSet");
            this.btSet.Name = "btSet";
            this.btSet.UseVisualStyleBackColor = true;
            this.btSet.Click += new System.EventHandler(this.btSet_Click);
            // 
            // frmExport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btSet);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btOpenDirectory);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmExport";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmExport_Activated);
            this.Load += new System.EventHandler(this.frmExport_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListView listViewBsResult;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOpenDirectory;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView listViewObs;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ListView listViewProReport;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btSet;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ListView ResultFilelistView;
        private System.Windows.Forms.ColumnHeader Header1;
        private System.Windows.Forms.ColumnHeader ListviewHeader2;

    }
}
