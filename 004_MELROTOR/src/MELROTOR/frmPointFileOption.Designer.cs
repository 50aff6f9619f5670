namespace MELROTOR
{
    partial class frmPointFileOption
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDegree = new System.Windows.Forms.RadioButton();
            this.rbDMS = new System.Windows.Forms.RadioButton();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDegree);
            this.groupBox1.Controls.Add(this.rbDMS);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 75);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Latitude and longitude";
            // 
            // rbDegree
            // 
            this.rbDegree.Location = new System.Drawing.Point(12, 20);
            this.rbDegree.Name = "rbDegree";
            this.rbDegree.Size = new System.Drawing.Size(280, 22);
            this.rbDegree.TabIndex = 0;
            this.rbDegree.Text = "Decimal degrees";
            // 
            // rbDMS
            // 
            this.rbDMS.Location = new System.Drawing.Point(12, 45);
            this.rbDMS.Name = "rbDMS";
            this.rbDMS.Size = new System.Drawing.Size(280, 22);
            this.rbDMS.TabIndex = 1;
            this.rbDMS.Text = "Degrees:minutes:seconds";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(156, 97);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 25);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(237, 97);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmPointFileOption
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 134);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPointFileOption";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Points file options";
            this.Load += new System.EventHandler(this.frmPointFileOption_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbDegree;
        private System.Windows.Forms.RadioButton rbDMS;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
