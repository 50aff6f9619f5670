using System;
using System.Windows.Forms;

namespace CoordTool
{
    /// <summary>
    /// Modal coordinate-system dialog of frmMain (menu btFile). OK saves and applies the datum
    /// edited in ctlCoord; Cancel leaves it unapplied.
    /// </summary>
    public partial class frmCoord : Form
    {
        private static frmCoord instance = null;

        /// <summary>
        /// The one dialog, created again once it has been disposed.
        /// </summary>
        public static frmCoord Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new frmCoord();
                }
                return instance;
            }
        }

        public frmCoord()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open when a value cannot be read or the .dam cannot be written.
            if (ctlCoord.SaveDatum())
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
