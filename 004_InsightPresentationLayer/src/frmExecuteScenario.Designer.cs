namespace Insight.PresentationLayer
{
    partial class frmExecuteScenario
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSolution = new System.Windows.Forms.Label();
            this.lblProject = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgvScheduled = new System.Windows.Forms.DataGridView();
            this.btnToDefined = new System.Windows.Forms.Button();
            this.btnToScheduled = new System.Windows.Forms.Button();
            this.btnSelectScheduled = new System.Windows.Forms.Button();
            this.btnSelectDefined = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dgvDefined = new System.Windows.Forms.DataGridView();
            this.btnBuild = new System.Windows.Forms.Button();
            this.btnExecute = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSelect2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colID2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScenarioName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScenario = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScheduled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDefined)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Solution :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Project :";
            // 
            // lblSolution
            // 
            this.lblSolution.AutoSize = true;
            this.lblSolution.Location = new System.Drawing.Point(76, 9);
            this.lblSolution.Name = "lblSolution";
            this.lblSolution.Size = new System.Drawing.Size(57, 13);
            this.lblSolution.TabIndex = 2;
            this.lblSolution.Text = "Solution_1";
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(76, 30);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(52, 13);
            this.lblProject.TabIndex = 3;
            this.lblProject.Text = "Project_1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dgvScheduled);
            this.groupBox1.Controls.Add(this.btnToDefined);
            this.groupBox1.Controls.Add(this.btnToScheduled);
            this.groupBox1.Controls.Add(this.btnSelectScheduled);
            this.groupBox1.Controls.Add(this.btnSelectDefined);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dgvDefined);
            this.groupBox1.Location = new System.Drawing.Point(12, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(454, 283);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scenarios";
            // 
            // dgvScheduled
            // 
            this.dgvScheduled.AllowUserToAddRows = false;
            this.dgvScheduled.AllowUserToResizeColumns = false;
            this.dgvScheduled.AllowUserToResizeRows = false;
            this.dgvScheduled.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvScheduled.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect2,
            this.colID2,
            this.colScenarioName2});
            this.dgvScheduled.Location = new System.Drawing.Point(250, 50);
            this.dgvScheduled.Name = "dgvScheduled";
            this.dgvScheduled.RowHeadersVisible = false;
            this.dgvScheduled.Size = new System.Drawing.Size(191, 198);
            this.dgvScheduled.TabIndex = 9;
            // 
            // btnToDefined
            // 
            this.btnToDefined.Location = new System.Drawing.Point(210, 157);
            this.btnToDefined.Name = "btnToDefined";
            this.btnToDefined.Size = new System.Drawing.Size(34, 23);
            this.btnToDefined.TabIndex = 8;
            this.btnToDefined.Text = "<";
            this.btnToDefined.UseVisualStyleBackColor = true;
            this.btnToDefined.Click += new System.EventHandler(this.btnToDefined_Click);
            // 
            // btnToScheduled
            // 
            this.btnToScheduled.Location = new System.Drawing.Point(210, 116);
            this.btnToScheduled.Name = "btnToScheduled";
            this.btnToScheduled.Size = new System.Drawing.Size(34, 23);
            this.btnToScheduled.TabIndex = 7;
            this.btnToScheduled.Text = ">";
            this.btnToScheduled.UseVisualStyleBackColor = true;
            this.btnToScheduled.Click += new System.EventHandler(this.btnToScheduled_Click);
            // 
            // btnSelectScheduled
            // 
            this.btnSelectScheduled.Location = new System.Drawing.Point(253, 254);
            this.btnSelectScheduled.Name = "btnSelectScheduled";
            this.btnSelectScheduled.Size = new System.Drawing.Size(109, 23);
            this.btnSelectScheduled.TabIndex = 6;
            this.btnSelectScheduled.Text = "Select/DeSelect All";
            this.btnSelectScheduled.UseVisualStyleBackColor = true;
            this.btnSelectScheduled.Click += new System.EventHandler(this.btnSelectScheduled_Click);
            // 
            // btnSelectDefined
            // 
            this.btnSelectDefined.Location = new System.Drawing.Point(12, 254);
            this.btnSelectDefined.Name = "btnSelectDefined";
            this.btnSelectDefined.Size = new System.Drawing.Size(109, 23);
            this.btnSelectDefined.TabIndex = 5;
            this.btnSelectDefined.Text = "Select/DeSelect All";
            this.btnSelectDefined.UseVisualStyleBackColor = true;
            this.btnSelectDefined.Click += new System.EventHandler(this.btnSelectDefined_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(259, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Scheduled Scenarios";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Defined Scenarios";
            // 
            // dgvDefined
            // 
            this.dgvDefined.AllowUserToAddRows = false;
            this.dgvDefined.AllowUserToResizeColumns = false;
            this.dgvDefined.AllowUserToResizeRows = false;
            this.dgvDefined.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDefined.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect,
            this.colID,
            this.colScenario});
            this.dgvDefined.Location = new System.Drawing.Point(12, 50);
            this.dgvDefined.Name = "dgvDefined";
            this.dgvDefined.RowHeadersVisible = false;
            this.dgvDefined.Size = new System.Drawing.Size(191, 198);
            this.dgvDefined.TabIndex = 0;
            this.dgvDefined.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDefined_RowValidated);
            this.dgvDefined.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvDefined_DataError);
            // 
            // btnBuild
            // 
            this.btnBuild.Location = new System.Drawing.Point(265, 356);
            this.btnBuild.Name = "btnBuild";
            this.btnBuild.Size = new System.Drawing.Size(75, 23);
            this.btnBuild.TabIndex = 5;
            this.btnBuild.Text = "Build";
            this.btnBuild.UseVisualStyleBackColor = true;
            this.btnBuild.Click += new System.EventHandler(this.btnBuild_Click);
            // 
            // btnExecute
            // 
            this.btnExecute.Location = new System.Drawing.Point(374, 356);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(75, 23);
            this.btnExecute.TabIndex = 6;
            this.btnExecute.Text = "Execute";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(374, 385);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "Selected";
            this.dataGridViewCheckBoxColumn1.HeaderText = "Select";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.ReadOnly = true;
            this.dataGridViewCheckBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn1.HeaderText = "ID";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ScenarioName";
            this.dataGridViewTextBoxColumn2.HeaderText = "Scenario Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 110;
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.DataPropertyName = "Selected";
            this.dataGridViewCheckBoxColumn2.HeaderText = "Select";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.ReadOnly = true;
            this.dataGridViewCheckBoxColumn2.Width = 40;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn3.HeaderText = "ID";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 30;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ScenarioName";
            this.dataGridViewTextBoxColumn4.HeaderText = "Scenario Name";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 110;
            // 
            // colSelect2
            // 
            this.colSelect2.DataPropertyName = "Selected";
            this.colSelect2.HeaderText = "Select";
            this.colSelect2.Name = "colSelect2";
            this.colSelect2.ReadOnly = true;
            this.colSelect2.Width = 40;
            // 
            // colID2
            // 
            this.colID2.DataPropertyName = "ID";
            this.colID2.HeaderText = "ID";
            this.colID2.Name = "colID2";
            this.colID2.ReadOnly = true;
            this.colID2.Width = 30;
            // 
            // colScenarioName2
            // 
            this.colScenarioName2.DataPropertyName = "ScenarioName";
            this.colScenarioName2.HeaderText = "Scenario Name";
            this.colScenarioName2.Name = "colScenarioName2";
            this.colScenarioName2.ReadOnly = true;
            this.colScenarioName2.Width = 110;
            // 
            // colSelect
            // 
            this.colSelect.DataPropertyName = "Selected";
            this.colSelect.HeaderText = "Select";
            this.colSelect.Name = "colSelect";
            this.colSelect.ReadOnly = true;
            this.colSelect.Width = 40;
            // 
            // colID
            // 
            this.colID.DataPropertyName = "ID";
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            this.colID.Width = 30;
            // 
            // colScenario
            // 
            this.colScenario.DataPropertyName = "ScenarioName";
            this.colScenario.HeaderText = "Scenario Name";
            this.colScenario.Name = "colScenario";
            this.colScenario.ReadOnly = true;
            this.colScenario.Width = 110;
            // 
            // frmExecuteScenario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 417);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnBuild);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.lblSolution);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmExecuteScenario";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule/Execute Scenarios";
            this.Load += new System.EventHandler(this.frmExecuteScenario_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScheduled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDefined)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSolution;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgvDefined;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSelectScheduled;
        private System.Windows.Forms.Button btnSelectDefined;
        private System.Windows.Forms.Button btnToDefined;
        private System.Windows.Forms.Button btnToScheduled;
        private System.Windows.Forms.Button btnBuild;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colScenario;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridView dgvScheduled;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colScenarioName2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
    }
}
