namespace Insight.PresentationLayer.UserControls
{
    partial class uCtrlJoin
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
            this.tlpColumns = new System.Windows.Forms.TableLayoutPanel();
            this.dgvJoinColumns = new System.Windows.Forms.DataGridView();
            this.colJoinLeft = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colJoinRight = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvLeftColumns = new System.Windows.Forms.DataGridView();
            this.colLeftSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colLeftSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLeftOutput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvRightColumns = new System.Windows.Forms.DataGridView();
            this.colRightSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colRightSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRightOutput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveModel = new System.Windows.Forms.Button();
            this.btnPrefixSuffix = new System.Windows.Forms.Button();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.pnlName.SuspendLayout();
            this.tlpColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJoinColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLeftColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRightColumns)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.pnlPropertyGrid);
            this.scMain.Panel1.Controls.Add(this.pnlName);
            this.scMain.Panel2.Controls.Add(this.tlpColumns);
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
            // tlpColumns
            // 
            this.tlpColumns.ColumnCount = 1;
            this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpColumns.Controls.Add(this.dgvJoinColumns, 0, 0);
            this.tlpColumns.Controls.Add(this.dgvLeftColumns, 0, 1);
            this.tlpColumns.Controls.Add(this.dgvRightColumns, 0, 2);
            this.tlpColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpColumns.Name = "tlpColumns";
            this.tlpColumns.RowCount = 3;
            this.tlpColumns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlpColumns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpColumns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            // 
            // dgvJoinColumns
            // 
            this.dgvJoinColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvJoinColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colJoinLeft,
            this.colJoinRight});
            this.dgvJoinColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvJoinColumns.Name = "dgvJoinColumns";
            this.dgvJoinColumns.RowHeadersVisible = false;
            this.dgvJoinColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumns_CellValueChanged);
            this.dgvJoinColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvColumns_CurrentCellDirtyStateChanged);
            // 
            // colJoinLeft
            // 
            this.colJoinLeft.DataPropertyName = "ColumnLeft";
            this.colJoinLeft.HeaderText = "Left Key";
            this.colJoinLeft.Name = "colJoinLeft";
            // 
            // colJoinRight
            // 
            this.colJoinRight.DataPropertyName = "ColumnRight";
            this.colJoinRight.HeaderText = "Right Key";
            this.colJoinRight.Name = "colJoinRight";
            // 
            // dgvLeftColumns
            // 
            this.dgvLeftColumns.AllowUserToAddRows = false;
            this.dgvLeftColumns.AllowUserToDeleteRows = false;
            this.dgvLeftColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvLeftColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLeftSelected,
            this.colLeftSource,
            this.colLeftOutput});
            this.dgvLeftColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLeftColumns.Name = "dgvLeftColumns";
            this.dgvLeftColumns.RowHeadersVisible = false;
            this.dgvLeftColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumns_CellValueChanged);
            this.dgvLeftColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvColumns_CurrentCellDirtyStateChanged);
            this.dgvLeftColumns.Enter += new System.EventHandler(this.dgvLeftColumns_Enter);
            // 
            // colLeftSelected
            // 
            this.colLeftSelected.DataPropertyName = "IsSelected";
            this.colLeftSelected.HeaderText = "";
            this.colLeftSelected.Name = "colLeftSelected";
            this.colLeftSelected.FillWeight = 20F;
            // 
            // colLeftSource
            // 
            this.colLeftSource.DataPropertyName = "SourceColumn";
            this.colLeftSource.HeaderText = "Left Column";
            this.colLeftSource.Name = "colLeftSource";
            this.colLeftSource.ReadOnly = true;
            // 
            // colLeftOutput
            // 
            this.colLeftOutput.DataPropertyName = "OutputColumn";
            this.colLeftOutput.HeaderText = "Output Name";
            this.colLeftOutput.Name = "colLeftOutput";
            // 
            // dgvRightColumns
            // 
            this.dgvRightColumns.AllowUserToAddRows = false;
            this.dgvRightColumns.AllowUserToDeleteRows = false;
            this.dgvRightColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRightColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRightSelected,
            this.colRightSource,
            this.colRightOutput});
            this.dgvRightColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRightColumns.Name = "dgvRightColumns";
            this.dgvRightColumns.RowHeadersVisible = false;
            this.dgvRightColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumns_CellValueChanged);
            this.dgvRightColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvColumns_CurrentCellDirtyStateChanged);
            this.dgvRightColumns.Enter += new System.EventHandler(this.dgvRightColumns_Enter);
            // 
            // colRightSelected
            // 
            this.colRightSelected.DataPropertyName = "IsSelected";
            this.colRightSelected.HeaderText = "";
            this.colRightSelected.Name = "colRightSelected";
            this.colRightSelected.FillWeight = 20F;
            // 
            // colRightSource
            // 
            this.colRightSource.DataPropertyName = "SourceColumn";
            this.colRightSource.HeaderText = "Right Column";
            this.colRightSource.Name = "colRightSource";
            this.colRightSource.ReadOnly = true;
            // 
            // colRightOutput
            // 
            this.colRightOutput.DataPropertyName = "OutputColumn";
            this.colRightOutput.HeaderText = "Output Name";
            this.colRightOutput.Name = "colRightOutput";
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
            this.Name = "uCtrlJoin";
            this.Size = new System.Drawing.Size(760, 480);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.tlpColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJoinColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLeftColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRightColumns)).EndInit();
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
        private System.Windows.Forms.TableLayoutPanel tlpColumns;
        private System.Windows.Forms.DataGridView dgvJoinColumns;
        private System.Windows.Forms.DataGridViewComboBoxColumn colJoinLeft;
        private System.Windows.Forms.DataGridViewComboBoxColumn colJoinRight;
        private System.Windows.Forms.DataGridView dgvLeftColumns;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colLeftSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLeftSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLeftOutput;
        private System.Windows.Forms.DataGridView dgvRightColumns;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colRightSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRightSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRightOutput;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSaveModel;
        private System.Windows.Forms.Button btnPrefixSuffix;
    }
}
