namespace Insight.PresentationLayer
{
    partial class frmScenarioDirector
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dgvScenarios = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModifiedFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScenarioName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Model = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cmbSolution = new System.Windows.Forms.ComboBox();
            this.cmbProject = new System.Windows.Forms.ComboBox();
            this.lblSolution = new System.Windows.Forms.Label();
            this.lblProject = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnAddParam = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExecute = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScenarios)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnInsert);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.dgvScenarios);
            this.groupBox1.Location = new System.Drawing.Point(29, 71);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(640, 234);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scenarios";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(567, 205);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(56, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(435, 205);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(57, 23);
            this.btnInsert.TabIndex = 4;
            this.btnInsert.Text = "Insert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Visible = false;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(502, 205);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(57, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // dgvScenarios
            // 
            this.dgvScenarios.AllowUserToAddRows = false;
            this.dgvScenarios.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvScenarios.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.DisplayID,
            this.ScenarioName,
            this.Model,
            this.ModifiedFlag});
            this.dgvScenarios.Location = new System.Drawing.Point(17, 19);
            this.dgvScenarios.MultiSelect = false;
            this.dgvScenarios.Name = "dgvScenarios";
            this.dgvScenarios.RowHeadersWidth = 30;
            this.dgvScenarios.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvScenarios.Size = new System.Drawing.Size(606, 180);
            this.dgvScenarios.TabIndex = 0;
            this.dgvScenarios.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvScenarios_CellValueChanged);
            this.dgvScenarios.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvScenarios_RowEnter);
            this.dgvScenarios.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvScenarios_CellValidating);
            this.dgvScenarios.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvScenarios_RowsAdded);
            this.dgvScenarios.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvScenarios_DataError);
            this.dgvScenarios.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvScenarios_ColumnAdded);
            this.dgvScenarios.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvScenarios_CellContentClick);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ID.Visible = false;
            this.ID.Width = 40;
            // 
            // DisplayID
            // 
            this.DisplayID.DataPropertyName = "DisplayID";
            this.DisplayID.HeaderText = "ID";
            this.DisplayID.Name = "DisplayID";
            this.DisplayID.ReadOnly = true;
            this.DisplayID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DisplayID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DisplayID.Width = 40;
            // 
            // ModifiedFlag
            // 
            this.ModifiedFlag.DataPropertyName = "ModifiedFlag";
            this.ModifiedFlag.HeaderText = "Modified";
            this.ModifiedFlag.Name = "ModifiedFlag";
            this.ModifiedFlag.ReadOnly = true;
            this.ModifiedFlag.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ModifiedFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ModifiedFlag.Visible = false;
            this.ModifiedFlag.Width = 25;
            // 
            // ScenarioName
            // 
            this.ScenarioName.DataPropertyName = "Scenario";
            this.ScenarioName.HeaderText = "Scenario Name";
            this.ScenarioName.Name = "ScenarioName";
            this.ScenarioName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ScenarioName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ScenarioName.Width = 170;
            // 
            // Model
            // 
            this.Model.DataPropertyName = "ModelName";
            this.Model.HeaderText = "Model";
            this.Model.Name = "Model";
            this.Model.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // cmbSolution
            // 
            this.cmbSolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSolution.FormattingEnabled = true;
            this.cmbSolution.Location = new System.Drawing.Point(80, 9);
            this.cmbSolution.Name = "cmbSolution";
            this.cmbSolution.Size = new System.Drawing.Size(167, 21);
            this.cmbSolution.TabIndex = 1;
            this.cmbSolution.SelectedValueChanged += new System.EventHandler(this.cmbSolution_SelectedValueChanged);
            // 
            // cmbProject
            // 
            this.cmbProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProject.FormattingEnabled = true;
            this.cmbProject.Location = new System.Drawing.Point(80, 36);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(167, 21);
            this.cmbProject.TabIndex = 2;
            this.cmbProject.SelectedValueChanged += new System.EventHandler(this.cmbProject_SelectedValueChanged);
            // 
            // lblSolution
            // 
            this.lblSolution.AutoSize = true;
            this.lblSolution.Location = new System.Drawing.Point(29, 13);
            this.lblSolution.Name = "lblSolution";
            this.lblSolution.Size = new System.Drawing.Size(51, 13);
            this.lblSolution.TabIndex = 3;
            this.lblSolution.Text = "Solution :";
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(32, 40);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(46, 13);
            this.lblProject.TabIndex = 4;
            this.lblProject.Text = "Project :";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(527, 316);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(57, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnAddParam
            // 
            this.btnAddParam.Location = new System.Drawing.Point(531, 51);
            this.btnAddParam.Name = "btnAddParam";
            this.btnAddParam.Size = new System.Drawing.Size(138, 23);
            this.btnAddParam.TabIndex = 6;
            this.btnAddParam.Text = "Add/Remove Parameter";
            this.btnAddParam.UseVisualStyleBackColor = true;
            this.btnAddParam.Click += new System.EventHandler(this.btnAddParam_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(596, 316);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExecute
            // 
            this.btnExecute.Location = new System.Drawing.Point(422, 316);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(92, 23);
            this.btnExecute.TabIndex = 7;
            this.btnExecute.Text = "Build / Execute";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn1.HeaderText = "ID";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Visible = false;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Scenario";
            this.dataGridViewTextBoxColumn2.HeaderText = "Scenario Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 200;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Scenario";
            this.dataGridViewTextBoxColumn3.HeaderText = "Scenario Name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Visible = false;
            this.dataGridViewTextBoxColumn3.Width = 200;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Scenario";
            this.dataGridViewTextBoxColumn4.HeaderText = "Scenario Name";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 200;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "ModelName";
            this.dataGridViewComboBoxColumn1.HeaderText = "Model";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.Sorted = true;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // frmScenarioDirector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 349);
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddParam);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.lblSolution);
            this.Controls.Add(this.cmbProject);
            this.Controls.Add(this.cmbSolution);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmScenarioDirector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scenario Director";
            this.Load += new System.EventHandler(this.frmScenarioDirector_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvScenarios)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgvScenarios;
        private System.Windows.Forms.ComboBox cmbSolution;
        private System.Windows.Forms.ComboBox cmbProject;
        private System.Windows.Forms.Label lblSolution;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnAddParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModifiedFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScenarioName;
        private System.Windows.Forms.DataGridViewComboBoxColumn Model;
    }
}
