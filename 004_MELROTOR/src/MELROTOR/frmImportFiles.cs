/*
 * Shows the progress of a job through the ProStepMsg event of the project open when the dialog is
 * built. The handler is attached in the constructor and removed on FormClosed. Events may come
 * from another thread, so they are passed to the UI thread with BeginInvoke before ShowStep
 * updates the controls. The finish event can arrive before the window exists; the volatile flag
 * keeps it, and Shown then closes the dialog.
 */
using System;
using System.Windows.Forms;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// Progress of a job of the open project (import, RINEX conversion): follows the project's step events, kind 0
    /// the files, kind 1 the progress inside a file; closes when (0, n, n, "") arrives. Cancel stops the job.
    /// </summary>
    public partial class frmImportFiles : Form
    {
        /// <summary>
        /// Captured once, so FormClosed detaches from the same instance even if
        /// Document.ProcessMain changes meanwhile.
        /// </summary>
        private PostProjectDoc project;
        /// <summary>
        /// Written on the thread that raises the event and read in Shown on the UI thread.
        /// </summary>
        private volatile bool finished = false;

        public frmImportFiles()
        {
            InitializeComponent();
            project = Document.ProcessMain;
            if (project != null)
            {
                project.ProStepMsg += new ProStepEvent(Project_ProStepMsg);
            }
        }

        private void Project_ProStepMsg(object sender, ProStepEventArgs e)
        {
            // The finish check runs before the handle check, so a finish that comes before the
            // window exists is not lost.
            if (e.Kind == 0 && e.CurrentStep >= e.TotalSteps && e.StepMsg == "")
            {
                finished = true;
            }
            // BeginInvoke needs a window handle; an earlier progress event is dropped, and only
            // the finish flag is kept.
            if (!this.IsHandleCreated)
            {
                // not shown yet: Shown closes the dialog if the job has finished
                return;
            }
            if (this.InvokeRequired)
            {
                try
                {
                    // Queues this handler on the UI thread without blocking the caller; there
                    // InvokeRequired is false and ShowStep runs.
                    this.BeginInvoke(new ProStepEvent(Project_ProStepMsg), sender, e);
                }
                catch (InvalidOperationException)
                {
                    // the dialog is closing
                }
                return;
            }
            ShowStep(e);
        }

        private void ShowStep(ProStepEventArgs e)
        {
            // A call queued just before closing can run after the form is disposed.
            if (this.IsDisposed)
            {
                return;
            }
            if (e.Kind == 0)
            {
                if (e.CurrentStep >= e.TotalSteps && e.StepMsg == "")
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
                this.lbFile.Text = e.StepMsg;
                // Math.Max keeps the maximum at least 1, and the value is clamped into range
                // because ProgressBar rejects values outside its range: TotalSteps 0 with
                // CurrentStep 3 gives maximum 1 and value 1.
                this.progressFiles.Maximum = Math.Max(e.TotalSteps, 1);
                this.progressFiles.Value = Math.Min(Math.Max(e.CurrentStep, 0), this.progressFiles.Maximum);
                // A new file starts its inner bar from zero.
                this.progressStep.Value = 0;
            }
            else
            {
                this.progressStep.Maximum = Math.Max(e.TotalSteps, 1);
                this.progressStep.Value = Math.Min(Math.Max(e.CurrentStep, 0), this.progressStep.Maximum);
            }
        }

        /// <summary>
        /// Handles a job that finished before the window was shown.
        /// </summary>
        private void frmImportFiles_Shown(object sender, EventArgs e)
        {
            if (finished)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            if (project != null)
            {
                // Only clears the project's KeepDataProcess flag; the dialog stays open until the
                // finish event closes it.
                project.KeepDataProcess = false;
            }
            this.lbFile.Text = "Cancelling...";
            this.btCancel.Enabled = false;
        }

        private void frmImportFiles_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (project != null)
            {
                // A new delegate with the same target and method is equal to the one added, so
                // this removes it; otherwise the project keeps calling into a closed form.
                project.ProStepMsg -= new ProStepEvent(Project_ProStepMsg);
            }
        }
    }
}
