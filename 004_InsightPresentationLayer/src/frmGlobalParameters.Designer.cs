namespace Insight.PresentationLayer
{
    partial class frmGlobalParameters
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
            this.tlpGlobalParameters = new System.Windows.Forms.TableLayoutPanel();
            this.igvGlobalParameters = new Insight.PresentationLayer.UserControls.TreeGridView.InsightGridView();
            this.colParameter = new Insight.PresentationLayer.UserControls.TreeGridView.InsightGridColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancelGlobalParameter = new System.Windows.Forms.Button();
            this.tlpGlobalParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.igvGlobalParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpGlobalParameters
            // 
            this.tlpGlobalParameters.ColumnCount = 5;
            this.tlpGlobalParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGlobalParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGlobalParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpGlobalParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpGlobalParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGlobalParameters.Controls.Add(this.igvGlobalParameters, 1, 1);
            this.tlpGlobalParameters.Controls.Add(this.btnDelete, 3, 3);
            this.tlpGlobalParameters.Controls.Add(this.btnEdit, 2, 3);
            this.tlpGlobalParameters.Controls.Add(this.btnAdd, 1, 3);
            this.tlpGlobalParameters.Controls.Add(this.btnSave, 2, 5);
            this.tlpGlobalParameters.Controls.Add(this.btnCancelGlobalParameter, 3, 5);
            this.tlpGlobalParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGlobalParameters.Location = new System.Drawing.Point(0, 0);
            this.tlpGlobalParameters.Name = "tlpGlobalParameters";
            this.tlpGlobalParameters.RowCount = 7;
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpGlobalParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGlobalParameters.Size = new System.Drawing.Size(592, 466);
            this.tlpGlobalParameters.TabIndex = 2;
            // 
            // igvGlobalParameters
            // 
            this.igvGlobalParameters.AllowUserToAddRows = false;
            this.igvGlobalParameters.AllowUserToDeleteRows = false;
            this.igvGlobalParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.igvGlobalParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParameter,
            this.colDataType,
            this.colValue});
            this.tlpGlobalParameters.SetColumnSpan(this.igvGlobalParameters, 3);
            this.igvGlobalParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.igvGlobalParameters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.igvGlobalParameters.ImageList = null;
            this.igvGlobalParameters.Location = new System.Drawing.Point(13, 13);
            this.igvGlobalParameters.Name = "igvGlobalParameters";
            this.igvGlobalParameters.RootNode.Group = null;
            this.igvGlobalParameters.RootNode.IsGroupNode = false;
            this.igvGlobalParameters.RootNode.NodeData = null;
            this.igvGlobalParameters.Size = new System.Drawing.Size(566, 354);
            this.igvGlobalParameters.TabIndex = 0;
            this.igvGlobalParameters.SelectionChanged += new System.EventHandler(this.igvGlobalParameters_SelectionChanged);
            // 
            // colParameter
            // 
            this.colParameter.DataPropertyName = "Name";
            this.colParameter.DefaultNodeImage = null;
            this.colParameter.HeaderText = "Parameter";
            this.colParameter.Name = "colParameter";
            this.colParameter.ReadOnly = true;
            this.colParameter.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colParameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDataType
            // 
            this.colDataType.DataPropertyName = "DataType";
            this.colDataType.HeaderText = "Data Type";
            this.colDataType.Name = "colDataType";
            this.colDataType.ReadOnly = true;
            this.colDataType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colValue
            // 
            this.colValue.DataPropertyName = "ModelValue";
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.ReadOnly = true;
            this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnDelete
            // 
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDelete.Location = new System.Drawing.Point(504, 383);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 27);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnEdit.Location = new System.Drawing.Point(404, 383);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 27);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAdd.Location = new System.Drawing.Point(304, 383);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 27);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.Location = new System.Drawing.Point(404, 426);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancelGlobalParameter
            // 
            this.btnCancelGlobalParameter.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancelGlobalParameter.Location = new System.Drawing.Point(504, 426);
            this.btnCancelGlobalParameter.Name = "btnCancelGlobalParameter";
            this.btnCancelGlobalParameter.Size = new System.Drawing.Size(75, 27);
            this.btnCancelGlobalParameter.TabIndex = 5;
            this.btnCancelGlobalParameter.Text = "Cancel";
            this.btnCancelGlobalParameter.UseVisualStyleBackColor = true;
            this.btnCancelGlobalParameter.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmGlobalParameters
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 466);
            this.Controls.Add(this.tlpGlobalParameters);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmGlobalParameters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Global Parameters";
            this.tlpGlobalParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.igvGlobalParameters)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpGlobalParameters;
        private Insight.PresentationLayer.UserControls.TreeGridView.InsightGridView igvGlobalParameters;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnSave;
        private Insight.PresentationLayer.UserControls.TreeGridView.InsightGridColumn colParameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.Button btnCancelGlobalParameter;
    }
}
