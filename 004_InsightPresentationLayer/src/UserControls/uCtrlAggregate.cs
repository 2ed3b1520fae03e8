/*
 * Edits one Aggregate model action. It selects the "Aggregate" meta action in cbActions and loads
 * the action's properties into a PropertyGridControl. The user then moves columns of a chosen
 * source action from lstColumnNames into dgvSelectedColumns, where each column gets an aggregate
 * operation and an alias. Setting Mode builds the property grid. SetSelectedAction then runs
 * LoadProperties, which in update mode also fills sourceColumnsList from the source and restores
 * the saved selection. Picking a new SourceName rebuilds both sides through GetParentProperties.
 * btnSave_Click serializes every property, adds or updates the action, rewrites its column rows
 * and closes the parent form.
 */
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Insight.BusinessEntities;

using Insight.BusinessLayer;

namespace Insight.PresentationLayer.UserControls
{
    /// <summary>
    /// UserControl for creating an Aggregate action.
    /// </summary>
    public class uCtrlAggregate : UserControl
    {
        #region Designer Variables

        private System.ComponentModel.IContainer components;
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
        private System.Windows.Forms.TableLayoutPanel tlpColumns;
        private System.Windows.Forms.TableLayoutPanel tlpAddRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.DataGridView dgvSelectedColumns;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ListBox lstColumnNames;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.CheckBox chkSelectAll;
        /// <summary>
        /// Grid column 0. The code reads it both as Cells[0] and by the name "columnName". Its
        /// value is the alias of a source column, and that alias is the key used to find the column
        /// in sourceColumnsList.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        /// <summary>
        /// Grid column 1. It holds an AggregateOperation chosen from a per-row combo data source
        /// that AggregateFunctions builds from the column's SQL data type.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn Operations;
        /// <summary>
        /// Grid column 2 holds the output alias. CheckNull refuses to save when it is blank, and
        /// CellEndEdit rejects a value already used by another row.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn aliasNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Panel pnlPropertyGrid;

        #endregion

        #region Member Variables

        /// <summary>
        /// Mode of the control (create or update).
        /// </summary>
        private EditModes mode;

        /// <summary>
        /// Mode in which the source selection changed.
        /// </summary>
        private EditModes onSelectMode;

        /// <summary>
        /// ID of the selected model action.
        /// </summary>
        private int modelActionID;

        /// <summary>
        /// ID of the selected model.
        /// </summary>
        private int modelID;

        /// <summary>
        /// Save button of the control.
        /// </summary>
        private Button buttonSave;

        /// <summary>
        /// Property grid holding the action properties.
        /// </summary>
        private Insight.PresentationLayer.CustomControls.PropertyGridControl objPropertyGrid;

        /// <summary>
        /// Columns already selected for the action.
        /// </summary>
        private List<TableViewColumns> lstSelectedColumns;

        /// <summary>
        /// Display names of the source columns.
        /// </summary>
        private List<string> lstColumns;

        /// <summary>
        /// Source columns shown in the columns list.
        /// </summary>
        private List<TableViewColumns> lstTableViewColumns;

        /// <summary>
        /// ID of the source model action.
        /// </summary>
        private int parentModelActionId;

        /// <summary>
        /// Model actions of the selected model.
        /// </summary>
        private DataSet dsModelActions;

        /// <summary>
        /// The description of the action.
        /// </summary>
        private string actionDescription;

        /// <summary>
        /// Flag to indicate whether any value has been changed.
        /// </summary>
        public bool isDirty;

        /// <summary>
        /// Control holding the filter conditions.
        /// </summary>
        private uCtrlConditions objCtrlConditions;

        /// <summary>
        /// Width of the first column of the grids.
        /// </summary>
        private int iColumnWidth;

        /// <summary>
        /// Flag to indicate whether the create mode has been cancelled or not.
        /// </summary>
        private bool isCancelled = true;

        /// <summary>
        /// Object to manage Action related functions.
        /// </summary>
        private BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);

