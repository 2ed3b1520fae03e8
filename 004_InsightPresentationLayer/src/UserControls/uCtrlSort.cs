/*
 * Edits a Sort model action. At construction it binds the meta actions to cbActions, selects the
 * "Sort" entry and loads that action's properties into a PropertyGridControl placed in
 * pnlPropertyGrid. Choosing a source under SourceName loads the parent action's column info into
 * sourceColumnsList. GetParentProperties then fills the list of available columns and, for a saved
 * action, the grid of sorted columns with an ASC/DESC order each. The user moves columns between
 * list and grid and reorders the grid. Save turns every property into one "id=value" string joined
 * by "[;;]", inserts or updates the model action, rewrites its column info and closes the parent
 * form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using Insight.PresentationLayer.Properties;
using System.Data;
using System.Text;
using Insight.BusinessEntities;

#endregion

namespace Insight.PresentationLayer.UserControls
{
    public partial class uCtrlSort : UserControl
    {
        #region Private Class Member declarations

        /// <summary>
        /// Written only by the ButtonSave getter, which stores btnSaveModel here every time it is
        /// read.
        /// </summary>
        Button buttonSave;
        /// <summary>
        /// Insert or Update. It decides which branch LoadProperties runs and whether Save adds a
        /// new model action or updates the existing one.
        /// </summary>
        EditModes mode;
        /// <summary>
        /// Starts true. Save and Cancel set it to false before closing the parent form, and the
        /// host reads it through IsCancelled.
        /// </summary>
        bool isCancelled = true;
        /// <summary>
        /// Id of the model action being edited. In Insert mode Save replaces it with the id
        /// returned by AddModelAction, so SaveColumnNames writes under the new id.
        /// </summary>
        int modelActionID;
        int modelID;

        /// <summary>
        /// Stays null until the Mode setter creates the grid. The constructor assigns Mode before
        /// it first uses this field.
        /// </summary>
        PropertyGridControl objPropertyGrid = null;

        /// <summary>
        /// Each business object is built from the same global connection string when the control is
        /// created.
        /// </summary>
        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
        BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        private BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

        /// <summary>
        /// Sorted columns read from the saved SortedColumn property by ListSelectedColumns. Entries
        /// whose source column is gone are kept with IsDeleted set.
        /// </summary>
        List<TableViewColumns> lstSelectedColumns;
        /// <summary>
        /// Backing list of the columns offered in lstColumnNames. Items are added and removed in
        /// step with that list box.
        /// </summary>
        List<TableViewColumns> lstTableViewColumns;

        /// <summary>
        /// Id of the chosen source action, resolved from its display name by
        /// GetParentModelActionID, which returns -1 when the name is not found. Save writes it as
        /// the SourceName value and passes it as the parent id.
        /// </summary>
        int parentModelActionId = 0 ;
        /// <summary>
        /// All model actions of this model, loaded by LoadProperties. They feed the SourceName
        /// choice list and the lookup in GetActionType.
        /// </summary>
        DataSet dsModelActions;
        /// <summary>
        /// Starts as an empty string rather than null, because the ActionName setter calls Equals
        /// on the current value.
        /// </summary>
        string actionName = string.Empty;
        string actionDescription;
        /// <summary>
        /// Column info of the parent action, replaced each time the source changes. Save can append
        /// a rank column to it, and SaveColumnNames then stores every entry.
        /// </summary>
        List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Set only by the ActionName and ActionDescription setters. LoadProperties clears it after
        /// its own assignments, and btnCancel_Click reads it to decide whether to ask before
        /// closing.
        /// </summary>
        public bool isDirty;
        /// <summary>
        /// Width handed to GlobalFunctions.SetGridColumnWidths whenever ListSelectedColumns runs.
        /// </summary>
        int iColumnWidth = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to initailize the details for a new or existing ModelAction.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="modelActionID"></param>
        /// <param name="modelID"></param>
        public uCtrlSort(EditModes mode, int modelActionID, int modelID)
        {
            // Must run first so that every control the following lines touch exists.
            InitializeComponent();
            // Two-way bindings route typed text through the ActionName and ActionDescription
            // setters. That path is how user edits mark the control dirty.
            txtActionName.DataBindings.Add("Text", this, "ActionName");
            txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");
            // The ids are stored before SetSelectedAction, since LoadProperties reads both of
            // them.
            this.ModelActionID = modelActionID;
            this.ModelID = modelID;        
            // The Mode setter creates objPropertyGrid and binds cbActions. The next two lines
            // dereference the grid, so this assignment cannot move below them.
            this.Mode = mode;
            objPropertyGrid.Dock = DockStyle.Fill;
            pnlPropertyGrid.Controls.Add(objPropertyGrid);
            // Keeps the designer's two columns, "columnName" and "Order"; rows are built by hand
            // cell by cell.
            dgvSelectedColumns.AutoGenerateColumns = false;
            // Picks the "Sort" meta action and loads its properties, which also fills the column
            // list and grid.
            this.SetSelectedAction();
            cbActions.Focus();
        }

        #endregion 
        
        #region Public Properties

        public Button ButtonSave
        {
            // Returns btnSaveModel so a host form can use it, for example as its accept button.
            get { return buttonSave = this.btnSaveModel; }
        }

        public bool IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }

        public string ActionName
        {
            get { return actionName; }
            set
            {
                // Marks the control dirty only when the text actually changes. Programmatic
                // assignments in LoadProperties set the flag too, which is why LoadProperties
                // clears it afterwards.
                if (!(this.actionName.Equals(value)))
                {
                    this.actionName = value;
                    this.isDirty = true;
                }
            }
        }

        public string ActionDescription
        {
            get { return actionDescription; }
            set
            {
                // Uses != instead of Equals so that a null description on either side compares
                // without an exception.
                if (actionDescription != value)
                {
                    this.actionDescription = value;
                    this.isDirty = true;
                }
            }
        }

        public EditModes Mode
        {
            get { return mode; }
            // Every assignment builds a fresh PropertyGridControl, subscribes its handlers and
            // rebinds cbActions. The new grid is what ActionPropertyGrid returns.
            set
            {
                mode = value;
                objPropertyGrid = new PropertyGridControl("Action");
                objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
                objPropertyGrid.Leave += new EventHandler(objPropertyGrid_Leave);
                objPropertyGrid.Name = "Action";
                // Binds the meta action table so that SetSelectedAction has items to search.
                this.ListMetaActions();
            }
        }

        public int ModelActionID
        {
            get { return modelActionID; }
            set { modelActionID = value; }
        }

        public int ModelID
        {
            get { return modelID; }
            set { modelID = value; }
        }

        public int ColumnWidth
        {
            get { return iColumnWidth; }
            set { iColumnWidth = value; }
        }

        public PropertyGridControl ActionPropertyGrid
        {
            get { return objPropertyGrid; }
        }
        #endregion 
        #region Private Functions

        /// <summary>
        /// Scans the first table of dsModelActions for the row whose ModelActionID equals the
        /// argument and returns that row's ActionName. It returns null when the dataset is not
        /// loaded or no row matches. Example: rows (7,"Source"), (9,"Sort") with argument 9 give
        /// "Sort".
        /// </summary>
        private string GetActionType(int iModelActionID)
        {
            try
            {
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    DataTable dtModelActions = this.dsModelActions.Tables[0];
                    if (dtModelActions != null && dtModelActions.Rows.Count > 0)
                    {                        
                        foreach (DataRow dr in dtModelActions.Rows)
                        {
                            // The id is converted from its string form; a value that is not
                            // numeric throws, is reported in a message box and yields null.
                            if (Convert.ToInt32(dr["ModelActionID"].ToString()) == iModelActionID)
                            {
                                return dr["ActionName"].ToString();
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }           
        }

        /// <summary>
        /// Takes a column by its source ColumnName, finds that column's source info, then removes
        /// the available entry named by the info's AliasName. The list box shows alias names, while
        /// sorted entries carry source names. Example: ColumnName "CustId" with AliasName
        /// "CustomerId" removes the "CustomerId" entry.
        /// </summary>
        private void RemoveSourceColumns(TableViewColumns objTVC)
        {
            try
            {
                // With nothing left in the list box there is nothing to remove.
                if (lstColumnNames.Items.Count > 0)
                {
                    SlnModelActionColumnInfo objSlnModelActionColumnInfo = this.sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                    {
                        return info.ColumnName.Trim().CompareTo(objTVC.ColumnName.Trim()) == 0;
                    });

                    if (objSlnModelActionColumnInfo != null)
                    {
                        TableViewColumns tvcRemove = null;
                        foreach (TableViewColumns tvc in lstTableViewColumns)
                        {
                            // Only the first entry whose trimmed name equals the alias is taken;
                            // source columns without an alias never match.
                            if (objSlnModelActionColumnInfo.AliasName != null && tvc.ColumnName.Trim().Equals(objSlnModelActionColumnInfo.AliasName.Trim()))
                            {
                                tvcRemove = tvc;
                                break;
                            }
                        }
                        if (tvcRemove != null)
                        {
                            // The entry is removed from both the list box and its backing list so
                            // the two stay aligned.
                            lstColumnNames.Items.Remove(tvcRemove);
                            lstTableViewColumns.Remove(tvcRemove);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Rebuilds both sides of the column picker from sourceColumnsList. First it publishes the
        /// source names into the ColumnName property. Then it fills the available list with aliases
        /// and adds a grid row for each saved sorted column that also appears in the SortedColumn
        /// spec.
        /// </summary>
        private void GetParentProperties()
        {
            try
            {
                String columns = string.Empty;
                StringBuilder strColumns = new StringBuilder();
                string strSortedColumns = string.Empty;
                int i = 0;
                // Joins the trimmed source names with ';' and no trailing separator. Example: A,
                // B, C give "A;B;C".
                foreach (SlnModelActionColumnInfo col in sourceColumnsList)
                {
                    strColumns.Append(col.ColumnName.Trim());
                    if (i < sourceColumnsList.Count - 1)
                    {
                        strColumns.Append(';');

                    }
                    i++; 
                }
                CustomProperty p = objPropertyGrid.GetCustomProperty("ColumnName");
                if (p != null)
                {
                    p.Value = strColumns.ToString();
                }
                columns = strColumns.ToString();
                // Without a SortedColumn property the spec stays empty; splitting it yields a
                // single empty entry that matches no non-empty column name.
                CustomProperty pSortedColumn = objPropertyGrid.GetCustomProperty("SortedColumn");
                if (pSortedColumn != null)
                {
                    strSortedColumns = pSortedColumn.Value.ToString().Trim();
                }
                string[] strColumnsList = columns.Split(';');
                string[] strsortedColumnsList = strSortedColumns.Split(';');

                // Clears the list, the list box and the grid first, so each call replaces the
                // previous contents instead of adding to them.
                this.lstTableViewColumns = new List<TableViewColumns>();
                this.lstColumnNames.Items.Clear();
                this.dgvSelectedColumns.Rows.Clear();
                for (int j = 0; j < strColumnsList.Length; j++)
                {
                    // Only the part before any '|' is used as the column name for the lookup.
                    string[] strColumnOrders = strColumnsList[j].Split('|');
                    SlnModelActionColumnInfo objSlnModelActionColumnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                    {
                        return info.ColumnName.Trim().CompareTo(strColumnOrders[0].Trim()) == 0;
                    });
                    TableViewColumns tvc = new TableViewColumns();
                    // Index records the position in the source list, including positions of
                    // columns that are skipped.
                    tvc.Index = j;
                    // Columns without an alias are not offered; the available entry carries the
                    // alias as its name.
                    if (objSlnModelActionColumnInfo != null && objSlnModelActionColumnInfo.AliasName != null)
                    {
                        tvc.ColumnName = objSlnModelActionColumnInfo.AliasName.Trim();
                        this.lstTableViewColumns.Add(tvc);
                        this.lstColumnNames.Items.Add(tvc);
                    }
                }

                // For each saved sorted column, every spec entry whose name (before '|') exactly
                // matches produces one grid row. The comparison is case-sensitive and untrimmed.
                if (lstSelectedColumns != null && lstSelectedColumns.Count > 0)
                {
                    foreach (TableViewColumns tvc in lstSelectedColumns)
                    {
                        for (int j = 0; j < strsortedColumnsList.Length; j++)
                        {
                            string[] strColumnOrders = strsortedColumnsList[j].Split('|');
                            string strColumn = strColumnOrders[0];

                            if (strColumn.Equals(tvc.ColumnName))
                            {
                                DataGridViewRow row = new DataGridViewRow();
                                DataGridViewColumn dgvc = this.dgvSelectedColumns.Columns["columnName"];
                                DataGridViewCell dgvCell = new DataGridViewTextBoxCell();
                                SlnModelActionColumnInfo objSlnModelActionColumnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                {
                                    return info.ColumnName.Trim().CompareTo(tvc.ColumnName.Trim()) == 0;
                                });

                                // A source match shows the alias, and the cell stays empty if the
                                // alias is null. A column missing from the source keeps its stored
                                // name and the row is painted red. These red rows are the
                                // IsDeleted entries from ListSelectedColumns.
                                if (objSlnModelActionColumnInfo != null)
                                {
                                    if (objSlnModelActionColumnInfo.AliasName != null)
                                    {
                                        dgvCell.Value = objSlnModelActionColumnInfo.AliasName.Trim();
                                    }
                                }
                                else
                                {
                                    dgvCell.Value = tvc.ColumnName;
                                    DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                                    cellStyle.BackColor = System.Drawing.Color.Red;
                                    row.DefaultCellStyle = cellStyle;
                                    row.DefaultCellStyle.BackColor = System.Drawing.Color.Red;
                                }
                                dgvc.CellTemplate = dgvCell;

                                // The order cell offers every SortOrderType value and starts at
                                // the order parsed from the saved spec.
                                DataGridViewComboBoxCell cboCellOrder = new DataGridViewComboBoxCell();
                                cboCellOrder.DataSource = Enum.GetValues(typeof(SortOrderType));
                                cboCellOrder.ValueType = typeof(SortOrderType);
                                cboCellOrder.Value = tvc.Order;

                                row.Cells.Add(dgvCell);
                                row.Cells.Add(cboCellOrder);

                                this.dgvSelectedColumns.Rows.Add(row);

                                dgvCell.ReadOnly = true;
                                
                                // Takes the column out of the available list so it appears on only
                                // one side of the picker.
                                this.RemoveSourceColumns(tvc);                                
                            }
                        }                        
                    }
                }

                // The list box displays the ColumnName member of each TableViewColumns item.
                lstColumnNames.DisplayMember = "ColumnName";

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves the selected available column into the grid with ASC as its starting order.
        /// btnAdd_Click checks that an item is selected before calling this. The item is removed
        /// from the list box only; lstTableViewColumns keeps it.
        /// </summary>
        private void AddSelectedColumns()
        {
            try
            {
                DataGridViewRow row = new DataGridViewRow();

                TableViewColumns tvc = lstColumnNames.SelectedItem as TableViewColumns;

                DataGridViewColumn dgvc = this.dgvSelectedColumns.Columns["columnName"];
                DataGridViewCell dgvCell = new DataGridViewTextBoxCell();
                // The displayed value is the alias, because the available items carry alias names.
                // The source index is stored in the cell's Tag.
                dgvCell.Value = tvc.ColumnName;
                dgvCell.Tag = tvc.Index;
                dgvc.CellTemplate = dgvCell;

                DataGridViewComboBoxCell cboCellOrder = new DataGridViewComboBoxCell();
                cboCellOrder.DataSource = Enum.GetValues(typeof(SortOrderType));
                cboCellOrder.ValueType = typeof(SortOrderType);
                cboCellOrder.Value = SortOrderType.ASC;

                row.Cells.Add(dgvCell);
                row.Cells.Add(cboCellOrder);

                this.dgvSelectedColumns.Rows.Add(row);

                dgvCell.ReadOnly = true;                

                lstColumnNames.Items.Remove(tvc);
                // Up and Down are enabled only when at least two rows exist. LoadProperties and
                // btnRemove_Click apply the same rule.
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
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Looks the display name up in the two-column table built by AddModelActionsList, whose
        /// rows are [id, name], and returns the id. It returns -1 when the property or the table is
        /// null or no trimmed name matches exactly. Example: {{12,"Source1"},{15,"Filter"}} with
        /// "Filter" gives 15. With duplicate names the first one wins.
        /// </summary>
        private int GetParentModelActionID(string strModelActionName, CustomProperty property)
        {
            try
            {
                if (property != null && property.ValueListWithIds != null)
                {
                    // ValueList and ValueListWithIds are built with the same count, so the bound
                    // also covers every table row.
                    for (int i = 0; i < property.ValueList.Length; i++)
                    {
                        if (property.ValueListWithIds[i, 1].ToString().Trim().Equals(strModelActionName))
                        {
                            return Convert.ToInt32(property.ValueListWithIds[i, 0].ToString());
                        }
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// The combo items are DataRowView objects because its data source is a DataTable. The
        /// first row named "Sort" is selected and loaded. If there is no such row, no properties
        /// are loaded at all.
        /// </summary>
        private void SetSelectedAction()
        {
            try
            {
                foreach (object item in this.cbActions.Items)
                {
                    DataRowView rowView = item as DataRowView;
                    if (rowView.Row["ActionName"].ToString() == "Sort")
                    {
                        // The item must be selected before LoadProperties, because LoadProperties
                        // reads SelectedValue.
                        this.cbActions.SelectedItem = item;
                        this.LoadProperties();
                        break;
                    }
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// get the MetaActions, bind with comboBox
        /// </summary>
        private void ListMetaActions()
        {
            try
            {
                DataSet ds = objBLActions.GetAllMetaActions();
                if (ds != null && ds.Tables.Count > 0)
                {
                    // ActionName is shown and ActionID becomes SelectedValue. When no table comes
                    // back, the combo stays unbound.
                    cbActions.DataSource = ds.Tables[0];
                    cbActions.DisplayMember = "ActionName";
                    cbActions.ValueMember = "ActionID";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Populate the Predecessors of Current MetaAction
        /// </summary>
        /// <param name="strComponent"></param>
        /// <param name="dsPropertyValues"></param>
        /// <param name="customProperty"></param>
        private void AddModelActionsList(string strComponent, DataSet dsPropertyValues, CustomProperty customProperty)
        {
            // Builds the choice list for SourceName from every model action except this one and
            // those whose ActionName is "Model Destination". Names go into a plain list, and [id,
            // name] pairs go into a two-column table. The property's value changes from the stored
            // id to the matching display name.
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable dtPropertyList = dsPropertyValues.Tables[0];
                    if (dtPropertyList != null && dtPropertyList.Rows.Count > 0)
                    {
                        object[] strNames = new object[dtPropertyList.Rows.Count];
                        object[,] strNamesIds = new object[dtPropertyList.Rows.Count, 2];
                        int count = 0;
                        string defaultValue = null;
                        foreach (DataRow dr in dtPropertyList.Rows)
                        {
                            // Skipping ModelActionID keeps an action from being chosen as its own
                            // source.
                            if (Convert.ToInt32(dr["ModelActionID"]) != ModelActionID && !dr["ActionName"].ToString().Trim().Equals("Model Destination"))
                            {
                                strNames[count] = dr["ModelActionName"];

                                strNamesIds[count, 0] = dr["ModelActionID"];
                                strNamesIds[count, 1] = dr["ModelActionName"];

                                // When the current value, a stored id such as "15", matches this
                                // row's id, the row's name such as "Filter" becomes the default
                                // shown.
                                if (customProperty.Name.Equals("SourceName"))
                                {
                                    if (customProperty.Value.ToString() == strNamesIds[count, 0].ToString())
                                    {
                                        defaultValue = dr["ModelActionName"].ToString();
                                    }
                                }
                                count++;
                            }
                        }
                        // The arrays were sized for every row; only the first count entries were
                        // filled, so they are trimmed to count.
                        object[] strNamesFinal = new object[count];
                        object[,] strNamesIdsFinal = new object[count, 2];
                        // count never exceeds the row count, so this copy always runs. Copying
                        // count*2 elements from the row-major table takes exactly the first count
                        // pairs; for example, count 3 copies 6 elements, which are rows 0 to 2.
                        if (count <= dtPropertyList.Rows.Count)
                        {
                            Array.Copy(strNames, strNamesFinal, count);
                            Array.Copy(strNamesIds, strNamesIdsFinal, count * 2);
                        }

                        // Becomes null when no row matched the stored id. LoadProperties treats
                        // that null as the source being unavailable.
                        customProperty.Value = defaultValue;

                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = strNamesFinal;
                        customProperty.ValueListWithIds = strNamesIdsFinal;
                        // NoSort keeps the properties in the order the grid received them.
                        objPropertyGrid.PropertySort = PropertySort.NoSort;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// To Check whether the Source Column is already Selected.
        /// </summary>
        /// <param name="strColumnName">Source Column Name.</param>
        /// <returns></returns>
        private bool ColumnExists(string strColumnName)
        {
            // Returns true only when an available column has exactly this name (case-sensitive,
            // untrimmed). An empty or unset list gives false.
            try
            {
                if (lstTableViewColumns != null && lstTableViewColumns.Count > 0)
                {
                    foreach (TableViewColumns tvc in lstTableViewColumns)
                    {
                        if (tvc.ColumnName.Equals(strColumnName))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Parses the saved SortedColumn spec, written by Save as "name|order" entries joined by
        /// ';'. Names found in sourceColumnsList are kept, but only when they have an alias. Names
        /// not found are kept with IsDeleted set and listed in one message.
        /// </summary>
        private void ListSelectedColumns(DataSet dsActionProperties)
        {
            try
            {
                if (dsActionProperties != null && dsActionProperties.Tables.Count > 0)
                {
                    DataTable dtProperties = dsActionProperties.Tables[0];
                    // The list is recreated whenever a table exists, even when it holds no
                    // SortedColumn row. It therefore ends up empty rather than keeping an earlier
                    // call's entries.
                    this.lstSelectedColumns = new List<TableViewColumns>();
                    if (dtProperties != null && dtProperties.Rows.Count > 0)
                    {                        
                        StringBuilder strBuilder = new StringBuilder();
                        bool bAnyDeleted = false;
                        foreach (DataRow row in dtProperties.Rows)
                        {
                            if (row["PropertyName"].ToString().Trim().Equals("SortedColumn"))
                            {
                                string[] colmumns = row["PropertyValue"].ToString().Trim().Split(';');
                                // An empty spec splits into one empty entry, which this check
                                // skips.
                                if (colmumns.Length > 0 && colmumns[0].Trim() != string.Empty)
                                {
                                    for (int i = 0; i < colmumns.Length; i++)
                                    {
                                        // An entry without '|' has no second part, and the parse
                                        // below then throws; the exception is caught and shown in
                                        // a message box.
                                        string[] columns = colmumns[i].Split('|');

                                        SlnModelActionColumnInfo sourceColumns = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                        {
                                            return info.ColumnName.Trim().CompareTo(columns[0].Trim()) == 0;
                                        });
                                        if (sourceColumns != null)
                                        {
                                            TableViewColumns tvc = new TableViewColumns();
                                            tvc.Index = i;
                                            tvc.ColumnName = sourceColumns.ColumnName.Trim();
                                            // Save writes "0" or "1" after the '|', and Enum.Parse
                                            // accepts numeric text as the enum's underlying value.
                                            tvc.Order = ((SortOrderType)Enum.Parse(typeof(SortOrderType), columns[1]));
                                            tvc.IsDeleted = false;
                                            if (sourceColumns.AliasName != null)
                                            {
                                                lstSelectedColumns.Add(tvc);
                                            }
                                        }
                                        else
                                        {
                                            TableViewColumns tvc = new TableViewColumns();
                                            tvc.Index = i;
                                            tvc.ColumnName = columns[0];
                                            tvc.Order = ((SortOrderType)Enum.Parse(typeof(SortOrderType), columns[1]));
                                            tvc.IsDeleted = true;
                                            bAnyDeleted = true;

                                            lstSelectedColumns.Add(tvc);
                                            strBuilder.Append(columns[0]);
                                            if (i < (colmumns.Length - 1))
                                            {
                                                strBuilder.Append(", ");
                                            }                                            
                                        }                                        
                                    }
                                }
                            }
                        }
                        if (bAnyDeleted)
                        {
                            MessageBox.Show("Column(s) " + strBuilder.ToString() + " are no longer part of the source. Please delete these columns from the sorted columns list.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                // Column widths are applied even when no properties came back.
                GlobalFunctions.SetGridColumnWidths(iColumnWidth, this.dgvSelectedColumns, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks if any of the fields are left vacant.
        /// </summary>
        /// <returns></returns>
        private bool CheckNull()
        {
            // Returns false at the first failure, after showing a message. The action name must
            // not be blank. The SortedColumn property needs at least one grid row. Every other
            // visible property whose value is not null must not be blank, while properties with a
            // null value are not checked.
            try
            {
                if (ActionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Resources.BlankFieldErrorMessage);
                    return false;
                }
                List<CustomProperty> properties = objPropertyGrid.GetAllProperties();
                foreach (CustomProperty pr in properties)
                {
                    if (pr.Name == "SortedColumn")
                    {
                        if (dgvSelectedColumns.Rows.Count == 0)
                        {
                            MessageBox.Show("Sort " + Resources.ColumnsNotSpecifiedErrorMessage);
                            return false;
                        }
                    }
                    else if (pr.Value != null && pr.Visible )
                    {
                        if (pr.Value.ToString().Trim().Length == 0)
                        {
                            MessageBox.Show(pr.DisplayName + " " + Resources.BlankFieldErrorMessage);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// When a MetaAction is Selected, get its Properties, bind with PropertyGridControl
        /// </summary>
        private void LoadProperties()
        {
            // Loads everything for the selected meta action. When SelectedValue is missing or not
            // positive, nothing is loaded. Insert mode asks for a new name and default properties.
            // Update mode loads the saved action and its properties, resolves its source and
            // rebuilds the columns.
            try
            {
                int metaActionId = Convert.ToInt32(cbActions.SelectedValue);
                if (metaActionId > 0)
                {
                    int? iUpdateCount;
                    iUpdateCount = null;

                    DataSet dsProperties = null;

                    // This local shadows the field of the same name; the update count returned
                    // through the out parameter is not used.
                    BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                    dsModelActions = objBLModels.GetModelActions(ModelID, out iUpdateCount);

                    // The grid is added to the panel again here, so it is shown even when Mode has
                    // replaced the instance.
                    pnlPropertyGrid.Controls.Add(objPropertyGrid);
                    if (this.Mode == EditModes.Insert)
                    {
                        // The setter marks the control dirty here, which is why isDirty is cleared
                        // at the end of this branch.
                        this.ActionName = objBLModelActions.GetNewModelActionName(modelID, metaActionId, string.Empty);
                        dsProperties = objBLModelActions.GetModelActionProperties(metaActionId, null, null);
                        objPropertyGrid.SetProperties(dsProperties, false);
                        this.ListSelectedColumns(dsProperties);

                        CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
                        if (property != null)
                        {
                            // Filling the SourceName list needs dsModelActions, which was loaded
                            // just above.
                            this.AddModelActionsList("SourceName", this.dsModelActions, property);
                        }

                        CustomProperty logStatistics = objPropertyGrid.GetCustomProperty("LogStatistics");
                        
                        string logStatValue = objBLModelActions.GetGlobalSettingsValue(logStatistics.PropertyID, modelID);
                        if (logStatistics != null)
                        {
                            // In Insert mode the global setting becomes the property value. It is
                            // locked when it equals one of the two default texts checked here.
                            logStatistics.Value = logStatValue;
                            if (logStatistics.Value.ToString() == "Default Log" || logStatistics.Value.ToString() == "Default Don't Log")
                            {
                                logStatistics.ReadOnly = true;
                            }
                        }

                        CustomProperty logResults = objPropertyGrid.GetCustomProperty("LogResults");
                        string logResultsValue = objBLModelActions.GetGlobalSettingsValue(logResults.PropertyID, modelID);
                        if (logResults != null)
                        {
                            logResults.Value = logResultsValue;
                            if (logResults.Value.ToString() == "Default Archive" || logResults.Value.ToString() == "Default Don't Archive")
                            {
                                logResults.ReadOnly = true;
                            }
                        }
                        // Discards the dirty flag raised by the programmatic name assignment.
                        this.isDirty = false;
                    }
                    if (this.Mode == EditModes.Update)
                    {
                        SlnModelAction objModelAction = objBLModelActions.GetSelectedModelAction(Convert.ToInt32(ModelActionID.ToString()));
                        if (objModelAction != null)
                        {
                            this.ActionName = objModelAction.ModelActionName.Trim();
                            this.ActionDescription = objModelAction.ModelActionDescription.Trim();
                            // Passing ModelActionID returns this action's saved values instead of
                            // the defaults.
                            dsProperties = objBLModelActions.GetModelActionProperties(metaActionId, ModelActionID, null);
                            objPropertyGrid.SetProperties(dsProperties, false);

                            CustomProperty sourceNameProperty = objPropertyGrid.GetCustomProperty("SourceName");
                            if (sourceNameProperty != null)
                            {
                                this.AddModelActionsList("SourceName", this.dsModelActions, sourceNameProperty);
                            }


                            CustomProperty logStatistics = objPropertyGrid.GetCustomProperty("LogStatistics");
                            string logStatValue = objBLModelActions.GetGlobalSettingsValue(logStatistics.PropertyID, modelID);
                            // In Update mode the saved value is kept; the global setting only
                            // decides whether the property becomes read-only.
                            if (logStatValue != null)
                            {
                                if (logStatValue == "Default Log" || logStatValue == "Default Don't Log")
                                {
                                    logStatistics.ReadOnly = true;
                                }
                            }

                            CustomProperty logResults = objPropertyGrid.GetCustomProperty("LogResults");
                            string logResultsValue = objBLModelActions.GetGlobalSettingsValue(logResults.PropertyID, modelID);
                            if (logResultsValue != null)
                            {
                                if (logResultsValue == "Default Archive" || logResultsValue == "Default Don't Archive")
                                {
                                    logResults.ReadOnly = true;
                                }
                            }

                            // After AddModelActionsList the value is the source's display name, or
                            // null when the saved id matched no action.
                            if (sourceNameProperty.Value != null)
                            {
                                // The order matters here. The source id is resolved first. The
                                // parent's columns are loaded next, so ListSelectedColumns can
                                // tell saved columns that still exist from deleted ones.
                                // GetParentProperties runs last because it needs
                                // lstSelectedColumns.
                                parentModelActionId = GetParentModelActionID(sourceNameProperty.Value.ToString().Trim(), sourceNameProperty);
                                sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                                this.ListSelectedColumns(dsProperties);
                                // -1 means the name was not in the choice list, and then the
                                // column picker is not rebuilt.
                                if (parentModelActionId >= 0)
                                {                                    
                                    GetParentProperties();
                                }
                            }
                            else
                            {
                                MessageBox.Show("Source Not available.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        // Discards the dirty flag raised by assigning the saved name and
                        // description.
                        this.isDirty = false;
                    }
                    // Applies the same two-or-more-rows rule for Up and Down once the grid is
                    // filled.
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
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a column-info entry for the generated rank column. Action id, schema and table
        /// are copied from the given column. Name and alias are both colName, the type is int, it
        /// is not nullable and its default is empty. Length and precision fields are left unset.
        /// </summary>
        private SlnModelActionColumnInfo CreateRowNumber(string colName, SlnModelActionColumnInfo columnInfo)
        {
            SlnModelActionColumnInfo slnModelActionColumnInfo = new SlnModelActionColumnInfo();
            slnModelActionColumnInfo.ModelActionID = columnInfo.ModelActionID;
            slnModelActionColumnInfo.TableSchema = columnInfo.TableSchema;
            slnModelActionColumnInfo.TableName = columnInfo.TableName;
            slnModelActionColumnInfo.AliasName = colName;
            slnModelActionColumnInfo.ColumnName = colName;
            slnModelActionColumnInfo.ColumnDefault = "";
            slnModelActionColumnInfo.DataType = "int";
            slnModelActionColumnInfo.IsNullable = "NO";

            return slnModelActionColumnInfo;
        }

        /// <summary>
        /// Doubles every ']' so the name can sit inside T-SQL square brackets. Example: "a]b"
        /// becomes "a]]b" and is later written as "[a]]b]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return name.Replace("]", "]]");
        }

        #endregion 
        #region Event handlers

        /// <summary>
        /// Together with the two handlers below, this moves focus on leave from the description box
        /// to the grid, from the grid to the column list, and from Cancel back to the action name.
        /// </summary>
        private void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            lstColumnNames.Focus();
        }

        private void txtActionDescription_Leave(object sender, EventArgs e)
        {
            this.objPropertyGrid.Focus();

        }

        private void btnCancel_Leave(object sender, EventArgs e)
        {
            this.txtActionName.Focus();
        }

        private void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                // The == on two object values compares references, so boxed values that are equal
                // but not the same object continue past this check.
                if ( e.ChangedItem.Value == e.OldValue )
                {
                    return;
                }
                string propertName = ((CustomPropertyDescriptor)e.ChangedItem.PropertyDescriptor).Name;
                // Only a change of SourceName matters here. The chosen name is resolved to an id,
                // and when found the parent's columns are loaded and the picker is rebuilt. An
                // unknown name leaves the previous columns in place.
                if (propertName.Trim().Equals("SourceName"))
                {
                    CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
                    parentModelActionId = GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(), property );                    
                    if (parentModelActionId >= 0)
                    {
                        sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                        GetParentProperties();
                    }
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbActions.ValueMember = "ActionID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetNameProperty()
        {
            try
            {
                // Copies the current action name into the "Name" property so that validation and
                // the saved string use it.
                CustomProperty property = objPropertyGrid.GetCustomProperty("Name");

                if (property != null)
                {
                    property.Value = this.ActionName.Trim();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Saves the source column information for this model action.
        /// </summary>
        private void SaveColumnNames()
        {
            // With no source columns nothing is written. In Update mode the action's existing
            // column rows are deleted first and every entry is added again. In Insert mode this
            // runs after AddModelAction, so ModelActionID already holds the new id.
            try
            {
                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                {
                    BLModelActionColumnInfo objBlModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
                    if (mode == EditModes.Update)
                    {
                        objBlModelActionColumnInfo.DeleteModelActionColumnInfo(ModelActionID);
                    }
                    foreach (SlnModelActionColumnInfo info in sourceColumnsList)
                    {
                        // Each text field is trimmed, so a null schema, table, name, type,
                        // default, nullability or alias throws here, and the message box reports
                        // it.
                        objBlModelActionColumnInfo.AddModelActionColumnInfo(ModelActionID, info.TableSchema.Trim(), info.TableName.Trim(),
                            info.ColumnName.Trim(), info.DataType.Trim(), info.ColumnDefault.Trim(), info.IsNullable.Trim(),
                            info.CharacterMaximumLength, info.NumericPrecision, info.NumericPrecisionRadix, info.NumericScale, info.AliasName.Trim());
                    }
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Steps run in this order: copy the name into its property, validate, build the property
        /// string, optionally add the rank column, insert or update, save column info, close. The
        /// finally block touches the model's modified date even when validation fails or an error
        /// occurs.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SetNameProperty();
                if (CheckNull())
                {
                    StringBuilder strParameterXML = new StringBuilder();
                    List<CustomProperty> properties = objPropertyGrid.GetAllProperties();

                    // Find returns null for a property that is not present in the grid.
                    CustomProperty pRankCol = properties.Find(delegate(CustomProperty info) { return info.Name == "RankColName"; });
                    CustomProperty pRankSsisExp = properties.Find(delegate(CustomProperty info) { return info.Name == "RankSSISExp"; });
                    CustomProperty pGenerateRank = properties.Find(delegate(CustomProperty info) { return info.Name == "GenerateRank"; });
                    // The rank column name is placed into the fourth '|' field of a fixed
                    // template. Example: RankColName "RowNo" gives
                    // "False|True|RowNumber|RowNo|int|||||0".
                    pRankSsisExp.Value = "False|True|RowNumber|" + pRankCol.Value + "|int|||||0";

                    if (properties != null && properties.Count > 0)
                    {
                        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                        SlnModel objModel = objBLModels.GetSelectedModel(this.modelID);
                        // Example: model "Sales" and action "Sort 1" give the log table name
                        // "Sales_Sort 1_Log".
                        string strLogTableName = objModel.ModelName.Trim() + "_" + ActionName.Trim() + "_Log";
                        int j = 0;
                        // Each property adds "PropertyID=value", and "[;;]" goes between
                        // properties with none after the last. Example: ids 3 and 4 give
                        // "3=...[;;]4=...".
                        foreach (CustomProperty property in properties)
                        {
                            strParameterXML.Append(property.PropertyID.ToString().Trim());
                            strParameterXML.Append("=");

                            if (property.Name == "SourceName")
                            {
                                // The source is saved as its id, not as the display name the grid
                                // shows.
                                strParameterXML.Append(parentModelActionId);
                            }
                            else if (property.Name == "SortedColumn")
                            {
                                int i = 0;
                                // Each grid row maps its displayed alias back to the source
                                // ColumnName and adds "name|0" for ASC or "name|1" for any other
                                // order. Entries are separated by ';'. Example: aliases CustomerId
                                // ASC and Amount DESC for CustId and Amt give "CustId|0;Amt|1".
                                foreach (DataGridViewRow dgRow in this.dgvSelectedColumns.Rows)
                                {
                                    if (dgRow.Cells["Order"].Value != null && dgRow.Cells["columnName"].Value != null)
                                    {
                                        SlnModelActionColumnInfo objSlnModelActionColumnInfo = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                                        {
                                            return info.AliasName.Trim().CompareTo(dgRow.Cells["columnName"].Value.ToString().Trim()) == 0;
                                        });
                                        if (objSlnModelActionColumnInfo != null)
                                        {
                                            strParameterXML.Append(objSlnModelActionColumnInfo.ColumnName.Trim());
                                        }
                                        else
                                        {
                                            MessageBox.Show(dgRow.Cells["columnName"].Value.ToString() + " is no longer part of the source. Please remove it from the sorted columns list.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            // Returning here saves nothing and leaves the form
                                            // open; the finally block still runs.
                                            return;
                                        }
                                        strParameterXML.Append('|');
                                        strParameterXML.Append(dgRow.Cells["Order"].Value.ToString().Trim() == "ASC" ? "0" : "1");

                                        if (i < this.dgvSelectedColumns.Rows.Count - 1)
                                        {
                                            strParameterXML.Append(";");
                                        }
                                        i++;
                                    }                                    
                                }
                            }
                            else if (property.Name == "LogTableScript")
                            {
                                // Builds a T-SQL script that drops the log table if it exists and
                                // then creates it with one column per source column. An int rank
                                // column is added at the end when GenerateRank is "Yes".
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    string quotedLogTableName = QuoteIdentifier(strLogTableName.Trim());
                                    // Inside the N'...' literal, quotes are doubled as well as
                                    // brackets. Example: "O'Brien_Sort_Log" appears as
                                    // N'[O''Brien_Sort_Log]'.
                                    string drop = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + quotedLogTableName.Replace("'", "''") + "]') AND type in (N'U')) DROP TABLE [" + quotedLogTableName + "]" + "\n";

                                    StringBuilder sbQueryStringBuilder = new StringBuilder(drop + "CREATE TABLE ");
                                    sbQueryStringBuilder.Append("[" + quotedLogTableName + "] (");
                                    int iColumnsIndex = 0;
                                    foreach (SlnModelActionColumnInfo infoColumns in sourceColumnsList)
                                    {
                                        sbQueryStringBuilder.Append("[" + QuoteIdentifier(infoColumns.ColumnName.Trim()) + "] " + infoColumns.DataType.Trim());
                                        // A positive maximum length is appended in parentheses.
                                        // Example: Name nvarchar with length 50 gives "[Name]
                                        // nvarchar(50) ".
                                        if (infoColumns.CharacterMaximumLength != null)
                                        {
                                            if (infoColumns.CharacterMaximumLength > 0 && infoColumns.CharacterMaximumLength != null)
                                                sbQueryStringBuilder.Append("(" + infoColumns.CharacterMaximumLength.Value.ToString() + ") ");
                                        }
                                        // numeric and decimal get "(precision, scale)". Character
                                        // types with a maximum length of -1 get "(max)".
                                        if (infoColumns.DataType == "numeric" || infoColumns.DataType == "decimal")
                                        {
                                            sbQueryStringBuilder.Append("(" + infoColumns.NumericPrecision.Value.ToString() + ", " + infoColumns.NumericScale.Value.ToString() + ") ");
                                        }
                                        else if (infoColumns.DataType == "varchar" || infoColumns.DataType == "nvarchar" || infoColumns.DataType == "char" || infoColumns.DataType == "nchar")
                                        {
                                            if (infoColumns.CharacterMaximumLength == -1 && infoColumns.CharacterMaximumLength != null)
                                            {
                                                sbQueryStringBuilder.Append("(");
                                                sbQueryStringBuilder.Append("max");
                                                sbQueryStringBuilder.Append(") ");
                                            }
                                        }
                                        // A comma goes between columns. After the last column, the
                                        // rank column definition follows only when GenerateRank is
                                        // "Yes".
                                        if (iColumnsIndex < sourceColumnsList.Count - 1)
                                        {
                                            sbQueryStringBuilder.Append(", ");
                                        }
                                        else if (pGenerateRank.Value.ToString().Trim() == "Yes")
                                        {
                                            sbQueryStringBuilder.Append(", ");
                                            sbQueryStringBuilder.Append("[" + QuoteIdentifier(pRankCol.Value.ToString().Trim()) + "] int");
                                        }
                                        iColumnsIndex++;
                                    }
                                    sbQueryStringBuilder.Append(")");
                                    strParameterXML.Append(sbQueryStringBuilder.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogColumnMap")
                            {
                                // Maps every source column to itself as "name|name", joined by
                                // ';', and adds the rank column pair when ranks are generated.
                                // Example: A and B give "A|A;B|B".
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    StringBuilder sbQueryStringBuilder = new StringBuilder();
                                    int iColumnsIndex = 0;
                                    foreach (SlnModelActionColumnInfo infoColumns in sourceColumnsList)
                                    {
                                        sbQueryStringBuilder.Append(infoColumns.ColumnName.Trim() + "|" + infoColumns.ColumnName.Trim());
                                        if (iColumnsIndex < sourceColumnsList.Count - 1)
                                        {
                                            sbQueryStringBuilder.Append(";");
                                        }
                                        else if (pGenerateRank.Value.ToString().Trim() == "Yes")
                                        {
                                            sbQueryStringBuilder.Append(";");
                                            sbQueryStringBuilder.Append(pRankCol.Value.ToString().Trim() + "|" + pRankCol.Value.ToString().Trim());
                                        }
                                        iColumnsIndex++;
                                    }
                                    strParameterXML.Append(sbQueryStringBuilder.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogTableName")
                            {
                                // The log table name is written bracketed, with ']' doubled.
                                strParameterXML.Append("[" + QuoteIdentifier(strLogTableName.Trim()) + "]");
                            }
                            else if (property.Name == "LogConnectionString")
                            {
                                strParameterXML.Append(GlobalFunctions.GetLogConnectionString(this.ModelID));
                            }
                            else
                            {
                                // Every other property is written as its raw value text; a null
                                // value throws and is reported.
                                strParameterXML.Append(property.Value.ToString());
                            }
                            if (j < properties.Count - 1)
                            {
                                strParameterXML.Append("[;;]");
                            }
                            j++;
                        }
                    }

                    // The rank column is added after the script and map are built, so
                    // SaveColumnNames stores it with the other columns. Its schema and table come
                    // from the first source column.
                    if (pGenerateRank.Value.ToString() == "Yes")
                    {
                        sourceColumnsList.Add(CreateRowNumber(pRankCol.Value.ToString(), sourceColumnsList[0]));
                    }
                    if (this.Mode == EditModes.Insert)
                    {
                        // The id returned for the new action becomes ModelActionID, and
                        // SaveColumnNames below uses it. A blank description is saved as null.
                        ModelActionID = objBLModelActions.AddModelAction(
                            ModelID,
                            Convert.ToInt16(cbActions.SelectedValue),
                            this.ActionName.Trim(),
                            (this.ActionDescription == null || this.ActionDescription.Trim().Equals(string.Empty)) ? null : this.ActionDescription.Trim(),
                            GlobalVariables.User,
                            strParameterXML.ToString(),
                            parentModelActionId,
                            null);
                    }
                    else
                    {
                        objBLModelActions.UpdateModelAction(
                            ModelID,
                            ModelActionID,
                            this.ActionName.Trim(),
                            this.ActionDescription.Trim(),
                            GlobalVariables.User,
                            strParameterXML.ToString(),
                            parentModelActionId);
                    }
                    SaveColumnNames();
                    this.IsCancelled = false; // Mono closes a modal form at once, so the editor must see the save before Close.
                    this.ParentForm.Close();
                }
                IsCancelled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                objBLModels.SetModelModifiedDate(ModelID);
            }
        }

        /// <summary>
        /// Only name and description edits set isDirty. With unsaved changes, OK in the
        /// confirmation closes the form and Cancel keeps it open. Without changes the form closes
        /// at once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                IsCancelled = false;
                if (this.isDirty)
                {
                    DialogResult dr = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption,
                                                      MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.OK)
                    {
                        this.ParentForm.Close();
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    this.ParentForm.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is moved unless an available column is selected; otherwise a message is
                // shown.
                if (this.lstColumnNames.SelectedItem != null)
                {
                    this.AddSelectedColumns();
                }
                else
                {
                    MessageBox.Show(Resources.ColumnNotSelected);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves the current grid row back to the available list as a new entry carrying only the
        /// displayed name; its index and order keep their defaults. Red rows for deleted columns go
        /// back the same way. Up and Down are then re-enabled only if two or more rows remain.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvSelectedColumns.CurrentRow != null)
                {
                    TableViewColumns tvc = new TableViewColumns();                    
                    DataGridViewRow row = this.dgvSelectedColumns.CurrentRow;

                    // Cell 0 holds the displayed alias, which matches the naming used for
                    // available entries.
                    tvc.ColumnName = row.Cells[0].Value.ToString();
                    lstTableViewColumns.Add(tvc);

                    lstColumnNames.Items.Add(tvc);

                    dgvSelectedColumns.Rows.Remove(row);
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
                else
                {
                    MessageBox.Show(Resources.ColumnNotSelected);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Acts only with at least two rows and a selected current row that is not first. The same
        /// row object is removed and reinserted one place higher, keeping its cells and order
        /// value. Example: A,B,C with C current become A,C,B with selection on row 1.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvSelectedColumns != null && this.dgvSelectedColumns.Rows != null && this.dgvSelectedColumns.Rows.Count > 1)
                {
                    DataGridViewRow dataRow = this.dgvSelectedColumns.CurrentRow;
                    if (dataRow != null && dataRow.Selected)
                    {
                        int index = this.dgvSelectedColumns.Rows.IndexOf(dataRow);
                        if (index > 0)
                        {
                            this.dgvSelectedColumns.Rows.RemoveAt(index);
                            this.dgvSelectedColumns.Rows.Insert(index - 1, dataRow);
                            int i = index - 1;
                            // The current cell and selection follow the moved row so that repeated
                            // clicks keep moving the same column.
                            this.dgvSelectedColumns.CurrentCell = this.dgvSelectedColumns.Rows[i].Cells[0];
                            dgvSelectedColumns.Rows[index - 1].Selected = true;
                            dgvSelectedColumns.Rows[index].Selected = false;
                        }
                    }
                }
            
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click: acts only when the selected current row is not the last. The row
        /// is reinserted one place lower, for example A,B,C with A current become B,A,C.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvSelectedColumns != null && this.dgvSelectedColumns.Rows != null && this.dgvSelectedColumns.Rows.Count > 1)
                {
                    DataGridViewRow dataRow = this.dgvSelectedColumns.CurrentRow;
                    if (dataRow != null && dataRow.Selected)
                    {                        
                        int index = this.dgvSelectedColumns.Rows.IndexOf(dataRow);
                        if (index < this.dgvSelectedColumns.Rows.Count - 1)
                        {
                            this.dgvSelectedColumns.Rows.RemoveAt(index);
                            this.dgvSelectedColumns.Rows.Insert(index + 1, dataRow);
                            dgvSelectedColumns.Rows[index].Selected = false;
                            dgvSelectedColumns.Rows[index + 1].Selected = true;
                            int i = dgvSelectedColumns.CurrentRow.Index + 1;
                            this.dgvSelectedColumns.CurrentCell = this.dgvSelectedColumns.Rows[i].Cells[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the host set the source by display name. It sets the property value, resolves the
        /// name to an id and, when found, loads the parent's columns and rebuilds the picker. The
        /// name must be in the SourceName choice list; otherwise the id becomes -1 and the columns
        /// are not reloaded.
        /// </summary>
        public void SetSourceProperty(string strSourceName)
        {
            CustomProperty property = objPropertyGrid.GetCustomProperty("SourceName");
            if (property != null)
            {
                property.Value = strSourceName;
                parentModelActionId = GetParentModelActionID(strSourceName.Trim(), property);
                if (parentModelActionId >= 0)
                {
                    sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(parentModelActionId);
                    GetParentProperties();
                }
            }
        }
    }
}
