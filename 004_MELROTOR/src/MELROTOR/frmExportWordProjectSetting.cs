/*
 * Edits five static strings of ProjectReportBuilder: the project name, company, surveyor, checker
 * and remark. Load copies them into text boxes, and OK writes them back trimmed. When no project
 * name is stored, the box is filled from the project's main folder. This default lands in
 * ProjectReportBuilder only if the user presses OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// The project details that the title part of the project reports prints (ProjectReportBuilder.ProjectName,
    /// Company, Surveyor, Checker, Remark). The project name starts as the project folder's name.
    /// </summary>
    public partial class frmExportWordProjectSetting : Form
    {
        public frmExportWordProjectSetting()
        {
            InitializeComponent();
        }

        private void frmExportWordProjectSetting_Load(object sender, EventArgs e)
        {
            this.tbProjectName.Text = ProjectReportBuilder.ProjectName;
            // The folder fallback applies only while a project is open.
            if (this.tbProjectName.Text == "" && Document.ProcessMain != null)
            {
                // TrimEnd removes a trailing separator so that GetFileName returns the last folder
                // rather than an empty string: "C:\jobs\Site1\" becomes "C:\jobs\Site1", which
                // gives "Site1".
                this.tbProjectName.Text = Path.GetFileName(Document.ProcessMain.ProInfo.ProMainDirect.TrimEnd(Path.DirectorySeparatorChar));
            }
            this.tbCompany.Text = ProjectReportBuilder.Company;
            this.tbSurveyor.Text = ProjectReportBuilder.Surveyor;
            this.tbChecker.Text = ProjectReportBuilder.Checker;
            this.tbRemark.Text = ProjectReportBuilder.Remark;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Trimming stores a name of only spaces as empty, so the next load fills in the folder
            // name again.
            ProjectReportBuilder.ProjectName = this.tbProjectName.Text.Trim();
            ProjectReportBuilder.Company = this.tbCompany.Text.Trim();
            ProjectReportBuilder.Surveyor = this.tbSurveyor.Text.Trim();
            ProjectReportBuilder.Checker = this.tbChecker.Text.Trim();
            ProjectReportBuilder.Remark = this.tbRemark.Text.Trim();
            this.DialogResult = DialogResult.OK;
        }
    }
}
