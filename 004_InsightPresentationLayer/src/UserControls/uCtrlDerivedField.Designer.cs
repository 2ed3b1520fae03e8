namespace Insight.PresentationLayer.UserControls
{
    partial class uCtrlDerivedField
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.txtActionDescription = new System.Windows.Forms.TextBox();
            this.txtActionName = new System.Windows.Forms.TextBox();
            this.cbActions = new System.Windows.Forms.ComboBox();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblActionName = new System.Windows.Forms.Label();
            this.lblActions = new System.Windows.Forms.Label();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveModel = new System.Windows.Forms.Button();
            this.tlpConditionsGrid = new System.Windows.Forms.TableLayoutPanel();
            this.grdColumnInfo = new System.Windows.Forms.DataGridView();
            this.colAliasName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colExpression = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNumber = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ClearExp = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlPropertyGrid = new System.Windows.Forms.Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.tlpConditionsGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdColumnInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.tlpLeft);
            this.scMain.Panel1MinSize = 300;
            this.scMain.Panel2.Controls.Add(this.pnlPropertyGrid);
            this.scMain.Panel2MinSize = 100;
            this.scMain.Size = new System.Drawing.Size(854, 400);
            this.scMain.SplitterDistance = 608;
            this.scMain.TabIndex = 1;
            this.scMain.TabStop = false;
            // 
            // tlpLeft
            // 
            this.tlpLeft.ColumnCount = 5;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.Controls.Add(this.txtActionDescription, 1, 7);
            this.tlpLeft.Controls.Add(this.txtActionName, 3, 3);
            this.tlpLeft.Controls.Add(this.cbActions, 3, 1);
            this.tlpLeft.Controls.Add(this.lblActionDescription, 1, 5);
            this.tlpLeft.Controls.Add(this.lblActionName, 1, 3);
            this.tlpLeft.Controls.Add(this.lblActions, 1, 1);
            this.tlpLeft.Controls.Add(this.tlpButtons, 1, 10);
            this.tlpLeft.Controls.Add(this.tlpConditionsGrid, 1, 8);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 11;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tlpLeft.Size = new System.Drawing.Size(608, 400);
            this.tlpLeft.TabIndex = 0;
            // 
            // txtActionDescription
            // 
            this.tlpLeft.SetColumnSpan(this.txtActionDescription, 3);
            this.txtActionDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtActionDescription.Location = new System.Drawing.Point(8, 98);
            this.txtActionDescription.Multiline = true;
            this.txtActionDescription.Name = "txtActionDescription";
            this.txtActionDescription.Size = new System.Drawing.Size(592, 72);
            this.txtActionDescription.TabIndex = 5;
            this.txtActionDescription.Leave += new System.EventHandler(this.txtActionDescription_Leave);
            // 
            // txtActionName
            // 
            this.txtActionName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtActionName.Location = new System.Drawing.Point(118, 38);
            this.txtActionName.MaxLength = 100;
            this.txtActionName.Name = "txtActionName";
            this.txtActionName.Size = new System.Drawing.Size(482, 20);
            this.txtActionName.TabIndex = 3;
            this.txtActionName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtActionName_KeyPress);
            // 
            // cbActions
            // 
            this.cbActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbActions.Enabled = false;
            this.cbActions.FormattingEnabled = true;
            this.cbActions.Location = new System.Drawing.Point(118, 8);
            this.cbActions.Name = "cbActions";
            this.cbActions.Size = new System.Drawing.Size(482, 21);
            this.cbActions.TabIndex = 1;
            // 
            // lblActionDescription
            // 
            this.lblActionDescription.AutoSize = true;
            this.lblActionDescription.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblActionDescription.Location = new System.Drawing.Point(9, 65);
            this.lblActionDescription.Name = "lblActionDescription";
            this.lblActionDescription.Size = new System.Drawing.Size(93, 25);
            this.lblActionDescription.TabIndex = 4;
            this.lblActionDescription.Text = "Action Description";
            this.lblActionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblActionName
            // 
            this.lblActionName.AutoSize = true;
            this.lblActionName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblActionName.Location = new System.Drawing.Point(8, 35);
            this.lblActionName.Name = "lblActionName";
            this.lblActionName.Size = new System.Drawing.Size(68, 25);
            this.lblActionName.TabIndex = 2;
            this.lblActionName.Text = "Action Name";
            this.lblActionName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblActions
            // 
            this.lblActions.AutoSize = true;
            this.lblActions.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblActions.Location = new System.Drawing.Point(8, 5);
            this.lblActions.Name = "lblActions";
            this.lblActions.Size = new System.Drawing.Size(42, 25);
            this.lblActions.TabIndex = 0;
            this.lblActions.Text = "Actions";
            this.lblActions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tlpButtons
            // 
            this.tlpButtons.ColumnCount = 5;
            this.tlpLeft.SetColumnSpan(this.tlpButtons, 3);
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.46663F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.24222F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.16833F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.6278F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.495F));
            this.tlpButtons.Controls.Add(this.btnDelete, 0, 0);
            this.tlpButtons.Controls.Add(this.btnAdd, 0, 0);
            this.tlpButtons.Controls.Add(this.btnCancel, 4, 0);
            this.tlpButtons.Controls.Add(this.btnSaveModel, 3, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(8, 364);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(592, 33);
            this.tlpButtons.TabIndex = 7;
            // 
            // btnDelete
            // 
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDelete.Location = new System.Drawing.Point(109, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 27);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "&Delete Col";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAdd.Location = new System.Drawing.Point(13, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 27);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "&Add Col";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(514, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Leave += new System.EventHandler(this.btnCancel_Leave);
            // 
            // btnSaveModel
            // 
            this.btnSaveModel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveModel.Location = new System.Drawing.Point(433, 3);
            this.btnSaveModel.Name = "btnSaveModel";
            this.btnSaveModel.Size = new System.Drawing.Size(75, 27);
            this.btnSaveModel.TabIndex = 2;
            this.btnSaveModel.Text = "&Save";
            this.btnSaveModel.UseVisualStyleBackColor = true;
            this.btnSaveModel.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tlpConditionsGrid
            // 
            this.tlpConditionsGrid.ColumnCount = 1;
            this.tlpLeft.SetColumnSpan(this.tlpConditionsGrid, 3);
            this.tlpConditionsGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpConditionsGrid.Controls.Add(this.grdColumnInfo, 0, 0);
            this.tlpConditionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpConditionsGrid.Location = new System.Drawing.Point(8, 176);
            this.tlpConditionsGrid.Name = "tlpConditionsGrid";
            this.tlpConditionsGrid.RowCount = 1;
            this.tlpConditionsGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpConditionsGrid.Size = new System.Drawing.Size(592, 177);
            this.tlpConditionsGrid.TabIndex = 6;
            // 
            // grdColumnInfo
            // 
            this.grdColumnInfo.AllowUserToAddRows = false;
            this.grdColumnInfo.AllowUserToDeleteRows = false;
            this.grdColumnInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdColumnInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAliasName,
            this.colColumnName,
            this.colDataType,
            this.colExpression,
            this.colNumber,
            this.ClearExp});
            this.grdColumnInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdColumnInfo.Location = new System.Drawing.Point(3, 3);
            this.grdColumnInfo.Name = "grdColumnInfo";
            this.grdColumnInfo.RowHeadersWidth = 20;
            this.grdColumnInfo.Size = new System.Drawing.Size(586, 171);
            this.grdColumnInfo.TabIndex = 0;
            this.grdColumnInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdColumnInfo_CellValueChanged);
            this.grdColumnInfo.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdColumnInfo_CellMouseClick);
            this.grdColumnInfo.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdColumnInfo_CellFormatting);
            this.grdColumnInfo.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.grdColumnInfo_RowsAdded);
            this.grdColumnInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdColumnInfo_CellEndEdit);
            this.grdColumnInfo.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grdColumnInfo_DataError);
            // 
            // colAliasName
            // 
            this.colAliasName.DataPropertyName = "AliasName";
            this.colAliasName.HeaderText = "Alias Name";
            this.colAliasName.Name = "colAliasName";
            this.colAliasName.Width = 90;
            // 
            // colColumnName
            // 
            this.colColumnName.DataPropertyName = "ColumnName";
            this.colColumnName.HeaderText = "Column Name";
            this.colColumnName.Name = "colColumnName";
            this.colColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colDataType
            // 
            this.colDataType.DataPropertyName = "DataType";
            this.colDataType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colDataType.HeaderText = "Column Type";
            this.colDataType.Name = "colDataType";
            this.colDataType.Width = 90;
            // 
            // colExpression
            // 
            this.colExpression.DataPropertyName = "Expression";
            this.colExpression.HeaderText = "Expression";
            this.colExpression.Name = "colExpression";
            this.colExpression.Width = 180;
            // 
            // colNumber
            // 
            this.colNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colNumber.DataPropertyName = "Ellipse";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.colNumber.DefaultCellStyle = dataGridViewCellStyle1;
            this.colNumber.HeaderText = "Edit";
            this.colNumber.Name = "colNumber";
            this.colNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colNumber.Text = "";
            this.colNumber.ToolTipText = "Click to open Expression editor";
            this.colNumber.UseColumnTextForButtonValue = true;
            this.colNumber.Width = 31;
            // 
            // ClearExp
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClearExp.DefaultCellStyle = dataGridViewCellStyle2;
            this.ClearExp.HeaderText = "Clear";
            this.ClearExp.Name = "ClearExp";
            this.ClearExp.Text = "X";
            this.ClearExp.ToolTipText = "Click to clear expression for column";
            this.ClearExp.Width = 35;
            // 
            // pnlPropertyGrid
            // 
            this.pnlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlPropertyGrid.Name = "pnlPropertyGrid";
            this.pnlPropertyGrid.Size = new System.Drawing.Size(242, 400);
            this.pnlPropertyGrid.TabIndex = 0;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "AliasName";
            this.dataGridViewTextBoxColumn1.HeaderText = "Alias Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 90;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ColumnName";
            this.dataGridViewTextBoxColumn2.HeaderText = "Column Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Expression";
            this.dataGridViewTextBoxColumn3.HeaderText = "Expression";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 180;
            // 
            // uCtrlDerivedField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scMain);
            this.Name = "uCtrlDerivedField";
            this.Size = new System.Drawing.Size(854, 400);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpLeft.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tlpConditionsGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdColumnInfo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.TextBox txtActionDescription;
        private System.Windows.Forms.TextBox txtActionName;
        private System.Windows.Forms.ComboBox cbActions;
        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.Label lblActionName;
        private System.Windows.Forms.Label lblActions;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSaveModel;
        private System.Windows.Forms.Panel pnlPropertyGrid;
        private System.Windows.Forms.TableLayoutPanel tlpConditionsGrid;
        private System.Windows.Forms.DataGridView grdColumnInfo;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAliasName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colColumnName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExpression;
        private System.Windows.Forms.DataGridViewButtonColumn colNumber;
        private System.Windows.Forms.DataGridViewButtonColumn ClearExp;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    }
}
