namespace Insight.PresentationLayer
{
    partial class frmProject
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.lblProjectDescription = new System.Windows.Forms.Label();
            this.txtProjectName = new System.Windows.Forms.TextBox();
            this.txtProjectDescription = new System.Windows.Forms.TextBox();
            this.btnSaveProject = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.uCtrlSettingsAndParameters1 = new Insight.PresentationLayer.UserControls.uCtrlSettingsAndParameters();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblProjectName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblProjectDescription, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtProjectName, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtProjectDescription, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.uCtrlSettingsAndParameters1, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveProject, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 8);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(692, 566);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblProjectName
            // 
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.TabIndex = 0;
            this.lblProjectName.Text = "Project Name";
            this.lblProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProjectDescription
            // 
            this.lblProjectDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblProjectDescription, 2);
            this.lblProjectDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblProjectDescription.Name = "lblProjectDescription";
            this.lblProjectDescription.TabIndex = 2;
            this.lblProjectDescription.Text = "Project Description";
            this.lblProjectDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtProjectName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtProjectName, 2);
            this.txtProjectName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtProjectName.MaxLength = 100;
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.TabIndex = 1;
            // 
            // txtProjectDescription
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtProjectDescription, 3);
            this.txtProjectDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtProjectDescription.Multiline = true;
            this.txtProjectDescription.Name = "txtProjectDescription";
            this.txtProjectDescription.TabIndex = 3;
            // 
            // uCtrlSettingsAndParameters1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uCtrlSettingsAndParameters1, 3);
            this.uCtrlSettingsAndParameters1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uCtrlSettingsAndParameters1.Name = "uCtrlSettingsAndParameters1";
            this.uCtrlSettingsAndParameters1.TabIndex = 4;
            // 
            // btnSaveProject
            // 
            this.btnSaveProject.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveProject.Name = "btnSaveProject";
            this.btnSaveProject.Size = new System.Drawing.Size(75, 24);
            this.btnSaveProject.TabIndex = 5;
            this.btnSaveProject.Text = "&Save";
            this.btnSaveProject.UseVisualStyleBackColor = true;
            this.btnSaveProject.Click += new System.EventHandler(this.btnSaveProject_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(69, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 566);
            this.Controls.Add(this.tableLayoutPanel1);
            this.KeyPreview = true;
            this.Name = "frmProject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Project";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmProject_KeyUp);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblProjectName;
        private System.Windows.Forms.Label lblProjectDescription;
        private System.Windows.Forms.TextBox txtProjectName;
        private System.Windows.Forms.TextBox txtProjectDescription;
        private System.Windows.Forms.Button btnSaveProject;
        private System.Windows.Forms.Button btnCancel;
        private Insight.PresentationLayer.UserControls.uCtrlSettingsAndParameters uCtrlSettingsAndParameters1;
    }
}
