namespace CoordTool
{
    partial class ctlCoord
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
            this.lbDatumName = new System.Windows.Forms.Label();
            this.cbDatumName = new System.Windows.Forms.ComboBox();
            this.btOpenDatum = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpEllipsoid = new System.Windows.Forms.TabPage();
            this.tpProjection = new System.Windows.Forms.TabPage();
            this.tpConvert = new System.Windows.Forms.TabPage();
            this.tpPane = new System.Windows.Forms.TabPage();
            this.tpHeight = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSourceEllipsoid = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSEAxis = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSEOblate = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbLocalEllipsoid = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbLEAxis = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbLEOblate = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbProjection = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbLo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbBo = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbBc = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbB1 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbB2 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbKo = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbNF = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbEF = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbPH = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tbFN = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tbFE = new System.Windows.Forms.TextBox();
            this.chkAdd = new System.Windows.Forms.CheckBox();
            this.chkNorth = new System.Windows.Forms.CheckBox();
            this.chkEast = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.cbConvertModel = new System.Windows.Forms.ComboBox();
            this.ctl7ParaEditor1 = new QUADATIA.CoordLib.ctl7ParaEditor();
            this.pnPivot = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.tbX0 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tbY0 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tbZ0 = new System.Windows.Forms.TextBox();
            this.ctlParaPolyRegressionEditor1 = new QUADATIA.CoordLib.ctlParaPolyRegressionEditor();
            this.label24 = new System.Windows.Forms.Label();
            this.cbPaneModel = new System.Windows.Forms.ComboBox();
            this.pnFour = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.tbFDX = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.tbFDY = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbFT = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbFK = new System.Windows.Forms.TextBox();
            this.ctlParaPolyFitEditor1 = new QUADATIA.CoordLib.ctlParaPolyFitEditor();
            this.label29 = new System.Windows.Forms.Label();
            this.cbHeightModel = new System.Windows.Forms.ComboBox();
            this.pnHFix = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.cbHFixModel = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.tbHX0 = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.tbHY0 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.tbHA = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.tbHB = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.tbHC = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.tbHD = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.tbHE = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.tbHF = new System.Windows.Forms.TextBox();
            this.pnHGrid = new System.Windows.Forms.Panel();
            this.label39 = new System.Windows.Forms.Label();
            this.tbHGridFile = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tpEllipsoid.SuspendLayout();
            this.tpProjection.SuspendLayout();
            this.tpConvert.SuspendLayout();
            this.tpPane.SuspendLayout();
            this.tpHeight.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnPivot.SuspendLayout();
            this.pnFour.SuspendLayout();
            this.pnHFix.SuspendLayout();
            this.pnHGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbDatumName
            // 
            this.lbDatumName.Location = new System.Drawing.Point(3, 8);
            this.lbDatumName.Name = "lbDatumName";
            this.lbDatumName.Size = new System.Drawing.Size(80, 18);
            this.lbDatumName.Text = "Datum name";
            // 
            // cbDatumName
            // 
            this.cbDatumName.Location = new System.Drawing.Point(88, 5);
            this.cbDatumName.Name = "cbDatumName";
            this.cbDatumName.Size = new System.Drawing.Size(262, 23);
            this.cbDatumName.TabIndex = 1;
            this.cbDatumName.SelectionChangeCommitted += new System.EventHandler(this.cbDatumName_SelectionChangeCommitted);
            // 
            // btOpenDatum
            // 
            this.btOpenDatum.Location = new System.Drawing.Point(358, 3);
            this.btOpenDatum.Name = "btOpenDatum";
            this.btOpenDatum.Size = new System.Drawing.Size(100, 25);
            this.btOpenDatum.TabIndex = 2;
            this.btOpenDatum.Text = "Open...";
            this.btOpenDatum.Click += new System.EventHandler(this.btOpenDatum_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpEllipsoid);
            this.tabControl1.Controls.Add(this.tpProjection);
            this.tabControl1.Controls.Add(this.tpConvert);
            this.tabControl1.Controls.Add(this.tpPane);
            this.tabControl1.Controls.Add(this.tpHeight);
            this.tabControl1.Location = new System.Drawing.Point(3, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(464, 462);
            this.tabControl1.TabIndex = 3;
            // 
            // tpEllipsoid
            // 
            this.tpEllipsoid.Controls.Add(this.groupBox2);
            this.tpEllipsoid.Controls.Add(this.groupBox1);
            this.tpEllipsoid.Location = new System.Drawing.Point(4, 22);
            this.tpEllipsoid.Name = "tpEllipsoid";
            this.tpEllipsoid.Size = new System.Drawing.Size(456, 436);
            this.tpEllipsoid.TabIndex = 4;
            this.tpEllipsoid.Text = "Ellipsoid";
            // 
            // tpProjection
            // 
            this.tpProjection.Controls.Add(this.label19);
            this.tpProjection.Controls.Add(this.chkEast);
            this.tpProjection.Controls.Add(this.chkNorth);
            this.tpProjection.Controls.Add(this.chkAdd);
            this.tpProjection.Controls.Add(this.tbFE);
            this.tpProjection.Controls.Add(this.label18);
            this.tpProjection.Controls.Add(this.tbFN);
            this.tpProjection.Controls.Add(this.label17);
            this.tpProjection.Controls.Add(this.tbPH);
            this.tpProjection.Controls.Add(this.label16);
            this.tpProjection.Controls.Add(this.tbEF);
            this.tpProjection.Controls.Add(this.label15);
            this.tpProjection.Controls.Add(this.tbNF);
            this.tpProjection.Controls.Add(this.label14);
            this.tpProjection.Controls.Add(this.tbKo);
            this.tpProjection.Controls.Add(this.label13);
            this.tpProjection.Controls.Add(this.tbB2);
            this.tpProjection.Controls.Add(this.label12);
            this.tpProjection.Controls.Add(this.tbB1);
            this.tpProjection.Controls.Add(this.label11);
            this.tpProjection.Controls.Add(this.tbBc);
            this.tpProjection.Controls.Add(this.label10);
            this.tpProjection.Controls.Add(this.tbBo);
            this.tpProjection.Controls.Add(this.label9);
            this.tpProjection.Controls.Add(this.tbLo);
            this.tpProjection.Controls.Add(this.label8);
            this.tpProjection.Controls.Add(this.cbProjection);
            this.tpProjection.Controls.Add(this.label7);
            this.tpProjection.Location = new System.Drawing.Point(4, 22);
            this.tpProjection.Name = "tpProjection";
            this.tpProjection.Size = new System.Drawing.Size(456, 436);
            this.tpProjection.TabIndex = 5;
            this.tpProjection.Text = "Projection";
            // 
            // tpConvert
            // 
            this.tpConvert.Controls.Add(this.ctlParaPolyRegressionEditor1);
            this.tpConvert.Controls.Add(this.pnPivot);
            this.tpConvert.Controls.Add(this.ctl7ParaEditor1);
            this.tpConvert.Controls.Add(this.cbConvertModel);
            this.tpConvert.Controls.Add(this.label20);
            this.tpConvert.Location = new System.Drawing.Point(4, 22);
            this.tpConvert.Name = "tpConvert";
            this.tpConvert.Size = new System.Drawing.Size(456, 436);
            this.tpConvert.TabIndex = 6;
            this.tpConvert.Text = "Datum shift";
            // 
            // tpPane
            // 
            this.tpPane.Controls.Add(this.ctlParaPolyFitEditor1);
            this.tpPane.Controls.Add(this.pnFour);
            this.tpPane.Controls.Add(this.cbPaneModel);
            this.tpPane.Controls.Add(this.label24);
            this.tpPane.Location = new System.Drawing.Point(4, 22);
            this.tpPane.Name = "tpPane";
            this.tpPane.Size = new System.Drawing.Size(456, 436);
            this.tpPane.TabIndex = 7;
            this.tpPane.Text = "Plane";
            // 
            // tpHeight
            // 
            this.tpHeight.Controls.Add(this.pnHGrid);
            this.tpHeight.Controls.Add(this.pnHFix);
            this.tpHeight.Controls.Add(this.cbHeightModel);
            this.tpHeight.Controls.Add(this.label29);
            this.tpHeight.Location = new System.Drawing.Point(4, 22);
            this.tpHeight.Name = "tpHeight";
            this.tpHeight.Size = new System.Drawing.Size(456, 436);
            this.tpHeight.TabIndex = 8;
            this.tpHeight.Text = "Height";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSEOblate);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbSEAxis);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbSourceEllipsoid);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 112);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.Text = "Source ellipsoid (WGS84)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 18);
            this.label1.Text = "Name";
            // 
            // cbSourceEllipsoid
            // 
            this.cbSourceEllipsoid.Location = new System.Drawing.Point(80, 22);
            this.cbSourceEllipsoid.Name = "cbSourceEllipsoid";
            this.cbSourceEllipsoid.Size = new System.Drawing.Size(250, 23);
            this.cbSourceEllipsoid.TabIndex = 10;
            this.cbSourceEllipsoid.SelectedIndexChanged += new System.EventHandler(this.cbSourceEllipsoid_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 18);
            this.label2.Text = "a (m)";
            // 
            // tbSEAxis
            // 
            this.tbSEAxis.Location = new System.Drawing.Point(80, 48);
            this.tbSEAxis.Name = "tbSEAxis";
            this.tbSEAxis.Size = new System.Drawing.Size(250, 23);
            this.tbSEAxis.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 18);
            this.label3.Text = "1/f";
            // 
            // tbSEOblate
            // 
            this.tbSEOblate.Location = new System.Drawing.Point(80, 74);
            this.tbSEOblate.Name = "tbSEOblate";
            this.tbSEOblate.Size = new System.Drawing.Size(250, 23);
            this.tbSEOblate.TabIndex = 12;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbLEOblate);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tbLEAxis);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cbLocalEllipsoid);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(6, 126);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(440, 112);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.Text = "Local ellipsoid";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 18);
            this.label4.Text = "Name";
            // 
            // cbLocalEllipsoid
            // 
            this.cbLocalEllipsoid.Location = new System.Drawing.Point(80, 22);
            this.cbLocalEllipsoid.Name = "cbLocalEllipsoid";
            this.cbLocalEllipsoid.Size = new System.Drawing.Size(250, 23);
            this.cbLocalEllipsoid.TabIndex = 14;
            this.cbLocalEllipsoid.SelectedIndexChanged += new System.EventHandler(this.cbLocalEllipsoid_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 18);
            this.label5.Text = "a (m)";
            // 
            // tbLEAxis
            // 
            this.tbLEAxis.Location = new System.Drawing.Point(80, 48);
            this.tbLEAxis.Name = "tbLEAxis";
            this.tbLEAxis.Size = new System.Drawing.Size(250, 23);
            this.tbLEAxis.TabIndex = 15;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 18);
            this.label6.Text = "1/f";
            // 
            // tbLEOblate
            // 
            this.tbLEOblate.Location = new System.Drawing.Point(80, 74);
            this.tbLEOblate.Name = "tbLEOblate";
            this.tbLEOblate.Size = new System.Drawing.Size(250, 23);
            this.tbLEOblate.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(150, 18);
            this.label7.Text = "Projection";
            // 
            // cbProjection
            // 
            this.cbProjection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProjection.Location = new System.Drawing.Point(160, 6);
            this.cbProjection.Name = "cbProjection";
            this.cbProjection.Size = new System.Drawing.Size(270, 23);
            this.cbProjection.TabIndex = 17;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 41);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(150, 18);
            this.label8.Text = "Central meridian";
            // 
            // tbLo
            // 
            this.tbLo.Location = new System.Drawing.Point(160, 38);
            this.tbLo.Name = "tbLo";
            this.tbLo.Size = new System.Drawing.Size(200, 23);
            this.tbLo.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 67);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(150, 18);
            this.label9.Text = "Origin latitude";
            // 
            // tbBo
            // 
            this.tbBo.Location = new System.Drawing.Point(160, 64);
            this.tbBo.Name = "tbBo";
            this.tbBo.Size = new System.Drawing.Size(200, 23);
            this.tbBo.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 93);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(150, 18);
            this.label10.Text = "Base latitude";
            // 
            // tbBc
            // 
            this.tbBc.Location = new System.Drawing.Point(160, 90);
            this.tbBc.Name = "tbBc";
            this.tbBc.Size = new System.Drawing.Size(200, 23);
            this.tbBc.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 119);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(150, 18);
            this.label11.Text = "Standard parallel 1";
            // 
            // tbB1
            // 
            this.tbB1.Location = new System.Drawing.Point(160, 116);
            this.tbB1.Name = "tbB1";
            this.tbB1.Size = new System.Drawing.Size(200, 23);
            this.tbB1.TabIndex = 21;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(6, 145);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(150, 18);
            this.label12.Text = "Standard parallel 2";
            // 
            // tbB2
            // 
            this.tbB2.Location = new System.Drawing.Point(160, 142);
            this.tbB2.Name = "tbB2";
            this.tbB2.Size = new System.Drawing.Size(200, 23);
            this.tbB2.TabIndex = 22;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(6, 171);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(150, 18);
            this.label13.Text = "Scale factor";
            // 
            // tbKo
            // 
            this.tbKo.Location = new System.Drawing.Point(160, 168);
            this.tbKo.Name = "tbKo";
            this.tbKo.Size = new System.Drawing.Size(200, 23);
            this.tbKo.TabIndex = 23;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(6, 197);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(150, 18);
            this.label14.Text = "False northing (m)";
            // 
            // tbNF
            // 
            this.tbNF.Location = new System.Drawing.Point(160, 194);
            this.tbNF.Name = "tbNF";
            this.tbNF.Size = new System.Drawing.Size(200, 23);
            this.tbNF.TabIndex = 24;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(6, 223);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(150, 18);
            this.label15.Text = "False easting (m)";
            // 
            // tbEF
            // 
            this.tbEF.Location = new System.Drawing.Point(160, 220);
            this.tbEF.Name = "tbEF";
            this.tbEF.Size = new System.Drawing.Size(200, 23);
            this.tbEF.TabIndex = 25;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(6, 249);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150, 18);
            this.label16.Text = "Projection height (m)";
            // 
            // tbPH
            // 
            this.tbPH.Location = new System.Drawing.Point(160, 246);
            this.tbPH.Name = "tbPH";
            this.tbPH.Size = new System.Drawing.Size(200, 23);
            this.tbPH.TabIndex = 26;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(6, 275);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(150, 18);
            this.label17.Text = "Web Mercator FN (m)";
            // 
            // tbFN
            // 
            this.tbFN.Location = new System.Drawing.Point(160, 272);
            this.tbFN.Name = "tbFN";
            this.tbFN.Size = new System.Drawing.Size(200, 23);
            this.tbFN.TabIndex = 27;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(6, 301);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(150, 18);
            this.label18.Text = "Web Mercator FE (m)";
            // 
            // tbFE
            // 
            this.tbFE.Location = new System.Drawing.Point(160, 298);
            this.tbFE.Name = "tbFE";
            this.tbFE.Size = new System.Drawing.Size(200, 23);
            this.tbFE.TabIndex = 28;
            // 
            // chkAdd
            // 
            this.chkAdd.Location = new System.Drawing.Point(160, 328);
            this.chkAdd.Name = "chkAdd";
            this.chkAdd.Size = new System.Drawing.Size(270, 22);
            this.chkAdd.TabIndex = 29;
            this.chkAdd.Text = "Add zone number to E";
            // 
            // chkNorth
            // 
            this.chkNorth.Location = new System.Drawing.Point(160, 352);
            this.chkNorth.Name = "chkNorth";
            this.chkNorth.Size = new System.Drawing.Size(270, 22);
            this.chkNorth.TabIndex = 30;
            this.chkNorth.Text = "N axis positive";
            // 
            // chkEast
            // 
            this.chkEast.Location = new System.Drawing.Point(160, 376);
            this.chkEast.Name = "chkEast";
            this.chkEast.Size = new System.Drawing.Size(270, 22);
            this.chkEast.TabIndex = 31;
            this.chkEast.Text = "E axis positive";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 408);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(420, 18);
            this.label19.Text = "Angles: DDD:MM:SS.sssss with N/S/E/W";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(6, 9);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(60, 18);
            this.label20.Text = "Model";
            // 
            // cbConvertModel
            // 
            this.cbConvertModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConvertModel.Location = new System.Drawing.Point(70, 6);
            this.cbConvertModel.Name = "cbConvertModel";
            this.cbConvertModel.Size = new System.Drawing.Size(250, 23);
            this.cbConvertModel.TabIndex = 32;
            this.cbConvertModel.SelectedIndexChanged += new System.EventHandler(this.cbModel_SelectedIndexChanged);
            // 
            // ctl7ParaEditor1
            // 
            this.ctl7ParaEditor1.Location = new System.Drawing.Point(6, 36);
            this.ctl7ParaEditor1.Name = "ctl7ParaEditor1";
            this.ctl7ParaEditor1.Size = new System.Drawing.Size(218, 174);
            this.ctl7ParaEditor1.TabIndex = 33;
            // 
            // pnPivot
            // 
            this.pnPivot.Controls.Add(this.tbZ0);
            this.pnPivot.Controls.Add(this.label23);
            this.pnPivot.Controls.Add(this.tbY0);
            this.pnPivot.Controls.Add(this.label22);
            this.pnPivot.Controls.Add(this.tbX0);
            this.pnPivot.Controls.Add(this.label21);
            this.pnPivot.Location = new System.Drawing.Point(6, 210);
            this.pnPivot.Name = "pnPivot";
            this.pnPivot.Size = new System.Drawing.Size(218, 78);
            this.pnPivot.TabIndex = 34;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(3, 6);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(56, 18);
            this.label21.Text = "X0(m)";
            // 
            // tbX0
            // 
            this.tbX0.Location = new System.Drawing.Point(64, 3);
            this.tbX0.Name = "tbX0";
            this.tbX0.Size = new System.Drawing.Size(151, 23);
            this.tbX0.TabIndex = 35;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(3, 30);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(56, 18);
            this.label22.Text = "Y0(m)";
            // 
            // tbY0
            // 
            this.tbY0.Location = new System.Drawing.Point(64, 27);
            this.tbY0.Name = "tbY0";
            this.tbY0.Size = new System.Drawing.Size(151, 23);
            this.tbY0.TabIndex = 36;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(3, 54);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(56, 18);
            this.label23.Text = "Z0(m)";
            // 
            // tbZ0
            // 
            this.tbZ0.Location = new System.Drawing.Point(64, 51);
            this.tbZ0.Name = "tbZ0";
            this.tbZ0.Size = new System.Drawing.Size(151, 23);
            this.tbZ0.TabIndex = 37;
            // 
            // ctlParaPolyRegressionEditor1
            // 
            this.ctlParaPolyRegressionEditor1.Location = new System.Drawing.Point(6, 36);
            this.ctlParaPolyRegressionEditor1.Name = "ctlParaPolyRegressionEditor1";
            this.ctlParaPolyRegressionEditor1.Size = new System.Drawing.Size(206, 294);
            this.ctlParaPolyRegressionEditor1.TabIndex = 38;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(6, 9);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(60, 18);
            this.label24.Text = "Model";
            // 
            // cbPaneModel
            // 
            this.cbPaneModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaneModel.Location = new System.Drawing.Point(70, 6);
            this.cbPaneModel.Name = "cbPaneModel";
            this.cbPaneModel.Size = new System.Drawing.Size(250, 23);
            this.cbPaneModel.TabIndex = 39;
            this.cbPaneModel.SelectedIndexChanged += new System.EventHandler(this.cbModel_SelectedIndexChanged);
            // 
            // pnFour
            // 
            this.pnFour.Controls.Add(this.tbFK);
            this.pnFour.Controls.Add(this.label28);
            this.pnFour.Controls.Add(this.tbFT);
            this.pnFour.Controls.Add(this.label27);
            this.pnFour.Controls.Add(this.tbFDY);
            this.pnFour.Controls.Add(this.label26);
            this.pnFour.Controls.Add(this.tbFDX);
            this.pnFour.Controls.Add(this.label25);
            this.pnFour.Location = new System.Drawing.Point(6, 36);
            this.pnFour.Name = "pnFour";
            this.pnFour.Size = new System.Drawing.Size(218, 100);
            this.pnFour.TabIndex = 40;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(3, 6);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(56, 18);
            this.label25.Text = "DX(m)";
            // 
            // tbFDX
            // 
            this.tbFDX.Location = new System.Drawing.Point(64, 3);
            this.tbFDX.Name = "tbFDX";
            this.tbFDX.Size = new System.Drawing.Size(151, 23);
            this.tbFDX.TabIndex = 41;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(3, 30);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(56, 18);
            this.label26.Text = "DY(m)";
            // 
            // tbFDY
            // 
            this.tbFDY.Location = new System.Drawing.Point(64, 27);
            this.tbFDY.Name = "tbFDY";
            this.tbFDY.Size = new System.Drawing.Size(151, 23);
            this.tbFDY.TabIndex = 42;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(3, 54);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(56, 18);
            this.label27.Text = "T(DMS)";
            // 
            // tbFT
            // 
            this.tbFT.Location = new System.Drawing.Point(64, 51);
            this.tbFT.Name = "tbFT";
            this.tbFT.Size = new System.Drawing.Size(151, 23);
            this.tbFT.TabIndex = 43;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(3, 78);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(56, 18);
            this.label28.Text = "K";
            // 
            // tbFK
            // 
            this.tbFK.Location = new System.Drawing.Point(64, 75);
            this.tbFK.Name = "tbFK";
            this.tbFK.Size = new System.Drawing.Size(151, 23);
            this.tbFK.TabIndex = 44;
            // 
            // ctlParaPolyFitEditor1
            // 
            this.ctlParaPolyFitEditor1.Location = new System.Drawing.Point(6, 36);
            this.ctlParaPolyFitEditor1.Name = "ctlParaPolyFitEditor1";
            this.ctlParaPolyFitEditor1.Size = new System.Drawing.Size(191, 395);
            this.ctlParaPolyFitEditor1.TabIndex = 45;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(6, 9);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(60, 18);
            this.label29.Text = "Model";
            // 
            // cbHeightModel
            // 
            this.cbHeightModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeightModel.Location = new System.Drawing.Point(70, 6);
            this.cbHeightModel.Name = "cbHeightModel";
            this.cbHeightModel.Size = new System.Drawing.Size(250, 23);
            this.cbHeightModel.TabIndex = 46;
            this.cbHeightModel.SelectedIndexChanged += new System.EventHandler(this.cbModel_SelectedIndexChanged);
            // 
            // pnHFix
            // 
            this.pnHFix.Controls.Add(this.tbHF);
            this.pnHFix.Controls.Add(this.label38);
            this.pnHFix.Controls.Add(this.tbHE);
            this.pnHFix.Controls.Add(this.label37);
            this.pnHFix.Controls.Add(this.tbHD);
            this.pnHFix.Controls.Add(this.label36);
            this.pnHFix.Controls.Add(this.tbHC);
            this.pnHFix.Controls.Add(this.label35);
            this.pnHFix.Controls.Add(this.tbHB);
            this.pnHFix.Controls.Add(this.label34);
            this.pnHFix.Controls.Add(this.tbHA);
            this.pnHFix.Controls.Add(this.label33);
            this.pnHFix.Controls.Add(this.tbHY0);
            this.pnHFix.Controls.Add(this.label32);
            this.pnHFix.Controls.Add(this.tbHX0);
            this.pnHFix.Controls.Add(this.label31);
            this.pnHFix.Controls.Add(this.cbHFixModel);
            this.pnHFix.Controls.Add(this.label30);
            this.pnHFix.Location = new System.Drawing.Point(6, 36);
            this.pnHFix.Name = "pnHFix";
            this.pnHFix.Size = new System.Drawing.Size(330, 226);
            this.pnHFix.TabIndex = 47;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(3, 6);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(56, 18);
            this.label30.Text = "Fitting";
            // 
            // cbHFixModel
            // 
            this.cbHFixModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHFixModel.Location = new System.Drawing.Point(64, 3);
            this.cbHFixModel.Name = "cbHFixModel";
            this.cbHFixModel.Size = new System.Drawing.Size(200, 23);
            this.cbHFixModel.TabIndex = 48;
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(3, 30);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(56, 18);
            this.label31.Text = "X0";
            // 
            // tbHX0
            // 
            this.tbHX0.Location = new System.Drawing.Point(64, 27);
            this.tbHX0.Name = "tbHX0";
            this.tbHX0.Size = new System.Drawing.Size(200, 23);
            this.tbHX0.TabIndex = 49;
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(3, 54);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(56, 18);
            this.label32.Text = "Y0";
            // 
            // tbHY0
            // 
            this.tbHY0.Location = new System.Drawing.Point(64, 51);
            this.tbHY0.Name = "tbHY0";
            this.tbHY0.Size = new System.Drawing.Size(200, 23);
            this.tbHY0.TabIndex = 50;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(3, 78);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(56, 18);
            this.label33.Text = "A";
            // 
            // tbHA
            // 
            this.tbHA.Location = new System.Drawing.Point(64, 75);
            this.tbHA.Name = "tbHA";
            this.tbHA.Size = new System.Drawing.Size(200, 23);
            this.tbHA.TabIndex = 51;
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(3, 102);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(56, 18);
            this.label34.Text = "B";
            // 
            // tbHB
            // 
            this.tbHB.Location = new System.Drawing.Point(64, 99);
            this.tbHB.Name = "tbHB";
            this.tbHB.Size = new System.Drawing.Size(200, 23);
            this.tbHB.TabIndex = 52;
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(3, 126);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(56, 18);
            this.label35.Text = "C";
            // 
            // tbHC
            // 
            this.tbHC.Location = new System.Drawing.Point(64, 123);
            this.tbHC.Name = "tbHC";
            this.tbHC.Size = new System.Drawing.Size(200, 23);
            this.tbHC.TabIndex = 53;
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(3, 150);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(56, 18);
            this.label36.Text = "D";
            // 
            // tbHD
            // 
            this.tbHD.Location = new System.Drawing.Point(64, 147);
            this.tbHD.Name = "tbHD";
            this.tbHD.Size = new System.Drawing.Size(200, 23);
            this.tbHD.TabIndex = 54;
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(3, 174);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(56, 18);
            this.label37.Text = "E";
            // 
            // tbHE
            // 
            this.tbHE.Location = new System.Drawing.Point(64, 171);
            this.tbHE.Name = "tbHE";
            this.tbHE.Size = new System.Drawing.Size(200, 23);
            this.tbHE.TabIndex = 55;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(3, 198);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(56, 18);
            this.label38.Text = "F";
            // 
            // tbHF
            // 
            this.tbHF.Location = new System.Drawing.Point(64, 195);
            this.tbHF.Name = "tbHF";
            this.tbHF.Size = new System.Drawing.Size(200, 23);
            this.tbHF.TabIndex = 56;
            // 
            // pnHGrid
            // 
            this.pnHGrid.Controls.Add(this.tbHGridFile);
            this.pnHGrid.Controls.Add(this.label39);
            this.pnHGrid.Location = new System.Drawing.Point(6, 36);
            this.pnHGrid.Name = "pnHGrid";
            this.pnHGrid.Size = new System.Drawing.Size(330, 30);
            this.pnHGrid.TabIndex = 57;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(3, 6);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(56, 18);
            this.label39.Text = "Grid file";
            // 
            // tbHGridFile
            // 
            this.tbHGridFile.Location = new System.Drawing.Point(64, 3);
            this.tbHGridFile.Name = "tbHGridFile";
            this.tbHGridFile.Size = new System.Drawing.Size(200, 23);
            this.tbHGridFile.TabIndex = 58;
            // 
            // ctlCoord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btOpenDatum);
            this.Controls.Add(this.cbDatumName);
            this.Controls.Add(this.lbDatumName);
            this.Name = "ctlCoord";
            this.Size = new System.Drawing.Size(470, 500);
            this.tabControl1.ResumeLayout(false);
            this.tpEllipsoid.ResumeLayout(false);
            this.tpProjection.ResumeLayout(false);
            this.tpConvert.ResumeLayout(false);
            this.tpPane.ResumeLayout(false);
            this.tpHeight.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.pnPivot.ResumeLayout(false);
            this.pnFour.ResumeLayout(false);
            this.pnHFix.ResumeLayout(false);
            this.pnHGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbDatumName;
        private System.Windows.Forms.ComboBox cbDatumName;
        private System.Windows.Forms.Button btOpenDatum;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpEllipsoid;
        private System.Windows.Forms.TabPage tpProjection;
        private System.Windows.Forms.TabPage tpConvert;
        private System.Windows.Forms.TabPage tpPane;
        private System.Windows.Forms.TabPage tpHeight;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbSourceEllipsoid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSEAxis;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSEOblate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbLocalEllipsoid;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbLEAxis;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbLEOblate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbProjection;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbLo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbBo;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbBc;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbB1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbB2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbKo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbNF;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbEF;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbPH;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tbFN;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox tbFE;
        private System.Windows.Forms.CheckBox chkAdd;
        private System.Windows.Forms.CheckBox chkNorth;
        private System.Windows.Forms.CheckBox chkEast;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cbConvertModel;
        private QUADATIA.CoordLib.ctl7ParaEditor ctl7ParaEditor1;
        private System.Windows.Forms.Panel pnPivot;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tbX0;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox tbY0;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox tbZ0;
        private QUADATIA.CoordLib.ctlParaPolyRegressionEditor ctlParaPolyRegressionEditor1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cbPaneModel;
        private System.Windows.Forms.Panel pnFour;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbFDX;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox tbFDY;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox tbFT;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox tbFK;
        private QUADATIA.CoordLib.ctlParaPolyFitEditor ctlParaPolyFitEditor1;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cbHeightModel;
        private System.Windows.Forms.Panel pnHFix;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cbHFixModel;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox tbHX0;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox tbHY0;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox tbHA;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox tbHB;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox tbHC;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox tbHD;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox tbHE;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox tbHF;
        private System.Windows.Forms.Panel pnHGrid;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox tbHGridFile;
    }
}
