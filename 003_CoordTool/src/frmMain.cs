/*
 * Runs the main window of a coordinate conversion tool: it converts single points and text files
 * between a source datum and a local target datum, each shown as Cartesian XYZ,
 * latitude/longitude/height or projected grid coordinates. The active datum lives in the shared
 * Document.Instance object; the constructor loads the ellipsoid table and project datum,
 * Form1_Load restores the last session from CoordSettings.txt, and frmMain_FormClosing writes it
 * back in the same line order. A point conversion first reads the entered side into the x1..Z1 or
 * x2..Z2 fields through GetBLHValue or GetxyhValue, converts through the Coord library, then
 * redraws the other side with UpdateSource or UpdateLocal. The file tabs stream comma-separated
 * points through the same library calls, and a test tab composes random seven-parameter transforms
 * with matrix algebra.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUADATIA.CoordLib;
using System.IO;
using Algorithm;
using System.Reflection;
using System.Text.RegularExpressions;
namespace CoordTool
{
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// 读取椭球和基准
		/// </summary>
        public bool LoadEllipsoidnDatum()
        {
            // ok reflects only the project datum read; ReadEllipses has no status of its own here.
            bool ok = true;
			
            //椭球
            string ellipsefilename = Path.Combine(SysPath, "Ellipse.csv");
            // pEllipser is the ellipsoid table that a datum older than version 17 indexes by
            // SouceEllips and LocalEllips to get the A and F values that newer datums carry in
            // their own axis and oblate fields.
            Document.Instance.myTempPar.pEllipser = DatumReader.ReadEllipses(ellipsefilename);

            //文件坐标系基准参数
            Document.Instance.myDatumPar = DatumReader.ReadProjectDatumPar(GeoPath, ProjectPath, Document.Instance.DatumName, ref ok);
            // On a failed read the document falls back to a fresh default QUADATIADatumPar, so
            // later conversions never start from a half-read datum; the return value still reports
            // the failure.
            if (!ok)
            {
                Document.Instance.myDatumPar = new QUADATIADatumPar();
            }
			return ok;
        }
		#region properties
		/// <summary>
		/// 参数设置
		/// </summary>
		public bool IsParaset = false;       //基准是否已经设置

        //源坐标XYZ
        public double x1 = 0.0;
        public double y1 = 0.0; 
        public double h1 = 0.0;
        /// <summary>
        /// B1 and L1 are latitude and longitude in radians, H1 the height, x1/y1/h1 the grid
        /// northing, easting and height and X1/Y1/Z1 the Cartesian values, all for the source
        /// point; GetBLHValue fills them from whichever form was entered.
        /// </summary>
        public double B1 = 0.0; 
        public double L1 = 0.0;
        public double H1 = 0.0;
        public double X1 = 0.0;
        public double Y1 = 0.0;
        public double Z1 = 0.0;

        //工程xyh
        public double x2 = 0.0;
        /// <summary>
        /// y2 keeps the easting as BLHtoxyh gives it and as xyhtoBLH expects it, with the zone
        /// number added where the datum adds one, and UpdateLocal displays it that way.
        /// </summary>
        public double y2 = 0.0;
        public double h2 = 0.0;
        /// <summary>
        /// B2/L2/H2, X2/Y2/Z2 and x2/y2/h2 hold the same target point on the local ellipsoid in its
        /// three forms; btBLH2xyh_Click fills all nine and UpdateLocal shows the set picked by the
        /// target radio buttons.
        /// </summary>
        public double B2 = 0.0;
        public double L2 = 0.0;
        public double H2 = 0.0;
        public double X2 = 0.0;
        public double Y2 = 0.0;
        public double Z2 = 0.0;

		/// <summary>
		/// The constructor points all three paths at one GeoPath folder beside the program;
		/// Form1_Load also looks there for the saved datum's .dam file.
		/// </summary>
		public string GeoPath = "";
		public string SysPath = "";
		public string ProjectPath = "";
		#endregion properties
		/// <summary>
		/// True while Form1_Load restores settings, so cbLanguage_SelectedIndexChanged stores the
		/// language without asking for a restart.
		/// </summary>
		private bool Formloading = false;
        /// <summary>
        /// Par0, Par1 and Par2 serve only the seven-parameter test: Par1 is derived so that
        /// applying Par1 and then Par2 matches Par0.
        /// </summary>
        private QUADATIASevenPar Par0 = default(QUADATIASevenPar);
        private QUADATIASevenPar Par1 = default(QUADATIASevenPar);
        private QUADATIASevenPar Par2 = default(QUADATIASevenPar);
        private System.ComponentModel.IContainer components = null;
		#region constructor and distructor
		public frmMain()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Language code 1 locks the language selector; nothing in this form enables it again.
			if (Document.lang == 1) cbLanguage.Enabled = false;
            // The GeoPath folder beside the program, kept with a trailing separator.
            string appDir = AppDomain.CurrentDomain.BaseDirectory;
			// Example: a program folder of C:\Tool\ gives C:\Tool\GeoPath\ for each of the three
			// paths.
			GeoPath = Path.Combine(appDir, "GeoPath") + Path.DirectorySeparatorChar;
			SysPath = Path.Combine(appDir, "GeoPath") + Path.DirectorySeparatorChar;
			ProjectPath = Path.Combine(appDir, "GeoPath") + Path.DirectorySeparatorChar;
			// Runs before Form1_Load, so a datum read from a .dam file there replaces this project
			// datum; when no settings file exists this one stays active.
			LoadEllipsoidnDatum();
		}
		#endregion constructor and distructor

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Initialize
		private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem btFile;
        private System.Windows.Forms.ToolStripMenuItem 计算参数ToolStripMenuItem;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbxyh1;
		private System.Windows.Forms.RadioButton rbBLH1;
		private System.Windows.Forms.RadioButton rbXYZ1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbxyh2;
		private System.Windows.Forms.RadioButton rbXYZ2;
		private System.Windows.Forms.RadioButton rbBLH2;
		private System.Windows.Forms.ComboBox cbAngleType1;
		private System.Windows.Forms.Label lb11;
		private System.Windows.Forms.Label lb13;
		private System.Windows.Forms.Label lb12;
		private System.Windows.Forms.Button xyh2BLH;
		private System.Windows.Forms.Button btBLH2xyh;
		private System.Windows.Forms.ComboBox cbAngleType2;
		private System.Windows.Forms.Label lb22;
		private System.Windows.Forms.Label lb23;
		private System.Windows.Forms.Label lb21;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button btConvertFile2;
		private System.Windows.Forms.Button btConvertFile;
		private System.Windows.Forms.TextBox tbConverFileOutputPath;
		private System.Windows.Forms.Button btConverFileOutput;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox tbConverFileInputPath;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btConverFileInput;
		private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripMenuItem btCal7;
		/// <summary>
		/// tbV11..tbV13 are the three source value boxes and tbV21..tbV23 the target ones;
		/// UpdateSource and UpdateLocal switch their InputType at run time to match the chosen
		/// coordinate form.
		/// </summary>
		private QUADATIA.CoordSetCE.QUADATIATextBox tbV11;
		private QUADATIA.CoordSetCE.QUADATIATextBox tbV13;
		private QUADATIA.CoordSetCE.QUADATIATextBox tbV12;
		private QUADATIA.CoordSetCE.QUADATIATextBox tbV23;
		private QUADATIA.CoordSetCE.QUADATIATextBox tbV22;
		private QUADATIA.CoordSetCE.QUADATIATextBox tbV21;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
        private Label label1;
        private ComboBox cbLanguage;
        private ToolStripMenuItem btProjection;
        private Button button1;
        private TabPage tabPage3;
        private Button btMakeRand7Para;
        private TextBox tbA2;
        private TextBox tbA;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox tbA1;
        private Label lberror;
        private Button button2;
        private TabPage tabPage4;
        private Button button3;
        private TextBox tbConverFileOutputPath2;
        private Button btConverFileOutput2;
        private Label label5;
        private TextBox tbConverFileInputPath2;
        private Label label6;
        private Button btConverFileInput2;
        private Label label8;
		/// <summary>
		/// 设计器所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.btFile = new System.Windows.Forms.ToolStripMenuItem();
            this.计算参数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btCal7 = new System.Windows.Forms.ToolStripMenuItem();
            this.btProjection = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbAngleType1 = new System.Windows.Forms.ComboBox();
            this.tbV13 = new QUADATIA.CoordSetCE.QUADATIATextBox();
            this.tbV12 = new QUADATIA.CoordSetCE.QUADATIATextBox();
            this.tbV11 = new QUADATIA.CoordSetCE.QUADATIATextBox();
            this.lb12 = new System.Windows.Forms.Label();
            this.lb13 = new System.Windows.Forms.Label();
            this.rbxyh1 = new System.Windows.Forms.RadioButton();
            this.lb11 = new System.Windows.Forms.Label();
            this.rbBLH1 = new System.Windows.Forms.RadioButton();
            this.rbXYZ1 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbV23 = new QUADATIA.CoordSetCE.QUADATIATextBox();
            this.lb22 = new System.Windows.Forms.Label();
            this.tbV22 = new QUADATIA.CoordSetCE.QUADATIATextBox();
            this.cbAngleType2 = new System.Windows.Forms.ComboBox();
            this.tbV21 = new QUADATIA.CoordSetCE.QUADATIATextBox();
            this.lb23 = new System.Windows.Forms.Label();
            this.rbxyh2 = new System.Windows.Forms.RadioButton();
            this.lb21 = new System.Windows.Forms.Label();
            this.rbXYZ2 = new System.Windows.Forms.RadioButton();
            this.rbBLH2 = new System.Windows.Forms.RadioButton();
            this.xyh2BLH = new System.Windows.Forms.Button();
            this.btBLH2xyh = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btConvertFile2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btConvertFile = new System.Windows.Forms.Button();
            this.tbConverFileOutputPath = new System.Windows.Forms.TextBox();
            this.btConverFileOutput = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tbConverFileInputPath = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btConverFileInput = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lberror = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbA1 = new System.Windows.Forms.TextBox();
            this.tbA = new System.Windows.Forms.TextBox();
            this.tbA2 = new System.Windows.Forms.TextBox();
            this.btMakeRand7Para = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.tbConverFileOutputPath2 = new System.Windows.Forms.TextBox();
            this.btConverFileOutput2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tbConverFileInputPath2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btConverFileInput2 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.btFile,
            this.计算参数ToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // ToolStripMenuItemFile
            // 
            resources.ApplyResources(this.ToolStripMenuItemFile, "ToolStripMenuItemFile");
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemExit});
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            // 
            // ToolStripMenuItemExit
            // 
            resources.ApplyResources(this.ToolStripMenuItemExit, "ToolStripMenuItemExit");
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
            // 
            // btFile
            // 
            resources.ApplyResources(this.btFile, "btFile");
            this.btFile.BackColor = System.Drawing.Color.Transparent;
            this.btFile.Name = "btFile";
            this.btFile.Click += new System.EventHandler(this.btCoordPara_Click);
            // 
            // 计算参数ToolStripMenuItem
            // 
            resources.ApplyResources(this.计算参数ToolStripMenuItem, "计算参数ToolStripMenuItem");
            this.计算参数ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btCal7,
            this.btProjection});
            this.计算参数ToolStripMenuItem.Name = "计算参数ToolStripMenuItem";
            // 
            // btCal7
            // 
            resources.ApplyResources(this.btCal7, "btCal7");
            this.btCal7.Image = global::CoordTool.Properties.Resources.metacontact_online;
            this.btCal7.Name = "btCal7";
            this.btCal7.Click += new System.EventHandler(this.btCal7_Click);
            // 
            // btProjection
            // 
            resources.ApplyResources(this.btProjection, "btProjection");
            this.btProjection.Name = "btProjection";
            this.btProjection.Click += new System.EventHandler(this.btProjection_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbAngleType1);
            this.groupBox1.Controls.Add(this.tbV13);
            this.groupBox1.Controls.Add(this.tbV12);
            this.groupBox1.Controls.Add(this.tbV11);
            this.groupBox1.Controls.Add(this.lb12);
            this.groupBox1.Controls.Add(this.lb13);
            this.groupBox1.Controls.Add(this.rbxyh1);
            this.groupBox1.Controls.Add(this.lb11);
            this.groupBox1.Controls.Add(this.rbBLH1);
            this.groupBox1.Controls.Add(this.rbXYZ1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbAngleType1
            // 
            resources.ApplyResources(this.cbAngleType1, "cbAngleType1");
            this.cbAngleType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAngleType1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbAngleType1.FormattingEnabled = true;
            this.cbAngleType1.Items.AddRange(new object[] {
            resources.GetString("cbAngleType1.Items"),
            resources.GetString("cbAngleType1.Items1"),
            resources.GetString("cbAngleType1.Items2"),
            resources.GetString("cbAngleType1.Items3"),
            resources.GetString("cbAngleType1.Items4"),
            resources.GetString("cbAngleType1.Items5")});
            this.cbAngleType1.Name = "cbAngleType1";
            this.cbAngleType1.SelectedIndexChanged += new System.EventHandler(this.cbAngleType1_SelectedIndexChanged);
            // 
            // tbV13
            // 
            resources.ApplyResources(this.tbV13, "tbV13");
            this.tbV13.data = 0D;
            this.tbV13.ForeColor = System.Drawing.SystemColors.Highlight;
            this.tbV13.InputType = QUADATIA.CoordSetCE.InputType.Double4;
            this.tbV13.Max = 1.7976931348623157E+308D;
            this.tbV13.Min = -2147483648D;
            this.tbV13.Name = "tbV13";
            this.tbV13.Sign = true;
            // 
            // tbV12
            // 
            resources.ApplyResources(this.tbV12, "tbV12");
            this.tbV12.data = 0D;
            this.tbV12.ForeColor = System.Drawing.SystemColors.Highlight;
            this.tbV12.InputType = QUADATIA.CoordSetCE.InputType.Angle_DMS;
            this.tbV12.Max = 1.7976931348623157E+308D;
            this.tbV12.Min = -2147483648D;
            this.tbV12.Name = "tbV12";
            this.tbV12.Sign = true;
            // 
            // tbV11
            // 
            resources.ApplyResources(this.tbV11, "tbV11");
            this.tbV11.data = 0D;
            this.tbV11.ForeColor = System.Drawing.SystemColors.Highlight;
            this.tbV11.InputType = QUADATIA.CoordSetCE.InputType.Angle_DDDMMSS;
            this.tbV11.Max = 1.7976931348623157E+308D;
            this.tbV11.Min = -2147483648D;
            this.tbV11.Name = "tbV11";
            this.tbV11.Sign = true;
            // 
            // lb12
            // 
            resources.ApplyResources(this.lb12, "lb12");
            this.lb12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb12.Name = "lb12";
            // 
            // lb13
            // 
            resources.ApplyResources(this.lb13, "lb13");
            this.lb13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb13.Name = "lb13";
            // 
            // rbxyh1
            // 
            resources.ApplyResources(this.rbxyh1, "rbxyh1");
            this.rbxyh1.Name = "rbxyh1";
            this.rbxyh1.UseVisualStyleBackColor = true;
            this.rbxyh1.CheckedChanged += new System.EventHandler(this.rbxyh1_CheckedChanged);
            // 
            // lb11
            // 
            resources.ApplyResources(this.lb11, "lb11");
            this.lb11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb11.Name = "lb11";
            // 
            // rbBLH1
            // 
            resources.ApplyResources(this.rbBLH1, "rbBLH1");
            this.rbBLH1.Checked = true;
            this.rbBLH1.Name = "rbBLH1";
            this.rbBLH1.TabStop = true;
            this.rbBLH1.UseVisualStyleBackColor = true;
            this.rbBLH1.CheckedChanged += new System.EventHandler(this.rbBLH1_CheckedChanged);
            // 
            // rbXYZ1
            // 
            resources.ApplyResources(this.rbXYZ1, "rbXYZ1");
            this.rbXYZ1.Name = "rbXYZ1";
            this.rbXYZ1.UseVisualStyleBackColor = true;
            this.rbXYZ1.CheckedChanged += new System.EventHandler(this.rbXYZ1_CheckedChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tbV23);
            this.groupBox2.Controls.Add(this.lb22);
            this.groupBox2.Controls.Add(this.tbV22);
            this.groupBox2.Controls.Add(this.cbAngleType2);
            this.groupBox2.Controls.Add(this.tbV21);
            this.groupBox2.Controls.Add(this.lb23);
            this.groupBox2.Controls.Add(this.rbxyh2);
            this.groupBox2.Controls.Add(this.lb21);
            this.groupBox2.Controls.Add(this.rbXYZ2);
            this.groupBox2.Controls.Add(this.rbBLH2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tbV23
            // 
            resources.ApplyResources(this.tbV23, "tbV23");
            this.tbV23.data = 0D;
            this.tbV23.ForeColor = System.Drawing.Color.Brown;
            this.tbV23.InputType = QUADATIA.CoordSetCE.InputType.Double4;
            this.tbV23.Max = 1.7976931348623157E+308D;
            this.tbV23.Min = -2147483648D;
            this.tbV23.Name = "tbV23";
            this.tbV23.Sign = true;
            // 
            // lb22
            // 
            resources.ApplyResources(this.lb22, "lb22");
            this.lb22.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb22.Name = "lb22";
            this.lb22.Click += new System.EventHandler(this.lb22_Click);
            // 
            // tbV22
            // 
            resources.ApplyResources(this.tbV22, "tbV22");
            this.tbV22.data = 0D;
            this.tbV22.ForeColor = System.Drawing.Color.Brown;
            this.tbV22.InputType = QUADATIA.CoordSetCE.InputType.Double4;
            this.tbV22.Max = 1.7976931348623157E+308D;
            this.tbV22.Min = -2147483648D;
            this.tbV22.Name = "tbV22";
            this.tbV22.Sign = true;
            // 
            // cbAngleType2
            // 
            resources.ApplyResources(this.cbAngleType2, "cbAngleType2");
            this.cbAngleType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAngleType2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbAngleType2.FormattingEnabled = true;
            this.cbAngleType2.Items.AddRange(new object[] {
            resources.GetString("cbAngleType2.Items"),
            resources.GetString("cbAngleType2.Items1"),
            resources.GetString("cbAngleType2.Items2"),
            resources.GetString("cbAngleType2.Items3"),
            resources.GetString("cbAngleType2.Items4"),
            resources.GetString("cbAngleType2.Items5")});
            this.cbAngleType2.Name = "cbAngleType2";
            this.cbAngleType2.SelectedIndexChanged += new System.EventHandler(this.cbAngleType2_SelectedIndexChanged);
            // 
            // tbV21
            // 
            resources.ApplyResources(this.tbV21, "tbV21");
            this.tbV21.data = 0D;
            this.tbV21.ForeColor = System.Drawing.Color.Brown;
            this.tbV21.InputType = QUADATIA.CoordSetCE.InputType.Double4;
            this.tbV21.Max = 1.7976931348623157E+308D;
            this.tbV21.Min = -2147483648D;
            this.tbV21.Name = "tbV21";
            this.tbV21.Sign = true;
            // 
            // lb23
            // 
            resources.ApplyResources(this.lb23, "lb23");
            this.lb23.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb23.Name = "lb23";
            // 
            // rbxyh2
            // 
            resources.ApplyResources(this.rbxyh2, "rbxyh2");
            this.rbxyh2.Checked = true;
            this.rbxyh2.Name = "rbxyh2";
            this.rbxyh2.TabStop = true;
            this.rbxyh2.UseVisualStyleBackColor = true;
            this.rbxyh2.CheckedChanged += new System.EventHandler(this.rbxyh2_CheckedChanged);
            // 
            // lb21
            // 
            resources.ApplyResources(this.lb21, "lb21");
            this.lb21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb21.Name = "lb21";
            // 
            // rbXYZ2
            // 
            resources.ApplyResources(this.rbXYZ2, "rbXYZ2");
            this.rbXYZ2.Name = "rbXYZ2";
            this.rbXYZ2.UseVisualStyleBackColor = true;
            this.rbXYZ2.CheckedChanged += new System.EventHandler(this.rbXYZ2_CheckedChanged);
            // 
            // rbBLH2
            // 
            resources.ApplyResources(this.rbBLH2, "rbBLH2");
            this.rbBLH2.Name = "rbBLH2";
            this.rbBLH2.UseVisualStyleBackColor = true;
            this.rbBLH2.CheckedChanged += new System.EventHandler(this.rbBLH2_CheckedChanged);
            // 
            // xyh2BLH
            // 
            resources.ApplyResources(this.xyh2BLH, "xyh2BLH");
            this.xyh2BLH.ForeColor = System.Drawing.Color.Blue;
            this.xyh2BLH.Name = "xyh2BLH";
            this.xyh2BLH.UseVisualStyleBackColor = true;
            this.xyh2BLH.Click += new System.EventHandler(this.xyh2BLH_Click);
            // 
            // btBLH2xyh
            // 
            resources.ApplyResources(this.btBLH2xyh, "btBLH2xyh");
            this.btBLH2xyh.ForeColor = System.Drawing.Color.Red;
            this.btBLH2xyh.Name = "btBLH2xyh";
            this.btBLH2xyh.UseVisualStyleBackColor = true;
            this.btBLH2xyh.Click += new System.EventHandler(this.btBLH2xyh_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.btBLH2xyh);
            this.tabPage1.Controls.Add(this.xyh2BLH);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.button2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.btConvertFile2);
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Controls.Add(this.btConvertFile);
            this.tabPage2.Controls.Add(this.tbConverFileOutputPath);
            this.tabPage2.Controls.Add(this.btConverFileOutput);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.tbConverFileInputPath);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.btConverFileInput);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // btConvertFile2
            // 
            resources.ApplyResources(this.btConvertFile2, "btConvertFile2");
            this.btConvertFile2.Name = "btConvertFile2";
            this.btConvertFile2.UseVisualStyleBackColor = true;
            this.btConvertFile2.Click += new System.EventHandler(this.btConvertFile2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btConvertFile
            // 
            resources.ApplyResources(this.btConvertFile, "btConvertFile");
            this.btConvertFile.Name = "btConvertFile";
            this.btConvertFile.UseVisualStyleBackColor = true;
            this.btConvertFile.Click += new System.EventHandler(this.btConvertFile_Click);
            // 
            // tbConverFileOutputPath
            // 
            resources.ApplyResources(this.tbConverFileOutputPath, "tbConverFileOutputPath");
            this.tbConverFileOutputPath.Name = "tbConverFileOutputPath";
            // 
            // btConverFileOutput
            // 
            resources.ApplyResources(this.btConverFileOutput, "btConverFileOutput");
            this.btConverFileOutput.Name = "btConverFileOutput";
            this.btConverFileOutput.UseVisualStyleBackColor = true;
            this.btConverFileOutput.Click += new System.EventHandler(this.btConverFileOutput_Click);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // tbConverFileInputPath
            // 
            resources.ApplyResources(this.tbConverFileInputPath, "tbConverFileInputPath");
            this.tbConverFileInputPath.Name = "tbConverFileInputPath";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // btConverFileInput
            // 
            resources.ApplyResources(this.btConverFileInput, "btConverFileInput");
            this.btConverFileInput.Name = "btConverFileInput";
            this.btConverFileInput.UseVisualStyleBackColor = true;
            this.btConverFileInput.Click += new System.EventHandler(this.btConverFileInput_Click);
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.lberror);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Controls.Add(this.tbA1);
            this.tabPage3.Controls.Add(this.tbA);
            this.tabPage3.Controls.Add(this.tbA2);
            this.tabPage3.Controls.Add(this.btMakeRand7Para);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lberror
            // 
            resources.ApplyResources(this.lberror, "lberror");
            this.lberror.Name = "lberror";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbA1
            // 
            resources.ApplyResources(this.tbA1, "tbA1");
            this.tbA1.Name = "tbA1";
            // 
            // tbA
            // 
            resources.ApplyResources(this.tbA, "tbA");
            this.tbA.Name = "tbA";
            // 
            // tbA2
            // 
            resources.ApplyResources(this.tbA2, "tbA2");
            this.tbA2.Name = "tbA2";
            // 
            // btMakeRand7Para
            // 
            resources.ApplyResources(this.btMakeRand7Para, "btMakeRand7Para");
            this.btMakeRand7Para.Name = "btMakeRand7Para";
            this.btMakeRand7Para.UseVisualStyleBackColor = true;
            this.btMakeRand7Para.Click += new System.EventHandler(this.btMakeRand7Para_Click);
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.label8);
            this.tabPage4.Controls.Add(this.button3);
            this.tabPage4.Controls.Add(this.tbConverFileOutputPath2);
            this.tabPage4.Controls.Add(this.btConverFileOutput2);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Controls.Add(this.tbConverFileInputPath2);
            this.tabPage4.Controls.Add(this.label6);
            this.tabPage4.Controls.Add(this.btConverFileInput2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Name = "label8";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // tbConverFileOutputPath2
            // 
            resources.ApplyResources(this.tbConverFileOutputPath2, "tbConverFileOutputPath2");
            this.tbConverFileOutputPath2.Name = "tbConverFileOutputPath2";
            // 
            // btConverFileOutput2
            // 
            resources.ApplyResources(this.btConverFileOutput2, "btConverFileOutput2");
            this.btConverFileOutput2.Name = "btConverFileOutput2";
            this.btConverFileOutput2.UseVisualStyleBackColor = true;
            this.btConverFileOutput2.Click += new System.EventHandler(this.btConverFileOutput2_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tbConverFileInputPath2
            // 
            resources.ApplyResources(this.tbConverFileInputPath2, "tbConverFileInputPath2");
            this.tbConverFileInputPath2.Name = "tbConverFileInputPath2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btConverFileInput2
            // 
            resources.ApplyResources(this.btConverFileInput2, "btConverFileInput2");
            this.btConverFileInput2.Name = "btConverFileInput2";
            this.btConverFileInput2.UseVisualStyleBackColor = true;
            this.btConverFileInput2.Click += new System.EventHandler(this.btConverFileInput2_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label7.Name = "label7";
            // 
            // cbLanguage
            // 
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Items.AddRange(new object[] {
            resources.GetString("cbLanguage.Items"),
            resources.GetString("cbLanguage.Items1"),
            resources.GetString("cbLanguage.Items2"),
            resources.GetString("cbLanguage.Items3"),
            resources.GetString("cbLanguage.Items4"),
            resources.GetString("cbLanguage.Items5")});
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion

		#region Forms
		/// <summary>
		/// Restores the previous session. The settings file is read in the fixed order
		/// frmMain_FormClosing writes: Document's own block, source form code, target form code,
		/// the two angle list positions, three source texts, three target texts and the datum name.
		/// A missing file leaves the designer defaults and skips the language setup at the end.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
            // Removing index 2 twice drops tabPage3 and then tabPage4, because after the first
            // removal the fourth page moves to index 2; only the point and file tabs remain.
            tabControl1.TabPages.RemoveAt(2);
			tabControl1.TabPages.RemoveAt(2);
			// Set before any control changes so the change handlers fired below know a load is in
			// progress.
			Formloading = true;

			// The target angle-format list starts hidden; UpdateLocal shows it only in
			// latitude/longitude mode.
			cbAngleType2.Visible = false;
			int angletype1 = 0; int angletype2 = 0;

			//读取坐标设置
            string appDir=AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(Path.Combine(appDir, "CoordSettings.txt")))
            {
                Formloading = false;
                return;
            }
            // The reader is closed in finally even when a line fails to parse; values applied
            // before the failing line stay in the controls.
            StreamReader sr = new StreamReader(Path.Combine(appDir, "CoordSettings.txt"));
            try
            {
                Document.Instance.Read(sr);

                // int.Parse throws on a non-numeric line and on the null ReadLine returns at end
                // of file; the catch below turns either into a message box.
                int sType = int.Parse(sr.ReadLine());
                int rType = int.Parse(sr.ReadLine());
                angletype1 = int.Parse(sr.ReadLine());
                angletype2 = int.Parse(sr.ReadLine());
                // Setting SelectedIndex fires the angle-list handlers, which set the shared format
                // codes and redraw the boxes; an index outside the list throws and ends the
                // restore.
                cbAngleType1.SelectedIndex = angletype1;
                cbAngleType2.SelectedIndex = angletype2;
                // Form codes: 1 is Cartesian, 2 is latitude/longitude, any other value is grid.
                // Checking a radio button fires its redraw handler, which fills the boxes from the
                // still-zero coordinate fields.
                if (sType == 1) rbXYZ1.Checked = true;
                else if (sType == 2) rbBLH1.Checked = true;
                else rbxyh1.Checked = true;

                if (rType == 1) rbXYZ2.Checked = true;
                else if (rType == 2) rbBLH2.Checked = true;
                else rbxyh2.Checked = true;
                // The saved texts are written after the mode and format switches so that the
                // redraws above do not overwrite them.
                tbV11.Text = sr.ReadLine();
                tbV12.Text = sr.ReadLine();
                tbV13.Text = sr.ReadLine();

                tbV21.Text = sr.ReadLine();
                tbV22.Text = sr.ReadLine();
                tbV23.Text = sr.ReadLine();
                Document.Instance.DatumName = sr.ReadLine();

                // The .dam file is looked up in GeoPath by the saved name; when it is absent, the
                // project datum loaded by the constructor stays in use.
                if (File.Exists(Path.Combine(GeoPath, Document.Instance.DatumName + ".dam")))
                {

                    bool ok = true;
                    Document.Instance.myDatumPar = DatumReader.ReadDatumPar(Path.Combine(GeoPath, Document.Instance.DatumName + ".dam"), ref ok, GeoPath);
                    // A failed read falls back to a default datum and clears the name, so the name
                    // saved at closing is not one that failed to load.
                    if (!ok)
                    {
                        Document.Instance.myDatumPar = new QUADATIADatumPar();
                        MessageBox.Show(Document.Instance.DatumName + CoordTool.Properties.Resources.strFailedtoRead);
                        Document.Instance.DatumName = "";
                    }
                }

                
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                sr.Close();
            }

            // Selecting the saved language while Formloading is true suppresses the restart
            // prompt; language code 3 also hides the projection menu item.
            cbLanguage.SelectedIndex = Document.lang;
            if (Document.lang == 3)
            {
                btProjection.Visible = false;
            }

			Formloading = false;
		}

		/// <summary>
		/// Opens the shared datum dialog with the current paths, ellipsoid table and datum; the
		/// dialog gets the document's datum object as datumPar and a clone as tempdatumPar. Only on
		/// OK is its datumPar cloned back into the document, giving the document its own object,
		/// and IsParaset turns true only here, which unlocks the point conversions.
		/// </summary>
		private void btCoordPara_Click(object sender, System.EventArgs e)
		{
			frmCoord.Instance.ctlCoord.ProjPath = ProjectPath;
			frmCoord.Instance.ctlCoord.SysPath = SysPath;
			frmCoord.Instance.ctlCoord.GeoPath = GeoPath;
            frmCoord.Instance.ctlCoord.DatumName = Document.Instance.DatumName;
            frmCoord.Instance.ctlCoord.tempPar = Document.Instance.myTempPar;
            frmCoord.Instance.ctlCoord.datumPar = Document.Instance.myDatumPar;
			frmCoord.Instance.ctlCoord.tempdatumPar =(QUADATIADatumPar)Document.Instance.myDatumPar.Clone();
			frmCoord.Instance.ctlCoord.InitControl();
			frmCoord.Instance.ctlCoord.ShowDatum();
			if (DialogResult.OK == frmCoord.Instance.ShowDialog())
			{
				//坐标变换参数
                Document.Instance.myDatumPar = (QUADATIADatumPar)frmCoord.Instance.ctlCoord.datumPar.Clone();
                Document.Instance.DatumName = frmCoord.Instance.ctlCoord.DatumName;
				this.Text = Document.Instance.DatumName;
			
				IsParaset = true;
			}
		}
		/// <summary>
		/// Converts the entered source point to the target datum. GetBLHValue first brings any
		/// source form to latitude, longitude and height; BLHtoxyh gives grid and geodetic target
		/// values, and the geodetic and Cartesian target values are then recomputed from the grid
		/// values on the local ellipsoid so all three target forms agree before UpdateLocal shows
		/// the selected one.
		/// </summary>
		private void btBLH2xyh_Click(object sender, System.EventArgs e)
		{
			if (!IsParaset)
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strPleaseSetPara);
				return;
			}
			try
			{
				// Any exception while reading the source values counts as invalid input and stops
				// before the target fields change.
				GetBLHValue();
			}
			catch(Exception)
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strInvalidInput);
				return;
			}
			//转换
			double dB1 = 0, dL1 = 0, dH1 = 0;
			// Rounding to 12 decimals of a radian keeps the angle to about 6e-6 m on a radius of
			// 6.4e6 m; the height is kept to 0.1 mm.
			dB1=Math.Round(B1, 12);
			dL1 = Math.Round(L1, 12);
            dH1 = Math.Round(H1, 4);
			Coord.BLHtoxyh(Document.Instance.myDatumPar, Document.Instance.myTempPar, dB1, dL1, dH1, ref x2, ref y2, ref h2, ref B2, ref L2, ref H2);
			// H2 is overwritten with the grid height h2; xtoB below then recomputes B2, L2 and H2
			// from x2, y2Plain and h2.
			H2 = h2;
            // xtoB takes the easting without the zone number that BLHtoxyh adds (PPs.bAdd on a 3 or
            // 6 degree Gauss datum); y2 keeps it for the xyh display.
            double y2Plain = y2;
            Coord.DeleteReelNumber((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.PPs, ref y2Plain);
            // Datums of version 17 or later carry their own local ellipsoid values LEAxis and
            // LEOblate; older ones look them up in the ellipsoid table by LocalEllips. The same
            // split recurs in every conversion below, with SEAxis, SEOblate and SouceEllips for
            // the source ellipsoid.
            if (Document.Instance.myDatumPar.nVersion >= 17)
            {
                Coord.xtoB((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, Document.Instance.myDatumPar.PPs, x2, y2Plain, h2,
                    ref B2, ref L2, ref H2,
                    Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
            }
            else
            {
                Coord.xtoB((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F, Document.Instance.myDatumPar.PPs, x2, y2Plain, h2,
                    ref B2, ref L2, ref H2,
                    Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
            }
            // Cartesian X2, Y2, Z2 come from the recomputed geodetic values on the same local
            // ellipsoid.
            if (Document.Instance.myDatumPar.nVersion >= 17)
            {
                Coord.BtoX(Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, B2, L2, H2, ref X2, ref Y2, ref Z2);//
            }
            else
            {
                Coord.BtoX(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F, B2, L2, H2, ref X2, ref Y2, ref Z2);//
            }
			UpdateLocal();
			return;
		}

		/// <summary>
		/// Converts the entered target point back to the source datum. GetxyhValue reduces any
		/// target form to grid x2, y2 and h2; xyhtoBLH returns source latitude, longitude and
		/// height, from which the Cartesian and grid source forms are derived on the source
		/// ellipsoid.
		/// </summary>
		private void xyh2BLH_Click(object sender, System.EventArgs e)
		{
			if (!IsParaset)
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strPleaseSetPara);
				return;
			}
			try
			{
				// A failure here leaves the source fields untouched, though GetxyhValue may
				// already have set some target fields.
				GetxyhValue();
			}
			catch(Exception)
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strInvalidInput);
				return;
			}
			//转换
			double B, L, H;
			B = 0; L = 0; H = 0;
			// xyhtoBLH expects y2 with the zone number, which GetxyhValue adds for the Cartesian
			// and latitude/longitude forms.
			Coord.xyhtoBLH(Document.Instance.myDatumPar, Document.Instance.myTempPar, x2, y2, h2, ref B, ref L, ref H);
            // Angles are rounded to 11 decimals here against 12 in the forward direction; the
            // height to 4 decimals, 0.1 mm.
            B1 = Math.Round(B, 11); L1 = Math.Round(L, 11); H1 = Math.Round(H, 4);
            if (Document.Instance.myDatumPar.nVersion >= 17)
            {
                Coord.BtoX(Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, B1, L1, H1, ref X1, ref Y1, ref Z1);//
            }
            else
            {
                Coord.BtoX(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, B1, L1, H1, ref X1, ref Y1, ref Z1);//
            }
            // land receives the height Btox returns through its ref parameter and is not
            // displayed.
            double land = 0;
            if (Document.Instance.myDatumPar.nVersion >= 17)
            {
                Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, Document.Instance.myDatumPar.PPs, B1, L1,ref land, ref x1, ref y1,
                    Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
            }
            else
            {
                Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, Document.Instance.myDatumPar.PPs, B1, L1,ref land, ref x1, ref y1,
                    Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
            }
			// The source grid height is shown as the geodetic height H1.
			h1 = H1;
			UpdateSource();//刷新显示
			return;
		}
		
		/// <summary>
		/// 读取源坐标界面数据
		/// </summary>
		public void GetBLHValue()
		{
			// The checked source radio button picks the branch; every branch ends with B1, L1, H1
			// and X1, Y1, Z1 filled, and only the grid branch also stores x1, y1, h1. double.Parse
			// throws on empty or malformed text, which the calling button turns into an
			// invalid-input message.
			if (rbXYZ1.Checked)
			{
				X1 = double.Parse(tbV11.Text);
				Y1 = double.Parse(tbV12.Text);
				Z1 = double.Parse(tbV13.Text);
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.XtoB(Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, X1, Y1, Z1, ref B1, ref L1, ref H1);
                }
                else
                {
                    Coord.XtoB(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, X1, Y1, Z1, ref B1, ref L1, ref H1);
                }
			}
			else if (rbBLH1.Checked)
			{
				// GetRadian reads the text in the format code chosen through cbAngleType1 and
				// returns radians.
				B1 = Coord.GetRadian(Document.DMSstrIndex1, tbV11.Text, true);
				L1 = Coord.GetRadian(Document.DMSstrIndex1, tbV12.Text, true);
				H1 = double.Parse(tbV13.Text);
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.BtoX(Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, B1, L1, H1, ref X1, ref Y1, ref Z1);
                }
                else
                {
                    Coord.BtoX(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, B1, L1, H1, ref X1, ref Y1, ref Z1);
                }
			}
			else
            {
                double B = 0, L = 0, H = 0;
				// The grid branch reads northing, easting and height as typed and solves latitude
				// and longitude on the source ellipsoid with the projection parameters PPs.
				x1 = double.Parse(tbV11.Text);
				y1 = double.Parse(tbV12.Text);
				h1 = double.Parse(tbV13.Text);
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.xtoB((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, Document.Instance.myDatumPar.PPs, x1, y1, h1,
                        ref B, ref L, ref H,
                        Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                }
                else
                {
                    Coord.xtoB((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, Document.Instance.myDatumPar.PPs, x1, y1, h1,
                        ref B, ref L, ref H,
                        Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                }

                // H1 is rounded and then replaced by the typed h1, so the grid height is used as
                // the geodetic height when forming X1, Y1, Z1.
                B1 = Math.Round(B, 12); L1 = Math.Round(L, 12); H1 = Math.Round(H, 4);
				H1 = h1;
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.BtoX(Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, B1, L1, H1, ref X1, ref Y1, ref Z1);
                }
                else
                {
                    Coord.BtoX(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, B1, L1, H1, ref X1, ref Y1, ref Z1);
                }
            }
		}
		/// <summary>
		/// 读取目标坐标界面数据
		/// </summary>
		public void GetxyhValue()
		{
			// Mirror of GetBLHValue for the target side on the local ellipsoid. The Cartesian and
			// latitude/longitude branches both end in grid x2, y2, h2 because xyh2BLH_Click
			// converts from the grid form.
			if (rbXYZ2.Checked)
			{
				X2 = double.Parse(tbV21.Text);
				Y2 = double.Parse(tbV22.Text);
				Z2 = double.Parse(tbV23.Text);
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.XtoB(Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, X2, Y2, Z2, ref B2, ref L2, ref H2);
                }
                else
                {
                    Coord.XtoB(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F, X2, Y2, Z2, ref B2, ref L2, ref H2);
                }
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, Document.Instance.myDatumPar.PPs, B2, L2, ref H2,
                        ref x2, ref y2,
                        Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                }
                else
                {
                    Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F, Document.Instance.myDatumPar.PPs, B2, L2, ref H2,
                        ref x2, ref y2,
                        Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                }
                // xyhtoBLH takes y with the zone number, as BLHtoxyh gives it.
                Coord.AddReelNumber((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.PPs, ref y2);
				// The grid height becomes the height Btox left in H2 through its ref argument.
				h2 = H2;
			}
			else if (rbBLH2.Checked)
			{
				// The format code comes from cbAngleType2 through Document.DMSstrIndex2.
				B2 = Coord.GetRadian(Document.DMSstrIndex2, tbV21.Text, true);
				L2 = Coord.GetRadian(Document.DMSstrIndex2, tbV22.Text, true);
				H2 = double.Parse(tbV23.Text);
                if (Document.Instance.myDatumPar.nVersion >= 17)
                {
                    Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, Document.Instance.myDatumPar.PPs, B2, L2, ref H2,
                        ref x2, ref y2,
                        Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                }
                else
                {
                    Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F, Document.Instance.myDatumPar.PPs, B2, L2, ref H2,
                        ref x2, ref y2,
                        Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                }
                // xyhtoBLH takes y with the zone number, as BLHtoxyh gives it.
                Coord.AddReelNumber((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.PPs, ref y2);
				h2 = H2;
			}
			else
			{
				// Typed grid values are used as they are, so the easting must include the zone
				// number the way UpdateLocal displays it.
				x2 = double.Parse(tbV21.Text);
				y2 = double.Parse(tbV22.Text);
				h2 = double.Parse(tbV23.Text);
			}
		}
		/// <summary>
		/// 刷新坐标的显示
		/// </summary>
		public void UpdateLocal()
		{
			// Both first boxes fall back to a 4-decimal mask; only the latitude/longitude branch
			// switches them to angle masks afterwards.
			tbV21.InputType=QUADATIA.CoordSetCE.InputType.Double4;
			tbV22.InputType=QUADATIA.CoordSetCE.InputType.Double4;
			if (rbXYZ2.Checked)
			{   

				tbV21.Text=X2.ToString("f4");  
				tbV22.Text=Y2.ToString("f4");	 
				tbV23.Text=Z2.ToString("f4");	 
				lb21.Text="X:";
				lb22.Text="Y:";
				lb23.Text="Z:";
				cbAngleType2.Visible=false;
			}
			else if (rbBLH2.Checked)
			{
				// Format code 3 is the degree-minute-second form. Latitude gets the DDMMSS mask
				// and longitude the DDDMMSS mask; every other code uses a 10-decimal number.
				if (Document.DMSstrIndex2 == 3)//度分秒
				{
					tbV21.InputType=QUADATIA.CoordSetCE.InputType.Angle_DDMMSS;
					tbV22.InputType=QUADATIA.CoordSetCE.InputType.Angle_DDDMMSS;
				}
				else
				{
					tbV21.InputType=QUADATIA.CoordSetCE.InputType.Double10;
					tbV22.InputType=QUADATIA.CoordSetCE.InputType.Double10;
				}
				tbV21.Text=Coord.RadianStrOut(Document.DMSstrIndex2,B2,true);
				tbV22.Text=Coord.RadianStrOut(Document.DMSstrIndex2,(L2),false);
				tbV23.Text=H2.ToString("f4");
				
				lb21.Text="B:";
				lb22.Text="L:";
				lb23.Text="H:";
				cbAngleType2.Visible=true;
			}
			else
			{
				tbV21.Text=x2.ToString("f4");
				tbV22.Text=y2.ToString("f4");
				// h2 is rounded to 4 decimals before formatting, so the shown height matches the
				// 0.1 mm precision of the other values.
				tbV23.Text=Math.Round(h2,4).ToString("0.0000");

				lb21.Text="N:";
				lb22.Text="E:";
				lb23.Text="U:";
				cbAngleType2.Visible=false;
			}
		}
		/// <summary>
		/// 刷新坐标的显示
		/// </summary>
		public void UpdateSource()
		{
			// Same layout as UpdateLocal for the source boxes and the x1..Z1 fields; cbAngleType1
			// is visible only in latitude/longitude mode.
			tbV11.InputType=QUADATIA.CoordSetCE.InputType.Double4;
			tbV12.InputType=QUADATIA.CoordSetCE.InputType.Double4;
			if (rbXYZ1.Checked)
			{   

				tbV11.Text=X1.ToString("f4");  
				tbV12.Text=Y1.ToString("f4");	 
				tbV13.Text=Z1.ToString("f4");	 
				lb11.Text="X:";
				lb12.Text="Y:";
				lb13.Text="Z:";
				cbAngleType1.Visible=false;
			}
			else if (rbBLH1.Checked)
			{
				// The text comes from the radian values B1 and L1, so switching the format changes
				// only the display, never the stored angle.
				if (Document.DMSstrIndex1 == 3)//度分秒
				{
					tbV11.InputType=QUADATIA.CoordSetCE.InputType.Angle_DDMMSS;
					tbV12.InputType=QUADATIA.CoordSetCE.InputType.Angle_DDDMMSS;
				}
                else
				{
					tbV11.InputType=QUADATIA.CoordSetCE.InputType.Double10;
					tbV12.InputType=QUADATIA.CoordSetCE.InputType.Double10;
				}
				tbV11.Text=Coord.RadianStrOut(Document.DMSstrIndex1,B1,true);
				tbV12.Text=Coord.RadianStrOut(Document.DMSstrIndex1,(L1),false);
				tbV13.Text=H1.ToString("f4");
				
				lb11.Text="B:";
				lb12.Text="L:";
				lb13.Text="H:";
				cbAngleType1.Visible=true;
			}
			else
			{
				tbV11.Text=x1.ToString("f4");
				tbV12.Text=y1.ToString("f4");
				tbV13.Text=h1.ToString("f4");

				lb11.Text="N:";
				lb12.Text="E:";
				lb13.Text="U:";
				cbAngleType1.Visible=false;
			}
		}

		/// <summary>
		/// Each source radio button redraws the boxes from the stored fields, so values typed but
		/// not yet converted are replaced by those fields.
		/// </summary>
		private void rbXYZ1_CheckedChanged(object sender, System.EventArgs e)
		{
            UpdateSource();
		}

		private void rbBLH1_CheckedChanged(object sender, System.EventArgs e)
		{
            UpdateSource();
		}

		private void rbxyh1_CheckedChanged(object sender, System.EventArgs e)
		{
            UpdateSource();
		}

		/// <summary>
		/// Target radio buttons redraw the same way from the x2..Z2 fields.
		/// </summary>
		private void rbXYZ2_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateLocal();
		}

		private void rbBLH2_CheckedChanged(object sender, System.EventArgs e)
		{
            UpdateLocal();
		}

		private void rbxyh2_CheckedChanged(object sender, System.EventArgs e)
		{
            UpdateLocal();
		}

		/// <summary>
		/// Maps the list position to the format code shared through Document.DMSstrIndex1: 0→3,
		/// 1→4, 2→5, 3→7, 4→1, 5→8. Any other index, such as -1 with no selection, keeps the
		/// previous code. The list order must stay in step with this mapping and with the six
		/// resource strings added in InitializeComponent.
		/// </summary>
		private void cbAngleType1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(cbAngleType1.SelectedIndex)
			{
				case 0:
					Document.DMSstrIndex1=3;
					break;
				case 1:
					Document.DMSstrIndex1=4;
					break;
				case 2:
					Document.DMSstrIndex1=5;
					break;
				case 3:
					Document.DMSstrIndex1=7;
					break;
				case 4:
					Document.DMSstrIndex1=1;
					break;
                case 5:
                    Document.DMSstrIndex1 = 8;
                    break;
				default:
					break;
			}
			UpdateSource();
		}

		/// <summary>
		/// Same mapping for the target list into Document.DMSstrIndex2, then a target redraw;
		/// position 0 gives code 3, which UpdateLocal shows with the DDMMSS and DDDMMSS masks.
		/// </summary>
		private void cbAngleType2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(cbAngleType2.SelectedIndex)
			{
				case 0:
					Document.DMSstrIndex2=3;
					break;
				case 1:
					Document.DMSstrIndex2=4;
					break;
				case 2:
					Document.DMSstrIndex2=5;
					break;
				case 3:
					Document.DMSstrIndex2=7;
					break;
				case 4:
					Document.DMSstrIndex2=1;
					break;
                case 5:
                    Document.DMSstrIndex2 = 8;
                    break;
				default:
					break;
			}
            UpdateLocal();
		}

		/// <summary>
		/// Opens the output file of a file conversion. When it can't be opened, the input is closed,
		/// the reason is shown and null is returned.
		/// </summary>
		private StreamWriter OpenOutput(string path, StreamReader input)
		{
			try
			{
				return new StreamWriter(path);
			}
			catch (Exception ex)
			{
				// The caller returns at once on null, so the input reader is closed here to
				// release the file.
				input.Close();
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Converts a text file of name,latitude,longitude,height lines into name,x,y,h in the
		/// target grid, reading the angles in format code 3. Each line is written and flushed as
		/// soon as it is converted, so when a line fails the output keeps every point before it.
		/// </summary>
		private void btConvertFile_Click(object sender, System.EventArgs e)
		{
			if (!File.Exists(tbConverFileInputPath.Text))
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFileNotExist);
				return;
			}
			string sLine;
			string[] sArray;
			// Encoding.Default reads the input in the system's default code page.
			StreamReader sr1 = new StreamReader(tbConverFileInputPath.Text, System.Text.Encoding.Default);
			StreamWriter sw = OpenOutput(tbConverFileOutputPath.Text, sr1);
			if (sw == null) return;
			int i = 0;
			try
			{
				string name;
				double B,L,H,x,y,h;
				string sLine_add;
				// i counts lines read, including a line that then fails to parse; the count is
				// shown only after the whole file succeeds.
				while (!sr1.EndOfStream)
				{
					sLine = sr1.ReadLine();
					sLine.Trim();
                    // Fields are split on commas only; a blank line or one with fewer than four
                    // fields throws and ends the run with the format message.
                    sArray = sLine.Split(new Char[] { ',' });//sscanf
					i++;
					name = sArray[0];
                    B = Coord.GetRadian(3, sArray[1], true);
                    L = Coord.GetRadian(3, sArray[2],false);
					H = Convert.ToDouble(sArray[3]);
					x=0;y=0;h=0;
					// This overload returns only the grid values; y is as BLHtoxyh gives it, with
					// the zone number where the datum adds one.
					Coord.BLHtoxyh(Document.Instance.myDatumPar,Document.Instance.myTempPar,B,L,H,ref x,ref y, ref h);
					sLine_add = "";
                    sLine_add = name + "," + x.ToString("f4") + "," + y.ToString("f4") + "," + h.ToString("f4");
					sw.WriteLine(sLine_add);
                    sw.Flush();
				}
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFinishedPointCount + i.ToString());
			}
			catch (Exception)
			{
                // Any exception, including one from parsing, lands here; the finally block still
                // closes both files.
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strIncorrectformat, CoordTool.Properties.Resources.strNotice);
			}
			finally
			{
				sr1.Close();
				sw.Close();
			}
		}

		/// <summary>
		/// Reverse of btConvertFile_Click on the same two paths: name,x,y,h lines become name,B,L,H
		/// with the angles written in format code 3 and the height to 4 decimals. Lines are not
		/// flushed one by one; the writer flushes when finally closes it.
		/// </summary>
		private void btConvertFile2_Click(object sender, System.EventArgs e)
		{
			if (!File.Exists(tbConverFileInputPath.Text))
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFileNotExist);
				return;
			}
			StreamReader sr1 = new StreamReader(tbConverFileInputPath.Text, System.Text.Encoding.Default);
			StreamWriter sw = OpenOutput(tbConverFileOutputPath.Text, sr1);
			if (sw == null) return;
			try
			{
				string sLine;
				string[] sArray;
				// The point counter lives inside try, so a failed run reports only the format
				// message.
				int i = 0;
				while (!sr1.EndOfStream)
				{
					sLine = sr1.ReadLine();
					sLine.Trim();
                    sArray = sLine.Split(new Char[] { ',' });
					i++;
					string name;
					double x,y,h,B,L,H;
					string sline_add;
					name = sArray[0];
					x = Convert.ToDouble(sArray[1]);
					y = Convert.ToDouble(sArray[2]);
					h = Convert.ToDouble(sArray[3]);
					B=0;L=0;H=0;
					// y is passed as read, so the file's eastings must carry the zone number that
					// xyhtoBLH expects.
					Coord.xyhtoBLH(Document.Instance.myDatumPar,Document.Instance.myTempPar,x,y,h,ref B,ref L, ref H);
					sline_add = "";
                    sline_add = name + "," + Coord.RadianStrOut(3, B, true) + "," + Coord.RadianStrOut(3, L, false) + "," + H.ToString("f4");
					sw.WriteLine(sline_add);
				}
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFinishedPointCount + i.ToString());
			}
			catch
			{
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strIncorrectformat, CoordTool.Properties.Resources.strNotice);
			}
			finally
			{
				sr1.Close();
				sw.Close();
			}
		}

		/// <summary>
		/// Opens the seven-parameter calculation window, first running the datum dialog when no
		/// datum has been confirmed. The second IsParaset check covers a cancelled dialog, which
		/// leaves the flag false and the window unopened.
		/// </summary>
		private void btCal7_Click(object sender, System.EventArgs e)
		{
			if (!IsParaset)
			{
				btCoordPara_Click(sender,e);
			}
			if(IsParaset)frmCalc7.Instance.Show();
		}

		/// <summary>
		/// Lets the user pick the input file and proposes an output path beside it: C:\pts\a.txt
		/// gives C:\pts\a.txt_output.txt.
		/// </summary>
		private void btConverFileInput_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog of = new OpenFileDialog();
			of.Filter="Text File(*.txt)|*.txt|All(*.*)|*.*";
			if (DialogResult.OK == of.ShowDialog())
			{
				if (of.FileName != "")
				{
					tbConverFileInputPath.Text = of.FileName;
                    tbConverFileOutputPath.Text = Path.Combine(Path.GetDirectoryName(of.FileName), Path.GetFileName(of.FileName)+"_output.txt");
				}
			}
		}

		/// <summary>
		/// Replaces only the output path; the input path stays as chosen.
		/// </summary>
		private void btConverFileOutput_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Text File(*.txt)|*.txt|All(*.*)|*.*";
			if (DialogResult.OK == sf.ShowDialog())
			{
				if (sf.FileName != "")
				{
					tbConverFileOutputPath.Text = sf.FileName;
				}
			}
		}
		/// <summary>
		/// Saves the session for Form1_Load in exactly the order it reads back: Document's block,
		/// form codes 1, 2 or 3 for source and target, the two list positions, the six box texts
		/// and the datum name. A failure only shows a message; the window still closes.
		/// </summary>
		private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
                string appDir = AppDomain.CurrentDomain.BaseDirectory;
                StreamWriter sw = new StreamWriter(Path.Combine(appDir, "CoordSettings.txt"));
                Document.Instance.Save(sw);

                if (rbXYZ1.Checked) sw.WriteLine("1");
                else if (rbBLH1.Checked) sw.WriteLine("2");
                else sw.WriteLine("3");

                if (rbXYZ2.Checked) sw.WriteLine("1");
                else if (rbBLH2.Checked) sw.WriteLine("2");
                else sw.WriteLine("3");
                sw.WriteLine(cbAngleType1.SelectedIndex.ToString());
                sw.WriteLine(cbAngleType2.SelectedIndex.ToString());

                sw.WriteLine(tbV11.Text);
                sw.WriteLine(tbV12.Text);
                sw.WriteLine(tbV13.Text);

                sw.WriteLine(tbV21.Text);
                sw.WriteLine(tbV22.Text);
                sw.WriteLine(tbV23.Text);
                
                // Written last because Form1_Load reads it last; moving it would misalign every
                // saved file.
                sw.WriteLine(Document.Instance.DatumName);

                sw.Close();
			}
			catch(Exception ex)
			{
                System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		#endregion Forms

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Converts NMEA 0183 GGA sentences from the chosen input file; only lines containing
        /// $GPGGA are split and counted. By the GGA layout, field 1 (UTC time) becomes the point
        /// name, fields 2 and 4 the latitude and longitude read with format code 6, field 9 the
        /// antenna altitude, and fields 6 and 7 (fix quality and satellite count) are copied to the
        /// end of each output line.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!File.Exists(tbConverFileInputPath.Text))
            {
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFileNotExist);
                return;
            }
            string sLine;
            string[] sArray;
            StreamReader sr1 = new StreamReader(tbConverFileInputPath.Text, System.Text.Encoding.Default);
            StreamWriter sw = OpenOutput(tbConverFileOutputPath.Text, sr1);
            if (sw == null) return;
            int i = 0;
            try
            {
                string name;
                double B, L, H, x, y, h;
                string sLine_add;
                while (!sr1.EndOfStream)
                {
                    sLine = sr1.ReadLine();
                    if (sLine.Contains("$GPGGA"))
                    {
                        sLine.Trim();
                        sArray = sLine.Split(new Char[] { ',' });//sscanf
                        i++;
                        name = sArray[1];
                        B = Coord.GetRadian(6, sArray[2], true);
                        L = Coord.GetRadian(6, sArray[4], false);
                        H = Convert.ToDouble(sArray[9]);
                        x = 0; y = 0; h = 0;
                        Coord.BLHtoxyh(Document.Instance.myDatumPar, Document.Instance.myTempPar, B, L, H, ref x, ref y, ref h);
                        sLine_add = "";
                        // B and L are written as raw radians with default formatting, unlike the
                        // 4-decimal grid values that follow.
                        sLine_add = name + "," + B.ToString() + "," + L.ToString() + "," + H.ToString() + "," + x.ToString("f4") + "," + y.ToString("f4") + "," + h.ToString("f4") + "," + sArray[6] + "," + sArray[7];
                        sw.WriteLine(sLine_add);
                        sw.Flush();
                    }
                    
                }
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFinishedPointCount + i.ToString());
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strIncorrectformat, CoordTool.Properties.Resources.strNotice);
            }
            finally
            {
                sr1.Close();
                sw.Close();
            }
        
        }

        /// <summary>
        /// Builds a random transform Par0 and a second one Par2 with shifts and scale only, then
        /// solves for Par1 so that applying Par1 and then Par2 equals Par0, and shows all three.
        /// Reading each transform as X' = DX + A·X, the pair gives DX2 + A2·DX1 + A2·A1·X, so A1 =
        /// inverse(A2)·A0 and DX1 = inverse(A2)·(DX0 − DX2).
        /// </summary>
        private void btMakeRand7Para_Click(object sender, EventArgs e)
        {
            // Seeding with TickCount gives a new set on each click.
            System.Random r = new Random(Environment.TickCount);
            // Formatting with f3 and parsing back rounds each value to 3 decimals; the shifts fall
            // in [-500, 500).
            Par0.DX = double.Parse((1000 * r.NextDouble() - 500).ToString("f3"));
            Par0.DY = double.Parse((1000 * r.NextDouble() - 500).ToString("f3"));
            Par0.DZ = double.Parse((1000 * r.NextDouble() - 500).ToString("f3"));
            // These three values fall in [-50, 950) and K below in [-50, 50).
            Par0.sWX = double.Parse((1000 * r.NextDouble() -50).ToString("f3"));
            Par0.sWY = double.Parse((1000 * r.NextDouble() - 50).ToString("f3"));
            Par0.sWZ = double.Parse((1000 * r.NextDouble() - 50).ToString("f3"));
            Par0.K = double.Parse((100 * r.NextDouble() - 50).ToString("f3"));
            tbA.Text = Par0.GetString2();
            // Par2 gets whole-number shifts, zero sWX..sWZ and a scale rounded to 1 decimal.
            Par2.DX = double.Parse((1000 * r.NextDouble() - 500).ToString("f0"));
            Par2.DY = double.Parse((1000 * r.NextDouble() - 500).ToString("f0"));
            Par2.DZ = double.Parse((1000 * r.NextDouble() - 500).ToString("f0"));
            Par2.sWX = 0;
            Par2.sWY = 0;
            Par2.sWZ = 0;
            Par2.K = double.Parse((100 * r.NextDouble() - 50).ToString("f1"));
            tbA2.Text = Par2.GetString2();

            //计算
            Matrix M0 = GetA(Par0);
            Matrix M2 = GetA(Par2);
            // GetA reads WX, WY, WZ and K, so M0 and M2 are built from those fields of Par0 and
            // Par2.
            Matrix M1=M2.InvertGaussJordan() * M0;

            Matrix DX0 = GetDX(Par0);
            Matrix DX2 = GetDX(Par2);
            Matrix DX1 = M2.InvertGaussJordan() * (DX0 - DX2);


            Par1.DX = DX1[0, 0];
            Par1.DY = DX1[1, 0];
            Par1.DZ = DX1[2, 0];
            // The rotations come from the antisymmetric part of M1 in GetA's layout: M[1,2] holds
            // +WX and M[2,1] holds −WX, so (M[1,2] − M[2,1]) / 2 returns WX; WY and WZ use the
            // signs of their own cells.
            Par1.WX = (M1[1, 2] - M1[2, 1]) / 2;
            Par1.WY = -(M1[0, 2] - M1[2, 0]) / 2;
            Par1.WZ = -(M1[1, 0] - M1[0, 1]) / 2;
            // K is the mean diagonal minus 1, scaled to parts per million on the next line: a mean
            // of 1.000002 gives 2.
            Par1.K= (M1[0, 0] + M1[1, 1] + M1[2, 2])/3-1;
            Par1.K *= (1.0E+6);
            tbA1.Text = Par1.GetString2();

            //测试
            tbTest_Click(sender, e);

        }
        /// <summary>
        /// Builds the 3×3 matrix of a small-angle seven-parameter transform: the diagonal is the
        /// scale 1 + K·1e-6 (K = 3 gives 1.000003) and the off-diagonal cells hold ±WX, ±WY, ±WZ,
        /// the layout btMakeRand7Para_Click reads back.
        /// </summary>
        public Matrix GetA(QUADATIASevenPar sPar)
        {
            Matrix M = new Matrix(3, 3);
            M[0, 0] = 1 + sPar.K * 1e-6;
            M[0, 1] = sPar.WZ;
            M[0, 2] = -sPar.WY;
            M[1, 0] = -sPar.WZ;
            M[1, 1] = 1 + sPar.K * 1e-6;
            M[1, 2] = sPar.WX;
            M[2, 0] = sPar.WY;
            M[2, 1] = -sPar.WX;
            M[2, 2] =1 + sPar.K * 1e-6;
            return M;
        }

        /// <summary>
        /// Puts DX, DY, DZ into a 3×1 column so it can be combined with the GetA matrices.
        /// </summary>
        public Matrix GetDX(QUADATIASevenPar sPar)
        {
            Matrix M = new Matrix(3, 1);
            M[0, 0] = sPar.DX;
            M[1, 0] = sPar.DY;
            M[2, 0] = sPar.DZ;
            return M;
        }

        private void btMakeUser7Para_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks the composed transform on one fixed Cartesian point: the point goes through Par0
        /// alone and, separately, through Par1 then Par2, and the three coordinate differences are
        /// shown to 5 decimals. Differences near zero mean Par1 and Par2 together reproduce Par0.
        /// </summary>
        private void tbTest_Click(object sender, EventArgs e)
        {
            double X = -2.83015069980726E+06, Y = 4.65146460821399E+06, Z = 3.31076960757431E+06;

            // These locals shadow the form's X1..Z2 fields, so the test leaves the displayed
            // coordinates unchanged.
            double X1 = X;
            double Y1 = Y;
            double Z1 = Z;
            //Par1,Par2相减
            Coord.XtoX_Bursa_Simple__(Par0, ref X1, ref Y1, ref Z1);
            double X2 = X;
            double Y2 = Y;
            double Z2 = Z;
            Coord.XtoX_Bursa_Simple__(Par1, ref X2, ref Y2, ref Z2);
            Coord.XtoX_Bursa_Simple__(Par2, ref X2, ref Y2, ref Z2);
            X = X2 - X1;
            Y = Y2 - Y1;
            Z = Z2 - Z1;
            lberror.Text = "dX="+X.ToString("f5")+" "+" dY="+Y.ToString("f5")+ "  dZ=" + Z.ToString("f5");
        }
        private void tbTest2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 获取格网高程异常
        /// </summary>
        /// <param name="datumPar">基准参数</param>
        /// <param name="B84">WGS84的纬度</param>
        /// <param name="L84">WGS84的经度</param>
        /// <returns></returns>
        public double GetDeltaH(QUADATIADatumPar datumPar, double B84, double L84)
        {
            // Only height model 3 uses a grid; every other model and every failed lookup below
            // returns 0.
            if (datumPar.HeightModel == 3)
            {
                // The name must be non-empty, longer than 4 characters and contain a dot after its
                // first character; geoid.bin passes.
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 4 && datumPar.HGridFile.IndexOf('.') > 0)
                {
                    // The file is looked up first in GeoPath and then in data under the program
                    // folder; if neither has it, FilePath keeps whatever it held before.
                    string appPath = GetAppPath();
                    //修正DataSet文件路径
                    if (File.Exists(Path.Combine(appPath, "GeoPath", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = Path.Combine(appPath, "GeoPath", datumPar.HGridFile);
                    }
                    else if (File.Exists(Path.Combine(appPath, "data", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = Path.Combine(appPath, "data", datumPar.HGridFile);
                    }
                    // The last three characters pick the grid reader case-insensitively: geoid.bin
                    // gives BIN and Model 3, and an unknown extension leaves Model as it was.
                    string extension = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (extension)
                    {
                        case "ZGF":
                            datumPar.pHFixGrid.Model = 1;
                            break;
                        case "GGF":
                            datumPar.pHFixGrid.Model = 2;
                            break;
                        case "BIN":
                            datumPar.pHFixGrid.Model = 3;
                            break;
                        case "GRD":
                            datumPar.pHFixGrid.Model = 4;
                            break;
                        default:
                            break;
                    }
                    // The check uses whatever FilePath now holds, so a path set earlier can still
                    // serve when neither folder has the file.
                    if (File.Exists(datumPar.pHFixGrid.FilePath))
                    {
                        double deltaH = Grid.GridFixHeight(datumPar.pHFixGrid, B84, L84);
                        return deltaH;
                    }

                }
            }

            return 0.0;
        }

        /// <summary>
        /// Returns the folder of the running assembly with a trailing separator. The regex keeps
        /// everything before the last slash or backslash: C:\Tool\CoordTool.exe gives C:\Tool\. A
        /// path with no separator does not match and raises an exception.
        /// </summary>
        public static string GetAppPath()
        {
            string path = "";
            Match match = Regex.Match(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath,
                                      @"^.*(?=[\\/][^\\/]+$)");
            if (!match.Success)
                throw new Exception("Get execute path error.Can not run on this system.");
            else
                path = match.Value + Path.DirectorySeparatorChar;
            return path;
        }

        /// <summary>
        /// Same as btConverFileInput_Click for the second file tab's boxes, proposing the same
        /// _output.txt name.
        /// </summary>
        private void btConverFileInput2_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "Text File(*.txt)|*.txt|All(*.*)|*.*";
            if (DialogResult.OK == of.ShowDialog())
            {
                if (of.FileName != "")
                {
                    tbConverFileInputPath2.Text = of.FileName;
                    tbConverFileOutputPath2.Text = Path.Combine(Path.GetDirectoryName(of.FileName), Path.GetFileName(of.FileName) + "_output.txt");
                }
            }
        }

        private void btConverFileOutput2_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Text File(*.txt)|*.txt|All(*.*)|*.*";
            if (DialogResult.OK == sf.ShowDialog())
            {
                if (sf.FileName != "")
                {
                    tbConverFileOutputPath2.Text = sf.FileName;
                }
            }
        }

        /// <summary>
        /// Converts name,B,L,H lines, angles in format code 3, from the local datum toward the
        /// source datum and writes name, B, L, H, X, Y, Z, x, y, h. The datum's ConvertModel and
        /// PaneModel pick which of two stages run; when neither runs, B, L and H are written as
        /// read and X, Y, Z, x, y and h as zero.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (!File.Exists(tbConverFileInputPath2.Text))
            {
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFileNotExist);
                return;
            }
            string sLine;
            string[] sArray;
            StreamReader sr1 = new StreamReader(tbConverFileInputPath2.Text, System.Text.Encoding.Default);
            StreamWriter sw = OpenOutput(tbConverFileOutputPath2.Text, sr1);
            if (sw == null) return;
            int i = 0;
            try
            {
                string name;
                double B, L, H, x, y, h;
                string sLine_add;
                double X, Y, Z;
                double angle;
                while (!sr1.EndOfStream)
                {
                    sLine = sr1.ReadLine();
                    sLine.Trim();
                    sArray = sLine.Split(new Char[] { ',' });//sscanf
                    i++;
                    name = sArray[0];
                    B = Coord.GetRadian(3, sArray[1], true);
                    L = Coord.GetRadian(3, sArray[2], false);
                    H = Convert.ToDouble(sArray[3]);
                    x = 0; y = 0; h = 0;
                    X = 0; Y = 0; Z = 0;
                    angle = 0;
                    // Conversion models 1, 2 and 5 use a Cartesian datum shift: the point goes to
                    // X, Y, Z on the local ellipsoid, through the inverse shift, and back to B, L,
                    // H and grid x, y on the source ellipsoid.
                    if (Document.Instance.myDatumPar.ConvertModel == 1 || Document.Instance.myDatumPar.ConvertModel == 2 || Document.Instance.myDatumPar.ConvertModel == 5)//转换
                    {
                        #region 七参数转换 
                        //转换到当地椭球坐标系
                        X = 0; Y = 0; Z = 0;
                        if (Document.Instance.myDatumPar.nVersion >= 17)
                        {
                            Coord.BtoX(Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, B, L, H, ref X, ref Y, ref Z);//
                        }
                        else
                        {
                            Coord.BtoX(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A,
                                Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F, B, L, H, ref X, ref Y, ref Z);//
                        }
                        // Model 5 uses the reverse Molodensky-Badekas formula; otherwise the
                        // global Coord.helmertformula switch picks between the two Bursa inverses.
                        if (Document.Instance.myDatumPar.ConvertModel == 5)
                        {
                            Coord.XtoX_MolodenskiBadekas_Reverse(Document.Instance.myDatumPar.SPs, ref X, ref Y, ref Z);
                        }
                        else if (Coord.helmertformula == 0)
                        {
                            Coord.XtoX_Bursa_Simple_False__(Document.Instance.myDatumPar.SPs, ref X, ref Y, ref Z);
                        }
                        else
                        {
                            Coord.X2XBursa_Inverse(Document.Instance.myDatumPar.SPs, ref X, ref Y, ref Z);
                        }
                        //高程转换
                        h = H;
                        //转换回东北天
                        if (Document.Instance.myDatumPar.nVersion >= 17)
                        {
                            // B, L and H are overwritten here, so the PaneModel stage below starts
                            // from the shifted values; h keeps the height read from the file.
                            Coord.XtoB(Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, X, Y, Z, ref B, ref L, ref H);//
                        }
                        else
                        {
                            Coord.XtoB(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, X, Y, Z, ref B, ref L, ref H);//
                        }
                        if (Document.Instance.myDatumPar.nVersion >= 17)
                        {
                            Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, Document.Instance.myDatumPar.PPs, B, L, ref H,
                                ref x, ref y,
                                Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                        }
                        else
                        {
                            Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F,
                                Document.Instance.myDatumPar.PPs, B, L, ref H,
                                ref x, ref y,
                                Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                        }
                        #endregion
                    }
                    // Plane model 1 projects B, L on the local ellipsoid, applies the FPs plane
                    // transform with xtox_false, and solves back for B, L, H and X, Y, Z on the
                    // source ellipsoid; the x, y written out are the transformed grid values.
                    if (Document.Instance.myDatumPar.PaneModel == 1)//转换
                    {
                        #region 比例变换参数转换
                        //转换坐标系，投影变换
                        x = 0; y = 0; h = H;
                        //先转到东北天
                        if (Document.Instance.myDatumPar.nVersion >= 17)
                        {
                            Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.LEAxis, Document.Instance.myDatumPar.LEOblate, Document.Instance.myDatumPar.PPs,
                                B, L, ref H,
                                ref x, ref y,
                                Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                        }
                        else
                        {
                            Coord.Btox((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.LocalEllips].F,
                                Document.Instance.myDatumPar.PPs, B, L, ref H,
                                ref x, ref y,
                                Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                        }
                        //比例变换
                        Coord.xtox_false(Document.Instance.myDatumPar.FPs, ref x, ref y);
                        if (Document.Instance.myDatumPar.nVersion >= 17)
                        {
                            Coord.xtoB((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, Document.Instance.myDatumPar.PPs, x, y, h,
                                ref B, ref L, ref H,
                                Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                        }
                        else
                        {
                            Coord.xtoB((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F,
                                Document.Instance.myDatumPar.PPs, x, y, h,
                                ref B, ref L, ref H,
                                Document.Instance.myDatumPar.PPs.North, Document.Instance.myDatumPar.PPs.Eath);
                        }
                        //转为空间直角坐标系
                        if (Document.Instance.myDatumPar.nVersion >= 17)
                        {
                            Coord.BtoX(Document.Instance.myDatumPar.SEAxis, Document.Instance.myDatumPar.SEOblate, B, L, H, ref X, ref Y, ref Z);//
                        }
                        else
                        {
                            Coord.BtoX(Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].A, Document.Instance.myTempPar.pEllipser[Document.Instance.myDatumPar.SouceEllips].F, B, L, H, ref X, ref Y, ref Z);//
                        }
                        #endregion
                    }
                    // One output line per input line, flushed at once so a later failure keeps the
                    // points already written.
                    sLine_add = "";
                    sLine_add = name + "," + Coord.RadianStrOut(3, B, true) + "," + Coord.RadianStrOut(3, L, false) +
                        "," + H.ToString("f4") + "," + X.ToString("f4") + "," + Y.ToString("f4") + "," + Z.ToString("f4") +
                        "," + x.ToString("f4") + "," + y.ToString("f4") + "," + h.ToString("f4");
                    sw.WriteLine(sLine_add);
                    sw.Flush();
                }
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strFinishedPointCount + i.ToString());
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(CoordTool.Properties.Resources.strIncorrectformat, CoordTool.Properties.Resources.strNotice);
            }
            finally
            {
                sr1.Close();
                sw.Close();
            }
        }
	
        /// <summary>
        /// Stores the language code from the list position, 0 to 5, in Document.lang and, outside
        /// form loading, asks in that language for a restart; nothing here re-applies the interface
        /// texts.
        /// </summary>
        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbLanguage.SelectedIndex == 0)
            {
                Document.lang = 0;
                if(!Formloading) MessageBox.Show("请重新启动本软件!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (cbLanguage.SelectedIndex == 1)
            {
                Document.lang = 1;
                if(!Formloading) MessageBox.Show("Please restart this software .", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (cbLanguage.SelectedIndex == 2)
            {
                Document.lang = 2;
                if(!Formloading) MessageBox.Show("Пожалуйста, перезапустите программу.", "подсказывать", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (cbLanguage.SelectedIndex == 3)
            {
                Document.lang =3;
                if(!Formloading) MessageBox.Show("Por favor, re-iniciar o software.", "incitar", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (cbLanguage.SelectedIndex == 4)
            {
                Document.lang =4;
                if(!Formloading) MessageBox.Show("Bu yazılımı yeniden lütfen.", "dikkat", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (cbLanguage.SelectedIndex == 5)
            {
                Document.lang =5;
                if(!Formloading) MessageBox.Show("Por favor, reinicie el software!", "billete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so leaving through the menu also saves the settings.
            Close();
        }

        private void rbEnglish_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void lb22_Click(object sender, EventArgs e)
        {

        }

        private void btProjection_Click(object sender, EventArgs e)
        {
            // Shows the shared projection window without blocking this one.
            frmProjection.Instance.Show();
        }

    }
}
