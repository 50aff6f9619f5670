using System;
using System.Windows.Forms;
using QUADATIA.CoordLib;

namespace CoordTool
{
    /// <summary>
    /// Projection window (menu btProjection): converts one point B, L to x, y and back with the
    /// current datum's projection on its local ellipsoid, the angles in the formats of frmMain.
    /// </summary>
    public partial class frmProjection : Form
    {
        private static frmProjection instance = null;

        /// <summary>
        /// The one window, created again once it has been closed (a modeless form is disposed).
        /// </summary>
        public static frmProjection Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new frmProjection();
                }
                return instance;
            }
        }

        // Angle format code of the B and L boxes, as Document.DMSstrIndex1/2 of frmMain.
        private int DMSstrIndex = 3;
        // The list positions of cbAngleType map to these codes, as in frmMain's angle lists.
        private static readonly int[] AngleCodes = new int[] { 3, 4, 5, 7, 1, 8 };
        private double B = 0.0;
        private double L = 0.0;

        public frmProjection()
        {
            InitializeComponent();
            int i = Array.IndexOf(AngleCodes, Document.DMSstrIndex2);
            cbAngleType.SelectedIndex = i >= 0 ? i : 0;
            tbB.Text = "";
            tbL.Text = "";
            ShowProjection();
        }

        /// <summary>
        /// Shows the projection and the local ellipsoid of the current datum.
        /// </summary>
        private void ShowProjection()
        {
            QUADATIADatumPar dp = Document.Instance.myDatumPar;
            string name = dp.ProjModel >= 0 && dp.ProjModel < Coord.ProjectionEnumString.Length ? Coord.ProjectionEnumString[dp.ProjModel] : dp.ProjModel.ToString();
            lbProjection.Text = name + ", " + dp.LocalEllipsoid + " (" + dp.LEAxis.ToString() + ", " + dp.LEOblate.ToString() + ")";
        }

        /// <summary>
        /// B, L (in the chosen angle format) to x, y; y with the zone number when the datum adds it.
        /// </summary>
        public bool Btox()
        {
            ShowProjection();
            QUADATIADatumPar dp = Document.Instance.myDatumPar;
            try
            {
                B = Coord.GetRadian(DMSstrIndex, tbB.Text, true);
                L = Coord.GetRadian(DMSstrIndex, tbL.Text, false);
            }
            catch (Exception)
            {
                MessageBox.Show(CoordTool.Properties.Resources.strInvalidInput);
                return false;
            }
            double H = 0, x = 0, y = 0;
            Coord.Btox((Coord.ProjectionEnum)dp.ProjModel, dp.LEAxis, dp.LEOblate, dp.PPs, B, L, ref H, ref x, ref y,
                dp.PPs.North, dp.PPs.Eath);
            Coord.AddReelNumber((Coord.ProjectionEnum)dp.ProjModel, dp.PPs, ref y);
            tbx.Text = x.ToString("f4");
            tby.Text = y.ToString("f4");
            return true;
        }

        /// <summary>
        /// x, y to B, L; a zone number in y is removed first when the datum adds one.
        /// </summary>
        public bool xtoB()
        {
            ShowProjection();
            QUADATIADatumPar dp = Document.Instance.myDatumPar;
            double x, y, H = 0;
            try
            {
                x = double.Parse(tbx.Text);
                y = double.Parse(tby.Text);
                Coord.DeleteReelNumber((Coord.ProjectionEnum)dp.ProjModel, dp.PPs, ref y);
            }
            catch (Exception)
            {
                MessageBox.Show(CoordTool.Properties.Resources.strInvalidInput);
                return false;
            }
            Coord.xtoB((Coord.ProjectionEnum)dp.ProjModel, dp.LEAxis, dp.LEOblate, dp.PPs, x, y, 0, ref B, ref L, ref H,
                dp.PPs.North, dp.PPs.Eath);
            ShowBL();
            return true;
        }

        private void ShowBL()
        {
            tbB.Text = Coord.RadianStrOut(DMSstrIndex, B, true);
            tbL.Text = Coord.RadianStrOut(DMSstrIndex, L, false);
        }

        private void frmProjection_Activated(object sender, EventArgs e)
        {
            ShowProjection();
        }

        private void cbAngleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbAngleType.SelectedIndex < 0) return;
            DMSstrIndex = AngleCodes[cbAngleType.SelectedIndex];
            ShowBL();
        }

        private void btBtox_Click(object sender, EventArgs e)
        {
            Btox();
        }

        private void btxtoB_Click(object sender, EventArgs e)
        {
            xtoB();
        }
    }
}
