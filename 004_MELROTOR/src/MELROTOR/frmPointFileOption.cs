using System;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Options of the points file: B and L in decimal degrees or in degrees, minutes and seconds (IsDMS), as
    /// COSABaselineReportBuilder.OutPutPointsFile writes them.
    /// </summary>
    public partial class frmPointFileOption : Form
    {
        /// <summary>True: B and L as dd:mm:ss.sssss; false: decimal degrees.</summary>
        public static bool IsDMS = false;

        public frmPointFileOption()
        {
            InitializeComponent();
        }

        private void frmPointFileOption_Load(object sender, EventArgs e)
        {
            this.rbDMS.Checked = IsDMS;
            this.rbDegree.Checked = !IsDMS;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            IsDMS = this.rbDMS.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
