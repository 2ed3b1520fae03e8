using System;
using System.ComponentModel;
using System.Windows.Forms;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls;
using Insight.BusinessLayer;
using Insight.BusinessEntities;

namespace Insight.PresentationLayer
{
    partial class frmSolution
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

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSolutionName = new System.Windows.Forms.Label();
            this.lblSolutionDescription = new System.Windows.Forms.Label();
            this.txtSolutionName = new System.Windows.Forms.TextBox();
            this.txtSolutionDescription = new System.Windows.Forms.TextBox();
            this.btnSaveSolution = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.uCtrlSettingsAndParameters1 = new Insight.PresentationLayer.UserControls.uCtrlSettingsAndParameters();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblSolutionName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSolutionDescription, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtSolutionName, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtSolutionDescription, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveSolution, 2, 8);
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
            // lblSolutionName
            // 
            this.lblSolutionName.AutoSize = true;
            this.lblSolutionName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSolutionName.Location = new System.Drawing.Point(23, 8);
            this.lblSolutionName.Margin = new System.Windows.Forms.Padding(3);
            this.lblSolutionName.Name = "lblSolutionName";
            this.lblSolutionName.Size = new System.Drawing.Size(76, 19);
            this.lblSolutionName.TabIndex = 0;
            this.lblSolutionName.Text = "Solution Name";
            this.lblSolutionName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSolutionDescription
            // 
            this.lblSolutionDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblSolutionDescription, 2);
            this.lblSolutionDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSolutionDescription.Location = new System.Drawing.Point(23, 38);
            this.lblSolutionDescription.Margin = new System.Windows.Forms.Padding(3);
            this.lblSolutionDescription.Name = "lblSolutionDescription";
            this.lblSolutionDescription.Size = new System.Drawing.Size(101, 19);
            this.lblSolutionDescription.TabIndex = 2;
            this.lblSolutionDescription.Text = "Solution Description";
            this.lblSolutionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtSolutionName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtSolutionName, 2);
            this.txtSolutionName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSolutionName.Location = new System.Drawing.Point(133, 8);
            this.txtSolutionName.MaxLength = 100;
            this.txtSolutionName.Name = "txtSolutionName";
            this.txtSolutionName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSolutionName.Size = new System.Drawing.Size(536, 20);
            this.txtSolutionName.TabIndex = 1;
            this.txtSolutionName.TextChanged += new System.EventHandler(this.txtSolutionName_TextChanged);
            // 
            // txtSolutionDescription
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtSolutionDescription, 3);
            this.txtSolutionDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSolutionDescription.Location = new System.Drawing.Point(23, 63);
            this.txtSolutionDescription.Multiline = true;
            this.txtSolutionDescription.Name = "txtSolutionDescription";
            this.txtSolutionDescription.Size = new System.Drawing.Size(646, 44);
            this.txtSolutionDescription.TabIndex = 3;
            this.txtSolutionDescription.TextChanged += new System.EventHandler(this.txtSolutionDescription_TextChanged);
            // 
            // btnSaveSolution
            // 
            this.btnSaveSolution.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveSolution.Location = new System.Drawing.Point(514, 534);
            this.btnSaveSolution.Name = "btnSaveSolution";
            this.btnSaveSolution.Size = new System.Drawing.Size(75, 24);
            this.btnSaveSolution.TabIndex = 5;
            this.btnSaveSolution.Text = "&Save";
            this.btnSaveSolution.UseVisualStyleBackColor = true;
            this.btnSaveSolution.Click += new System.EventHandler(this.btnSaveSolution_Click);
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
            // frmSolution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 566);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmSolution";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmSolution";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSolution_KeyUp);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblSolutionName;
        private Label lblSolutionDescription;
        private TextBox txtSolutionName;
        private TextBox txtSolutionDescription;
        private Button btnSaveSolution;
        private Button btnCancel;
        private uCtrlSettingsAndParameters uCtrlSettingsAndParameters1;
    }
}
