using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using QUADATIA.CoordLib;

namespace CoordTool
{
    /// <summary>
    /// Seven-parameter calculation (menu btCal7): common points with source B, L, H (WGS84) and
    /// target x, y, h, typed into the grid or read from a text file "name,B,L,H,x,y,h" with the
    /// angles in DDD:MM:SS.sssss, as the file conversions write them. Calculate fits Bursa
    /// parameters with the current datum's projection and ellipsoids; Apply puts them into the
    /// current datum.
    /// </summary>
    public partial class frmCalc7 : Form
    {
        private static frmCalc7 instance = null;

        /// <summary>
        /// The one window, created again once it has been closed (a modeless form is disposed).
        /// </summary>
        public static frmCalc7 Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new frmCalc7();
                }
                return instance;
            }
        }

        /// <summary>
        /// Parameters of the last successful calculation.
        /// </summary>
        public QUADATIASevenPar SPs = new QUADATIASevenPar();

        public frmCalc7()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the points by those of the file. A line that cannot be read gives a message
        /// with its number and leaves the points unchanged. Blank lines are skipped.
        /// </summary>
        public bool ReadFile(string fileName)
        {
            List<string[]> rows = new List<string[]>();
            int lineNumber = 0;
            try
            {
                using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Default))
                {
                    string sLine;
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        lineNumber++;
                        if (sLine.Trim() == "") continue;
                        string[] sArray = sLine.Split(new char[] { ',' });
                        if (sArray.Length < 7) throw new FormatException();
                        string[] row = new string[7];
                        for (int i = 0; i < 7; i++) row[i] = sArray[i].Trim();
                        GetPoint(row);
                        rows.Add(row);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(CoordTool.Properties.Resources.strIncorrectformat + " (" + lineNumber.ToString() + ")", CoordTool.Properties.Resources.strNotice);
                return false;
            }
            dgvPoints.Rows.Clear();
            foreach (string[] row in rows) dgvPoints.Rows.Add(row);
            return true;
        }

        /// <summary>
        /// One point from the texts name, B, L, H, x, y, h; throws FormatException for a number
        /// that cannot be read.
        /// </summary>
        private static QUADATIACalusSeven GetPoint(string[] row)
        {
            QUADATIACalusSeven pt = new QUADATIACalusSeven();
            pt.B = GetAngle(row[1], true);
            pt.L = GetAngle(row[2], false);
            pt.H = double.Parse(row[3]);
            pt.x = double.Parse(row[4]);
            pt.y = double.Parse(row[5]);
            pt.h = double.Parse(row[6]);
            return pt;
        }

        /// <summary>
        /// An angle DDD:MM:SS.sssss with its hemisphere letter. Coord.GetRadian reads a text it
        /// cannot split as 0, so the three fields are checked first.
        /// </summary>
        private static double GetAngle(string text, bool bLat)
        {
            string[] dms = text.TrimEnd('N', 'S', 'E', 'W', 'n', 's', 'e', 'w').Split(':', '：');
            if (dms.Length != 3) throw new FormatException();
            foreach (string f in dms) double.Parse(f);
            return Coord.GetRadian(3, text, bLat);
        }

        /// <summary>
        /// Fits the parameters to the points of the grid and shows them. Fewer than three
        /// points, or a value that cannot be read, gives a message.
        /// </summary>
        public bool Calculate()
        {
            // Apply stays off until this calculation succeeds.
            tbResult.Text = "";
            btApply.Enabled = false;
            List<QUADATIACalusSeven> pts = new List<QUADATIACalusSeven>();
            foreach (DataGridViewRow r in dgvPoints.Rows)
            {
                if (r.IsNewRow) continue;
                string[] row = new string[7];
                for (int i = 0; i < 7; i++) row[i] = r.Cells[i].Value == null ? "" : r.Cells[i].Value.ToString().Trim();
                try
                {
                    QUADATIACalusSeven pt = GetPoint(row);
                    pt.ID = r.Index + 1;
                    // The target y as the file conversions write it, with the zone number when the datum adds one.
                    Coord.DeleteReelNumber((Coord.ProjectionEnum)Document.Instance.myDatumPar.ProjModel, Document.Instance.myDatumPar.PPs, ref pt.y);
                    pts.Add(pt);
                }
                catch (Exception)
                {
                    MessageBox.Show(CoordTool.Properties.Resources.strInvalidInput + " (" + (r.Index + 1).ToString() + ")", CoordTool.Properties.Resources.strNotice);
                    return false;
                }
            }
            if (pts.Count < 3)
            {
                MessageBox.Show("At least three common points are needed.", CoordTool.Properties.Resources.strNotice);
                return false;
            }
            QUADATIADatumPar dp = Document.Instance.myDatumPar;
            QUADATIASevenPar sp = new QUADATIASevenPar();
            if (!Coord.GetSevenPar(pts.ToArray(), Coord.ConvertEnum.Bursa, (Coord.ProjectionEnum)dp.ProjModel, dp.PPs,
                dp.SEAxis, dp.SEOblate, dp.LEAxis, dp.LEOblate, ref sp))
            {
                MessageBox.Show("The seven parameters could not be calculated.", CoordTool.Properties.Resources.strNotice);
                return false;
            }
            SPs = sp;
            tbResult.Text = sp.GetString2();
            btApply.Enabled = true;
            return true;
        }

        /// <summary>
        /// Puts the calculated parameters into the current datum as a Bursa transformation.
        /// </summary>
        public void Apply()
        {
            QUADATIASevenPar sp = SPs;
            // An encrypted datum keeps its parameters encrypted with its password.
            if (Document.Instance.myDatumPar.IsEncrypted == 1)
            {
                sp.Encrypt(Document.Instance.myDatumPar.EncryptionPWD);
                sp.EncryptionPWD = Document.Instance.myDatumPar.EncryptionPWD;
            }
            Document.Instance.myDatumPar.SPs = sp;
            Document.Instance.myDatumPar.ConvertModel = (int)Coord.ConvertEnum.Bursa;
        }

        private void btOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "Text File(*.txt)|*.txt|All(*.*)|*.*";
            if (DialogResult.OK == of.ShowDialog())
            {
                ReadFile(of.FileName);
            }
        }

        private void btCalculate_Click(object sender, EventArgs e)
        {
            Calculate();
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            Apply();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
