namespace Insight.PresentationLayer.UserControls
{
    partial class uCtrlSettingsAndParameters
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcSettingsAndParameters = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExpandCollapse = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tlpParameters = new System.Windows.Forms.TableLayoutPanel();
            this.btnEditParameter = new System.Windows.Forms.Button();
            this.btnExpand = new System.Windows.Forms.Button();
            this.btnDeleteParameter = new System.Windows.Forms.Button();
            this.btnAddParameter = new System.Windows.Forms.Button();
            this.insightGridView1 = new Insight.PresentationLayer.UserControls.TreeGridView.InsightGridView();
            this.igvParameters = new Insight.PresentationLayer.UserControls.TreeGridView.InsightGridView();
            this.colParameterName = new Insight.PresentationLayer.UserControls.TreeGridView.InsightGridColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInherit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProjectInherited = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colProjectValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSolutionInherited = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSolutionValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGlobalValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new Insight.PresentationLayer.UserControls.TreeGridView.InsightGridColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.txtModelValueDetail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tcSettingsAndParameters.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tlpParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.insightGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.igvParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // tcSettingsAndParameters
            // 
            this.tcSettingsAndParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcSettingsAndParameters.Controls.Add(this.tabPage1);
            this.tcSettingsAndParameters.Controls.Add(this.tabPage2);
            this.tcSettingsAndParameters.Location = new System.Drawing.Point(0, 0);
            this.tcSettingsAndParameters.Name = "tcSettingsAndParameters";
            this.tcSettingsAndParameters.SelectedIndex = 0;
            this.tcSettingsAndParameters.Size = new System.Drawing.Size(516, 307);
            this.tcSettingsAndParameters.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(508, 281);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.insightGridView1);
            this.panel2.Location = new System.Drawing.Point(7, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(501, 238);
            this.panel2.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExpandCollapse);
            this.panel1.Location = new System.Drawing.Point(7, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(172, 28);
            this.panel1.TabIndex = 1;
            // 
            // btnExpandCollapse
            // 
            this.btnExpandCollapse.Location = new System.Drawing.Point(2, 4);
            this.btnExpandCollapse.Name = "btnExpandCollapse";
            this.btnExpandCollapse.Size = new System.Drawing.Size(108, 23);
            this.btnExpandCollapse.TabIndex = 0;
            this.btnExpandCollapse.Text = "Expand";
            this.btnExpandCollapse.UseVisualStyleBackColor = true;
            this.btnExpandCollapse.Click += new System.EventHandler(this.btnExpandCollapse_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tlpParameters);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(508, 281);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Parameters";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tlpParameters
            // 
            this.tlpParameters.ColumnCount = 7;
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameters.Controls.Add(this.btnEditParameter, 3, 5);
            this.tlpParameters.Controls.Add(this.btnExpand, 1, 1);
            this.tlpParameters.Controls.Add(this.btnDeleteParameter, 5, 5);
            this.tlpParameters.Controls.Add(this.btnAddParameter, 1, 5);
            this.tlpParameters.Controls.Add(this.igvParameters, 1, 3);
            this.tlpParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpParameters.Location = new System.Drawing.Point(3, 3);
            this.tlpParameters.Name = "tlpParameters";
            this.tlpParameters.RowCount = 7;
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParameters.Size = new System.Drawing.Size(502, 275);
            this.tlpParameters.TabIndex = 0;
            // 
            // btnEditParameter
            // 
            this.btnEditParameter.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnEditParameter.Location = new System.Drawing.Point(495, 238);
            this.btnEditParameter.MinimumSize = new System.Drawing.Size(75, 24);
            this.btnEditParameter.Name = "btnEditParameter";
            this.btnEditParameter.Size = new System.Drawing.Size(75, 24);
            this.btnEditParameter.TabIndex = 2;
            this.btnEditParameter.Text = "Edit";
            this.btnEditParameter.UseVisualStyleBackColor = true;
            this.btnEditParameter.Click += new System.EventHandler(this.btnEditParameter_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnExpand.Location = new System.Drawing.Point(13, 8);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(75, 24);
            this.btnExpand.TabIndex = 0;
            this.btnExpand.Text = "Expand";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnDeleteParameter
            // 
            this.btnDeleteParameter.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDeleteParameter.Location = new System.Drawing.Point(3, 258);
            this.btnDeleteParameter.MinimumSize = new System.Drawing.Size(75, 24);
            this.btnDeleteParameter.Name = "btnDeleteParameter";
            this.btnDeleteParameter.Size = new System.Drawing.Size(75, 24);
            this.btnDeleteParameter.TabIndex = 1;
            this.btnDeleteParameter.Text = "Delete";
            this.btnDeleteParameter.UseVisualStyleBackColor = true;
            this.btnDeleteParameter.Click += new System.EventHandler(this.btnDeleteParameter_Click);
            // 
            // btnAddParameter
            // 
            this.btnAddParameter.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAddParameter.Location = new System.Drawing.Point(414, 238);
            this.btnAddParameter.Name = "btnAddParameter";
            this.btnAddParameter.Size = new System.Drawing.Size(75, 14);
            this.btnAddParameter.TabIndex = 3;
            this.btnAddParameter.Text = "Add";
            this.btnAddParameter.UseVisualStyleBackColor = true;
            this.btnAddParameter.Click += new System.EventHandler(this.btnAddParameter_Click);
            // 
            // insightGridView1
            // 
            this.insightGridView1.AllowUserToAddRows = false;
            this.insightGridView1.AllowUserToDeleteRows = false;
            this.insightGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.insightGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.insightGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.txtModelValueDetail,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11,
            this.Column12});
            this.insightGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.insightGridView1.ImageList = null;
            this.insightGridView1.Location = new System.Drawing.Point(0, 0);
            this.insightGridView1.Name = "insightGridView1";
            this.insightGridView1.RootNode.Group = null;
            this.insightGridView1.RootNode.IsGroupNode = false;
            this.insightGridView1.RootNode.NodeData = null;
            this.insightGridView1.Size = new System.Drawing.Size(501, 238);
            this.insightGridView1.TabIndex = 0;
            this.insightGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.insightGridView1_CellValueChanged);
            this.insightGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.insightGridView1_RowsAdded);
            this.insightGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.insightGridView1_CurrentCellDirtyStateChanged);
            this.insightGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.insightGridView1_DataError);
            this.insightGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.insightGridView1_CellEnter);
            // 
            // igvParameters
            // 
            this.igvParameters.AllowUserToAddRows = false;
            this.igvParameters.AllowUserToDeleteRows = false;
            this.igvParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.igvParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParameterName,
            this.colDataType,
            this.colInherit,
            this.colValue,
            this.colProjectInherited,
            this.colProjectValue,
            this.colSolutionInherited,
            this.colSolutionValue,
            this.colGlobalValue});
            this.tlpParameters.SetColumnSpan(this.igvParameters, 5);
            this.igvParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.igvParameters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.igvParameters.ImageList = null;
            this.igvParameters.Location = new System.Drawing.Point(3, 198);
            this.igvParameters.Name = "igvParameters";
            this.igvParameters.RootNode.Group = null;
            this.igvParameters.RootNode.IsGroupNode = false;
            this.igvParameters.RootNode.NodeData = null;
            this.igvParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.igvParameters.Size = new System.Drawing.Size(386, 1);
            this.igvParameters.TabIndex = 4;
            this.igvParameters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.igvParameters_CellValueChanged);
            this.igvParameters.CurrentCellDirtyStateChanged += new System.EventHandler(this.igvParameters_CurrentCellDirtyStateChanged);
            this.igvParameters.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.igvParameters_DataError);
            this.igvParameters.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.igvParameters_CellEnter);
            this.igvParameters.SelectionChanged += new System.EventHandler(this.igvParameters_SelectionChanged);
            // 
            // colParameterName
            // 
            this.colParameterName.DefaultNodeImage = null;
            this.colParameterName.HeaderText = "Parameter";
            this.colParameterName.Name = "colParameterName";
            this.colParameterName.ReadOnly = true;
            this.colParameterName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colParameterName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDataType
            // 
            this.colDataType.HeaderText = "DataType";
            this.colDataType.Name = "colDataType";
            this.colDataType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDataType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colInherit
            // 
            this.colInherit.HeaderText = "Inherit";
            this.colInherit.Name = "colInherit";
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colProjectInherited
            // 
            this.colProjectInherited.HeaderText = "Project Inherited";
            this.colProjectInherited.Name = "colProjectInherited";
            this.colProjectInherited.ReadOnly = true;
            this.colProjectInherited.Visible = false;
            // 
            // colProjectValue
            // 
            this.colProjectValue.HeaderText = "Project Value";
            this.colProjectValue.Name = "colProjectValue";
            this.colProjectValue.ReadOnly = true;
            this.colProjectValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colProjectValue.Visible = false;
            // 
            // colSolutionInherited
            // 
            this.colSolutionInherited.HeaderText = "Solution Inherited";
            this.colSolutionInherited.Name = "colSolutionInherited";
            this.colSolutionInherited.ReadOnly = true;
            this.colSolutionInherited.Visible = false;
            // 
            // colSolutionValue
            // 
            this.colSolutionValue.HeaderText = "Solution Value";
            this.colSolutionValue.Name = "colSolutionValue";
            this.colSolutionValue.ReadOnly = true;
            this.colSolutionValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSolutionValue.Visible = false;
            // 
            // colGlobalValue
            // 
            this.colGlobalValue.DataPropertyName = "GlobalValue";
            this.colGlobalValue.HeaderText = "Global Value";
            this.colGlobalValue.Name = "colGlobalValue";
            this.colGlobalValue.ReadOnly = true;
            this.colGlobalValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colGlobalValue.Visible = false;
            // 
            // Column1
            // 
            this.Column1.DefaultNodeImage = null;
            this.Column1.HeaderText = "Setting";
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 200;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Model Inherit";
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Model Value";
            this.Column3.Name = "Column3";
            // 
            // txtModelValueDetail
            // 
            this.txtModelValueDetail.HeaderText = "Value Detail";
            this.txtModelValueDetail.MaxInputLength = 100;
            this.txtModelValueDetail.Name = "txtModelValueDetail";
            this.txtModelValueDetail.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Project Inherit";
            this.Column5.Name = "Column5";
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Project Value";
            this.Column6.Name = "Column6";
            // 
            // Column7
            // 
            this.Column7.HeaderText = "Value Detail";
            this.Column7.MaxInputLength = 100;
            this.Column7.Name = "Column7";
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "Solution Inherit";
            this.Column8.Name = "Column8";
            // 
            // Column9
            // 
            this.Column9.HeaderText = "Solution Value";
            this.Column9.Name = "Column9";
            // 
            // Column10
            // 
            this.Column10.HeaderText = "Value Detail";
            this.Column10.MaxInputLength = 100;
            this.Column10.Name = "Column10";
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column11
            // 
            this.Column11.HeaderText = "Global Value";
            this.Column11.Name = "Column11";
            // 
            // Column12
            // 
            this.Column12.HeaderText = "Value Detail";
            this.Column12.MaxInputLength = 100;
            this.Column12.Name = "Column12";
            this.Column12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // uCtrlSettingsAndParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcSettingsAndParameters);
            this.Name = "uCtrlSettingsAndParameters";
            this.Size = new System.Drawing.Size(516, 307);
            this.tcSettingsAndParameters.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tlpParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.insightGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.igvParameters)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        
        private System.Windows.Forms.TabControl tcSettingsAndParameters;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tlpParameters;
        private System.Windows.Forms.Button btnExpand;
        private System.Windows.Forms.Button btnDeleteParameter;
        private System.Windows.Forms.Button btnEditParameter;
        private System.Windows.Forms.Button btnAddParameter;
        private TreeGridView.InsightGridView igvParameters;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExpandCollapse;
        private TreeGridView.InsightGridColumn colParameterName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colInherit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colProjectInherited;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProjectValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSolutionInherited;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSolutionValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGlobalValue;
        private System.Windows.Forms.Panel panel2;
        private TreeGridView.InsightGridView insightGridView1;
        private TreeGridView.InsightGridColumn Column1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column2;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtModelValueDetail;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column8;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
    }
}
