/*
 * A user control that edits seven transformation parameters held in the public SPs object: three
 * offsets in metres, three rotations in arc seconds and a scale in ppm, per the labels. SaveFromUI
 * copies the text boxes into SPs and Show2UI copies SPs back, so callers set or read SPs and then
 * call the matching method.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    public class ctl7ParaEditor : UserControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbdx;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbdy;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbdz;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbrx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbry;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbrz;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbk;

        private System.ComponentModel.IContainer components = null;

        public ctl7ParaEditor()
        {
            InitializeComponent();
        }

        public QUADATIASevenPar SPs = new QUADATIASevenPar(); 

        /// <summary>
        /// A failed parse rethrows at that field, so fields already assigned keep their new values
        /// while the rest keep their old ones.
        /// </summary>
        public void SaveFromUI()
        {
            try
            {
                SPs.DX = this.MyDoubleParse(this.tbdx.Text);
                SPs.DY = this.MyDoubleParse(this.tbdy.Text);
                SPs.DZ = this.MyDoubleParse(this.tbdz.Text);
                SPs.sWX = this.MyDoubleParse(this.tbrx.Text);
                SPs.sWY = this.MyDoubleParse(this.tbry.Text);
                SPs.sWZ = this.MyDoubleParse(this.tbrz.Text);
                SPs.K = this.MyDoubleParse(this.tbk.Text);
            }
            catch { throw; }
        }
        
        public void Show2UI()
        {
            // Values are written in the current culture's format, the same culture double.Parse
            // reads them back with.
            this.tbdx.Text = SPs.DX.ToString();
            this.tbdy.Text = SPs.DY.ToString();
            this.tbdz.Text = SPs.DZ.ToString() ;
            this.tbrx.Text = SPs.sWX.ToString() ;
            this.tbry.Text = SPs.sWY.ToString() ;
            this.tbrz.Text = SPs.sWZ.ToString() ;
            this.tbk.Text = SPs.K.ToString() ;
        }

        double MyDoubleParse(string txt)
        {
            // An empty box counts as 0; any other unparsable text, including whitespace only,
            // makes double.Parse throw.
            if (txt == "") return 0;
            return double.Parse(txt);
        }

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
            this.tbdx = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbdy = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbdz = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbrx = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbry = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbrz = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbk = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 18);
            this.label1.Text = "DX(m)";
            // 
            // tbdx
            // 
            this.tbdx.Location = new System.Drawing.Point(64, 3);
            this.tbdx.Name = "tbdx";
            this.tbdx.Size = new System.Drawing.Size(151, 23);
            this.tbdx.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 18);
            this.label2.Text = "DY(m)";
            // 
            // tbdy
            // 
            this.tbdy.Location = new System.Drawing.Point(64, 27);
            this.tbdy.Name = "tbdy";
            this.tbdy.Size = new System.Drawing.Size(151, 23);
            this.tbdy.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 18);
            this.label3.Text = "DZ(m)";
            // 
            // tbdz
            // 
            this.tbdz.Location = new System.Drawing.Point(64, 51);
            this.tbdz.Name = "tbdz";
            this.tbdz.Size = new System.Drawing.Size(151, 23);
            this.tbdz.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 18);
            this.label4.Text = "RX(\")";
            // 
            // tbrx
            // 
            this.tbrx.Location = new System.Drawing.Point(64, 75);
            this.tbrx.Name = "tbrx";
            this.tbrx.Size = new System.Drawing.Size(151, 23);
            this.tbrx.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.Text = "RY(\")";
            // 
            // tbry
            // 
            this.tbry.Location = new System.Drawing.Point(64, 99);
            this.tbry.Name = "tbry";
            this.tbry.Size = new System.Drawing.Size(151, 23);
            this.tbry.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 18);
            this.label6.Text = "RZ(\")";
            // 
            // tbrz
            // 
            this.tbrz.Location = new System.Drawing.Point(64, 123);
            this.tbrz.Name = "tbrz";
            this.tbrz.Size = new System.Drawing.Size(151, 23);
            this.tbrz.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 150);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 18);
            this.label7.Text = "K(ppm)";
            // 
            // tbk
            // 
            this.tbk.Location = new System.Drawing.Point(64, 147);
            this.tbk.Name = "tbk";
            this.tbk.Size = new System.Drawing.Size(151, 23);
            this.tbk.TabIndex = 7;
            // 
            // ctl7ParaEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tbk);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbrz);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbry);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbrx);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbdz);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbdy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbdx);
            this.Controls.Add(this.label1);
            this.Name = "ctl7ParaEditor";
            this.Size = new System.Drawing.Size(218, 174);
            this.ResumeLayout(false);
        }
    }
}
