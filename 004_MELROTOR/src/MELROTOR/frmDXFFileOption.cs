using System;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Options of the DXF drawing: the height of the point names (TextHeight, in drawing units = metres), as
    /// COSABaselineReportBuilder.OutPutDXFFile writes them.
    /// </summary>
    public partial class frmDXFFileOption : Form
    {
        /// <summary>Height of the point names in the drawing (m).</summary>
        public static double TextHeight = 1.0;

        public frmDXFFileOption()
        {
            InitializeComponent();
        }

        private void frmDXFFileOption_Load(object sender, EventArgs e)
        {
            this.numTextHeight.Value = (decimal)Math.Min(Math.Max(TextHeight, (double)this.numTextHeight.Minimum), (double)this.numTextHeight.Maximum);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            TextHeight = (double)this.numTextHeight.Value;
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
