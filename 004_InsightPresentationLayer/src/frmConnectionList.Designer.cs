namespace Insight.PresentationLayer
{
    partial class frmConnectionList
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
            this.dgvConnectionList = new System.Windows.Forms.DataGridView();
            this.ColConnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colConTyoe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataProvider = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDatabase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelectDatabase = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectionList)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvConnectionList
            // 
            this.dgvConnectionList.AllowUserToAddRows = false;
            this.dgvConnectionList.AllowUserToDeleteRows = false;
            this.dgvConnectionList.AllowUserToResizeColumns = false;
            this.dgvConnectionList.AllowUserToResizeRows = false;
            this.dgvConnectionList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnectionList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColConnName,
            this.colConTyoe,
            this.colDataProvider,
            this.colDataSource,
            this.colDatabase});
            this.dgvConnectionList.Location = new System.Drawing.Point(24, 37);
            this.dgvConnectionList.Name = "dgvConnectionList";
            this.dgvConnectionList.ReadOnly = true;
            this.dgvConnectionList.Size = new System.Drawing.Size(643, 176);
            this.dgvConnectionList.TabIndex = 0;
            this.dgvConnectionList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConnectionList_CellDoubleClick);
            // 
            // ColConnName
            // 
            this.ColConnName.DataPropertyName = "ConnectionName";
            this.ColConnName.HeaderText = "Connection Name";
            this.ColConnName.Name = "ColConnName";
            this.ColConnName.ReadOnly = true;
            this.ColConnName.Width = 150;
            // 
            // colConTyoe
            // 
            this.colConTyoe.DataPropertyName = "ConnectionType";
            this.colConTyoe.HeaderText = "Connection Type";
            this.colConTyoe.Name = "colConTyoe";
            this.colConTyoe.ReadOnly = true;
            this.colConTyoe.Width = 150;
            // 
            // colDataProvider
            // 
            this.colDataProvider.DataPropertyName = "DataProvider";
            this.colDataProvider.HeaderText = "Data Provider";
            this.colDataProvider.Name = "colDataProvider";
            this.colDataProvider.ReadOnly = true;
            this.colDataProvider.Visible = false;
            // 
            // colDataSource
            // 
            this.colDataSource.DataPropertyName = "DataSource";
            this.colDataSource.HeaderText = "Server";
            this.colDataSource.Name = "colDataSource";
            this.colDataSource.ReadOnly = true;
            this.colDataSource.Width = 150;
            // 
            // colDatabase
            // 
            this.colDatabase.DataPropertyName = "InitialCatalog";
            this.colDatabase.HeaderText = "Database";
            this.colDatabase.Name = "colDatabase";
            this.colDatabase.ReadOnly = true;
            this.colDatabase.Width = 130;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(39, 238);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 27);
            this.btnNew.TabIndex = 1;
            this.btnNew.Text = "&New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(120, 238);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 27);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(201, 238);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 27);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(590, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelectDatabase
            // 
            this.btnSelectDatabase.Location = new System.Drawing.Point(485, 238);
            this.btnSelectDatabase.Name = "btnSelectDatabase";
            this.btnSelectDatabase.Size = new System.Drawing.Size(99, 27);
            this.btnSelectDatabase.TabIndex = 6;
            this.btnSelectDatabase.Text = "&Select Database";
            this.btnSelectDatabase.UseVisualStyleBackColor = true;
            this.btnSelectDatabase.Click += new System.EventHandler(this.btnSelectDatabase_Click);
            // 
            // frmConnectionList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 304);
            this.Controls.Add(this.btnSelectDatabase);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.dgvConnectionList);
            this.MaximizeBox = false;
            this.Name = "frmConnectionList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connections";
            this.Load += new System.EventHandler(this.frmConnectionList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectionList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvConnectionList;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelectDatabase;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColConnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colConTyoe;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataProvider;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDatabase;
    }
}
