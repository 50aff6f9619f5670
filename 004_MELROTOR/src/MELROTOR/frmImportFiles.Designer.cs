namespace MELROTOR
{
    partial class frmImportFiles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbFile = new System.Windows.Forms.Label();
            this.progressFiles = new System.Windows.Forms.ProgressBar();
            this.progressStep = new System.Windows.Forms.ProgressBar();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbFile
            // 
            this.lbFile.Location = new System.Drawing.Point(12, 12);
            this.lbFile.Name = "lbFile";
            this.lbFile.Size = new System.Drawing.Size(360, 18);
            this.lbFile.Text = "";
            // 
            // progressFiles
            // 
            this.progressFiles.Location = new System.Drawing.Point(12, 36);
            this.progressFiles.Name = "progressFiles";
            this.progressFiles.Size = new System.Drawing.Size(360, 20);
            this.progressFiles.TabIndex = 0;
            // 
            // progressStep
            // 
            this.progressStep.Location = new System.Drawing.Point(12, 64);
            this.progressStep.Name = "progressStep";
            this.progressStep.Size = new System.Drawing.Size(360, 20);
            this.progressStep.TabIndex = 1;
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(297, 96);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmImportFiles
            // 
            this.ClientSize = new System.Drawing.Size(384, 133);
            this.ControlBox = false;
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.progressFiles);
            this.Controls.Add(this.progressStep);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmImportFiles";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmImportFiles";
            this.Shown += new System.EventHandler(this.frmImportFiles_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmImportFiles_FormClosed);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbFile;
        private System.Windows.Forms.ProgressBar progressFiles;
        private System.Windows.Forms.ProgressBar progressStep;
        private System.Windows.Forms.Button btCancel;
    }
}
