namespace MELROTOR
{
    partial class frmExportPointSource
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
            this.rbStation = new System.Windows.Forms.RadioButton();
            this.rbFree = new System.Windows.Forms.RadioButton();
            this.rbWGS84Cont = new System.Windows.Forms.RadioButton();
            this.rbLocalCont = new System.Windows.Forms.RadioButton();
            this.rb2D = new System.Windows.Forms.RadioButton();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbStation);
            this.groupBox1.Controls.Add(this.rbFree);
            this.groupBox1.Controls.Add(this.rbWGS84Cont);
            this.groupBox1.Controls.Add(this.rbLocalCont);
            this.groupBox1.Controls.Add(this.rb2D);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 150);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Points from";
            // 
            // rbStation
            // 
            this.rbStation.Location = new System.Drawing.Point(12, 20);
            this.rbStation.Name = "rbStation";
            this.rbStation.Size = new System.Drawing.Size(280, 22);
            this.rbStation.TabIndex = 0;
            this.rbStation.Text = "Stations";
            // 
            // rbFree
            // 
            this.rbFree.Location = new System.Drawing.Point(12, 45);
            this.rbFree.Name = "rbFree";
            this.rbFree.Size = new System.Drawing.Size(280, 22);
            this.rbFree.TabIndex = 1;
            this.rbFree.Text = "Free network adjustment";
            // 
            // rbWGS84Cont
            // 
            this.rbWGS84Cont.Location = new System.Drawing.Point(12, 70);
            this.rbWGS84Cont.Name = "rbWGS84Cont";
            this.rbWGS84Cont.Size = new System.Drawing.Size(280, 22);
            this.rbWGS84Cont.TabIndex = 2;
            this.rbWGS84Cont.Text = "WGS-84 constrained adjustment";
            // 
            // rbLocalCont
            // 
            this.rbLocalCont.Location = new System.Drawing.Point(12, 95);
            this.rbLocalCont.Name = "rbLocalCont";
            this.rbLocalCont.Size = new System.Drawing.Size(280, 22);
            this.rbLocalCont.TabIndex = 3;
            this.rbLocalCont.Text = "Local constrained adjustment";
            // 
            // rb2D
            // 
            this.rb2D.Location = new System.Drawing.Point(12, 120);
            this.rb2D.Name = "rb2D";
            this.rb2D.Size = new System.Drawing.Size(280, 22);
            this.rb2D.TabIndex = 4;
            this.rb2D.Text = "2-D adjustment";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(156, 172);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 25);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(237, 172);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmExportPointSource
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 209);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportPointSource";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Point source";
            this.Load += new System.EventHandler(this.frmExportPointSource_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbStation;
        private System.Windows.Forms.RadioButton rbFree;
        private System.Windows.Forms.RadioButton rbWGS84Cont;
        private System.Windows.Forms.RadioButton rbLocalCont;
        private System.Windows.Forms.RadioButton rb2D;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
