using System;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Chooses the source of the exported points: 0 the stations, 1 the free network adjustment, 2 the WGS-84
    /// constrained, 3 the local constrained, 4 the 2-D adjustment. Only the sources whose SourceValid entry is true
    /// can be chosen.
    /// </summary>
    public partial class frmExportPointSource : Form
    {
        /// <summary>In: which sources exist (0 stations, 1 free, 2 WGS-84 constrained, 3 local constrained, 4 2-D).</summary>
        public bool[] SourceValid = new bool[] { true, false, false, false, false };
        /// <summary>Out: the chosen source.</summary>
        public int SouceType = 0;

        private RadioButton[] sourceButtons;

        public frmExportPointSource()
        {
            InitializeComponent();
            sourceButtons = new RadioButton[] { this.rbStation, this.rbFree, this.rbWGS84Cont, this.rbLocalCont, this.rb2D };
        }

        private void frmExportPointSource_Load(object sender, EventArgs e)
        {
            bool isChecked = false;
            for (int i = 0; i < sourceButtons.Length; i++)
            {
                sourceButtons[i].Enabled = SourceValid != null && i < SourceValid.Length && SourceValid[i];
                sourceButtons[i].Checked = false;
                if (sourceButtons[i].Enabled && !isChecked)
                {
                    sourceButtons[i].Checked = true;
                    isChecked = true;
                }
            }
            this.btOK.Enabled = isChecked;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < sourceButtons.Length; i++)
            {
                if (sourceButtons[i].Checked)
                {
                    SouceType = i;
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
