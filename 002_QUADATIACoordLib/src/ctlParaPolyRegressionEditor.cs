/*
 * Provides a form control for editing the twelve coefficients of a ParaPolyRegression: A00, A01,
 * A10 and A11 for each of its N, E and U parts, with one labelled text box each. Callers put
 * values in the public PolyRegression field and call Show2UI to display them. Calling SaveFromUI
 * then copies the edited text back into that same object.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace QUADATIA.CoordLib
{
    public class ctlParaPolyRegressionEditor : System.Windows.Forms.UserControl
    {
        #region UI Control
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LABE;
        private System.Windows.Forms.TextBox tbna00;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbna01;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbna10;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbna11;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbEa00;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbEa01;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbEa10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbEa11;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbua00;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbua01;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbua10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbua11;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out the labels and text boxes in two columns with rows 24 pixels apart, scaled by
        /// DPI. The text-box tab indexes 1 to 12 run through N, then E, then U.
        /// </summary>
        private void InitializeComponent()
        {
            this.LABE = new System.Windows.Forms.Label();
            this.tbna00 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbna01 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbna10 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbna11 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbEa00 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbEa01 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbEa10 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbEa11 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbua00 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbua01 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbua10 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbua11 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // LABE
            // 
            this.LABE.Location = new System.Drawing.Point(3, 6);
            this.LABE.Name = "LABE";
            this.LABE.Size = new System.Drawing.Size(56, 18);
            this.LABE.Text = "NA00";
            // 
            // tbna00
            // 
            this.tbna00.Location = new System.Drawing.Point(65, 3);
            this.tbna00.Name = "tbna00";
            this.tbna00.Size = new System.Drawing.Size(138, 23);
            this.tbna00.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 18);
            this.label2.Text = "NA01";
            this.label2.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
            // 
            // tbna01
            // 
            this.tbna01.Location = new System.Drawing.Point(65, 27);
            this.tbna01.Name = "tbna01";
            this.tbna01.Size = new System.Drawing.Size(138, 23);
            this.tbna01.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 18);
            this.label3.Text = "NA10";
            // 
            // tbna10
            // 
            this.tbna10.Location = new System.Drawing.Point(65, 51);
            this.tbna10.Name = "tbna10";
            this.tbna10.Size = new System.Drawing.Size(138, 23);
            this.tbna10.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 18);
            this.label4.Text = "NA11";
            // 
            // tbna11
            // 
            this.tbna11.Location = new System.Drawing.Point(65, 75);
            this.tbna11.Name = "tbna11";
            this.tbna11.Size = new System.Drawing.Size(138, 23);
            this.tbna11.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 18);
            this.label1.Text = "EA00";
            // 
            // tbEa00
            // 
            this.tbEa00.Location = new System.Drawing.Point(65, 99);
            this.tbEa00.Name = "tbEa00";
            this.tbEa00.Size = new System.Drawing.Size(138, 23);
            this.tbEa00.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 126);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.Text = "EA01";
            this.label5.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
            // 
            // tbEa01
            // 
            this.tbEa01.Location = new System.Drawing.Point(65, 123);
            this.tbEa01.Name = "tbEa01";
            this.tbEa01.Size = new System.Drawing.Size(138, 23);
            this.tbEa01.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 150);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 18);
            this.label6.Text = "EA10";
            // 
            // tbEa10
            // 
            this.tbEa10.Location = new System.Drawing.Point(65, 147);
            this.tbEa10.Name = "tbEa10";
            this.tbEa10.Size = new System.Drawing.Size(138, 23);
            this.tbEa10.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 174);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 18);
            this.label7.Text = "EA11";
            // 
            // tbEa11
            // 
            this.tbEa11.Location = new System.Drawing.Point(65, 171);
            this.tbEa11.Name = "tbEa11";
            this.tbEa11.Size = new System.Drawing.Size(138, 23);
            this.tbEa11.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 18);
            this.label8.Text = "UA00";
            // 
            // tbua00
            // 
            this.tbua00.Location = new System.Drawing.Point(65, 195);
            this.tbua00.Name = "tbua00";
            this.tbua00.Size = new System.Drawing.Size(138, 23);
            this.tbua00.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 222);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 18);
            this.label9.Text = "UA01";
            this.label9.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
            // 
            // tbua01
            // 
            this.tbua01.Location = new System.Drawing.Point(65, 219);
            this.tbua01.Name = "tbua01";
            this.tbua01.Size = new System.Drawing.Size(138, 23);
            this.tbua01.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 246);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 18);
            this.label10.Text = "UA10";
            // 
            // tbua10
            // 
            this.tbua10.Location = new System.Drawing.Point(65, 243);
            this.tbua10.Name = "tbua10";
            this.tbua10.Size = new System.Drawing.Size(138, 23);
            this.tbua10.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(3, 270);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 18);
            this.label11.Text = "UA11";
            // 
            // tbua11
            // 
            this.tbua11.Location = new System.Drawing.Point(65, 267);
            this.tbua11.Name = "tbua11";
            this.tbua11.Size = new System.Drawing.Size(138, 23);
            this.tbua11.TabIndex = 12;
            // 
            // ctlParaPolyRegressionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tbua11);
            this.Controls.Add(this.tbEa11);
            this.Controls.Add(this.tbna11);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbua10);
            this.Controls.Add(this.tbEa10);
            this.Controls.Add(this.tbna10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbua01);
            this.Controls.Add(this.tbEa01);
            this.Controls.Add(this.tbna01);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbua00);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbEa00);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbna00);
            this.Controls.Add(this.LABE);
            this.Name = "ctlParaPolyRegressionEditor";
            this.Size = new System.Drawing.Size(206, 294);
            this.Click += new System.EventHandler(this.ctlParaPolyRegressionEditor_Click);
            this.ResumeLayout(false);
        }

        #endregion UI Control

        /// <summary>
        /// Shared by SaveFromUI and Show2UI. Assigning a new object does not refresh the boxes
        /// until Show2UI is called.
        /// </summary>
        public ParaPolyRegression PolyRegression = new ParaPolyRegression();
        public ctlParaPolyRegressionEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 将用户界面中的数据转存到参数中
        /// </summary>
        public void SaveFromUI()
        {
            try
            {
                // Parsing stops at the first bad value; coefficients assigned before it keep their
                // new values and the rest stay unchanged, and the error goes on to the caller.
                PolyRegression.N.A00 = MyDoubleParse(tbna00.Text);
                PolyRegression.N.A01 = MyDoubleParse(tbna01.Text);
                PolyRegression.N.A10 = MyDoubleParse(tbna10.Text);
                PolyRegression.N.A11 = MyDoubleParse(tbna11.Text);
                PolyRegression.E.A00 = MyDoubleParse(tbEa00.Text);
                PolyRegression.E.A01 = MyDoubleParse(tbEa01.Text);
                PolyRegression.E.A10 = MyDoubleParse(tbEa10.Text);
                PolyRegression.E.A11 = MyDoubleParse(tbEa11.Text);
                PolyRegression.U.A00 = MyDoubleParse(tbua00.Text);
                PolyRegression.U.A01 = MyDoubleParse(tbua01.Text);
                PolyRegression.U.A10 = MyDoubleParse(tbua10.Text);
                PolyRegression.U.A11 = MyDoubleParse(tbua11.Text);
            }
            catch { throw; }
        }

        /// <summary>
        /// 将参数中的数据转存到用户界面中
        /// </summary>
        public void Show2UI()
        {
            // Values are formatted with the current culture, the same culture Double.Parse uses
            // when SaveFromUI reads them back.
            tbna00.Text = PolyRegression.N.A00.ToString();
            tbna10.Text = PolyRegression.N.A10.ToString();
            tbna01.Text = PolyRegression.N.A01.ToString();
            tbna11.Text = PolyRegression.N.A11.ToString();
            tbEa00.Text = PolyRegression.E.A00.ToString();
            tbEa10.Text = PolyRegression.E.A10.ToString();
            tbEa01.Text = PolyRegression.E.A01.ToString();
            tbEa11.Text = PolyRegression.E.A11.ToString();
            tbua00.Text = PolyRegression.U.A00.ToString();
            tbua10.Text = PolyRegression.U.A10.ToString();
            tbua01.Text = PolyRegression.U.A01.ToString();
            tbua11.Text = PolyRegression.U.A11.ToString();
        }

        /// <summary>
        /// An empty box counts as 0. Any other text goes to Double.Parse, which throws on text that
        /// is not a number in the current culture.
        /// </summary>
        private double MyDoubleParse(string txt)
        {
            if (txt == "") return 0;
            else return Double.Parse(txt);
        }

        private void label2_ParentChanged(object sender, EventArgs e)
        {

        }

        private void ctlParaPolyRegressionEditor_Click(object sender, EventArgs e)
        {

        }

      
    }
}
