namespace QUADATIA.CoordLib
{
    partial class ctlParaPolyFitEditor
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
            this.LABE = new System.Windows.Forms.Label();
            this.tbnorisource = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbnoritarget = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbnr = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbna1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbna2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbna3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbna4 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbeorisource = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbeoritarget = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tber = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbea1 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbea3 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbea2 = new System.Windows.Forms.TextBox();
            this.tbea4 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbna5 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbea5 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // LABE
            // 
            this.LABE.Location = new System.Drawing.Point(-1, 5);
            this.LABE.Name = "LABE";
            this.LABE.Size = new System.Drawing.Size(73, 18);
            this.LABE.Text = "NOriSource";
            // 
            // tbnorisource
            // 
            this.tbnorisource.Location = new System.Drawing.Point(69, 3);
            this.tbnorisource.Name = "tbnorisource";
            this.tbnorisource.Size = new System.Drawing.Size(119, 23);
            this.tbnorisource.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(-1, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 18);
            this.label1.Text = "NOriTarget";
            // 
            // tbnoritarget
            // 
            this.tbnoritarget.Location = new System.Drawing.Point(69, 27);
            this.tbnoritarget.Name = "tbnoritarget";
            this.tbnoritarget.Size = new System.Drawing.Size(119, 23);
            this.tbnoritarget.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-1, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 18);
            this.label2.Text = "NR";
            // 
            // tbnr
            // 
            this.tbnr.Location = new System.Drawing.Point(69, 51);
            this.tbnr.Name = "tbnr";
            this.tbnr.Size = new System.Drawing.Size(119, 23);
            this.tbnr.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(-1, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 18);
            this.label3.Text = "NA1";
            // 
            // tbna1
            // 
            this.tbna1.Location = new System.Drawing.Point(69, 75);
            this.tbna1.Name = "tbna1";
            this.tbna1.Size = new System.Drawing.Size(119, 23);
            this.tbna1.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(-1, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 18);
            this.label4.Text = "NA2";
            // 
            // tbna2
            // 
            this.tbna2.Location = new System.Drawing.Point(69, 99);
            this.tbna2.Name = "tbna2";
            this.tbna2.Size = new System.Drawing.Size(119, 23);
            this.tbna2.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(-1, 125);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 18);
            this.label5.Text = "NA3";
            // 
            // tbna3
            // 
            this.tbna3.Location = new System.Drawing.Point(69, 123);
            this.tbna3.Name = "tbna3";
            this.tbna3.Size = new System.Drawing.Size(119, 23);
            this.tbna3.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(-1, 149);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 18);
            this.label6.Text = "NA4";
            // 
            // tbna4
            // 
            this.tbna4.Location = new System.Drawing.Point(69, 147);
            this.tbna4.Name = "tbna4";
            this.tbna4.Size = new System.Drawing.Size(119, 23);
            this.tbna4.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(-1, 202);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 18);
            this.label7.Text = "EOriSource";
            // 
            // tbeorisource
            // 
            this.tbeorisource.Location = new System.Drawing.Point(69, 200);
            this.tbeorisource.Name = "tbeorisource";
            this.tbeorisource.Size = new System.Drawing.Size(119, 23);
            this.tbeorisource.TabIndex = 9;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(-1, 226);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 18);
            this.label8.Text = "EOriTarget";
            // 
            // tbeoritarget
            // 
            this.tbeoritarget.Location = new System.Drawing.Point(69, 224);
            this.tbeoritarget.Name = "tbeoritarget";
            this.tbeoritarget.Size = new System.Drawing.Size(119, 23);
            this.tbeoritarget.TabIndex = 10;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(-1, 250);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(73, 18);
            this.label9.Text = "ER";
            // 
            // tber
            // 
            this.tber.Location = new System.Drawing.Point(69, 248);
            this.tber.Name = "tber";
            this.tber.Size = new System.Drawing.Size(119, 23);
            this.tber.TabIndex = 11;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(-1, 274);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(73, 18);
            this.label10.Text = "EA1";
            // 
            // tbea1
            // 
            this.tbea1.Location = new System.Drawing.Point(69, 272);
            this.tbea1.Name = "tbea1";
            this.tbea1.Size = new System.Drawing.Size(119, 23);
            this.tbea1.TabIndex = 12;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(-1, 322);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(73, 18);
            this.label11.Text = "EA3";
            // 
            // tbea3
            // 
            this.tbea3.Location = new System.Drawing.Point(69, 320);
            this.tbea3.Name = "tbea3";
            this.tbea3.Size = new System.Drawing.Size(119, 23);
            this.tbea3.TabIndex = 14;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(-1, 298);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(73, 18);
            this.label12.Text = "EA2";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(-1, 346);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 18);
            this.label13.Text = "EA4";
            // 
            // tbea2
            // 
            this.tbea2.Location = new System.Drawing.Point(69, 296);
            this.tbea2.Name = "tbea2";
            this.tbea2.Size = new System.Drawing.Size(119, 23);
            this.tbea2.TabIndex = 13;
            // 
            // tbea4
            // 
            this.tbea4.Location = new System.Drawing.Point(69, 344);
            this.tbea4.Name = "tbea4";
            this.tbea4.Size = new System.Drawing.Size(119, 23);
            this.tbea4.TabIndex = 15;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(-1, 173);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(73, 18);
            this.label14.Text = "NA5";
            // 
            // tbna5
            // 
            this.tbna5.Location = new System.Drawing.Point(69, 171);
            this.tbna5.Name = "tbna5";
            this.tbna5.Size = new System.Drawing.Size(119, 23);
            this.tbna5.TabIndex = 8;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(-1, 370);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(73, 18);
            this.label15.Text = "EA5";
            // 
            // tbea5
            // 
            this.tbea5.Location = new System.Drawing.Point(69, 368);
            this.tbea5.Name = "tbea5";
            this.tbea5.Size = new System.Drawing.Size(119, 23);
            this.tbea5.TabIndex = 16;
            // 
            // ctlParaPolyFitEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tbea4);
            this.Controls.Add(this.tbea2);
            this.Controls.Add(this.tbea5);
            this.Controls.Add(this.tbna5);
            this.Controls.Add(this.tbna4);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tbna2);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbea3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbna3);
            this.Controls.Add(this.tbea1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbna1);
            this.Controls.Add(this.tber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbnr);
            this.Controls.Add(this.tbeoritarget);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbnoritarget);
            this.Controls.Add(this.tbeorisource);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbnorisource);
            this.Controls.Add(this.LABE);
            this.Name = "ctlParaPolyFitEditor";
            this.Size = new System.Drawing.Size(191, 395);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label LABE;
        private System.Windows.Forms.TextBox tbnorisource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbnoritarget;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbnr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbna1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbna2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbna3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbna4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbeorisource;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbeoritarget;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tber;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbea1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbea3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbea2;
        private System.Windows.Forms.TextBox tbea4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbna5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbea5;
    }
}
