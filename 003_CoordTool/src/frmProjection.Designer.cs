namespace CoordTool
{
    partial class frmProjection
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
            this.lbProjection = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbAngleType = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbB = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbL = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbx = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tby = new System.Windows.Forms.TextBox();
            this.btBtox = new System.Windows.Forms.Button();
            this.btxtoB = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbProjection
            // 
            this.lbProjection.Location = new System.Drawing.Point(10, 10);
            this.lbProjection.Name = "lbProjection";
            this.lbProjection.Size = new System.Drawing.Size(470, 18);
            this.lbProjection.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 18);
            this.label1.Text = "Angle format";
            // 
            // cbAngleType
            // 
            this.cbAngleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAngleType.Items.AddRange(new object[] {
            "DDD:MM:SS.sssss",
            "DDD:MM.mmmmm",
            "DDD.MMSSsss",
            "DDD°MM′SS.sss″",
            "DDD.ddddd",
            "Radian"});
            this.cbAngleType.Location = new System.Drawing.Point(106, 37);
            this.cbAngleType.Name = "cbAngleType";
            this.cbAngleType.Size = new System.Drawing.Size(200, 23);
            this.cbAngleType.TabIndex = 0;
            this.cbAngleType.SelectedIndexChanged += new System.EventHandler(this.cbAngleType_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbL);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbB);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(10, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 90);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.Text = "B, L (local ellipsoid)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 18);
            this.label2.Text = "B:";
            // 
            // tbB
            // 
            this.tbB.Location = new System.Drawing.Point(40, 22);
            this.tbB.Name = "tbB";
            this.tbB.Size = new System.Drawing.Size(150, 23);
            this.tbB.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 18);
            this.label3.Text = "L:";
            // 
            // tbL
            // 
            this.tbL.Location = new System.Drawing.Point(40, 52);
            this.tbL.Name = "tbL";
            this.tbL.Size = new System.Drawing.Size(150, 23);
            this.tbL.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tby);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbx);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(280, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 90);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.Text = "x, y (plane)";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 18);
            this.label4.Text = "N:";
            // 
            // tbx
            // 
            this.tbx.Location = new System.Drawing.Point(40, 22);
            this.tbx.Name = "tbx";
            this.tbx.Size = new System.Drawing.Size(150, 23);
            this.tbx.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 18);
            this.label5.Text = "E:";
            // 
            // tby
            // 
            this.tby.Location = new System.Drawing.Point(40, 52);
            this.tby.Name = "tby";
            this.tby.Size = new System.Drawing.Size(150, 23);
            this.tby.TabIndex = 1;
            // 
            // btBtox
            // 
            this.btBtox.ForeColor = System.Drawing.Color.Red;
            this.btBtox.Location = new System.Drawing.Point(216, 86);
            this.btBtox.Name = "btBtox";
            this.btBtox.Size = new System.Drawing.Size(58, 27);
            this.btBtox.TabIndex = 2;
            this.btBtox.Text = ">>";
            this.btBtox.Click += new System.EventHandler(this.btBtox_Click);
            // 
            // btxtoB
            // 
            this.btxtoB.ForeColor = System.Drawing.Color.Blue;
            this.btxtoB.Location = new System.Drawing.Point(216, 122);
            this.btxtoB.Name = "btxtoB";
            this.btxtoB.Size = new System.Drawing.Size(58, 27);
            this.btxtoB.TabIndex = 3;
            this.btxtoB.Text = "<<";
            this.btxtoB.Click += new System.EventHandler(this.btxtoB_Click);
            // 
            // frmProjection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(490, 172);
            this.Controls.Add(this.btxtoB);
            this.Controls.Add(this.btBtox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbAngleType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbProjection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmProjection";
            this.Text = "Projection";
            this.Activated += new System.EventHandler(this.frmProjection_Activated);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbProjection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbAngleType;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbL;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tby;
        private System.Windows.Forms.Button btBtox;
        private System.Windows.Forms.Button btxtoB;
    }
}