        /// <summary>
        /// Object to manage model action related functions.
        /// </summary>
        private BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);

        /// <summary>
        /// Object to manage Connection properties.
        /// </summary>
        private BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);

        /// <summary>
        /// Object to manage Model Action Column Information.
        /// </summary>
        private BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

        /// <summary>
        /// The name of the action.
        /// </summary>
        private string actionName = string.Empty;

        /// <summary>
        /// Source of the import action.
        /// </summary>
        private string source = string.Empty;

        /// <summary>
        /// List of available columns in the source.
        /// </summary>
        private List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();

        /// <summary>
        /// List of selected columns from the source.
        /// </summary>
        private List<SlnModelActionColumnInfo> selectedColumnsList = new List<SlnModelActionColumnInfo>();
        #endregion

        /// <summary>
        /// Object to manage Model related functions.
        /// </summary>
        private BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);

        #region Constructor

        /// <summary>
        /// Constructor for uCtrlAggregate.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="modelActionID"></param>
        /// <param name="modelID"></param>
        public uCtrlAggregate(EditModes mode, int modelActionID, int modelID)
        {
            // InitializeComponent has to run first so that the text boxes, grid and panel exist
            // before the bindings and the property grid below refer to them.
            InitializeComponent();
            objCtrlConditions = new uCtrlConditions();
            // Edits in the two boxes are written through the ActionName and ActionDescription
            // setters. Those setters set isDirty only when the text actually differs.
            txtActionName.DataBindings.Add("Text", this, "ActionName");
            txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");
            // ModelActionID and ModelID are set before SetSelectedAction runs, because
            // LoadProperties uses both to read the model's actions and this action's saved
            // properties.
            ModelActionID = modelActionID;
            ModelID = modelID;
            // Setting Mode creates a new objPropertyGrid and fills cbActions. The grid has to
            // exist before it is docked and added to pnlPropertyGrid below.
            Mode = mode;

            objPropertyGrid.Dock = DockStyle.Fill;
            pnlPropertyGrid.Controls.Add(objPropertyGrid);

            // Every grid row is built by hand with explicit cells, so automatic column generation
            // is turned off.
            dgvSelectedColumns.AutoGenerateColumns = false;
            // Finds the Aggregate row in cbActions and loads its properties. In update mode this
            // also fills lstColumnNames and the selected columns grid.
            SetSelectedAction();

            cbActions.Focus();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing managed resources and when it
            // was created; base.Dispose still runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A split container holds the editing table on the left and the
        /// property-grid panel on the right. tlpLeft places the action combo in row 1, the name in
        /// row 3, the description in row 7, Select All in row 8, the column picker in row 9 and
        /// Save/Cancel in row 12. The action combo and Select All start disabled, and every event
        /// handler of this control is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.txtActionDescription = new System.Windows.Forms.TextBox();
            this.txtActionName = new System.Windows.Forms.TextBox();
            this.cbActions = new System.Windows.Forms.ComboBox();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblActionName = new System.Windows.Forms.Label();
            this.lblActions = new System.Windows.Forms.Label();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveModel = new System.Windows.Forms.Button();
            this.tlpColumns = new System.Windows.Forms.TableLayoutPanel();
            this.tlpAddRemove = new System.Windows.Forms.TableLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.dgvSelectedColumns = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Operations = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.aliasNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lstColumnNames = new System.Windows.Forms.ListBox();
            this.lblColumn = new System.Windows.Forms.Label();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.pnlPropertyGrid = new System.Windows.Forms.Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.tlpColumns.SuspendLayout();
            this.tlpAddRemove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedColumns)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.tlpLeft);
            this.scMain.Panel1MinSize = 300;
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.pnlPropertyGrid);
            this.scMain.Panel2MinSize = 100;
            this.scMain.Size = new System.Drawing.Size(750, 500);
            this.scMain.SplitterDistance = 500;
            this.scMain.TabIndex = 1;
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
            this.tlpLeft.Controls.Add(this.tlpButtons, 1, 12);
            this.tlpLeft.Controls.Add(this.tlpColumns, 1, 9);
            this.tlpLeft.Controls.Add(this.chkSelectAll, 1, 8);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 13;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.Size = new System.Drawing.Size(500, 500);
            this.tlpLeft.TabIndex = 0;
            // 
            // txtActionDescription
            // 
            this.tlpLeft.SetColumnSpan(this.txtActionDescription, 3);
            this.txtActionDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtActionDescription.Location = new System.Drawing.Point(8, 98);
            this.txtActionDescription.Multiline = true;
            this.txtActionDescription.Name = "txtActionDescription";
            this.txtActionDescription.Size = new System.Drawing.Size(484, 64);
            this.txtActionDescription.TabIndex = 5;
            this.txtActionDescription.Leave += new System.EventHandler(this.txtActionDescription_Leave);
            // 
            // txtActionName
            // 
            this.txtActionName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtActionName.Location = new System.Drawing.Point(118, 38);
            this.txtActionName.MaxLength = 100;
            this.txtActionName.Name = "txtActionName";
            this.txtActionName.Size = new System.Drawing.Size(374, 20);
            this.txtActionName.TabIndex = 3;
            // 
            // cbActions
            // 
            this.cbActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbActions.Enabled = false;
            this.cbActions.FormattingEnabled = true;
            this.cbActions.Location = new System.Drawing.Point(118, 8);
            this.cbActions.Name = "cbActions";
            this.cbActions.Size = new System.Drawing.Size(374, 21);
            this.cbActions.TabIndex = 1;
            this.cbActions.SelectedIndexChanged += new System.EventHandler(this.cbActions_SelectedIndexChanged);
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
            this.tlpButtons.ColumnCount = 3;
            this.tlpLeft.SetColumnSpan(this.tlpButtons, 3);
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tlpButtons.Controls.Add(this.btnCancel, 2, 0);
            this.tlpButtons.Controls.Add(this.btnSaveModel, 0, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(8, 464);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(484, 33);
            this.tlpButtons.TabIndex = 8;
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(406, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Leave += new System.EventHandler(this.btnCancel_Leave);
            // 
            // btnSaveModel
            // 
            this.btnSaveModel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveModel.Location = new System.Drawing.Point(312, 3);
            this.btnSaveModel.Name = "btnSaveModel";
            this.btnSaveModel.Size = new System.Drawing.Size(75, 27);
            this.btnSaveModel.TabIndex = 0;
            this.btnSaveModel.Text = "&Save";
            this.btnSaveModel.UseVisualStyleBackColor = true;
            this.btnSaveModel.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tlpColumns
            // 
            this.tlpColumns.ColumnCount = 4;
            this.tlpLeft.SetColumnSpan(this.tlpColumns, 3);
            this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpColumns.Controls.Add(this.tlpAddRemove, 1, 0);
            this.tlpColumns.Controls.Add(this.dgvSelectedColumns, 2, 0);
            this.tlpColumns.Controls.Add(this.tableLayoutPanel1, 3, 0);
            this.tlpColumns.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tlpColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpColumns.Location = new System.Drawing.Point(8, 193);
            this.tlpColumns.Name = "tlpColumns";
            this.tlpColumns.RowCount = 1;
            this.tlpColumns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpColumns.Size = new System.Drawing.Size(484, 255);
            this.tlpColumns.TabIndex = 7;
            // 
            // tlpAddRemove
            // 
            this.tlpAddRemove.ColumnCount = 1;
            this.tlpAddRemove.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAddRemove.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAddRemove.Controls.Add(this.btnAdd, 0, 0);
            this.tlpAddRemove.Controls.Add(this.btnRemove, 0, 2);
            this.tlpAddRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAddRemove.Location = new System.Drawing.Point(123, 3);
            this.tlpAddRemove.Name = "tlpAddRemove";
            this.tlpAddRemove.RowCount = 3;
            this.tlpAddRemove.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpAddRemove.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpAddRemove.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpAddRemove.Size = new System.Drawing.Size(34, 249);
            this.tlpAddRemove.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnAdd.Location = new System.Drawing.Point(3, 93);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRemove.Location = new System.Drawing.Point(3, 132);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(28, 23);
            this.btnRemove.TabIndex = 1;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // dgvSelectedColumns
            // 
            this.dgvSelectedColumns.AllowUserToAddRows = false;
            this.dgvSelectedColumns.AllowUserToDeleteRows = false;
            this.dgvSelectedColumns.AllowUserToResizeRows = false;
            this.dgvSelectedColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSelectedColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelectedColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.Operations,
            this.aliasNameColumn});
            this.dgvSelectedColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectedColumns.Location = new System.Drawing.Point(163, 3);
            this.dgvSelectedColumns.Name = "dgvSelectedColumns";
            this.dgvSelectedColumns.RowHeadersVisible = false;
            this.dgvSelectedColumns.RowHeadersWidth = 20;
            this.dgvSelectedColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSelectedColumns.Size = new System.Drawing.Size(278, 249);
            this.dgvSelectedColumns.TabIndex = 2;
            this.dgvSelectedColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSelectedColumns_CellValueChanged);
            this.dgvSelectedColumns.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSelectedColumns_CellEndEdit);
            this.dgvSelectedColumns.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvSelectedColumns_EditingControlShowing);
            this.dgvSelectedColumns.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSelectedColumns_DataError);
            // 
            // columnName
            // 
            this.columnName.FillWeight = 89.97913F;
            this.columnName.HeaderText = "Selected";
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            // 
            // Operations
            // 
            this.Operations.FillWeight = 57.7366F;
            this.Operations.HeaderText = "Operations";
            this.Operations.MinimumWidth = 70;
            this.Operations.Name = "Operations";
            this.Operations.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // aliasNameColumn
            // 
            this.aliasNameColumn.FillWeight = 152.2842F;
            this.aliasNameColumn.HeaderText = "Alias Name";
            this.aliasNameColumn.Name = "aliasNameColumn";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnUp, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDown, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(447, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(34, 249);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // btnUp
            // 
            this.btnUp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnUp.Location = new System.Drawing.Point(3, 93);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(28, 23);
            this.btnUp.TabIndex = 0;
            this.btnUp.Text = "/\\";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(3, 132);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(28, 23);
            this.btnDown.TabIndex = 1;
            this.btnDown.Text = "\\/";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lstColumnNames, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblColumn, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(114, 249);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lstColumnNames
            // 
            this.lstColumnNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstColumnNames.FormattingEnabled = true;
            this.lstColumnNames.Location = new System.Drawing.Point(3, 23);
            this.lstColumnNames.Name = "lstColumnNames";
            this.lstColumnNames.Size = new System.Drawing.Size(108, 212);
            this.lstColumnNames.TabIndex = 1;
            // 
            // lblColumn
            // 
            this.lblColumn.AutoSize = true;
            this.lblColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblColumn.Location = new System.Drawing.Point(3, 0);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new System.Drawing.Size(108, 20);
            this.lblColumn.TabIndex = 0;
            this.lblColumn.Text = "Columns";
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Enabled = false;
            this.chkSelectAll.Location = new System.Drawing.Point(8, 168);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(70, 17);
            this.chkSelectAll.TabIndex = 6;
            this.chkSelectAll.Text = "Select All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // pnlPropertyGrid
            // 
            this.pnlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlPropertyGrid.Name = "pnlPropertyGrid";
            this.pnlPropertyGrid.Size = new System.Drawing.Size(246, 500);
            this.pnlPropertyGrid.TabIndex = 6;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 89.97913F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Selected";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 76;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 152.2842F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Alias Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 129;
            // 
            // uCtrlAggregate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scMain);
            this.Name = "uCtrlAggregate";
            this.Size = new System.Drawing.Size(750, 500);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpLeft.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tlpColumns.ResumeLayout(false);
            this.tlpAddRemove.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedColumns)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Save button on the Action Properties Form.
        /// </summary>
        public Button ButtonSave
        {
            // Each read copies btnSaveModel into buttonSave and returns it, so the host form works
            // with the same Save button that runs btnSave_Click.
            get
            {
                return buttonSave = btnSaveModel; //pass Save button
            }
        }

        /// <summary>
        /// Holds the value of whether the creation process has been cancelled.
        /// </summary>
        public bool IsCancelled
        {
            // Starts true. btnSave_Click sets it to false and btnCancel_Click sets it to true, so
            // a host can read it after the parent form has closed.
            get { return isCancelled; }
            set { isCancelled = value; }
        }

        /// <summary>
        /// The name of the action.
        /// </summary>
        public string ActionName
        {
            get { return actionName; }
            set
            {
                // Only a different value marks the control dirty. LoadProperties resets isDirty
                // after it assigns the loaded or generated name.
                if (!actionName.Equals(value))
                {
                    actionName = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// The description of the action.
        /// </summary>
        public string ActionDescription
        {
            get { return actionDescription; }
            set
            {
                // actionDescription starts null, and the string != operator compares content and
                // accepts null, so the first non-null description counts as a change.
                if (actionDescription != value)
                {
                    actionDescription = value;
                    isDirty = true;
                }
            }
        }
         /// <summary>
        /// Holds the value for whether the Action Properties Control is in create or update mode.
        /// </summary>
        public EditModes Mode
        {
            get { return mode; }
            set
            {
                // Each assignment builds a new PropertyGridControl named "Action" and attaches its
                // value-changed and leave handlers. Any earlier grid instance is replaced. The
                // caller adds the new grid to pnlPropertyGrid, as the constructor and
                // LoadProperties do.
                mode = value;
                objPropertyGrid = new Insight.PresentationLayer.CustomControls.PropertyGridControl("Action");
                objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
                objPropertyGrid.Leave += new EventHandler(objPropertyGrid_Leave);
                objPropertyGrid.Name = "Action";
                // cbActions must hold the meta actions before SetSelectedAction scans them for
                // "Aggregate".
                ListMetaActions();
            }
        }

        /// <summary>
        /// The mode in which onSelect event of the update mode is called.
        /// </summary>
        public EditModes OnSelectMode
        {
            // Set to OnSelectChange when the user picks a new SourceName in the grid.
            // GetParentProperties then skips restoring the saved columns, so the grid starts empty
            // for the new source.
            get { return onSelectMode; }
            set { onSelectMode = value; }
        }

        /// <summary>
        /// Holds the value for the selected model action from the Actions treeView.
        /// </summary>
        public int ModelActionID
        {
            get { return modelActionID; }
            set { modelActionID = value; }
        }

        /// <summary>
        /// Holds the value for the ModelID of the selected model from the Actions treeview.
        /// </summary>
        public int ModelID
        {
            get { return modelID; }
            set { modelID = value; }
        }

        /// <summary>
        /// Holds the value of the width of the first column of the grids.
        /// </summary>
        public int ColumnWidth
        {
            // Read only by ListSelectedColumns, which passes it to
            // GlobalFunctions.SetGridColumnWidths together with the selected columns grid.
            get { return iColumnWidth; }
            set { iColumnWidth = value; }
        }
        /// <summary>
        /// Property Grid of the Action Properties Form.
        /// </summary>
        public Insight.PresentationLayer.CustomControls.PropertyGridControl ActionPropertyGrid
        {
            get { return objPropertyGrid; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the action type of the given model action.
        /// </summary>
        /// <param name="iModelActionID"></param>
        /// <returns></returns>
        private string GetActionType(int iModelActionID)
        {
            // Scans the first table of dsModelActions, which LoadProperties fills, for the row
            // whose ModelActionID matches and returns its ActionName. It returns null when the
            // data set is not loaded, has no rows or no row matches, and also after an error
            // message has been shown.
            try
            {
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    DataTable modelActionsTable = dsModelActions.Tables[0];
                    if (modelActionsTable != null && modelActionsTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in modelActionsTable.Rows)
                        {
                            // The ID goes through its string form, so a DBNull value becomes ""
                            // and Convert throws. The catch shows the message and the method
                            // returns null.
                            if (Convert.ToInt32(row["ModelActionID"].ToString()) == iModelActionID)
                                return row["ActionName"].ToString();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Removes the given column from the list of source columns.
        /// </summary>
        /// <param name="objTVC"></param>
        private void RemoveSourceColumns(TableViewColumns objTVC)
        {
            // Finds the entry in lstTableViewColumns whose trimmed ColumnName equals the given
            // column's and removes that object from lstColumnNames. Removal works by reference, so
            // it depends on the list box holding the same objects as lstTableViewColumns, which is
            // how GetParentProperties fills both. lstTableViewColumns itself is not changed.
            try
            {
                if (lstColumnNames.Items.Count > 0)
                {
                    TableViewColumns columnToRemove = null;
                    foreach (TableViewColumns tableViewColumn in lstTableViewColumns)
                    {
                        if (tableViewColumn.ColumnName.Trim().Equals(objTVC.ColumnName.Trim()))
                        {
                            columnToRemove = tableViewColumn;
                            break;
                        }
                    }
                    if (columnToRemove != null)
                        lstColumnNames.Items.Remove(columnToRemove);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the columns list and the selected columns grid from the source columns.
        /// </summary>
        /// <param name="dsProperties"></param>
        private void GetParentProperties(DataSet dsProperties)
        {
            // Rebuilds both sides of the picker from sourceColumnsList. It joins the source column
            // names into the ColumnName property, then splits that string and adds one
            // TableViewColumns per column, shown by its alias, to lstColumnNames,
            // lstTableViewColumns and lstColumns. Unless the source was just changed in the grid,
            // it then turns each entry of lstSelectedColumns back into a grid row and takes that
            // column out of the list box.
            try
            {
                if (Mode == EditModes.Update)
                {
                    objBLModelActionColumnInfo.GetModelActionColumnInfo(ModelActionID);
                }
                string columnNames = string.Empty;
                StringBuilder sb = new StringBuilder();
                int index = 0;
                // For source columns Id, Name and Amount the result is "Id;Name;Amount". No ';' is
                // written after the last item because index is compared with Count - 1.
                foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                {
                    sb.Append(columnInfo.ColumnName.Trim());
                    if (index < sourceColumnsList.Count - 1)
                        sb.Append(';');
                    index++;
                }

                // The joined string goes into the grid's ColumnName property only when that
                // property exists. The loop below uses the same string either way.
                CustomProperty columnProperty = objPropertyGrid.GetCustomProperty("ColumnName");
                if (columnProperty != null)
                    columnProperty.Value = sb.ToString();
                columnNames = sb.ToString();

                // With an empty sourceColumnsList the string is empty, so the list box, grid and
                // lists keep whatever they held before.
                if (columnNames != null && columnNames.Length > 0)
                {
                    string[] columns = columnNames.Split(';');
                    if (columns != null && columns.Length > 0)
                    {
                        // The list box and grid are both cleared before refilling, so switching
                        // the source drops the columns selected earlier. Up and Down stay disabled
                        // until rows are added again.
                        lstColumns = new List<string>();
                        lstColumnNames.Items.Clear();
                        dgvSelectedColumns.Rows.Clear();
                        btnUp.Enabled = false;
                        btnDown.Enabled = false;
                        lstTableViewColumns = new List<TableViewColumns>();
                        int columnIndex = 0;
                        foreach (string column in columns)
                        {
                            // Each name is matched back to its source column by trimmed
                            // ColumnName. The list box item stores the alias, not the column name,
                            // so later lookups from the list box compare aliases.
                            SlnModelActionColumnInfo columnInfo = sourceColumnsList.Find(info => info.ColumnName.Trim().CompareTo(column.Trim()) == 0);
                            TableViewColumns tableViewColumn = new TableViewColumns();
                            tableViewColumn.Index = columnIndex;
                            tableViewColumn.ColumnName = columnInfo.AliasName;
                            lstTableViewColumns.Add(tableViewColumn);
                            lstColumnNames.Items.Add(tableViewColumn);
                            lstColumns.Add(columnInfo.AliasName);
                        }
                        // The conditions control receives alias names, so filter criteria refer to
                        // columns by alias. btnSave_Click maps them back to real column names.
                        objCtrlConditions.LstColumns = lstColumns;

                        // Saved columns are restored only when ListSelectedColumns produced some
                        // and the source was not just changed by the user.
                        if (lstSelectedColumns != null && lstSelectedColumns.Count > 0 && OnSelectMode != EditModes.OnSelectChange)
                        {
                            foreach (TableViewColumns selectedColumn in lstSelectedColumns)
                            {
                                // Compares every saved column with every source column. Each saved
                                // column whose alias matches adds one row, in the grid's column
                                // order: name, operation, alias.
                                foreach (string column in columns)
                                {
                                    SlnModelActionColumnInfo columnInfo = sourceColumnsList.Find(info => info.ColumnName.Trim().CompareTo(column.Trim()) == 0);
                                    // ListSelectedColumns stores the alias in ColumnName, so both
                                    // sides of this comparison are aliases.
                                    if (columnInfo.AliasName.Trim().Equals(selectedColumn.ColumnName))
                                    {
                                        DataGridViewRow dgRow = new DataGridViewRow();
                                        DataGridViewColumn colName = dgvSelectedColumns.Columns["columnName"];
                                        DataGridViewCell cell = new DataGridViewTextBoxCell();
                                        cell.Value = selectedColumn.ColumnName;
                                        colName.CellTemplate = cell;
                                        // The combo offers only the operations AggregateFunctions
                                        // allows for this column's data type and is preset to the
                                        // saved operation. ValueType keeps the cell value an
                                        // AggregateOperation rather than text.
                                        AggregateFunctions functions = new AggregateFunctions();
                                        functions.DataType = columnInfo.DataType.Trim();
                                        DataGridViewComboBoxCell operationList = new DataGridViewComboBoxCell();
                                        operationList.DataSource = functions.compatibleFunctions;
                                        operationList.ValueType = typeof(AggregateOperation);
                                        operationList.Value = selectedColumn.Operation;
                                        DataGridViewTextBoxCell aliasCell = new DataGridViewTextBoxCell();
                                        aliasCell.Value = selectedColumn.AliasName;
                                        dgRow.Cells.Add(cell);
                                        dgRow.Cells.Add(operationList);
                                        dgRow.Cells.Add(aliasCell);
                                        dgvSelectedColumns.Rows.Add(dgRow);
                                        cell.ReadOnly = true;
                                        // Takes the restored column out of the list box so it does
                                        // not appear in both the list and the grid.
                                        RemoveSourceColumns(selectedColumn);
                                    }
                                }
                            }
                        }
                        // The list box shows TableViewColumns.ColumnName, which holds the alias.
                        lstColumnNames.DisplayMember = "ColumnName";
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves the selected column from the columns list to the selected columns grid.
        /// </summary>
        private void AddSelectedColumns()
        {
            // Moves the list box's selected column into the grid. It appends a copy of the
            // column's source info to selectedColumnsList and adds a row with the operation preset
            // to GroupBy and the alias filled in. It then removes the item from the list box,
            // selects the first remaining item, and enables Up/Down only when the grid has more
            // than one row.
            try
            {
                isDirty = true;
                DataGridViewRow dgRow = new DataGridViewRow();
                // btnAdd_Click calls this only when SelectedItem is not null.
                TableViewColumns selectedColumn = lstColumnNames.SelectedItem as TableViewColumns;
                // The lookup is by alias, because list box items carry the alias in ColumnName.
                SlnModelActionColumnInfo columnInfo = sourceColumnsList.Find(info => info.AliasName.Trim().CompareTo(selectedColumn.ColumnName) == 0);
                if (columnInfo != null)
                {
                    // The new SlnModelActionColumnInfo carries this action's ModelActionID and
                    // trimmed fields. An alias edited later through CellEndEdit changes this
                    // object, not the entry in sourceColumnsList.
                    selectedColumnsList.Add(new SlnModelActionColumnInfo(ModelActionID, columnInfo.TableSchema.Trim(), columnInfo.TableName.Trim(), columnInfo.ColumnName.Trim(), columnInfo.DataType.Trim(), columnInfo.ColumnDefault, columnInfo.IsNullable, columnInfo.CharacterMaximumLength, columnInfo.NumericPrecision, columnInfo.NumericPrecisionRadix, columnInfo.NumericScale, columnInfo.AliasName));
                    selectedColumn.AliasName = columnInfo.AliasName.Trim();
                }
                DataGridViewColumn colName = dgvSelectedColumns.Columns["columnName"];
                DataGridViewCell cell = new DataGridViewTextBoxCell();
                cell.Value = selectedColumn.ColumnName;
                cell.Tag = selectedColumn.Index;
                colName.CellTemplate = cell;
                AggregateFunctions functions = new AggregateFunctions();
                functions.DataType = columnInfo.DataType.Trim();
                DataGridViewComboBoxCell operationList = new DataGridViewComboBoxCell();
                operationList.DataSource = functions.compatibleFunctions;
                operationList.ValueType = typeof(AggregateOperation);
                // New rows start as GroupBy. That value is in the choice lists AggregateFunctions
                // builds for numeric, character, binary, bit and date types.
                operationList.Value = AggregateOperation.GroupBy;
                DataGridViewTextBoxCell aliasCell = new DataGridViewTextBoxCell();
                aliasCell.Value = selectedColumn.AliasName.Trim();
                dgRow.Cells.Add(cell);
                dgRow.Cells.Add(operationList);
                dgRow.Cells.Add(aliasCell);
                dgvSelectedColumns.Rows.Add(dgRow);
                cell.ReadOnly = true;
                lstColumnNames.Items.Remove(selectedColumn);

                // Selecting the first remaining item lets the user press Add repeatedly without
                // clicking the list again.
                if (lstColumnNames.Items.Count > 0)
                    lstColumnNames.SelectedIndex = 0;
                // Reordering needs at least two rows, so Up and Down are enabled only when Count
                // is greater than 1. The same check follows every change to the grid.
                if (dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 1)
                {
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                }
                else
                {
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets the ModelActionID of the source with the given name.
        /// </summary>
        /// <param name="strModelActionName"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private int GetParentModelActionID(string strModelActionName, CustomProperty property)
        {
            // Searches the property's two-column ValueListWithIds (column 0 the ModelActionID,
            // column 1 the ModelActionName, as AddModelActionsList builds it) for a trimmed name
            // equal to strModelActionName. It returns the matching ID, or -1 when the property or
            // list is missing, nothing matches, or an error occurs.
            try
            {
                if (property != null && property.ValueListWithIds != null)
                {
                    // The loop is bounded by ValueList.Length. AddModelActionsList gives both
                    // arrays the same row count, so index i addresses the same action in each.
                    for (int i = 0; i < property.ValueList.Length; i++)
                    {
                        if (property.ValueListWithIds[i, 1].ToString().Trim().Equals(strModelActionName))
                            return Convert.ToInt32(property.ValueListWithIds[i, 0].ToString());
                    }
                }
                return -1;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Selects the Aggregate action in the actions list and loads its properties.
        /// </summary>
        private void SetSelectedAction()
        {
            try
            {
                // The items are DataRowViews because ListMetaActions binds cbActions to a
                // DataTable. Only the first row named "Aggregate" is selected and loaded. If there
                // is no such row, nothing is selected and no properties load.
                foreach (object item in cbActions.Items)
                {
                    DataRowView rowView = item as DataRowView;
                    if (rowView.Row["ActionName"].ToString() == "Aggregate")
                    {
                        cbActions.SelectedItem = item;
                        LoadProperties();
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lists all the meta actions in the actions list.
        /// </summary>
        private void ListMetaActions()
        {
            try
            {
                // Binds the first table from GetAllMetaActions to cbActions, showing ActionName
                // and using ActionID as the value that LoadProperties and btnSave_Click read
                // through SelectedValue. With no table returned, cbActions keeps its previous data
                // source.
                DataSet dsMetaActions = objBLActions.GetAllMetaActions();
                if (dsMetaActions != null && dsMetaActions.Tables.Count > 0)
                {
                    cbActions.DataSource = dsMetaActions.Tables[0];
                    cbActions.DisplayMember = "ActionName";
                    cbActions.ValueMember = "ActionID";
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the value list of the given property with the model actions of the model.
        /// </summary>
        /// <param name="strComponent"></param>
        /// <param name="dsPropertyValues"></param>
        /// <param name="customProperty"></param>
        private void AddModelActionsList(string strComponent, DataSet dsPropertyValues, CustomProperty customProperty)
        {
            // Turns the model's actions into the choices of the SourceName property. Every row
            // except this action itself and rows whose ActionName is "Model Destination" is kept.
            // ValueList gets the names and ValueListWithIds the (ID, name) pairs. The property's
            // current value is compared with each kept row's ID, and the matching row's name
            // replaces it and is also stored in source.
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable valuesTable = dsPropertyValues.Tables[0];
                    if (valuesTable != null && valuesTable.Rows.Count > 0)
                    {
                        // Both arrays are first sized for all rows, then trimmed below to the
                        // number of rows actually kept.
                        object[] valueList = new object[valuesTable.Rows.Count];
                        object[,] valueListWithIds = new object[valuesTable.Rows.Count, 2];
                        int count = 0;
                        string sourceName = null;
                        foreach (DataRow row in valuesTable.Rows)
                        {
                            if (Convert.ToInt32(row["ModelActionID"]) != ModelActionID && !row["ActionName"].ToString().Trim().Equals("Model Destination"))
                            {
                                valueList[count] = row["ModelActionName"];
                                valueListWithIds[count, 0] = row["ModelActionID"];
                                valueListWithIds[count, 1] = row["ModelActionName"];
                                // The property value is compared as text with the row's
                                // ModelActionID, so at this point it has to hold the stored ID
                                // rather than a name.
                                if (customProperty.Name.Equals("SourceName") && customProperty.Value.ToString() == valueListWithIds[count, 0].ToString())
                                {
                                    sourceName = row["ModelActionName"].ToString();
                                    source = sourceName;
                                }
                                count++;
                            }
                        }

                        // Example: 5 rows with this action and one destination skipped give count
                        // 3. Copying count * 2 elements from the [5, 2] array copies its first 3
                        // rows, because Array.Copy treats a multidimensional array as flat in
                        // row-major order.
                        object[] values = new object[count];
                        object[,] valuesWithIds = new object[count, 2];
                        if (count <= valuesTable.Rows.Count)
                        {
                            Array.Copy(valueList, values, count);
                            Array.Copy(valueListWithIds, valuesWithIds, count * 2);
                        }
                        // When no kept row matched the stored ID, sourceName is null and the
                        // property is cleared.
                        customProperty.Value = sourceName;
                        customProperty.Type = typeof(Insight.PresentationLayer.CustomControls.PropertyGridControl.Values);
                        customProperty.ValueList = values;
                        customProperty.ValueListWithIds = valuesWithIds;
                        // NoSort shows the properties in the order the grid received them instead
                        // of alphabetically.
                        objPropertyGrid.PropertySort = PropertySort.NoSort;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds the source column with the given display name to the selected columns.
        /// </summary>
        /// <param name="columnName"></param>
        private void AddToSelectedColumnsList(string columnName)
        {
            // Adds the first source column whose trimmed alias equals columnName to
            // selectedColumnsList. The object itself is added, not a copy. Nothing is added when
            // the list is empty or no alias matches.
            if (sourceColumnsList != null && sourceColumnsList.Count > 0)
            {
                foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                {
                    if (columnInfo.AliasName.Trim().Equals(columnName))
                    {
                        selectedColumnsList.Add(columnInfo);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the aggregate columns saved in the action properties.
        /// </summary>
        /// <param name="dsActionProperties"></param>
        private void ListSelectedColumns(DataSet dsActionProperties)
        {
            // Reads the saved AggregateColumn property, a ';'-separated list of
            // "ColumnName|Operation" pairs. For example, "Id|GroupBy;Amount|Sum" gives two
            // entries. Each pair whose column still exists in sourceColumnsList becomes a
            // TableViewColumns holding the alias, the parsed operation and the alias saved for
            // this action. selectedColumnsList is reloaded from the database for this
            // ModelActionID, and entries whose column has left the source are dropped.
            try
            {
                if (dsActionProperties != null && dsActionProperties.Tables.Count > 0)
                {
                    DataTable propertiesTable = dsActionProperties.Tables[0];
                    // lstSelectedColumns is recreated whenever a properties table is present, so
                    // each load starts from an empty selection.
                    lstSelectedColumns = new List<TableViewColumns>();
                    if (propertiesTable != null && propertiesTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in propertiesTable.Rows)
                        {
                            if (row["PropertyName"].ToString().Trim().Equals("AggregateColumn"))
                            {
                                string[] aggregateColumns = row["PropertyValue"].ToString().Trim().Split(';');
                                // An empty saved value splits into one empty string, which this
                                // check rejects, so no columns are selected.
                                if (aggregateColumns.Length > 0 && aggregateColumns[0].Trim() != string.Empty)
                                {
                                    // selectedColumnsList is replaced with the column rows stored
                                    // for this action, discarding whatever it held.
                                    selectedColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(ModelActionID);
                                    List<SlnModelActionColumnInfo> removedColumns = new List<SlnModelActionColumnInfo>();
                                    if (selectedColumnsList != null & selectedColumnsList.Count > 0 && sourceColumnsList != null && sourceColumnsList.Count > 0)
                                    {
                                        foreach (SlnModelActionColumnInfo colInfo in selectedColumnsList)
                                        {
                                            SlnModelActionColumnInfo sourceColumnInfo = sourceColumnsList.Find(info => info.ColumnName.Trim().CompareTo(colInfo.ColumnName.Trim()) == 0);
                                            if (sourceColumnInfo == null)
                                                removedColumns.Add(colInfo);
                                        }
                                    }
                                    // Removal happens in a second loop because a List cannot be
                                    // changed while it is being enumerated.
                                    foreach (SlnModelActionColumnInfo removedColumn in removedColumns)
                                    {
                                        selectedColumnsList.Remove(removedColumn);
                                    }

                                    for (int i = 0; i < aggregateColumns.Length; i++)
                                    {
                                        // Each entry splits on '|' into the real column name and
                                        // the operation name.
                                        string[] columns = aggregateColumns[i].Split('|');
                                        TableViewColumns tableViewColumn = new TableViewColumns();
                                        tableViewColumn.Index = i;
                                        // An entry whose column is not in the current source is
                                        // skipped, and its operation is not parsed.
                                        SlnModelActionColumnInfo columnInfo = sourceColumnsList.Find(info => info.ColumnName.Trim().CompareTo(columns[0].Trim()) == 0);
                                        if (columnInfo != null)
                                        {
                                            SlnModelActionColumnInfo selectedColumnInfo = selectedColumnsList.Find(info => info.ColumnName.Trim().CompareTo(columnInfo.ColumnName.Trim()) == 0);
                                            tableViewColumn.ColumnName = columnInfo != null ? columnInfo.AliasName : null;
                                            // Enum.Parse needs an exact AggregateOperation member
                                            // name. An unknown or missing name throws, the catch
                                            // shows the message, and the remaining entries are not
                                            // read.
                                            tableViewColumn.Operation = (AggregateOperation)Enum.Parse(typeof(AggregateOperation), columns[1]);
                                            tableViewColumn.AliasName = selectedColumnInfo != null ? selectedColumnInfo.AliasName : null;
                                            // Outside update mode the source column with this
                                            // alias is also appended to selectedColumnsList.
                                            if (Mode != EditModes.Update)
                                                AddToSelectedColumnsList(tableViewColumn.ColumnName);
                                            lstSelectedColumns.Add(tableViewColumn);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                GlobalFunctions.SetGridColumnWidths(iColumnWidth, dgvSelectedColumns, 0);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validates the filter criteria, if any.
        /// </summary>
        /// <returns></returns>
        private bool CheckFilter()
        {
            // The conditions grid is validated only when it holds criteria. With none, the filter
            // counts as valid.
            if (objCtrlConditions.ListCriteria.Count > 0)
                return objCtrlConditions.ValidateGrid();
            return true;
        }

        /// <summary>
        /// Checks for null values in the control.
        /// </summary>
        /// <returns></returns>
        private bool CheckNull()
        {
            // Shows the first problem found and returns false. The checks are a blank action name,
            // no grid rows while an AggregateColumn property exists, a visible property with a
            // blank non-null value, and a grid row with a blank alias. It returns true only when
            // all of them pass; an exception also returns false.
            try
            {
                if (ActionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Properties.Resources.BlankFieldErrorMessage);
                    return false;
                }

                List<CustomProperty> properties = objPropertyGrid.GetAllProperties();
                foreach (CustomProperty property in properties)
                {
                    if (property.Name == "AggregateColumn")
                    {
                        // The AggregateColumn property's own value is not checked. The grid rows
                        // stand in for it.
                        if(dgvSelectedColumns.Rows.Count==0)
                        {
                            MessageBox.Show("Aggregate " + Properties.Resources.ColumnsNotSpecifiedErrorMessage);
                            return false;
                        }
                    }
                    else if (property.Value != null)
                    {
                        // Hidden properties are skipped, and properties whose value is null are
                        // never checked here.
                        if (property.Visible && property.Value.ToString().Trim().Length == 0)
                        {
                            MessageBox.Show(property.DisplayName + " " + Properties.Resources.BlankFieldErrorMessage);
                            return false;
                        }
                    }
                }

                foreach (DataGridViewRow row in dgvSelectedColumns.Rows)
                {
                    //display name null check
                    if (row.Cells[2].Value == null || row.Cells[2].Value.ToString().Trim() == string.Empty)
                    {
                        MessageBox.Show(Properties.Resources.DisplayNameMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// To load the action properties for the selected action.
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                // When nothing is selected, SelectedValue is null and Convert.ToInt32 returns 0,
                // so no properties load.
                int iActionID = Convert.ToInt32(cbActions.SelectedValue);
                if (iActionID > 0)
                {
                    int? returnValue;
                    DataSet modelActionDataSet = null;
                    DataSet propertyDataSet = null;
                    BLModels models = new BLModels(GlobalVariables.InsightConnString);
                    // The model's actions are loaded once into dsModelActions. They supply the
                    // SourceName choices and GetActionType's lookup.
                    dsModelActions = models.GetModelActions(this.ModelID, out returnValue);
                    pnlPropertyGrid.Controls.Add(objPropertyGrid);
                    if (Mode == EditModes.Create)
                    {
                        // Create mode. A new name is generated from the model and action type, and
                        // the default properties come from GetModelActionProperties called without
                        // a model action ID.
                        ActionName = objBLModelActions.GetNewModelActionName(modelID, iActionID, string.Empty);
                        propertyDataSet = objBLModelActions.GetModelActionProperties(iActionID, null, null);
                        objPropertyGrid.SetProperties(propertyDataSet,false);
                        // This runs while sourceColumnsList is still empty, so no saved columns
                        // can match and the selection starts empty.
                        ListSelectedColumns(propertyDataSet);
                        // SourceName becomes a list of the model's other actions, with any stored
                        // ID turned into a name.
                        CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
                        if (property != null)
                            AddModelActionsList("SourceName", dsModelActions, property);
                        //log properties
                        CustomProperty logStatisticsProperty = objPropertyGrid.GetCustomProperty("LogStatistics");
                        string logSettings = objBLModelActions.GetGlobalSettingsValue(logStatisticsProperty.PropertyID, modelID);
                        if (logStatisticsProperty != null)
                        {
                            logStatisticsProperty.Value = logSettings;
                            // A global setting of "Default Log" or "Default Don't Log" locks
                            // LogStatistics so it cannot be changed for this action. Any other
                            // value leaves it editable.
                            if (logStatisticsProperty.Value.ToString() == "Default Log" || logStatisticsProperty.Value.ToString() == "Default Don't Log")
                                logStatisticsProperty.ReadOnly = true;
                        }
                        CustomProperty logResultsProperty = objPropertyGrid.GetCustomProperty("LogResults");
                        string logResults = objBLModelActions.GetGlobalSettingsValue(logResultsProperty.PropertyID, modelID);
                        if (logResultsProperty != null)
                        {
                            logResultsProperty.Value = logResults;
                            // Likewise, "Default Archive" or "Default Don't Archive" locks
                            // LogResults.
                            if (logResultsProperty.Value.ToString() == "Default Archive" || logResultsProperty.Value.ToString() == "Default Don't Archive")
                                logResultsProperty.ReadOnly = true;
                        }
                        // Reset after the loaded values have gone through the setters, so a
                        // freshly opened control is not dirty.
                        isDirty = false;

                    }
                    if (Mode == EditModes.Update)
                    {
                        // Update mode. The conditions control is told a source exists, and the
                        // saved name, description and property values are loaded. SourceName is
                        // turned into its pick list, and its name is resolved back to the parent
                        // ModelActionID, whose columns become sourceColumnsList.
                        objCtrlConditions.IsSourceSelected = true;
                        SlnModelAction modelAction = objBLModelActions.GetSelectedModelAction(Convert.ToInt32(ModelActionID.ToString()));
                        if (modelAction != null)
                        {
                            ActionName = modelAction.ModelActionName.Trim();
                            ActionDescription = modelAction.ModelActionDescription.Trim();
                            propertyDataSet = objBLModelActions.GetModelActionProperties(iActionID, ModelActionID, null);
                            objPropertyGrid.SetProperties(propertyDataSet,false);
                            CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
                            if (property != null)
                                AddModelActionsList("SourceName", dsModelActions, property);

                            if (property.Value != null)
                            {
                                // Here the value holds the source name set by AddModelActionsList.
                                // GetParentModelActionID maps it back to the ID, or to -1 when the
                                // name is not in the list.
                                parentModelActionId = GetParentModelActionID(property.Value.ToString().Trim(), property);
                                CustomProperty colProperty = objPropertyGrid.GetCustomProperty("ColumnName");
                                // Source columns are loaded only when the grid has a ColumnName
                                // property.
                                if (colProperty != null)
                                    sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                            }
                            else
                            {
                                // Reached when AddModelActionsList found no listed action for the
                                // stored SourceName ID. The list and grid stay empty.
                                MessageBox.Show("Source Not available.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            //Edit the Log property
                            CustomProperty logStatisticsProperty = objPropertyGrid.GetCustomProperty("LogStatistics");

                            string logSettings = objBLModelActions.GetGlobalSettingsValue(logStatisticsProperty.PropertyID, modelID);
                            // In update mode only the read-only flag comes from the global
                            // setting. The action's own saved value is kept, unlike in create
                            // mode, where the setting overwrites it.
                            if (logSettings != null)
                            {
                                if (logSettings == "Default Log" || logSettings == "Default Don't Log")
                                    logStatisticsProperty.ReadOnly = true;
                            }
                            //Edit the LogResult property

                            CustomProperty logResultsProperty = objPropertyGrid.GetCustomProperty("LogResults");
                            string logResults = objBLModelActions.GetGlobalSettingsValue(logResultsProperty.PropertyID, modelID);
                            if (logResults != null)
                            {
                                if (logResults == "Default Archive" || logResults == "Default Don't Archive")
                                    logResultsProperty.ReadOnly = true;
                            }
                            // Runs after sourceColumnsList is loaded, because it keeps only saved
                            // columns that still exist in the source.
                            ListSelectedColumns(propertyDataSet);

                            //Fill parent's columns which are not child's columns with source columns list.
                            if (parentModelActionId >= 0 && property.Value != null)
                            {
                                // Reached only when a parent was found (ID not -1) and SourceName
                                // has a value.
                                modelActionDataSet = objBLModelActions.GetModelActionProperties(null, this.parentModelActionId, null);
                                if (modelActionDataSet != null && modelActionDataSet.Tables.Count > 0)
                                {
                                    // GetParentProperties fills the list box and grid from
                                    // sourceColumnsList and lstSelectedColumns, so it has to come
                                    // after ListSelectedColumns.
                                    GetParentProperties(modelActionDataSet);
                                }
                            }
                        }
                        // Reset so that the values loaded through ActionName and ActionDescription
                        // do not count as user edits.
                        isDirty = false;
                    }
                    if (dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 1)
                    {
                        btnUp.Enabled = true;
                        btnDown.Enabled = true;
                    }
                    else
                    {
                        btnUp.Enabled = false;
                        btnDown.Enabled = false;
                    }
                    // Selecting the first column lets Add work without the user clicking the list
                    // first.
                    if (lstColumnNames.Items.Count > 0)
                        lstColumnNames.SelectedIndex = 0;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// To set the selected source property for a particular ModelActionID.
        /// </summary>
        public void SetSourceProperty(string strSourceName)
        {
            // Lets a host set the source by name. The name is stored in SourceName and resolved to
            // the parent ModelActionID. When that ID is found, sourceColumnsList is reloaded and
            // the list and grid are rebuilt. Unlike a change made in the grid, it leaves
            // OnSelectMode, source and isDirty as they are, so saved columns are restored unless
            // OnSelectMode is already OnSelectChange. Nothing happens when there is no SourceName
            // property.
            CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
            if (property != null)
            {
                property.Value = strSourceName;
                parentModelActionId = GetParentModelActionID(strSourceName.Trim(), property);
                // With -1 (name not in the list) the previous source columns, list box and grid
                // stay as they were.
                if (parentModelActionId >= 0)
                {
                    this.sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                    DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, this.parentModelActionId, null);
                    if (dsModelActionProperties != null && dsModelActionProperties.Tables.Count > 0)
                    {
                        GetParentProperties(dsModelActionProperties);
                    }
                }
                if (lstColumnNames.Items.Count > 0)
                    lstColumnNames.SelectedIndex = 0;
            }
        }

        #endregion

        #region Control Events

        private void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                // Need to check old value and new value, as on select for the first time if 
                // there is only one selection, and you hit enter,then the initial selection
                // becomes changed and occurs twice
                if (e.ChangedItem.Value == e.OldValue)
                    return;
                // The descriptor's Name is the CustomProperty name, used here so that only
                // SourceName changes are handled.
                string sCustomPropertyName = ((CustomPropertyDescriptor)e.ChangedItem.PropertyDescriptor).Name;

                // Acts only when the chosen source differs from the one recorded in source, so
                // picking the same source again changes nothing.
                if (sCustomPropertyName.Trim().Equals("SourceName") && source != e.ChangedItem.Value.ToString())
                {
                    source = e.ChangedItem.Value.ToString();
                    isDirty = true;
                    objCtrlConditions.IsSourceSelected = true;
                    // OnSelectChange makes GetParentProperties skip restoring saved columns, so
                    // the grid starts empty for the new source.
                    OnSelectMode = EditModes.OnSelectChange;
                    CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
                    // The name chosen in the grid is turned back into the parent ModelActionID,
                    // which btnSave_Click saves as the SourceName value.
                    this.parentModelActionId = GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(), property);
                    if (parentModelActionId >= 0)
                    {
                        this.sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                        DataSet dsModelActionProperties = objBLModelActions.GetModelActionProperties(null, this.parentModelActionId, null);
                        if (dsModelActionProperties != null && dsModelActionProperties.Tables.Count > 0)
                        {
                            GetParentProperties(dsModelActionProperties);
                        }
                    }
                    if (lstColumnNames.Items.Count > 0)
                        lstColumnNames.SelectedIndex = 0;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Sets ActionID as the value member again on each selection change. The combo is
                // disabled in the layout, so changes come from code such as ListMetaActions and
                // SetSelectedAction.
                cbActions.ValueMember = "ActionID";
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To set the Name property for property grid.
        /// </summary>
        private void SetNameProperty()
        {
            try
            {
                // Copies the trimmed ActionName into the grid's Name property so the saved
                // property string carries the current name. btnSave_Click calls this before
                // validating.
                CustomProperty objCustomPropName = objPropertyGrid.GetCustomProperty("Name");
                if (objCustomPropName != null)
                {
                    objCustomPropName.Value = ActionName.Trim();
                }
                
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To save the ModelActionColumnInfo in the database.
        /// </summary>
        private void SaveColumnNames()
        {
            // Writes the column info rows for this ModelActionID; with an empty grid nothing is
            // deleted or written. In update mode the existing rows are deleted first. Each grid
            // row is then matched by alias to its source column and, when that column is also in
            // selectedColumnsList, stored with the alias from the row's alias cell. Rows without a
            // match in both lists are not stored.
            try
            {
                if (dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 0)
                {
                    BLModelActionColumnInfo objBlColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
                    // In create mode, ModelActionID was set from AddModelAction just before this
                    // call, so the rows attach to the new action.
                    if (mode == EditModes.Update)
                    {
                        objBlColumnInfo.DeleteModelActionColumnInfo(ModelActionID);
                    }
                    SlnModelActionColumnInfo selectedColumnInfo;
                    foreach (DataGridViewRow dRow in this.dgvSelectedColumns.Rows)
                    {
                        // Column 0 holds the alias the row was shown with, which is the key into
                        // sourceColumnsList.
                        SlnModelActionColumnInfo sourceColumnInfo = this.sourceColumnsList.Find(info => info.AliasName.Trim().CompareTo(dRow.Cells[0].Value.ToString().Trim()) == 0);
                        selectedColumnInfo = null;
                        if (sourceColumnInfo != null)
                        {
                            selectedColumnInfo = this.selectedColumnsList.Find(info => info.ColumnName.Trim().CompareTo(sourceColumnInfo.ColumnName.Trim()) == 0);
                        }

                        if (selectedColumnInfo != null)
                        {
                            if (dRow.Cells[2]!= null && dRow.Cells[2].Value != null)
                            {
                                // The edited alias is written into the sourceColumnsList entry
                                // itself, so that entry carries the new alias from then on.
                                sourceColumnInfo.AliasName = dRow.Cells[2].Value.ToString().Trim();
                            }
                            else
                                sourceColumnInfo.AliasName = sourceColumnInfo.AliasName;
                            // Nullable numeric fields are passed through as null when they have no
                            // value. ColumnDefault and IsNullable are trimmed, so they need
                            // non-null values, or the catch reports the error.
                            objBlColumnInfo.AddModelActionColumnInfo(ModelActionID, sourceColumnInfo.TableSchema.Trim(), sourceColumnInfo.TableName.Trim(), sourceColumnInfo.ColumnName.Trim(), sourceColumnInfo.DataType.Trim(), sourceColumnInfo.ColumnDefault.Trim(), sourceColumnInfo.IsNullable.Trim(), sourceColumnInfo.CharacterMaximumLength == null ? null : (int?)(sourceColumnInfo.CharacterMaximumLength), sourceColumnInfo.NumericPrecision == null ? null : (byte?)(sourceColumnInfo.NumericPrecision), sourceColumnInfo.NumericPrecisionRadix == null ? null : (short?)(sourceColumnInfo.NumericPrecisionRadix), sourceColumnInfo.NumericScale == null ? null : (int?)(sourceColumnInfo.NumericScale), sourceColumnInfo.AliasName.Trim());
                        }
                   
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To set the columns names for property grid.
        /// </summary>
        private void SetColumnNameProperty()
        {
            try
            {
                // Joins the column names of selectedColumnsList with ';' into the ColumnName
                // property. The order follows the order columns were added, not the grid order
                // after Up/Down; selecting Amount then Id gives "Amount;Id". When the list is
                // empty, the property keeps its earlier value.
                if (selectedColumnsList != null && selectedColumnsList.Count > 0)
                {
                    CustomProperty objCustomPropColumnName = objPropertyGrid.GetCustomProperty("ColumnName");
                    if (objCustomPropColumnName != null)
                    {
                        StringBuilder sb = new StringBuilder();
                        int index = 0;
                        foreach (SlnModelActionColumnInfo columns in this.selectedColumnsList)
                        {
                            sb.Append(columns.ColumnName.Trim());
                            if (index < selectedColumnsList.Count - 1)
                                sb.Append(";");
                            index++;
                        }
                        objCustomPropColumnName.Value = sb.ToString();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Update the action in the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves in a fixed order. The Name and ColumnName properties are refreshed, CheckNull
            // and CheckFilter must both pass, every grid property is serialized, the action is
            // added or updated, the column rows are rewritten and the parent form closes. The
            // finally block sets the model's modified date even when validation fails or an error
            // is shown.
            try
            {
                SetNameProperty();
                SetColumnNameProperty();
                if (CheckNull() && CheckFilter())
                {
                    StringBuilder actionProperties = new StringBuilder();
                    List<CustomProperty> properties = objPropertyGrid.GetAllProperties();
                    if (properties != null && properties.Count > 0)
                    {
                        BLModels models = new BLModels(GlobalVariables.InsightConnString);
                        // The model name is needed for the log table name built below.
                        SlnModel model = models.GetSelectedModel(modelID);
                        string ModelName = model.ModelName.Trim();


                        // Example: model "Sales" and action "Totals" give "Sales_Totals_Log".
                        string tableName = ModelName.Trim() + "_" + ActionName.Trim() + "_Log";
                        // Doubling ']' lets the name sit inside [ ] as a SQL Server quoted
                        // identifier. The OBJECT_ID argument below also doubles single quotes
                        // because it sits inside an N'...' literal.
                        string quotedTableName = tableName.Trim().Replace("]", "]]");

                        // Each property becomes "PropertyID=value", and the properties are joined
                        // by "[;;]". An aggregate property with ID 4, for example, becomes
                        // "4=Id|GroupBy;Amount|Sum".
                        int j = 0;
                        foreach (CustomProperty property in properties)
                        {
                            actionProperties.Append(property.PropertyID.ToString().Trim());
                            actionProperties.Append("=");
                            if (property.Name == "SourceName")
                            {
                                // SourceName is saved as the parent ModelActionID, not as the name
                                // shown in the grid. AddModelActionsList turns the ID back into a
                                // name on load.
                                actionProperties.Append(this.parentModelActionId);
                            }
                            else if (property.Name == "AggregateColumn")
                            {
                                int i = 0;
                                // Rows are written in grid order, so Up/Down changes the stored
                                // order. Each row becomes "ColumnName|Operation", with the real
                                // column name looked up from the alias in column 0.
                                // ListSelectedColumns parses this same format.
                                foreach (DataGridViewRow dgRow in this.dgvSelectedColumns.Rows)
                                {
                                    if (dgRow.Cells["Operations"].Value != null && dgRow.Cells["columnName"].Value !=null)
                                    {
                                        SlnModelActionColumnInfo columnName = this.sourceColumnsList.Find(info => info.AliasName.Trim().CompareTo(dgRow.Cells["columnName"].Value.ToString().Trim()) == 0);
                                        actionProperties.Append(columnName.ColumnName.Trim());
                                        actionProperties.Append("|");
                                        actionProperties.Append(dgRow.Cells["Operations"].Value.ToString().Trim());

                                        if (i < dgvSelectedColumns.Rows.Count - 1)
                                            actionProperties.Append(";");
                                        i++;
                                    }
                                }
                            }
                            else if (property.Name == "FilterCriteria")
                            {
                                // Each criterion is written as OpeningBracket|column|condition
                                // text|EnteredValue, with the real column name looked up from the
                                // alias. Between criteria, "|", the condition's enum name and ";"
                                // are added. With no criteria the value is "No".
                                if (this.objCtrlConditions.ListCriteria.Count > 0)
                                {
                                    BindingList<FilterCriteriaColumns> listCriteria = this.objCtrlConditions.ListCriteria; 
                                    if (listCriteria != null && listCriteria.Count > 0)
                                    {
                                        int index = 0;
                                        foreach (FilterCriteriaColumns criterion in listCriteria)
                                        {
                                            actionProperties.Append(criterion.OpeningBracket.ToString());
                                            actionProperties.Append("|");
                                            SlnModelActionColumnInfo columnName = this.sourceColumnsList.Find(info => info.AliasName.Trim().CompareTo(criterion.ColumnName.Trim()) == 0);
                                            actionProperties.Append(columnName.ColumnName.ToString());
                                            actionProperties.Append("|");
                                            // Here the condition is written as its StringValue
                                            // attribute text. The text written between criteria
                                            // uses the enum name instead.
                                            actionProperties.Append(StringValueAttribute.GetStringValue((Enum)criterion.Condition));
                                            actionProperties.Append("|");
                                            actionProperties.Append(criterion.EnteredValue.ToString());
                                            if (index < listCriteria.Count - 1)
                                            {
                                                actionProperties.Append("|");
                                                actionProperties.Append(criterion.Condition.ToString());
                                                actionProperties.Append(";");
                                            }
                                            index++;
                                        }
                                    }
                                }
                                else
                                {
                                    actionProperties.Append("No");
                                }
                            }
                            else if (property.Name == "LogTableScript")
                            {
                                // Builds a drop-if-exists and CREATE TABLE script for the log
                                // table, with one column per entry of selectedColumnsList. For
                                // example, an nvarchar of length 50 becomes "[Name] nvarchar(50)
                                // ", and a decimal with precision 18 and scale 2 becomes "[Amount]
                                // decimal(18, 2) ".
                                if (this.selectedColumnsList != null && this.selectedColumnsList.Count > 0)
                                {
                                    // type in (N'U') limits the existence test to user tables, so
                                    // only a table of that name is dropped.
                                    string createScript = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + quotedTableName.Replace("'", "''") + "]') AND type in (N'U')) DROP TABLE [" + quotedTableName + "]\n";
                                    StringBuilder createTableScript = new StringBuilder(createScript + "CREATE TABLE ");
                                    createTableScript.Append("[" + quotedTableName + "] (");


                                    int i = 0;
                                    foreach (SlnModelActionColumnInfo columnInfo in this.selectedColumnsList)
                                    {
                                        // Column names are bracket-quoted with ']' doubled, like
                                        // the table name.
                                        createTableScript.Append("[" + columnInfo.ColumnName.Trim().Replace("]", "]]") + "] " + columnInfo.DataType.Trim());
                                        if (columnInfo.CharacterMaximumLength != null)
                                        {
                                            if (columnInfo.CharacterMaximumLength > 0 && columnInfo.CharacterMaximumLength != null)
                                                createTableScript.Append("(" + columnInfo.CharacterMaximumLength.Value.ToString() + ") ");
                                        }
                                        if (columnInfo.DataType == "numeric" || columnInfo.DataType == "decimal")
                                        {
                                            // numeric and decimal columns need both
                                            // NumericPrecision and NumericScale. Reading .Value on
                                            // a missing one throws, and the catch reports it.
                                            createTableScript.Append("(" + columnInfo.NumericPrecision.Value.ToString() + ", " + columnInfo.NumericScale.Value.ToString() + ") ");
                                        }
                                        else if (columnInfo.DataType == "varchar" || columnInfo.DataType == "nvarchar" || columnInfo.DataType == "char" || columnInfo.DataType == "nchar")
                                        {
                                            // SQL Server column metadata reports -1 as the length
                                            // of max-size character columns, which is written as
                                            // (max).
                                            if (columnInfo.CharacterMaximumLength == -1 && columnInfo.CharacterMaximumLength != null)
                                            {
                                                createTableScript.Append("(");
                                                createTableScript.Append("max");
                                                createTableScript.Append(") ");
                                            }
                                        }
                                        if (i < selectedColumnsList.Count - 1)
                                            createTableScript.Append(", ");
                                        i++;
                                    }
                                    createTableScript.Append(")");
                                    actionProperties.Append(createTableScript.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogColumnMap")
                            {
                                // The log column map pairs each selected column with itself as
                                // "Name|Name", joined by ';'.
                                if (this.selectedColumnsList != null && selectedColumnsList.Count > 0)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    int i = 0;
                                    foreach (SlnModelActionColumnInfo columnInfo in this.selectedColumnsList)
                                    {
                                        sb.Append(columnInfo.ColumnName.Trim() + "|" + columnInfo.ColumnName.Trim());
                                        if (i < selectedColumnsList.Count - 1)
                                            sb.Append(";");
                                        i++;
                                    }
                                    actionProperties.Append(sb.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogTableName")
                            {
                                // Saved bracketed, for example "[Sales_Totals_Log]".
                                actionProperties.Append("[" + quotedTableName + "]");
                            }
                            else if (property.Name == "LogConnectionString")
                            {
                                // The log connection string is looked up for this model rather
                                // than read from the grid.
                                actionProperties.Append(GlobalFunctions.GetLogConnectionString(ModelID));
                            }
                            else
                                actionProperties.Append(property.Value.ToString());
                            // The "[;;]" separator goes between properties, never after the last.
                            if (j < properties.Count - 1)
                                actionProperties.Append("[;;]");
                            j++;
                        }
                    }
                    // In create mode AddModelAction returns the new ModelActionID, which
                    // SaveColumnNames then uses, and a blank description is stored as null. Update
                    // keeps the existing ID.
                    if (Mode == EditModes.Create)
                        ModelActionID = objBLModelActions.AddModelAction(ModelID, Convert.ToInt16(cbActions.SelectedValue),
                                                                      ActionName.Trim(),ActionDescription==null||ActionDescription.Trim().Equals(string.Empty)?null:ActionDescription.Trim(), GlobalVariables.User,
                                                                      actionProperties.ToString(), this.parentModelActionId, null);
                    else
                    {
                        objBLModelActions.UpdateModelAction(ModelID, ModelActionID, ActionName.Trim(),ActionDescription.Trim(),
                                                             GlobalVariables.User, actionProperties.ToString(), this.parentModelActionId);
                    }
                    // Runs only after the action row exists, because the column rows are keyed by
                    // ModelActionID.
                    SaveColumnNames();
                    this.IsCancelled = false; // Mono closes a modal form at once, so the editor must see the save before Close.
                    this.ParentForm.Close();
                }
                this.IsCancelled = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                objBLModels.SetModelModifiedDate(ModelID);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // IsCancelled is set first, so it reads true even if the user then chooses to stay
                // on the form.
                IsCancelled = true;
                // Asks for confirmation only when this control or the conditions control has
                // unsaved changes. OK closes the form; Cancel returns and leaves it open.
                if (isDirty || objCtrlConditions.IsDirty)
                {
                    DialogResult outcome = MessageBox.Show(Properties.Resources.FormCloseConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (outcome == DialogResult.OK)
                        this.ParentForm.Close();
                    if (outcome == DialogResult.Cancel)
                        return;
                }
                else
                    this.ParentForm.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // AddSelectedColumns needs a selected item, so a click with nothing selected does
                // nothing.
                if (lstColumnNames.SelectedItem != null && lstColumnNames.Items.Count > 0)
                {
                    AddSelectedColumns();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the current grid row back to the list. A new TableViewColumns holding the
                // alias from column 0 is appended to lstTableViewColumns and to the end of the
                // list box, not at its old position. The matching entry is then dropped from
                // selectedColumnsList and the row is removed.
                if (dgvSelectedColumns.CurrentRow != null)
                {
                    isDirty = true;
                    TableViewColumns objSelectedColumn = new TableViewColumns();
                    DataGridViewRow row = dgvSelectedColumns.CurrentRow;
                    objSelectedColumn.ColumnName = row.Cells[0].Value.ToString();
                    this.lstTableViewColumns.Add(objSelectedColumn);
                    lstColumnNames.Items.Add(objSelectedColumn);
                    SlnModelActionColumnInfo sourceColumnInfo = this.sourceColumnsList.Find(info => info.AliasName.Trim().CompareTo(objSelectedColumn.ColumnName.Trim()) == 0);
                    // The lambda tests sourceColumnInfo for null, so an alias missing from the
                    // source finds nothing. List.Remove(null) then returns false without removing
                    // anything.
                    SlnModelActionColumnInfo columnInfo = this.selectedColumnsList.Find(info => sourceColumnInfo != null && info.ColumnName.Trim().CompareTo(sourceColumnInfo.ColumnName.Trim()) == 0);
                    this.selectedColumnsList.Remove(columnInfo);
                    dgvSelectedColumns.Rows.Remove(row);
                    
                    if (lstColumnNames.Items.Count > 0)
                        lstColumnNames.SelectedIndex = 0;
                    if (dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 1)
                    {
                        btnUp.Enabled = true;
                        btnDown.Enabled = true;
                    }
                    else
                    {
                        btnUp.Enabled = false;
                        btnDown.Enabled = false;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the current row up one place, but only when that row is also selected. The
                // first row stays where it is. With rows A, B, C and B current, B is removed at
                // index 1 and inserted at 0, giving B, A, C.
                if (dgvSelectedColumns != null && dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 1)
                {
                    isDirty = true;
                    DataGridViewRow currentRow = dgvSelectedColumns.CurrentRow;
                    if (currentRow != null && currentRow.Selected)
                    {
                        int index = dgvSelectedColumns.Rows.IndexOf(currentRow);

                        if (index > 0)
                        {
                            dgvSelectedColumns.Rows.RemoveAt(index);
                            dgvSelectedColumns.Rows.Insert(index - 1, currentRow);
                            int i = index - 1;
                            // The current cell and selection follow the moved row, so the next
                            // click acts on the same row again.
                            dgvSelectedColumns.CurrentCell = dgvSelectedColumns.Rows[i].Cells[0];
                            dgvSelectedColumns.Rows[index - 1].Selected = true;
                            dgvSelectedColumns.Rows[index].Selected = false;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvSelectedColumns != null && dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 1)
                {
                    isDirty = true;
                    DataGridViewRow currentRow = dgvSelectedColumns.CurrentRow;
                    if (currentRow != null && currentRow.Selected)
                    {
                        int index = dgvSelectedColumns.Rows.IndexOf(currentRow);
                        // The last row cannot move down. With rows A, B, C and A current, A is
                        // removed at 0 and inserted at 1, giving B, A, C.
                        if (index < dgvSelectedColumns.Rows.Count - 1)
                        {
                            dgvSelectedColumns.Rows.RemoveAt(index);
                            dgvSelectedColumns.Rows.Insert(index + 1, currentRow);
                            // The old position is deselected and the new one, index + 1, is
                            // selected so the moved row stays highlighted.
                            dgvSelectedColumns.Rows[index].Selected = false;
                            dgvSelectedColumns.Rows[index + 1].Selected = true;
                            int i = dgvSelectedColumns.CurrentRow.Index + 1;
                            dgvSelectedColumns.CurrentCell = dgvSelectedColumns.Rows[i].Cells[0];
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // When checked, every list item becomes a grid row with only a name cell and an
                // operation combo. The combo lists all AggregateOperation values, preset to Count.
                // The list box is then emptied and selectedColumnsList is left unchanged. When
                // unchecked, every grid row goes back to the list box as a new item and the grid
                // is cleared.
                if (chkSelectAll.Checked)
                {
                    foreach (object item in lstColumnNames.Items)
                    {
                        TableViewColumns objSelectedColumns = item as TableViewColumns;
                        DataGridViewColumn colName = dgvSelectedColumns.Columns["columnName"];
                        DataGridViewCell cell = new DataGridViewTextBoxCell();
                        cell.Value = objSelectedColumns.ColumnName;
                        cell.Tag = objSelectedColumns.Index;
                        colName.CellTemplate = cell;
                        DataGridViewComboBoxCell OperationList = new DataGridViewComboBoxCell();
                        OperationList.DataSource = Enum.GetValues(typeof(AggregateOperation));
                        OperationList.ValueType = typeof(AggregateOperation);
                        OperationList.Value = AggregateOperation.Count;
                        DataGridViewRow dgRow = new DataGridViewRow();
                        dgRow.Cells.Add(cell);
                        dgRow.Cells.Add(OperationList);
                        dgvSelectedColumns.Rows.Add(dgRow);
                        cell.ReadOnly = true;
                    }
                    // The list box is cleared after the loop, because its items cannot be removed
                    // while they are being enumerated.
                    lstColumnNames.Items.Clear();
                }
                else
                {
                    foreach (DataGridViewRow row in dgvSelectedColumns.Rows)
                    {
                        TableViewColumns objSelectedColumn = new TableViewColumns();
                        objSelectedColumn.ColumnName = row.Cells[0].Value.ToString();
                        this.lstTableViewColumns.Add(objSelectedColumn);
                        lstColumnNames.Items.Add(objSelectedColumn);
                    }
                    // Cleared after the loop for the same reason: the rows are being enumerated
                    // above.
                    dgvSelectedColumns.Rows.Clear();
                }
                if (dgvSelectedColumns.Rows != null && dgvSelectedColumns.Rows.Count > 1)
                {
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                }
                else
                {
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dgvSelectedColumns_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Opening the operation combo's editor counts as a change and marks the control dirty,
            // even before a new value is picked.
            if (dgvSelectedColumns.CurrentCell is DataGridViewComboBoxCell)
            {
                if (e.Control is DataGridViewComboBoxEditingControl)
                {
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// Handling the event stops the grid from showing its default error dialog, for example
        /// when a combo cell value is not in its data source. Nothing else is done.
        /// </summary>
        private void dgvSelectedColumns_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void dgvSelectedColumns_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after a cell edit. For the alias column (2), it renames the selectedColumnsList
            // entry whose alias equals the row's column 0 text. It then scans the other rows for a
            // cell in the same column with the same trimmed text (other than "<NULL>"). A
            // duplicate alias shows UniqueDisplayName and clears the edited cell, while a
            // duplicate in another column just ends the scan.
            DataGridViewCell currentCell = dgvSelectedColumns.Rows[e.RowIndex].Cells[e.ColumnIndex];
            SlnModelActionColumnInfo sourceColumnInfo;
            if (currentCell.Value != null)
            {
                if (e.ColumnIndex == 2)
                {
                    if (this.selectedColumnsList != null && this.selectedColumnsList.Count > 0)
                    {
                        // Column 0 still shows the alias the row was added with, which is what the
                        // entry created by AddSelectedColumns carries.
                        sourceColumnInfo = this.selectedColumnsList.Find(info => info.AliasName.Trim().CompareTo(dgvSelectedColumns.Rows[e.RowIndex].Cells[0].Value.ToString().Trim()) == 0);
                        if (sourceColumnInfo != null)
                            sourceColumnInfo.AliasName = currentCell.Value.ToString().Trim();
                    }
                }
                foreach (DataGridViewRow dgvRow in this.dgvSelectedColumns.Rows)
                {
                    if (dgvRow.Index != currentCell.RowIndex)
                    {
                        foreach (DataGridViewCell dgvCell in dgvRow.Cells)
                        {
                            if (dgvCell.Value != null && dgvCell.ColumnIndex == currentCell.ColumnIndex && dgvCell.Value.ToString().Trim() == currentCell.Value.ToString().Trim() && currentCell.Value.ToString().Trim() != "<NULL>")
                            {
                                if (dgvCell.ColumnIndex == 2)
                                {
                                    MessageBox.Show(Properties.Resources.UniqueDisplayName, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // Clearing the value makes CheckNull refuse to save until a
                                    // unique alias is entered.
                                    currentCell.Value = null;
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void dgvSelectedColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any committed cell change marks the control dirty, which btnCancel_Click uses to
            // decide whether to ask before closing.
            isDirty = true;
        }

        #endregion
        #region Leave Events
        /// <summary>
        /// These leave handlers set a custom focus order: the property grid goes to the column
        /// list, the description box to the property grid, and Cancel back to the name box.
        /// </summary>
        private void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            lstColumnNames.Focus();
        }
        private void txtActionDescription_Leave(object sender, EventArgs e)
        {
            objPropertyGrid.Focus();
        }
        private void btnCancel_Leave(object sender, EventArgs e)
        {
            txtActionName.Focus();
        }
        #endregion
        /// <summary>
        /// Maps a SQL Server data type name to the AggregateOperation values offered for it.
        /// Setting DataType fills compatibleFunctions, which the grid's combo cells use as their
        /// data source.
        /// </summary>
        private class AggregateFunctions
        {
            private string dataType;

            public List<AggregateOperation> compatibleFunctions;
            public string DataType 
            {
                get
                {
                    return dataType;
                }
                set
                {
                    dataType = value;
                    // A null or blank type leaves compatibleFunctions as it was, which is null for
                    // a new instance.
                    if (dataType != null && dataType.Trim() != string.Empty)
                    {
                        LoadCompatibleFunctions(); 
                    }
                }
            }

            private void LoadCompatibleFunctions()
            {
                try
                {
                    // The list is created once and cleared on later calls, so a changed DataType
                    // replaces the choices instead of adding to them.
                    if (compatibleFunctions == null)
                    {
                        compatibleFunctions = new List<AggregateOperation>();
                    }
                    else
                    {
                        compatibleFunctions.Clear();
                    }
                    // The match is exact and case-sensitive, and callers pass the type trimmed.
                    // For example, "int" gives GroupBy, Count, Sum, Avg, Min and Max; "varchar"
                    // gives GroupBy and Count; "datetime" adds Min and Max; "text" gives only
                    // Count.
                    switch (dataType)
                    {
                        case "int":
                        case "bigint":
                        case "decimal":
                        case "money":
                        case "float":
                        case "numeric":
                        case "real":
                        case "smallint":
                        case "smallmoney":
                        case "tinyint":
                            {
                                compatibleFunctions.Add(AggregateOperation.GroupBy);
                                compatibleFunctions.Add(AggregateOperation.Count);
                                compatibleFunctions.Add(AggregateOperation.Sum);
                                compatibleFunctions.Add(AggregateOperation.Avg);
                                compatibleFunctions.Add(AggregateOperation.Min);
                                compatibleFunctions.Add(AggregateOperation.Max);
                                break;
                            }
                        case "nvarchar":
                        case "binary":
                        case "bit":
                        case "char":
                        case "nchar":
                        case "sql_variant":
                        case "timestamp":
                        case "uniqueidentifier":
                        case "varchar":
                        case "varbinary":
                            {
                                compatibleFunctions.Add(AggregateOperation.GroupBy);
                                compatibleFunctions.Add(AggregateOperation.Count);
                                break;
                            }
                        case "datetime":
                        case "smalldatetime":
                            {
                                compatibleFunctions.Add(AggregateOperation.GroupBy);
                                compatibleFunctions.Add(AggregateOperation.Count);
                                compatibleFunctions.Add(AggregateOperation.Min);
                                compatibleFunctions.Add(AggregateOperation.Max);
                                break;
                            }
                        case "image":
                        case "ntext" :
                        case "text": 
                            {
                                compatibleFunctions.Add(AggregateOperation.Count);
                                break;
                            }
                        // Types not listed, such as "date" or "xml", get an empty list, so their
                        // combo offers no choices.
                        default:
                            {
                                break;
                            }
 
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
