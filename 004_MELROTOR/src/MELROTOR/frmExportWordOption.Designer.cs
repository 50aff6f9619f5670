namespace MELROTOR
{
    partial class frmExportWordOption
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
            this.cbProjectPro = new System.Windows.Forms.CheckBox();
            this.cbObsfile = new System.Windows.Forms.CheckBox();
            this.cbBsResult = new System.Windows.Forms.CheckBox();
            this.cbRtbsLoop = new System.Windows.Forms.CheckBox();
            this.cbNetAdjust = new System.Windows.Forms.CheckBox();
            this.cbAllDetail = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbProjectPro
            // 
            this.cbProjectPro.Location = new System.Drawing.Point(16, 12);
            this.cbProjectPro.Name = "cbProjectPro";
            this.cbProjectPro.Size = new System.Drawing.Size(240, 22);
            this.cbProjectPro.TabIndex = 0;
            this.cbProjectPro.Text = "Project properties";
            // 
            // cbObsfile
            // 
            this.cbObsfile.Location = new System.Drawing.Point(16, 38);
            this.cbObsfile.Name = "cbObsfile";
            this.cbObsfile.Size = new System.Drawing.Size(240, 22);
            this.cbObsfile.TabIndex = 1;
            this.cbObsfile.Text = "Observation files";
            // 
            // cbBsResult
            // 
            this.cbBsResult.Location = new System.Drawing.Point(16, 64);
            this.cbBsResult.Name = "cbBsResult";
            this.cbBsResult.Size = new System.Drawing.Size(240, 22);
            this.cbBsResult.TabIndex = 2;
            this.cbBsResult.Text = "Baseline results";
            // 
            // cbRtbsLoop
            // 
            this.cbRtbsLoop.Location = new System.Drawing.Point(16, 90);
            this.cbRtbsLoop.Name = "cbRtbsLoop";
            this.cbRtbsLoop.Size = new System.Drawing.Size(240, 22);
            this.cbRtbsLoop.TabIndex = 3;
            this.cbRtbsLoop.Text = "Repeated baselines and loops";
            // 
            // cbNetAdjust
            // 
            this.cbNetAdjust.Location = new System.Drawing.Point(16, 116);
            this.cbNetAdjust.Name = "cbNetAdjust";
            this.cbNetAdjust.Size = new System.Drawing.Size(240, 22);
            this.cbNetAdjust.TabIndex = 4;
            this.cbNetAdjust.Text = "Network adjustment";
            // 
            // cbAllDetail
            // 
            this.cbAllDetail.Location = new System.Drawing.Point(16, 142);
            this.cbAllDetail.Name = "cbAllDetail";
            this.cbAllDetail.Size = new System.Drawing.Size(240, 22);
            this.cbAllDetail.TabIndex = 5;
            this.cbAllDetail.Text = "All details";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(70, 178);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(88, 26);
            this.btOK.TabIndex = 6;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(166, 178);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(88, 26);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = "Cancel";
            // 
            // frmExportWordOption
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(270, 216);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.cbAllDetail);
            this.Controls.Add(this.cbNetAdjust);
            this.Controls.Add(this.cbRtbsLoop);
            this.Controls.Add(this.cbBsResult);
            this.Controls.Add(this.cbObsfile);
            this.Controls.Add(this.cbProjectPro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportWordOption";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report sections";
            this.Load += new System.EventHandler(this.frmExportWordOption_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox cbProjectPro;
        private System.Windows.Forms.CheckBox cbObsfile;
        private System.Windows.Forms.CheckBox cbBsResult;
        private System.Windows.Forms.CheckBox cbRtbsLoop;
        private System.Windows.Forms.CheckBox cbNetAdjust;
        private System.Windows.Forms.CheckBox cbAllDetail;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
