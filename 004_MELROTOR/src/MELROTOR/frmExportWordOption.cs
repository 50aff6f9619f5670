/*
 * Shows the six static isOutput* section flags of ProjectReportBuilder as check boxes and writes
 * them back on OK. The flags are static, so a choice lasts across dialog instances for as long as
 * the program runs. Only OK writes to them; leaving the dialog any other way keeps the values from
 * before.
 */
using System;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Options of the Word and PDF project reports: which sections they hold (the isOutput* flags of
    /// ProjectReportBuilder).
    /// </summary>
    public partial class frmExportWordOption : Form
    {
        public frmExportWordOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the current static flags each time the form loads, so the boxes open with the last
        /// confirmed choices.
        /// </summary>
        private void frmExportWordOption_Load(object sender, EventArgs e)
        {
            this.cbProjectPro.Checked = ProjectReportBuilder.isOutputProjectPro;
            this.cbObsfile.Checked = ProjectReportBuilder.isOutputObsfile;
            this.cbBsResult.Checked = ProjectReportBuilder.isOutputbsresult;
            this.cbRtbsLoop.Checked = ProjectReportBuilder.isOutputrtbsloop;
            this.cbNetAdjust.Checked = ProjectReportBuilder.isOutputnetadjust;
            this.cbAllDetail.Checked = ProjectReportBuilder.isOutputAllDetailInfo;
        }

        /// <summary>
        /// Writes all six flags before setting DialogResult, so the caller sees the new values once
        /// ShowDialog returns OK.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            ProjectReportBuilder.isOutputProjectPro = this.cbProjectPro.Checked;
            ProjectReportBuilder.isOutputObsfile = this.cbObsfile.Checked;
            ProjectReportBuilder.isOutputbsresult = this.cbBsResult.Checked;
            ProjectReportBuilder.isOutputrtbsloop = this.cbRtbsLoop.Checked;
            ProjectReportBuilder.isOutputnetadjust = this.cbNetAdjust.Checked;
            ProjectReportBuilder.isOutputAllDetailInfo = this.cbAllDetail.Checked;
            this.DialogResult = DialogResult.OK;
        }
    }
}
