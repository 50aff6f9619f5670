/*
 * Edits the static RinexBuilder.RnxPath. Load shows the current value, Browse picks a folder into
 * the box, and OK stores the trimmed text.
 */
using System;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Options of the RINEX export: the folder the files are written to (RinexBuilder.RnxPath); an empty box
    /// returns to the project's Rinex folder.
    /// </summary>
    public partial class frmRinexBuilderOption : Form
    {
        public frmRinexBuilderOption()
        {
            InitializeComponent();
        }

        private void frmRinexBuilderOption_Load(object sender, EventArgs e)
        {
            this.tbPath.Text = RinexBuilder.RnxPath;
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The folder browser opens at the path now typed in the box.
            dialog.SelectedPath = this.tbPath.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.tbPath.Text = dialog.SelectedPath;
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Assigns only when the trimmed text differs, so pressing OK on an unchanged path does
            // not set RnxPath again.
            if (this.tbPath.Text.Trim() != RinexBuilder.RnxPath)
            {
                RinexBuilder.RnxPath = this.tbPath.Text.Trim();
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Leaves RnxPath unchanged even if Browse changed the box.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
