namespace CoordTool
{
    partial class frmCalc7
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
            this.dgvPoints = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coly = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.btOpen = new System.Windows.Forms.Button();
            this.btCalculate = new System.Windows.Forms.Button();
            this.btApply = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.tbResult = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPoints
            // 
            this.dgvPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colB,
            this.colL,
            this.colH,
            this.colx,
            this.coly,
            this.colh});
            this.dgvPoints.Location = new System.Drawing.Point(8, 8);
            this.dgvPoints.Name = "dgvPoints";
            this.dgvPoints.Size = new System.Drawing.Size(680, 240);
            this.dgvPoints.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 80;
            // 
            // colB
            // 
            this.colB.HeaderText = "B";
            this.colB.Name = "colB";
            this.colB.Width = 110;
            // 
            // colL
            // 
            this.colL.HeaderText = "L";
            this.colL.Name = "colL";
            this.colL.Width = 110;
            // 
            // colH
            // 
            this.colH.HeaderText = "H";
            this.colH.Name = "colH";
            this.colH.Width = 70;
            // 
            // colx
            // 
            this.colx.HeaderText = "x(N)";
            this.colx.Name = "colx";
            this.colx.Width = 90;
            // 
            // coly
            // 
            this.coly.HeaderText = "y(E)";
            this.coly.Name = "coly";
            this.coly.Width = 90;
            // 
            // colh
            // 
            this.colh.HeaderText = "h";
            this.colh.Name = "colh";
            this.colh.Width = 70;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 254);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(680, 18);
            this.label1.Text = "File format: name,B,L,H,x,y,h (B, L: DDD:MM:SS.sssss; y as conversions write it, with zone number if the datum adds one)";
            // 
            // btOpen
            // 
            this.btOpen.Location = new System.Drawing.Point(8, 276);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new System.Drawing.Size(90, 27);
            this.btOpen.TabIndex = 1;
            this.btOpen.Text = "Open...";
            this.btOpen.Click += new System.EventHandler(this.btOpen_Click);
            // 
            // btCalculate
            // 
            this.btCalculate.Location = new System.Drawing.Point(104, 276);
            this.btCalculate.Name = "btCalculate";
            this.btCalculate.Size = new System.Drawing.Size(90, 27);
            this.btCalculate.TabIndex = 2;
            this.btCalculate.Text = "Calculate";
            this.btCalculate.Click += new System.EventHandler(this.btCalculate_Click);
            // 
            // btApply
            // 
            this.btApply.Enabled = false;
            this.btApply.Location = new System.Drawing.Point(200, 276);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(90, 27);
            this.btApply.TabIndex = 3;
            this.btApply.Text = "Apply";
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(598, 276);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(90, 27);
            this.btClose.TabIndex = 4;
            this.btClose.Text = "Close";
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // tbResult
            // 
            this.tbResult.Font = new System.Drawing.Font("Courier New", 9F);
            this.tbResult.Location = new System.Drawing.Point(8, 310);
            this.tbResult.Multiline = true;
            this.tbResult.Name = "tbResult";
            this.tbResult.ReadOnly = true;
            this.tbResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbResult.Size = new System.Drawing.Size(680, 140);
            this.tbResult.TabIndex = 5;
            // 
            // frmCalc7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(696, 458);
            this.Controls.Add(this.tbResult);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.btCalculate);
            this.Controls.Add(this.btOpen);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvPoints);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmCalc7";
            this.Text = "Calculate seven parameters";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvPoints;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colL;
        private System.Windows.Forms.DataGridViewTextBoxColumn colH;
        private System.Windows.Forms.DataGridViewTextBoxColumn colx;
        private System.Windows.Forms.DataGridViewTextBoxColumn coly;
        private System.Windows.Forms.DataGridViewTextBoxColumn colh;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btOpen;
        private System.Windows.Forms.Button btCalculate;
        private System.Windows.Forms.Button btApply;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.TextBox tbResult;
    }
}
