namespace Insight.PresentationLayer
{
    partial class frmModel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblModelName = new System.Windows.Forms.Label();
            this.lblModelDescription = new System.Windows.Forms.Label();
            this.txtModelName = new System.Windows.Forms.TextBox();
            this.txtModelDescription = new System.Windows.Forms.TextBox();
            this.btnSaveModel = new System.Windows.Forms.Button();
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
            this.tableLayoutPanel1.Controls.Add(this.lblModelName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblModelDescription, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtModelName, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtModelDescription, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveModel, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.uCtrlSettingsAndParameters1, 1, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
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
            // lblModelName
            // 
            this.lblModelName.AutoSize = true;
            this.lblModelName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblModelName.Location = new System.Drawing.Point(23, 8);
            this.lblModelName.Margin = new System.Windows.Forms.Padding(3);
            this.lblModelName.Name = "lblModelName";
            this.lblModelName.Size = new System.Drawing.Size(67, 19);
            this.lblModelName.TabIndex = 0;
            this.lblModelName.Text = "Model Name";
            this.lblModelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblModelDescription
            // 
            this.lblModelDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblModelDescription, 2);
            this.lblModelDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblModelDescription.Location = new System.Drawing.Point(23, 38);
            this.lblModelDescription.Margin = new System.Windows.Forms.Padding(3);
            this.lblModelDescription.Name = "lblModelDescription";
            this.lblModelDescription.Size = new System.Drawing.Size(92, 19);
            this.lblModelDescription.TabIndex = 2;
            this.lblModelDescription.Text = "Model Description";
            this.lblModelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtModelName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtModelName, 2);
            this.txtModelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtModelName.Location = new System.Drawing.Point(103, 8);
            this.txtModelName.MaxLength = 100;
            this.txtModelName.Name = "txtModelName";
            this.txtModelName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtModelName.Size = new System.Drawing.Size(566, 20);
            this.txtModelName.TabIndex = 1;
            // 
            // txtModelDescription
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtModelDescription, 3);
            this.txtModelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtModelDescription.Location = new System.Drawing.Point(23, 63);
            this.txtModelDescription.Multiline = true;
            this.txtModelDescription.Name = "txtModelDescription";
            this.txtModelDescription.Size = new System.Drawing.Size(646, 44);
            this.txtModelDescription.TabIndex = 3;
            // 
            // btnSaveModel
            // 
            this.btnSaveModel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveModel.Location = new System.Drawing.Point(514, 534);
            this.btnSaveModel.Name = "btnSaveModel";
            this.btnSaveModel.Size = new System.Drawing.Size(75, 24);
            this.btnSaveModel.TabIndex = 5;
            this.btnSaveModel.Text = "&Save";
            this.btnSaveModel.UseVisualStyleBackColor = true;
            this.btnSaveModel.Click += new System.EventHandler(this.btnSaveModel_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(600, 534);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(69, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // uCtrlSettingsAndParameters1
            // 
            this.uCtrlSettingsAndParameters1.AttachedTo = null;
            this.tableLayoutPanel1.SetColumnSpan(this.uCtrlSettingsAndParameters1, 3);
            this.uCtrlSettingsAndParameters1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uCtrlSettingsAndParameters1.Id = 0;
            this.uCtrlSettingsAndParameters1.IsLoading = true;
            this.uCtrlSettingsAndParameters1.Level = Insight.PresentationLayer.Common.ParamLevel.Global;
            this.uCtrlSettingsAndParameters1.Location = new System.Drawing.Point(23, 118);
            this.uCtrlSettingsAndParameters1.ModelID = 0;
            this.uCtrlSettingsAndParameters1.Name = "uCtrlSettingsAndParameters1";
            this.uCtrlSettingsAndParameters1.ProjectID = 0;
            this.uCtrlSettingsAndParameters1.SettingsLevel = Insight.PresentationLayer.Common.SettingsLevel.Global;
            this.uCtrlSettingsAndParameters1.Size = new System.Drawing.Size(646, 405);
            this.uCtrlSettingsAndParameters1.SolutionID = 0;
            this.uCtrlSettingsAndParameters1.TabIndex = 4;
            // 
            // frmModel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 566);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmModel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Model";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmModel_KeyUp);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblModelName;
        private System.Windows.Forms.Label lblModelDescription;
        private System.Windows.Forms.TextBox txtModelName;
        private System.Windows.Forms.TextBox txtModelDescription;
        private System.Windows.Forms.Button btnSaveModel;
        private System.Windows.Forms.Button btnCancel;
        private Insight.PresentationLayer.UserControls.uCtrlSettingsAndParameters uCtrlSettingsAndParameters1;
    }
}
