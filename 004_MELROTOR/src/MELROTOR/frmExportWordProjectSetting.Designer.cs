namespace MELROTOR
{
    partial class frmExportWordProjectSetting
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
            this.lbProjectName = new System.Windows.Forms.Label();
            this.tbProjectName = new System.Windows.Forms.TextBox();
            this.lbCompany = new System.Windows.Forms.Label();
            this.tbCompany = new System.Windows.Forms.TextBox();
            this.lbSurveyor = new System.Windows.Forms.Label();
            this.tbSurveyor = new System.Windows.Forms.TextBox();
            this.lbChecker = new System.Windows.Forms.Label();
            this.tbChecker = new System.Windows.Forms.TextBox();
            this.lbRemark = new System.Windows.Forms.Label();
            this.tbRemark = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbProjectName
            // 
            this.lbProjectName.Location = new System.Drawing.Point(12, 15);
            this.lbProjectName.Name = "lbProjectName";
            this.lbProjectName.Size = new System.Drawing.Size(96, 18);
            this.lbProjectName.Text = "Project name";
            // 
            // tbProjectName
            // 
            this.tbProjectName.Location = new System.Drawing.Point(112, 12);
            this.tbProjectName.Name = "tbProjectName";
            this.tbProjectName.Size = new System.Drawing.Size(250, 23);
            this.tbProjectName.TabIndex = 0;
            // 
            // lbCompany
            // 
            this.lbCompany.Location = new System.Drawing.Point(12, 45);
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size(96, 18);
            this.lbCompany.Text = "Company";
            // 
            // tbCompany
            // 
            this.tbCompany.Location = new System.Drawing.Point(112, 42);
            this.tbCompany.Name = "tbCompany";
            this.tbCompany.Size = new System.Drawing.Size(250, 23);
            this.tbCompany.TabIndex = 1;
            // 
            // lbSurveyor
            // 
            this.lbSurveyor.Location = new System.Drawing.Point(12, 75);
            this.lbSurveyor.Name = "lbSurveyor";
            this.lbSurveyor.Size = new System.Drawing.Size(96, 18);
            this.lbSurveyor.Text = "Surveyor";
            // 
            // tbSurveyor
            // 
            this.tbSurveyor.Location = new System.Drawing.Point(112, 72);
            this.tbSurveyor.Name = "tbSurveyor";
            this.tbSurveyor.Size = new System.Drawing.Size(250, 23);
            this.tbSurveyor.TabIndex = 2;
            // 
            // lbChecker
            // 
            this.lbChecker.Location = new System.Drawing.Point(12, 105);
            this.lbChecker.Name = "lbChecker";
            this.lbChecker.Size = new System.Drawing.Size(96, 18);
            this.lbChecker.Text = "Checker";
            // 
            // tbChecker
            // 
            this.tbChecker.Location = new System.Drawing.Point(112, 102);
            this.tbChecker.Name = "tbChecker";
            this.tbChecker.Size = new System.Drawing.Size(250, 23);
            this.tbChecker.TabIndex = 3;
            // 
            // lbRemark
            // 
            this.lbRemark.Location = new System.Drawing.Point(12, 135);
            this.lbRemark.Name = "lbRemark";
            this.lbRemark.Size = new System.Drawing.Size(96, 18);
            this.lbRemark.Text = "Remarks";
            // 
            // tbRemark
            // 
            this.tbRemark.Location = new System.Drawing.Point(112, 132);
            this.tbRemark.Name = "tbRemark";
            this.tbRemark.Size = new System.Drawing.Size(250, 23);
            this.tbRemark.TabIndex = 4;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(178, 168);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(88, 26);
            this.btOK.TabIndex = 5;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(274, 168);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(88, 26);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "Cancel";
            // 
            // frmExportWordProjectSetting
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(376, 206);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbRemark);
            this.Controls.Add(this.tbRemark);
            this.Controls.Add(this.lbChecker);
            this.Controls.Add(this.tbChecker);
            this.Controls.Add(this.lbSurveyor);
            this.Controls.Add(this.tbSurveyor);
            this.Controls.Add(this.lbCompany);
            this.Controls.Add(this.tbCompany);
            this.Controls.Add(this.lbProjectName);
            this.Controls.Add(this.tbProjectName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportWordProjectSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report project details";
            this.Load += new System.EventHandler(this.frmExportWordProjectSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbProjectName;
        private System.Windows.Forms.TextBox tbProjectName;
        private System.Windows.Forms.Label lbCompany;
        private System.Windows.Forms.TextBox tbCompany;
        private System.Windows.Forms.Label lbSurveyor;
        private System.Windows.Forms.TextBox tbSurveyor;
        private System.Windows.Forms.Label lbChecker;
        private System.Windows.Forms.TextBox tbChecker;
        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox tbRemark;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
