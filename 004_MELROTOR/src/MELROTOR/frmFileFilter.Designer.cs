namespace MELROTOR
{
    partial class frmFileFilter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileFilter));
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.listViewNode = new System.Windows.Forms.ListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.btImportDir = new System.Windows.Forms.Button();
            this.cbStaticorDynamic = new System.Windows.Forms.ComboBox();
            this.hisurveybutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // listViewNode
            // 
            resources.ApplyResources(this.listViewNode, "listViewNode");
            this.listViewNode.CheckBoxes = true;
            this.listViewNode.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17});
            this.listViewNode.FullRowSelect = true;
            this.listViewNode.GridLines = true;
            this.listViewNode.Name = "listViewNode";
            this.listViewNode.UseCompatibleStateImageBehavior = false;
            this.listViewNode.View = System.Windows.Forms.View.Details;
            this.listViewNode.SelectedIndexChanged += new System.EventHandler(this.listViewNode_SelectedIndexChanged);
            this.listViewNode.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewNode_MouseDoubleClick);
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // columnHeader17
            // 
            resources.ApplyResources(this.columnHeader17, "columnHeader17");
            // 
            // btImportDir
            // 
            resources.ApplyResources(this.btImportDir, "btImportDir");
            this.btImportDir.Name = "btImportDir";
            this.btImportDir.UseVisualStyleBackColor = true;
            this.btImportDir.Click += new System.EventHandler(this.btImportDir_Click);
            // 
            // cbStaticorDynamic
            // 
            resources.ApplyResources(this.cbStaticorDynamic, "cbStaticorDynamic");
            this.cbStaticorDynamic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStaticorDynamic.FormattingEnabled = true;
            this.cbStaticorDynamic.Items.AddRange(new object[] {
            resources.GetString("cbStaticorDynamic.Items"),
            resources.GetString("cbStaticorDynamic.Items1"),
            resources.GetString("cbStaticorDynamic.Items2")});
            this.cbStaticorDynamic.Name = "cbStaticorDynamic";
            // 
            // hisurveybutton
            // 
            resources.ApplyResources(this.hisurveybutton, "hisurveybutton");
            this.hisurveybutton.Name = "hisurveybutton";
            this.hisurveybutton.UseVisualStyleBackColor = true;
            this.hisurveybutton.Click += new System.EventHandler(this.hisurveybutton_Click);
            // 
            // frmFileFilter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hisurveybutton);
            this.Controls.Add(this.cbStaticorDynamic);
            this.Controls.Add(this.listViewNode);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btImportDir);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmFileFilter";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmFileFilter_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.ListView listViewNode;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.Button btImportDir;
        private System.Windows.Forms.ComboBox cbStaticorDynamic;
        private System.Windows.Forms.Button hisurveybutton;
    }
}
