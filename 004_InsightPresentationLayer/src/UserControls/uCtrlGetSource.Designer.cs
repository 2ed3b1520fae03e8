namespace Insight.PresentationLayer.UserControls
{
    partial class uCtrlGetSource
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.pnlPropertyGrid = new System.Windows.Forms.Panel();
            this.pnlName = new System.Windows.Forms.Panel();
            this.lblActionName = new System.Windows.Forms.Label();
            this.txtActionName = new System.Windows.Forms.TextBox();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.txtActionDescription = new System.Windows.Forms.TextBox();
            this.dgvColumns = new System.Windows.Forms.DataGridView();
            this.colIsSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAliasName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveModel = new System.Windows.Forms.Button();
            this.btnPrefixSuffix = new System.Windows.Forms.Button();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.pnlName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.pnlPropertyGrid);
            this.scMain.Panel1.Controls.Add(this.pnlName);
            this.scMain.Panel2.Controls.Add(this.dgvColumns);
            this.scMain.SplitterDistance = 330;
            // 
            // pnlPropertyGrid
            // 
            this.pnlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPropertyGrid.Name = "pnlPropertyGrid";
            // 
            // pnlName
            // 
            this.pnlName.Controls.Add(this.lblActionName);
            this.pnlName.Controls.Add(this.txtActionName);
            this.pnlName.Controls.Add(this.lblActionDescription);
            this.pnlName.Controls.Add(this.txtActionDescription);
            this.pnlName.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlName.Name = "pnlName";
            this.pnlName.Size = new System.Drawing.Size(330, 58);
            // 
            // lblActionName
            // 
            this.lblActionName.AutoSize = true;
            this.lblActionName.Location = new System.Drawing.Point(3, 6);
            this.lblActionName.Name = "lblActionName";
            this.lblActionName.Text = "Action Name";
            // 
            // txtActionName
            // 
            this.txtActionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActionName.Location = new System.Drawing.Point(110, 3);
            this.txtActionName.MaxLength = 100;
            this.txtActionName.Name = "txtActionName";
            this.txtActionName.Size = new System.Drawing.Size(215, 20);
            this.txtActionName.TabIndex = 0;
            // 
            // lblActionDescription
            // 
            this.lblActionDescription.AutoSize = true;
            this.lblActionDescription.Location = new System.Drawing.Point(3, 32);
            this.lblActionDescription.Name = "lblActionDescription";
            this.lblActionDescription.Text = "Action Description";
            // 
            // txtActionDescription
            // 
            this.txtActionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActionDescription.Location = new System.Drawing.Point(110, 29);
            this.txtActionDescription.Name = "txtActionDescription";
            this.txtActionDescription.Size = new System.Drawing.Size(215, 20);
            this.txtActionDescription.TabIndex = 1;
            // 
            // dgvColumns
            // 
            this.dgvColumns.AllowUserToAddRows = false;
            this.dgvColumns.AllowUserToDeleteRows = false;
            this.dgvColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIsSelected,
            this.colColumnName,
            this.colDataType,
            this.colAliasName});
            this.dgvColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvColumns.Name = "dgvColumns";
            this.dgvColumns.RowHeadersVisible = false;
            this.dgvColumns.TabIndex = 2;
            this.dgvColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumns_CellValueChanged);
            this.dgvColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvColumns_CurrentCellDirtyStateChanged);
            // 
            // colIsSelected
            // 
            this.colIsSelected.DataPropertyName = "IsSelected";
            this.colIsSelected.FillWeight = 20F;
            this.colIsSelected.HeaderText = "";
            this.colIsSelected.Name = "colIsSelected";
            // 
            // colColumnName
            // 
            this.colColumnName.DataPropertyName = "ColumnName";
            this.colColumnName.HeaderText = "Column";
            this.colColumnName.Name = "colColumnName";
            this.colColumnName.ReadOnly = true;
            // 
            // colDataType
            // 
            this.colDataType.DataPropertyName = "DataType";
            this.colDataType.HeaderText = "Data Type";
            this.colDataType.Name = "colDataType";
            this.colDataType.ReadOnly = true;
            // 
            // colAliasName
            // 
            this.colAliasName.DataPropertyName = "AliasName";
            this.colAliasName.HeaderText = "Display Name";
            this.colAliasName.Name = "colAliasName";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnSaveModel);
            this.pnlButtons.Controls.Add(this.btnPrefixSuffix);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(760, 32);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSaveModel
            // 
            this.btnSaveModel.Name = "btnSaveModel";
            this.btnSaveModel.TabIndex = 4;
            this.btnSaveModel.Text = "&Save";
            this.btnSaveModel.Click += new System.EventHandler(this.btnSaveModel_Click);
            // 
            // btnPrefixSuffix
            // 
            this.btnPrefixSuffix.AutoSize = true;
            this.btnPrefixSuffix.Name = "btnPrefixSuffix";
            this.btnPrefixSuffix.TabIndex = 3;
            this.btnPrefixSuffix.Text = "&Prefix / Suffix";
            this.btnPrefixSuffix.Click += new System.EventHandler(this.btnPrefixSuffix_Click);
            // 
            // uCtrlGetSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.pnlButtons);
            this.Name = "uCtrlGetSource";
            this.Size = new System.Drawing.Size(760, 480);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.Panel pnlPropertyGrid;
        private System.Windows.Forms.Panel pnlName;
        private System.Windows.Forms.Label lblActionName;
        private System.Windows.Forms.TextBox txtActionName;
        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.TextBox txtActionDescription;
        private System.Windows.Forms.DataGridView dgvColumns;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAliasName;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSaveModel;
        private System.Windows.Forms.Button btnPrefixSuffix;
    }
}
