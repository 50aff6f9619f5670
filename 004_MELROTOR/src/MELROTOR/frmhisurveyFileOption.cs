using System;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Options of the PPK raw-data exports: the order of the points (by time).
    /// </summary>
    public partial class frmhisurveyFileOption : Form
    {
        /// <summary>True: points written in ascending time order; false: descending.</summary>
        public static bool IsAscendingOrder = true;

        public frmhisurveyFileOption()
        {
            InitializeComponent();
        }

        private void frmhisurveyFileOption_Load(object sender, EventArgs e)
        {
            this.rbAscending.Checked = IsAscendingOrder;
            this.rbDescending.Checked = !IsAscendingOrder;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            IsAscendingOrder = this.rbAscending.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
