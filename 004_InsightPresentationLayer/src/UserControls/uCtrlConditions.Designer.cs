namespace Insight.PresentationLayer.UserControls
{
    partial class uCtrlConditions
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
            this.dgvConditions = new System.Windows.Forms.DataGridView();
            this.ColOpeningBracket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColColumnName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColCondition = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColEnteredValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColClosingBracket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColClause = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConditions)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvConditions
            // 
            this.dgvConditions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvConditions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColOpeningBracket,
            this.ColColumnName,
            this.ColCondition,
            this.ColEnteredValue,
            this.ColClosingBracket,
            this.ColClause});
            this.dgvConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConditions.Name = "dgvConditions";
            this.dgvConditions.TabIndex = 0;
            this.dgvConditions.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConditions_CellValueChanged);
            this.dgvConditions.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvConditions_CurrentCellDirtyStateChanged);
            this.dgvConditions.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvConditions_DataError);
            // 
            // ColOpeningBracket
            // 
            this.ColOpeningBracket.DataPropertyName = "OpeningBracket";
            this.ColOpeningBracket.FillWeight = 40F;
            this.ColOpeningBracket.HeaderText = "(";
            this.ColOpeningBracket.Name = "ColOpeningBracket";
            // 
            // ColColumnName
            // 
            this.ColColumnName.DataPropertyName = "ColumnName";
            this.ColColumnName.HeaderText = "Column";
            this.ColColumnName.Name = "ColColumnName";
            // 
            // ColCondition
            // 
            this.ColCondition.DataPropertyName = "Condition";
            this.ColCondition.HeaderText = "Condition";
            this.ColCondition.Name = "ColCondition";
            // 
            // ColEnteredValue
            // 
            this.ColEnteredValue.DataPropertyName = "EnteredValue";
            this.ColEnteredValue.HeaderText = "Value";
            this.ColEnteredValue.Name = "ColEnteredValue";
            // 
            // ColClosingBracket
            // 
            this.ColClosingBracket.DataPropertyName = "ClosingBracket";
            this.ColClosingBracket.FillWeight = 40F;
            this.ColClosingBracket.HeaderText = ")";
            this.ColClosingBracket.Name = "ColClosingBracket";
            // 
            // ColClause
            // 
            this.ColClause.DataPropertyName = "Clause";
            this.ColClause.FillWeight = 50F;
            this.ColClause.HeaderText = "Clause";
            this.ColClause.Name = "ColClause";
            // 
            // uCtrlConditions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvConditions);
            this.Name = "uCtrlConditions";
            this.Size = new System.Drawing.Size(478, 249);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConditions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvConditions;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColOpeningBracket;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColColumnName;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEnteredValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColClosingBracket;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColClause;
    }
}
