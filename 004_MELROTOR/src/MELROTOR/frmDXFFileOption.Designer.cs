namespace MELROTOR
{
    partial class frmDXFFileOption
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
            this.label1 = new System.Windows.Forms.Label();
            this.numTextHeight = new System.Windows.Forms.NumericUpDown();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numTextHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 18);
            this.label1.Text = "Height of point names (m)";
            // 
            // numTextHeight
            // 
            this.numTextHeight.DecimalPlaces = 2;
            this.numTextHeight.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numTextHeight.Location = new System.Drawing.Point(188, 14);
            this.numTextHeight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numTextHeight.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numTextHeight.Name = "numTextHeight";
            this.numTextHeight.Size = new System.Drawing.Size(124, 23);
            this.numTextHeight.TabIndex = 0;
            this.numTextHeight.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(156, 52);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 25);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(237, 52);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmDXFFileOption
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 89);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numTextHeight);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDXFFileOption";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DXF options";
            this.Load += new System.EventHandler(this.frmDXFFileOption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numTextHeight)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numTextHeight;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
