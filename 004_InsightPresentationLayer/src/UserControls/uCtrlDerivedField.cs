/*
 * Edits one derived-column model action inside a host form. The constructor loads data types and
 * meta actions, selects the "Derived Column" action and runs LoadProperties, which fills a
 * property grid and, in Update mode, rebuilds the column grid from the stored SSISExp string.
 * Columns of the Source action appear as read-only rows, while user-added rows can be typed,
 * deleted and given expressions through frmExpBuilder. Choosing a Source reloads that action's
 * columns. Saving serializes every property into one string, stores the action, its column info
 * and expression parameters, and closes the parent form; deriveFieldCols, sourceColumnsList,
 * lstColumns and parentModelActionId carry state between these paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer.UserControls
{
    public partial class uCtrlDerivedField : UserControl
    {
        private EditModes mode;
        private int modelActionID;
        private int modelID;
        private Button buttonSave;
        private PropertyGridControl objPropertyGrid;
        /// <summary>
        /// Id of the Source action, found by GetParentModelActionID from the Source display name;
        /// -1 when the name is not in the list. It is written as the Source entry of the property
        /// string and passed as the parent to AddModelAction and UpdateModelAction.
        /// </summary>
        private int parentModelActionId;
        /// <summary>
        /// All actions of the model, loaded in LoadProperties. GetActionType and
        /// AddModelActionsList read its first table, which must have ModelActionID, ActionName and
        /// ModelActionName columns.
        /// </summary>
        private DataSet dsModelActions;
        private string actionDescription;
        /// <summary>
        /// Set by the ActionName and ActionDescription setters, by grid edits, by Add and Delete,
        /// and by clearing an expression. LoadProperties resets it after its own setter calls, and
        /// btnCancel_Click asks for confirmation only when it is true.
        /// </summary>
        public bool isDirty;
        /// <summary>
        /// Column names split from the Source action's ColumnName property by GetParentProperties;
        /// it stays null until that runs. On save it is extended with the names of grid rows beyond
        /// its own count.
        /// </summary>
        private List<string> lstColumns;
        /// <summary>
        /// Full data type table with DataType, TypeID, NullExp and DataTypeType columns, used for
        /// the source rows' combo items and for the type-group lookups.
        /// </summary>
        private DataTable dtDataTypes;
        /// <summary>
        /// Source display name shown as the prefix before read-only column names in
        /// grdColumnInfo_CellFormatting.
        /// </summary>
        private string strCurrSource;
        private int iColumnWidth;
        private BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);
        private BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        private BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        private BLExpressions objBLExp = new BLExpressions(GlobalVariables.InsightConnString);
        private BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
        private string actionName = string.Empty;
        /// <summary>
        /// Column info entries written back by SaveColumnNames and used to build the log table
        /// script: in Update mode this action's own stored columns, after a Source change the
        /// Source action's columns. UpdateSourceColumnList appends the user-added rows to it on
        /// save.
        /// </summary>
        private List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Type names taken from dtDataTypes; the data source of colDataType and the combo items of
        /// rows that come from the Source.
        /// </summary>
        private List<string> lstColDataTypes = new List<string>();
        /// <summary>
        /// Bound list behind grdColumnInfo; grid row index i is always list index i, because the
        /// grid is bound to it and cannot add rows itself. Rows with CanDelete false come from the
        /// Source, rows with CanDelete true were added by the user.
        /// </summary>
        private BindingList<DerivedFieldColumns> deriveFieldCols = new BindingList<DerivedFieldColumns>();
        /// <summary>
        /// Smaller type list from GetDataTypes(true), offered in the combo of user-added rows.
        /// </summary>
        private DataTable dtSupportedDataTypes = new DataTable();
        /// <summary>
        /// Starts true so that closing the form without saving reads as cancelled; btnSave_Click
        /// sets it to false.
        /// </summary>
        private bool isCancelled = true;
        private BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
        /// <summary>
        /// Sizes given to new varchar, decimal and int columns on save; the constructor overwrites
        /// all three from application settings.
        /// </summary>
        public int iDecimalPrecision = 2;
        public int iDecimalScale = 10;
        public int iCharacterMaxLength = 100;
        public int iCodePage = 1252;

        /// <summary>
        /// Order matters here: the IDs are set before Mode because the Mode setter creates
        /// objPropertyGrid and fills cbActions, and SetSelectedAction then calls LoadProperties,
        /// which reads modelID, ModelActionID, Mode and the grid. objPropertyGrid is null until
        /// Mode is set, so the docking and panel lines cannot move above that assignment.
        /// </summary>
        public uCtrlDerivedField(EditModes mode, int modelActionID, int modelID)
        {
            this.InitializeComponent();
            // Binding the text boxes to the properties routes typed text through the setters,
            // which set isDirty when the value changes.
            this.txtActionName.DataBindings.Add("Text", this, "ActionName");
            this.txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");
            // GetDataTypes(false) feeds the type lookups and the source rows; GetDataTypes(true)
            // feeds the combo of user-added rows in grdColumnInfo_RowsAdded.
            this.dtDataTypes = this.objBLExp.GetDataTypes(false);
            this.dtSupportedDataTypes = this.objBLExp.GetDataTypes(true);
            this.ModelActionID = modelActionID;
            this.ModelID = modelID;
            this.Mode = mode;
            this.objPropertyGrid.Dock = DockStyle.Fill;
            this.pnlPropertyGrid.Controls.Add(this.objPropertyGrid);
            this.SetSelectedAction();
            // These run after LoadProperties but before any save can happen. int.TryParse writes 0
            // to the field when the setting is missing or not an integer, replacing the initial
            // value; for example no DecimalScale key makes iDecimalScale 0.
            int.TryParse(ConfigurationManager.AppSettings["CharacterMaxLength"], out iCharacterMaxLength);
            int.TryParse(ConfigurationManager.AppSettings["DecimalScale"], out iDecimalScale);
            int.TryParse(ConfigurationManager.AppSettings["DecimalPrecision"], out iDecimalPrecision);
            if (this.dtDataTypes != null)
            {
                // A DBNull cell is not null here, so it is added as an empty string through
                // ToString.
                foreach (DataRow r in this.dtDataTypes.Rows)
                {
                    if (r["DataType"] != null)
                    {
                        this.lstColDataTypes.Add(r["DataType"].ToString());
                    }
                }
            }
            // Keeps the grid to the designer columns, which bind to DerivedFieldColumns through
            // their DataPropertyName.
            this.grdColumnInfo.AutoGenerateColumns = false;
            this.cbActions.Focus();
        }

        /// <summary>
        /// Returns the designer Save button, storing it in buttonSave on the way, so the host can
        /// reach it.
        /// </summary>
        public Button ButtonSave { get { return buttonSave = btnSaveModel; } }

        public bool IsCancelled { get { return isCancelled; } set { isCancelled = value; } }

        /// <summary>
        /// The setter compares with Equals on the current value, which starts as an empty string,
        /// and marks the control dirty only on a real change; LoadProperties clears isDirty after
        /// setting it.
        /// </summary>
        public string ActionName
        {
            get
            {
                return this.actionName;
            }

            set
            {
                if (!this.actionName.Equals(value))
                {
                    this.actionName = value;
                    this.isDirty = true;
                }
            }
        }

        /// <summary>
        /// Uses != so the field's starting null value compares without error; a change marks the
        /// control dirty.
        /// </summary>
        public string ActionDescription
        {
            get
            {
                return this.actionDescription;
            }

            set
            {
                if (this.actionDescription != value)
                {
                    this.actionDescription = value;
                    this.isDirty = true;
                }
            }
        }

        /// <summary>
        /// Each assignment builds a new PropertyGridControl, hooks its change and Leave handlers
        /// and reloads cbActions, so the previous grid's values are dropped. The new grid is placed
        /// in pnlPropertyGrid by the constructor and by LoadProperties, not here.
        /// </summary>
        public EditModes Mode
        {
            get
            {
                return this.mode;
            }

            set
            {
                this.mode = value;
                this.objPropertyGrid = new PropertyGridControl("Action");
                this.objPropertyGrid.TabIndex = 12;
                this.objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.objPropertyGrid_PropertyValueChanged);
                this.objPropertyGrid.Leave +=new EventHandler(objPropertyGrid_Leave);
                this.objPropertyGrid.Name = "Action";
                this.ListMetaActions();
            }
        }

        public int ModelActionID
        {
            get
            {
                return this.modelActionID;
            }
            set
            {
                this.modelActionID = value;
            }
        }

        public int ModelID
        {
            get
            {
                return this.modelID;
            }
            set
            {
                this.modelID = value;
            }
        }

        /// <summary>
        /// Passed to GlobalFunctions.SetGridColumnWidths when DisplayDeriveFieldColumns shows the
        /// stored columns.
        /// </summary>
        public int ColumnWidth
        {
            get { return this.iColumnWidth; }
            set { this.iColumnWidth = value; }
        }

        /// <summary>
        /// Returns whichever grid the last Mode assignment created.
        /// </summary>
        public PropertyGridControl ActionPropertyGrid
        {
            get
            {
                return this.objPropertyGrid;
            }
        }

        /// <summary>
        /// Finds the action type name of a model action by scanning the first table of
        /// dsModelActions for a matching ModelActionID. Returns that row's ActionName, or null when
        /// the data set is empty or no row matches; a conversion error is shown in a message box
        /// and also yields null.
        /// </summary>
        private string GetActionType(int iModelActionID)
        {
            try
            {
                if (this.dsModelActions != null && this.dsModelActions.Tables.Count > 0)
                {
                    DataTable dt = this.dsModelActions.Tables[0];
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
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
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Reads the Source action's properties: takes the value of the first row named ColumnName,
        /// copies it into this grid's ColumnName property and splits it on ';' into lstColumns. For
        /// example "Id;Name;" gives "Id", "Name" and an empty last entry, which btnSave_Click
        /// removes before use. Without a ColumnName row lstColumns ends up empty.
        /// </summary>
        private void GetParentProperties(DataSet dsProperties)
        {
            try
            {
                // Initialize the list
                if (this.lstColumns != null)
                {
                    this.lstColumns.Clear();
                }
                else
                {
                    this.lstColumns = new List<string>();
                }
                DataTable dtProperties = dsProperties.Tables[0];
                string strCols = string.Empty;
                foreach (DataRow dr in dtProperties.Rows)
                {
                    if (dr["PropertyName"].ToString().Trim().Equals("ColumnName"))
                    {
                        strCols = dr["PropertyValue"].ToString();
                        CustomProperty p = this.objPropertyGrid.GetCustomProperty("ColumnName");
                        if (p != null)
                        {
                            p.Value = strCols;
                        }
                        break;
                    }
                }
                if (strCols != null && strCols.Trim() != string.Empty)
                {
                    string[] strArr = strCols.Split(';');
                    if (strArr != null && strArr.Length > 0)
                    {
                        for (int i = 0; i < strArr.Length; i++)
                        {
                            this.lstColumns.Add(strArr[i].ToString());
                        }
                    }
                }
            }
            catch (Exception dbEx)
            {
                MessageBox.Show(dbEx.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps a Source display name back to its model action id using the pairs
        /// AddModelActionsList stored in ValueListWithIds, id in column 0 and name in column 1. The
        /// loop bound comes from ValueList, which that method fills with the same count. Returns -1
        /// when the property or its pairs are missing, when no trimmed name matches, or on an
        /// error; callers treat 0 or more as found.
        /// </summary>
        private int GetParentModelActionID(string strModelActionName, CustomProperty property)
        {
            try
            {
                if (property != null && property.ValueListWithIds != null)
                {
                    for (int iRow = 0; iRow < property.ValueList.Length; iRow++)
                    {
                        if (property.ValueListWithIds[iRow, 1].ToString().Trim().Equals(strModelActionName))
                        {
                            return Convert.ToInt32(property.ValueListWithIds[iRow, 0].ToString());
                        }
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Selects the "Derived Column" entry in cbActions and loads its properties. Each item is
        /// expected to be a DataRowView, as produced by binding the DataTable in ListMetaActions.
        /// When no entry has that name LoadProperties is not called and the grid and Add/Delete
        /// buttons keep their designer state.
        /// </summary>
        private void SetSelectedAction()
        {
            try
            {
                foreach (object item in this.cbActions.Items)
                {
                    DataRowView row = item as DataRowView;
                    if (row.Row["ActionName"].ToString() == "Derived Column")
                    {
                        this.cbActions.SelectedItem = item;
                        this.LoadProperties();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binds cbActions to the first table of all meta actions, showing ActionName and keeping
        /// ActionID as value, which LoadProperties reads through SelectedValue and AddModelAction
        /// receives on save. Nothing is bound when the call returns no tables.
        /// </summary>
        private void ListMetaActions()
        {
            try
            {
                DataSet dsMetaData = this.objBLActions.GetAllMetaActions();
                if (dsMetaData != null && dsMetaData.Tables.Count > 0)
                {
                    this.cbActions.DataSource = dsMetaData.Tables[0];
                    this.cbActions.DisplayMember = "ActionName";
                    this.cbActions.ValueMember = "ActionID";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the Source property's choice list from the model's actions, leaving out this
        /// action itself and any "Model Destination" action. Names go to ValueList and id/name
        /// pairs to ValueListWithIds. When the property's stored value is the id of a listed
        /// action, that action's name becomes the shown value; otherwise the value is set to null.
        /// </summary>
        private void AddModelActionsList(string strComponent, DataSet dsPropertyValues, CustomProperty customProperty)
        {
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable dt = dsPropertyValues.Tables[0];
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Arrays are sized for every row and trimmed to count afterwards.
                        // Array.Copy on a two-dimensional array copies elements in row-major
                        // order, so count * 2 elements are exactly the first count id/name pairs.
                        // Example: 5 rows, one being this action and one a destination, give count
                        // 3, so 3 names and 6 pair cells are copied.
                        object[] arrActions = new object[dt.Rows.Count];
                        object[,] arrActionsIds = new object[dt.Rows.Count, 2];
                        int count = 0;
                        string value = null;
                        foreach (DataRow row in dt.Rows)
                        {
                            if (Convert.ToInt32(row["ModelActionID"]) != this.ModelActionID && !row["ActionName"].ToString().Trim().Equals("Model Destination"))
                            {
                                arrActions[count] = row["ModelActionName"];

                                arrActionsIds[count, 0] = row["ModelActionID"];
                                arrActionsIds[count, 1] = row["ModelActionName"];
                                // The stored Source value is the parent's id as text; matching it
                                // against ModelActionID swaps it for the readable name.
                                if (customProperty.Name.Equals("Source") && customProperty.Value != null && customProperty.Name.Equals("Source") && customProperty.Value.ToString() == arrActionsIds[count, 0].ToString())
                                {
                                    value = row["ModelActionName"].ToString();
                                }
                                count++;
                            }
                        }
                        object[] actions = new object[count];
                        object[,] actionsId = new object[count, 2];
                        if (count <= dt.Rows.Count)
                        {
                            Array.Copy(arrActions, actions, count);
                            Array.Copy(arrActionsIds, actionsId, count * 2);
                        }
                        customProperty.Value = value;
                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = actions;
                        customProperty.ValueListWithIds = actionsId;
                        // NoSort keeps the properties in the order SetProperties added them.
                        this.objPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks required input before save and shows a message naming the first blank field.
        /// ActionName must not be blank, and Source must be neither null nor blank. Any other
        /// property fails only when it is visible and holds a blank non-null value, so null values
        /// pass. Returns false on the first failure or on an exception.
        /// </summary>
        private bool CheckNull()
        {
            try
            {
                if (this.ActionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Properties.Resources.BlankFieldErrorMessage);
                    return false;
                }

                List<CustomProperty> lstProperty = this.objPropertyGrid.GetAllProperties();
                foreach (CustomProperty property in lstProperty)
                {
                    if (property.Name == "Source")
                    {
                        if (property.Value == null)
                        {
                            MessageBox.Show(property.DisplayName + " " + Properties.Resources.BlankFieldErrorMessage);
                            return false;
                        }
                        else
                        {
                            if (property.Value.ToString().Trim().Length == 0)
                            {
                                MessageBox.Show(property.DisplayName + " " + Properties.Resources.BlankFieldErrorMessage);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (property.Value!=null && property.Visible && property.Value.ToString().Trim().Length == 0)
                        {
                            MessageBox.Show(property.DisplayName + " " + Properties.Resources.BlankFieldErrorMessage);
                            return false;
                        }

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Fills the property grid for the selected meta action. Add mode generates a new action
        /// name, loads default properties, builds the Source list and applies the model's log
        /// settings. Update mode reads the stored action, maps its Source to parentModelActionId,
        /// loads columns and parent properties, and rebuilds the grid from the SSISExp property.
        /// Both paths end by clearing isDirty, because setting ActionName and ActionDescription
        /// through their setters marks it.
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                // The grid and both buttons stay disabled until a column list is shown;
                // DisplayDeriveFieldColumns enables the grid and UpdateAndDisplayExprColumns sets
                // the buttons.
                this.grdColumnInfo.Enabled = false;
                this.btnDelete.Enabled = false;
                this.btnAdd.Enabled = false;
                // SelectedValue is the ActionID bound in ListMetaActions; Convert.ToInt32 turns a
                // null selection into 0, which skips all loading.
                int intActionID = Convert.ToInt32(this.cbActions.SelectedValue);
                if (intActionID > 0)
                {
                    int? intModelActionID;
                    intModelActionID = null;

                    DataSet dsProperties = null;
                    BLModels blo = new BLModels(GlobalVariables.InsightConnString);
                    // Kept in dsModelActions for GetActionType and for the Source choice list
                    // built below.
                    this.dsModelActions = blo.GetModelActions(this.modelID, out intModelActionID);
                    this.pnlPropertyGrid.Controls.Add(this.objPropertyGrid);

                    if (this.Mode == EditModes.Add)
                    {
                        this.ActionName = this.objBLModelActions.GetNewModelActionName(this.modelID, intActionID, string.Empty);
                        dsProperties = this.objBLModelActions.GetModelActionProperties(intActionID, null, null);
                        this.objPropertyGrid.SetProperties(dsProperties, false);
                        CustomProperty propSource = this.objPropertyGrid.GetCustomProperty("Source");
                        if (propSource != null)
                        {
                            this.AddModelActionsList("Source", this.dsModelActions, propSource);
                        }

                        // LogStatistics
                        CustomProperty propLogStatistics = this.objPropertyGrid.GetCustomProperty("LogStatistics");
                        // The model-wide setting becomes the property value, and either "Default
                        // Log" or "Default Don't Log" makes the property read-only; other values
                        // stay editable.
                        string strGlobalSettings = this.objBLModelActions.GetGlobalSettingsValue(propLogStatistics.PropertyID, modelID);
                        if (propLogStatistics != null)
                        {
                            propLogStatistics.Value = strGlobalSettings;
                            if (propLogStatistics.Value.ToString() == "Default Log" || propLogStatistics.Value.ToString() == "Default Don't Log")
                            {
                                propLogStatistics.ReadOnly = true;
                            }

                        }

                        // LogResults
                        CustomProperty propLogResults = this.objPropertyGrid.GetCustomProperty("LogResults");
                        // Same handling for LogResults, with "Default Archive" and "Default Don't
                        // Archive" as the values that lock it.
                        string strGlobalSettings1 = this.objBLModelActions.GetGlobalSettingsValue(propLogResults.PropertyID, modelID);
                        if (propLogResults != null)
                        {
                            propLogResults.Value = strGlobalSettings1;
                            if (propLogResults.Value.ToString() == "Default Archive" || propLogResults.Value.ToString() == "Default Don't Archive")
                            {
                                propLogResults.ReadOnly = true;
                            }

                        }
                        this.isDirty = false;
                    }

                    if (this.Mode == EditModes.Update)
                    {
                        SlnModelAction selectedModelAction = this.objBLModelActions.GetSelectedModelAction(Convert.ToInt32(this.ModelActionID.ToString()));
                        if (selectedModelAction != null)
                        {
                            this.ActionName = selectedModelAction.ModelActionName.Trim();
                            this.ActionDescription = selectedModelAction.ModelActionDescription.Trim();
                            // Passing ModelActionID loads this action's saved property values
                            // instead of the defaults used in Add mode.
                            dsProperties = this.objBLModelActions.GetModelActionProperties(intActionID, this.ModelActionID, null);
                            this.objPropertyGrid.SetProperties(dsProperties, false);

                            // Source
                            CustomProperty propSource = this.objPropertyGrid.GetCustomProperty("Source");
                            if (propSource != null)
                            {
                                this.AddModelActionsList("Source", this.dsModelActions, propSource);
                            }

                            // After AddModelActionsList the value is the Source name, or null when
                            // the stored id matched no listed action, which leads to the "Source
                            // Not available." message.
                            if (propSource.Value != null)
                            {
                                this.parentModelActionId = this.GetParentModelActionID(propSource.Value.ToString().Trim(), propSource);
                                if (this.parentModelActionId >= 0)
                                {
                                    // Update mode loads this action's own stored column info,
                                    // which includes user-added columns from the last save.
                                    // DisplayDeriveFieldColumns first lists them all as read-only
                                    // rows, then the SSISExp records mark the user-added ones
                                    // deletable by name, and RefreshDerivedFieldColumns drops
                                    // read-only rows the Source no longer has.
                                    this.sourceColumnsList = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(this.ModelActionID);
                                    string strSourceType = this.GetActionType(this.parentModelActionId);
                                    DataSet dsParentProperties = this.objBLModelActions.GetModelActionProperties(null, this.parentModelActionId, null);
                                    if (dsParentProperties != null && dsParentProperties.Tables.Count > 0)
                                    {
                                        // Fills lstColumns; DisplayDeriveFieldColumns returns
                                        // without showing anything while lstColumns is still null.
                                        this.GetParentProperties(dsParentProperties);
                                    }
                                    if (propSource.Value != null)
                                    {
                                        this.strCurrSource = propSource.Value.ToString();
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show("Source Not available.", Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            // Columns
                            CustomProperty propColumns = this.objPropertyGrid.GetCustomProperty("SSISExp");
                            if (propColumns != null)
                            {
                                // SSISExp holds the serialized column records and is edited only
                                // through the grid, so it is hidden from the property grid.
                                propColumns.Visible = false;
                                // Fill in the data from table
                                if ((propColumns.Value != null) && propColumns.Value.ToString().Trim() != string.Empty)
                                {
                                    this.DisplayDeriveFieldColumns(this.sourceColumnsList, this.lstColumns, propColumns.Value.ToString().Trim(), this.parentModelActionId);
                                }
                            }

                            //LogStatistics
                            CustomProperty propLogStatistics = this.objPropertyGrid.GetCustomProperty("LogStatistics");
                            // Unlike Add mode, the stored property value is kept here; only the
                            // read-only flag follows the model-wide setting.
                            string strGlobalSettings = this.objBLModelActions.GetGlobalSettingsValue(propLogStatistics.PropertyID, modelID);
                            if (strGlobalSettings != null)
                            {
                                if (strGlobalSettings=="Default Log"|| strGlobalSettings=="Default Don't Log")
                                {
                                    propLogStatistics.ReadOnly = true;
                                }

                            }

                            //LogResults
                            CustomProperty propLogResults = this.objPropertyGrid.GetCustomProperty("LogResults");
                            string strGlobalSettings1 = this.objBLModelActions.GetGlobalSettingsValue(propLogResults.PropertyID, modelID);
                            if (strGlobalSettings1 != null)
                            {
                                if (strGlobalSettings1 == "Default Archive" || strGlobalSettings1 == "Default Don't Archive")
                                {
                                    propLogResults.ReadOnly = true;
                                }

                            }
                        }
                        this.isDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the trimmed action name into the Name property so the property string built by
        /// btnSave_Click carries it.
        /// </summary>
        private void SetNameProperty()
        {
            try
            {
                CustomProperty propName = this.objPropertyGrid.GetCustomProperty("Name");
                if (propName != null)
                {
                    propName.Value = this.ActionName.Trim();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gives every Edit button cell the same tooltip, reaching each cell through the colNumber
        /// column index.
        /// </summary>
        private void RefreshEditExpControls()
        {
            try
            {
                foreach (DataGridViewRow r in this.grdColumnInfo.Rows)
                {
                    DataGridViewButtonCell cell = this.grdColumnInfo.Rows[r.Index].Cells[this.colNumber.Index] as DataGridViewButtonCell;
                    cell.ToolTipText = "Click to open Expression Editor.";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Merges the SSISExp records into drvFields. Each record holds
        /// ExpMode|CanDelete|AliasName|ColumnName|DataType|length|precision|radix|scale|expression,
        /// the layout written by btnSave_Click. A record whose ColumnName matches an existing row
        /// updates that row; otherwise it is added only when marked user-added, so a source column
        /// no longer in the list is dropped.
        /// </summary>
        private void UpdateAndDisplayExprColumns(string strExp, BindingList<DerivedFieldColumns> drvFields)
        {
            try
            {
                if (strExp == null)
                {
                    return;
                }
                this.btnDelete.Enabled = false;
                this.btnAdd.Enabled = false;
                // The separator is split as the four-character token. RemoveEmptyEntries drops
                // the empty piece after a trailing separator, so it adds no record.
                // Example:
                // "False|False|Id|Id|int|||||[##]True|True|Code|Code|varchar|100||||X[##]" gives
                // two records.
                string[] strArr = strExp.Split(new string[] { "[##]" }, StringSplitOptions.RemoveEmptyEntries);
                int iRow = 0;
                bool bFirstMetaRow = false;
                bool bFirstUserAdded = false;
                for (int cnt = iRow; cnt < strArr.Length; cnt++)
                {
                    // Splitting on "|" keeps empty fields, so a record with empty numeric fields
                    // still yields ten pieces and index 3 is the column name.
                    string[] exp = strArr[cnt].Split("|".ToCharArray());
                    DerivedFieldColumns existingCol = null;
                    bool bExists = false;
                    if (exp[3] != null)
                    {
                        // Rows built from column info all start with CanDelete false, so a
                        // user-added column saved into column info is found here and made
                        // deletable again by field 1.
                        existingCol = this.FindDerivedFieldColumn(exp[3], drvFields);
                    }
                    if (existingCol == null)
                    {
                        existingCol = new DerivedFieldColumns();
                    }
                    else
                    {
                        bExists = true;
                    }

                    if (exp[0] != null)
                    {
                        if (exp[0].Trim() == "True")
                        {
                            existingCol.ExpMode = true;
                        }
                        else
                        {
                            existingCol.ExpMode = false;
                        }
                    }

                    if (exp[1] != null)
                    {
                        if (exp[1].Trim() == "True")
                        {
                            bFirstUserAdded = true;
                            existingCol.CanDelete = true;
                        }
                        else
                        {
                            bFirstMetaRow = true;
                            existingCol.CanDelete = false;
                        }
                    }

                    // Only user-added rows take alias, name and type from the record; source rows
                    // keep the values read from column info.
                    if (existingCol.CanDelete)
                    {
                        existingCol.AliasName = exp[2];
                        existingCol.ColumnName = exp[3];
                        existingCol.DataType = exp[4];
                    }
                    // The expression is always the last piece; the numeric fields are not read
                    // back here, since rows built from column info already carry them.
                    if (exp[exp.Length - 1] != null)
                    {
                        existingCol.Expression = exp[exp.Length - 1].Trim();
                        if (this.ModelActionID > 0)
                        {
                            // Stored expression parameters are loaded only for an action that
                            // already exists.
                            existingCol.ColumnExpr = this.objBLExp.GetExpParamInfo(this.ModelActionID, existingCol.ColumnName);
                        }
                    }

                    if (!bExists)
                    {
                        if (existingCol.CanDelete)
                        {
                            drvFields.Add(existingCol);
                        }
                    }
                }
                // With the two records in the comment above, the first sets bFirstMetaRow and the
                // second bFirstUserAdded, so both buttons end enabled. With only source records
                // Delete stays disabled.
                this.btnAdd.Enabled = bFirstMetaRow;
                this.btnDelete.Enabled = bFirstUserAdded;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the first row whose ColumnName equals strColName by culture-sensitive CompareTo,
        /// or null when none does or the scan throws.
        /// </summary>
        private DerivedFieldColumns FindDerivedFieldColumn(string strColName, BindingList<DerivedFieldColumns> drvFields)
        {
            try
            {
                foreach (DerivedFieldColumns info in drvFields)
                {
                    if (info.ColumnName.CompareTo(strColName) == 0)
                    {
                        return info;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Shows the stored columns of an existing action: adds a read-only row per column info
        /// entry, merges the expression records, prunes rows the Source lacks, then binds the grid
        /// and sizes its columns. Returns false without touching the grid when lstCol or lstColInfo
        /// is null, for instance when GetParentProperties never ran.
        /// </summary>
        private bool DisplayDeriveFieldColumns(List<SlnModelActionColumnInfo> lstColInfo, List<string> lstCol, string strExpr,int iParentModelActionID)
        {
            try
            {
                if (lstCol == null || lstColInfo == null)
                {
                    return false;
                }
                DerivedFieldColumns objColumn;
                foreach (SlnModelActionColumnInfo info in lstColInfo)
                {
                    objColumn = new DerivedFieldColumns();
                    objColumn.AliasName = info.AliasName;
                    objColumn.ColumnName = info.ColumnName;
                    objColumn.DataType = info.DataType;
                    objColumn.CharacterMaximumLength = info.CharacterMaximumLength;
                    objColumn.ColumnDefault = info.ColumnDefault;
                    objColumn.NumericPrecision = info.NumericPrecision;
                    objColumn.NumericPrecisionRadix = info.NumericPrecisionRadix;
                    objColumn.NumericScale = info.NumericScale;
                    objColumn.Expression = string.Empty;
                    objColumn.CanDelete = false;
                    this.deriveFieldCols.Add(objColumn);
                }
                // A null string returns at once inside UpdateAndDisplayExprColumns, so the rows
                // stay read-only and Add and Delete stay disabled.
                if (strExpr != null)
                {
                    this.UpdateAndDisplayExprColumns(strExpr, this.deriveFieldCols);
                }
                else
                {
                    this.UpdateAndDisplayExprColumns(strExpr, this.deriveFieldCols);
                }
                // Must follow the merge, because pruning keys on CanDelete, which the records set.
                this.deriveFieldCols = RefreshDerivedFieldColumns(lstColInfo, deriveFieldCols, iParentModelActionID);
                this.grdColumnInfo.Enabled = true;
                this.grdColumnInfo.AutoGenerateColumns = false;
                this.colDataType.DataSource = this.lstColDataTypes;
                // Setting the grid's DataSource raises RowsAdded for every bound row, and
                // grdColumnInfo_RowsAdded then replaces each row's combo items with the list
                // fitting that row.
                this.grdColumnInfo.DataSource = this.deriveFieldCols;
                this.RefreshEditExpControls();
                this.grdColumnInfo.Refresh();
                GlobalFunctions.SetGridColumnWidths(iColumnWidth, grdColumnInfo, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops read-only rows whose column no longer exists on the Source action. Rows are
        /// collected first and removed afterwards, as removing from a list inside its own foreach
        /// would throw. Matching entries also leave lstColInfo, the caller's sourceColumnsList, so
        /// they are neither saved nor scripted. Example: Source has Id and Name; rows Id, Name, Old
        /// (read-only) and Total (user) leave Id, Name and Total. With no Source column info
        /// nothing is removed.
        /// </summary>
        private BindingList<DerivedFieldColumns> RefreshDerivedFieldColumns(List<SlnModelActionColumnInfo> lstColInfo, BindingList<DerivedFieldColumns> deriveFieldCols,int iParentModelActionID)
        {
            try
            {
                List<SlnModelActionColumnInfo> lstColInfoParent = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(iParentModelActionID);
                List<DerivedFieldColumns> lstToBeRemMeta = new List<DerivedFieldColumns>();
                if (lstColInfoParent != null && lstColInfoParent.Count > 0)
                {
                    foreach (DerivedFieldColumns colInfo in deriveFieldCols)
                    {
                        SlnModelActionColumnInfo info = null;
                        if (!colInfo.CanDelete)
                        {
                            // Only the row's name is trimmed before the culture-sensitive
                            // comparison.
                            info = lstColInfoParent.Find(delegate(SlnModelActionColumnInfo info1) { return info1.ColumnName.CompareTo(colInfo.ColumnName.Trim()) == 0; });
                        }
                        if (info == null && !colInfo.CanDelete)
                        {
                            lstToBeRemMeta.Add(colInfo);
                        }
                    }
                }
                foreach (DerivedFieldColumns column in lstToBeRemMeta)
                {
                    deriveFieldCols.Remove(column);
                }

                foreach (DerivedFieldColumns colInfo in lstToBeRemMeta)
                {
                    SlnModelActionColumnInfo info = lstColInfo.Find(delegate(SlnModelActionColumnInfo info1) { return info1.ColumnName.CompareTo(colInfo.ColumnName.Trim()) == 0; });
                    if (info != null)
                    {
                        lstColInfo.Remove(info);
                    }
                }
                return deriveFieldCols;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return deriveFieldCols;
            }
        }

        /// <summary>
        /// Shows the columns of a newly chosen Source: every column info entry becomes a read-only
        /// row appended to deriveFieldCols, which callers clear first, and the grid is bound.
        /// Callers pass null for strExpr, so no expression records are merged and no rows are
        /// pruned.
        /// </summary>
        private bool DisplayDeriveFieldGrid(List<SlnModelActionColumnInfo> lstColInfo, List<string> lstCol, string strExpr)
        {
            try
            {

                DerivedFieldColumns objColumn = null;
                foreach (SlnModelActionColumnInfo info in lstColInfo)
                {
                    objColumn = new DerivedFieldColumns();
                    objColumn.AliasName = info.AliasName;
                    objColumn.ColumnName = info.ColumnName;
                    objColumn.DataType = info.DataType;
                    objColumn.CharacterMaximumLength = info.CharacterMaximumLength;
                    objColumn.ColumnDefault = info.ColumnDefault;
                    objColumn.NumericPrecision = info.NumericPrecision;
                    objColumn.NumericPrecisionRadix = info.NumericPrecisionRadix;
                    objColumn.NumericScale = info.NumericScale;
                    objColumn.Expression = string.Empty;
                    objColumn.CanDelete = false;
                    this.deriveFieldCols.Add(objColumn);
                }
                if (strExpr != null)
                {
                    this.UpdateAndDisplayExprColumns(strExpr, this.deriveFieldCols);
                }
                else
                {
                    this.UpdateAndDisplayExprColumns(strExpr, this.deriveFieldCols);
                }

                this.grdColumnInfo.Enabled = true;
                this.grdColumnInfo.AutoGenerateColumns = false;
                this.colDataType.DataSource = this.lstColDataTypes;
                this.grdColumnInfo.DataSource = this.deriveFieldCols;
                this.RefreshEditExpControls();
                grdColumnInfo.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns grid column names whose type shares a type group with strDataType, and sets
        /// strNullExp from that type's NullExp. The group is the TypeID on the first row with that
        /// DataType. Example: if int and bigint share a TypeID, a request for int returns columns
        /// of either type. Returns null after showing any error.
        /// </summary>
        private List<string> GetColumnsForDataType(string strDataType, out string strNullExp)
        {
            List<string> lstColumns = new List<string>();
            List<string> lstCols = new List<string>();
            strNullExp = string.Empty;
            try
            {
                string strTypeID = string.Empty;
                if (this.dtDataTypes != null)
                {
                    foreach (DataRow dr in this.dtDataTypes.Rows)
                    {
                        if (dr["DataType"] != null && dr["DataType"].ToString() == strDataType)
                        {
                            strTypeID = dr["TypeID"].ToString();
                            if (dr["NullExp"] != null)
                            {
                                strNullExp = dr["NullExp"].ToString();
                            }
                            break;
                        }
                    }

                    foreach (DataRow dr in this.dtDataTypes.Rows)
                    {
                        if (dr["TypeID"] != null && dr["TypeID"].ToString() == strTypeID)
                        {
                            string strReqdDataType = dr["DataType"].ToString();
                            if (strReqdDataType != string.Empty)
                            {
                                lstCols.Add(strReqdDataType);
                            }
                        }
                    }
                }


                foreach (DerivedFieldColumns col in this.deriveFieldCols)
                {
                    if (lstCols.Contains(col.DataType))
                    {
                        lstColumns.Add(col.ColumnName);
                    }
                }
                return lstColumns;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Writes sourceColumnsList as this action's column info. Update mode deletes the old rows
        /// first, so the list fully replaces them. An entry without TableName borrows table and
        /// schema from the entry before it and gets an empty default and IsNullable "YES".
        /// btnSave_Click calls this after AddModelAction, so ModelActionID is already the new id.
        /// An empty list writes and deletes nothing.
        /// </summary>
        private void SaveColumnNames()
        {
            try
            {
                if (this.sourceColumnsList != null && this.sourceColumnsList.Count > 0)
                {
                    BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
                    if (this.mode == EditModes.Update)
                    {
                        objBLModelActionColumnInfo.DeleteModelActionColumnInfo(this.ModelActionID);
                    }
                    SlnModelActionColumnInfo prevColInfo = null;
                    foreach (SlnModelActionColumnInfo info in sourceColumnsList)
                    {
                        if (info.TableName == null)
                        {
                            info.TableName = prevColInfo.TableName;
                            info.TableSchema = prevColInfo.TableSchema;
                            info.ColumnDefault = string.Empty;
                            info.IsNullable = "YES";
                        }
                        prevColInfo = info;
                        // Nullable numbers are passed through as they are; the alias is trimmed
                        // only when present.
                        objBLModelActionColumnInfo.AddModelActionColumnInfo(this.ModelActionID, info.TableSchema.Trim(), info.TableName.Trim(), info.ColumnName.Trim(), info.DataType.Trim(), info.ColumnDefault.Trim(), info.IsNullable.Trim(), info.CharacterMaximumLength == null ? null : info.CharacterMaximumLength, info.NumericPrecision == null ? null : info.NumericPrecision, info.NumericPrecisionRadix == null ? null : info.NumericPrecisionRadix, info.NumericScale == null ? null : info.NumericScale, info.AliasName == null ? null : info.AliasName.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Appends one column info entry per user-added row, so the log script and SaveColumnNames
        /// include them. varchar rows get iCharacterMaxLength; decimal and int rows get
        /// iDecimalPrecision and iDecimalScale. Table and schema come from the first source entry,
        /// so the list must not be empty; an empty list throws and ends in the error message.
        /// </summary>
        private void UpdateSourceColumnList()
        {
            try
            {
                foreach (DerivedFieldColumns info in deriveFieldCols)
                {
                    if (info != null && info.CanDelete)
                    {
                        SlnModelActionColumnInfo newColInfo = new SlnModelActionColumnInfo();
                        newColInfo.AliasName = info.AliasName;
                        newColInfo.ColumnName = info.ColumnName;
                        newColInfo.DataType = info.DataType;
                        newColInfo.ModelActionID = this.ModelActionID;
                        if (info.DataType == "varchar")
                        {
                            newColInfo.CharacterMaximumLength = this.iCharacterMaxLength;
                        }
                        if (info.DataType == "decimal" || info.DataType == "int")
                        {
                            // The cast to byte keeps the low eight bits in the default unchecked
                            // context; settings up to 255 pass unchanged.
                            newColInfo.NumericPrecision = (byte)this.iDecimalPrecision;
                            newColInfo.NumericScale = this.iDecimalScale;
                        }
                        newColInfo.TableName = this.sourceColumnsList[0].TableName;
                        newColInfo.TableSchema = this.sourceColumnsList[0].TableSchema;
                        newColInfo.ColumnDefault = string.Empty;
                        newColInfo.IsNullable = "YES";
                        sourceColumnsList.Add(newColInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Persists expression parameters for each row that has a ColumnExpr: an empty ParamExp
        /// deletes the stored entry, anything else adds it. Rows cleared with the X button have
        /// ColumnExpr null and are skipped. Nothing is written while ModelActionID is 0 or less.
        /// </summary>
        private void SaveExpressionInfo()
        {
            try
            {
                if (this.ModelActionID > 0)
                {
                    foreach (DerivedFieldColumns deriveFieldCol in this.deriveFieldCols)
                    {
                        if (deriveFieldCol.ColumnExpr != null)
                        {
                            if (deriveFieldCol.ColumnExpr.ParamExp == string.Empty)
                            {
                                this.objBLExp.DeleteExpParamInfo(this.ModelActionID, deriveFieldCol.ColumnExpr.DisplyOrder, deriveFieldCol.ColumnExpr.FunctionID, deriveFieldCol.ColumnExpr.ParamExp, deriveFieldCol.ColumnName);
                            }
                            else
                            {
                                this.objBLExp.AddExpParamInfo(this.ModelActionID, deriveFieldCol.ColumnExpr.DisplyOrder, deriveFieldCol.ColumnExpr.FunctionID, deriveFieldCol.ColumnExpr.ParamExp, deriveFieldCol.ColumnName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Enables Delete when at least one row is user-added; the bound list is copied into a List
        /// to use Find.
        /// </summary>
        private void UpdateDeleteOption()
        {
            List<DerivedFieldColumns> derCols = new List<DerivedFieldColumns>(this.deriveFieldCols);
            DerivedFieldColumns deleteItem = derCols.Find(delegate(DerivedFieldColumns info)
            {
                return info.CanDelete;
            });
            if (deleteItem == null)
            {
                this.btnDelete.Enabled = false;
            }
            else
            {
                this.btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Leaving the property grid moves focus to the column grid; with the two handlers below,
        /// leaving the description moves to the property grid and leaving Cancel returns to the
        /// action name.
        /// </summary>
        private void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            grdColumnInfo.Focus();
        }

        private void txtActionDescription_Leave(object sender, EventArgs e)
        {
            this.objPropertyGrid.Focus();
        }

        private void btnCancel_Leave(object sender, EventArgs e)
        {
            this.txtActionName.Focus();
        }

        /// <summary>
        /// Handles a Source change in the property grid; the first check compares object
        /// references. On a Source change the column lists are cleared, the new name is mapped to
        /// parentModelActionId, and the Source action's own column info and properties are loaded
        /// and shown as read-only rows, so any user-added rows are discarded. Changes to other
        /// properties need no handling here.
        /// </summary>
        private void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                if (e.ChangedItem.Value==e.OldValue)
                {
                    return;
                }
                string strValue = ((CustomPropertyDescriptor)((e.ChangedItem.PropertyDescriptor))).Name;
                if (strValue.Trim().Equals("Source"))
                {
                    if (this.lstColumns != null)
                    {
                        this.lstColumns.Clear();
                    }
                    if (this.deriveFieldCols != null)
                    {
                        this.deriveFieldCols.Clear();
                    }
                    CustomProperty propSource = this.objPropertyGrid.GetCustomProperty("Source");
                    this.btnDelete.Enabled = false;
                    this.btnAdd.Enabled = true;
                    if (propSource.Value != null)
                    {
                        this.strCurrSource = propSource.Value.ToString();
                    }
                    // The new value is the display name; GetParentModelActionID turns it into the
                    // id that is saved later.
                    this.parentModelActionId = this.GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(), propSource);
                    if (this.parentModelActionId >= 0)
                    {
                        this.sourceColumnsList = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(this.parentModelActionId);
                        DataSet dsParentProperties = this.objBLModelActions.GetModelActionProperties(null, this.parentModelActionId, null);
                        if (dsParentProperties != null && dsParentProperties.Tables.Count > 0)
                        {
                            this.GetParentProperties(dsParentProperties);
                            this.DisplayDeriveFieldGrid(this.sourceColumnsList, null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validates and stores the action. Order: copy the name into the Name property, refuse
        /// when no row has an expression, run CheckNull and ValidateColumnInfoGrid, append user
        /// rows to sourceColumnsList, build the property string, add or update the action, then
        /// save column info and expression parameters and close the form. The finally block stamps
        /// the model's modified date on every click, refused ones included.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetNameProperty();
                if (this.ValidateIfAllExpAreBlank())
                {
                    MessageBox.Show(Properties.Resources.EnterExpression, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (this.CheckNull() && this.ValidateColumnInfoGrid())
                {
                    this.UpdateSourceColumnList();
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    List<CustomProperty> allProp = this.objPropertyGrid.GetAllProperties();

                    BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
                    SlnModel model = objBLModels.GetSelectedModel(this.modelID);
                    // Example: model "Sales" and action "Derive 1" give "Sales_Derive 1_Log".
                    string strLogTableName = model.ModelName.Trim() + "_" + this.ActionName.Trim() + "_Log";
                    // Doubling ']' lets the name sit inside brackets, so "a]b" becomes "a]]b";
                    // where the name also sits inside N'...' below, single quotes are doubled as
                    // well.
                    string strQuotedLogTableName = strLogTableName.Trim().Replace("]", "]]");

                    // Each property is written as PropertyID=value, joined by "[;;]" with none
                    // after the last. Example with ids 3 and 7: "3=12[;;]7=Id;Name;".
                    if (allProp != null && allProp.Count > 0)
                    {
                        int iCount = 0;
                        foreach (CustomProperty info in allProp)
                        {
                            sb.Append(info.PropertyID.ToString().Trim());
                            sb.Append("=");
                            if (info.Name == "Source")
                            {
                                // Source is saved as the parent action id, not the name shown in
                                // the property grid.
                                sb.Append(this.parentModelActionId);
                            }
                            else if (info.Name == "ColumnName")
                            {
                                // Empty names from GetParentProperties are removed first, then the
                                // names of grid rows at positions past lstColumns' count are
                                // appended, treating the first rows as the Source columns.
                                // Example: lstColumns Id, Name and rows Id, Name, Total give
                                // "Id;Name;Total;". lstColumns itself keeps the added names.
                                this.lstColumns.RemoveAll(delegate(string s) { return s == string.Empty; });
                                for (int i = this.lstColumns.Count; i < this.deriveFieldCols.Count; i++)
                                {
                                    if (this.deriveFieldCols[i] != null)
                                    {
                                        this.lstColumns.Add(this.deriveFieldCols[i].ColumnName);
                                    }
                                }
                                foreach (string col in this.lstColumns)
                                {
                                    if (col != null && col != string.Empty)
                                    {
                                        sb.Append(col);
                                        sb.Append(";");
                                    }
                                }
                            }
                            else if (info.Name == "SSISExp")
                            {
                                if (this.deriveFieldCols != null && this.deriveFieldCols.Count > 0)
                                {
                                    int iRow = 0;
                                    foreach (DerivedFieldColumns colInfo in this.deriveFieldCols)
                                    {
                                          // User-added varchar rows take iCharacterMaxLength and
                                          // decimal rows take iDecimalScale before being written.
                                          if(colInfo.CanDelete)
                                          {
                                                 if (colInfo.DataType=="varchar")
                                                 {
                                                     colInfo.CharacterMaximumLength = iCharacterMaxLength;
                                                 }
                                                 else if (colInfo.DataType == "decimal")
                                                 {
                                                     colInfo.NumericScale = iDecimalScale;
                                                 }
                                          }
                                        // Record layout read back by UpdateAndDisplayExprColumns;
                                        // a null number leaves its field empty. Example for a
                                        // user-added varchar of length 100:
                                        // "False|True|Total|Total|varchar|100||||a+b[##]".
                                        sb.Append(colInfo.ExpMode.ToString());
                                        sb.Append("|");
                                        sb.Append(colInfo.CanDelete.ToString());
                                        sb.Append("|");
                                        sb.Append(colInfo.AliasName.ToString());
                                        sb.Append("|");
                                        sb.Append(colInfo.ColumnName.ToString());
                                        sb.Append("|");
                                        sb.Append(colInfo.DataType.ToString());
                                        sb.Append("|");
                                        if (colInfo.CharacterMaximumLength != null)
                                        {
                                            sb.Append(colInfo.CharacterMaximumLength.ToString());
                                        }
                                        sb.Append("|");
                                        if (colInfo.NumericPrecision != null)
                                        {
                                            sb.Append(colInfo.NumericPrecision.ToString());
                                        }
                                        sb.Append("|");
                                        if (colInfo.NumericPrecisionRadix != null)
                                        {
                                            sb.Append(colInfo.NumericPrecisionRadix.ToString());
                                        }
                                        sb.Append("|");
                                        if (colInfo.NumericScale != null)
                                        {
                                            sb.Append(colInfo.NumericScale.ToString());
                                        }
                                        sb.Append("|");
                                        if (colInfo.Expression != null)
                                        {
                                            sb.Append(colInfo.Expression.ToString());
                                        }
                                        sb.Append("[##]");
                                        iRow++;
                                    }
                                }
                            }
                            else if (info.Name == "LogTableScript")
                            {
                                // Builds a script that drops the log table if it exists and
                                // recreates it with one column per sourceColumnsList entry, which
                                // now includes user-added columns. Examples: Amt decimal with
                                // precision 18 and scale 2 gives "[Amt] decimal(18, 2) "; Name
                                // varchar of length 50 gives "[Name] varchar(50) "; a string
                                // length of -1 gives "(max)". An empty list writes no script.
                                if (this.sourceColumnsList != null && this.sourceColumnsList.Count > 0)
                                {
                                    string strPreSQL = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + strQuotedLogTableName.Replace("'", "''") + "]') AND type in (N'U')) DROP TABLE [" + strQuotedLogTableName + "]" + "\n";
                                    StringBuilder sbCreateTable = new StringBuilder(strPreSQL + "CREATE TABLE ");
                                    sbCreateTable.Append("[" + strQuotedLogTableName + "] (");
                                    int iCols = 0;
                                    foreach (SlnModelActionColumnInfo info1 in sourceColumnsList)
                                    {
                                        sbCreateTable.Append("[" + info1.ColumnName.Trim().Replace("]", "]]") + "] " + info1.DataType.Trim());
                                        if (info1.CharacterMaximumLength != null && info1.CharacterMaximumLength > 0 && info1.CharacterMaximumLength != null)
                                        {
                                            sbCreateTable.Append("(" + info1.CharacterMaximumLength.Value.ToString() + ") ");
                                        }
                                        if (info1.DataType == "numeric" || info1.DataType == "decimal")
                                        {
                                            sbCreateTable.Append("(" + info1.NumericPrecision.Value.ToString() + ", " + info1.NumericScale.Value.ToString() + ") ");
                                        }
                                        else if (info1.DataType == "varchar" || info1.DataType == "nvarchar" || info1.DataType == "char" || info1.DataType == "nchar")
                                        {
                                            if (info1.CharacterMaximumLength == -1 && info1.CharacterMaximumLength != null)
                                            {
                                                sbCreateTable.Append("(");
                                                sbCreateTable.Append("max");
                                                sbCreateTable.Append(") ");
                                            }

                                        }
                                        // Commas go between columns only, none after the last.
                                        if (iCols < this.sourceColumnsList.Count - 1)
                                        {
                                            sbCreateTable.Append(", ");
                                        }
                                        iCols++;
                                    }
                                    sbCreateTable.Append(")");
                                    sb.Append(sbCreateTable.ToString().Trim());
                                }
                            }
                            else if (info.Name == "LogColumnMap")
                            {
                                // Maps each log column to itself as "source|target", joined by
                                // ';'; columns Id and Name give "Id|Id;Name|Name".
                                if (this.sourceColumnsList != null && this.sourceColumnsList.Count > 0)
                                {
                                    StringBuilder sbLogCols = new StringBuilder();
                                    int iCols = 0;
                                    foreach (SlnModelActionColumnInfo info1 in sourceColumnsList)
                                    {
                                        sbLogCols.Append(info1.ColumnName.Trim() + "|" + info1.ColumnName.Trim());
                                        if (iCols < this.sourceColumnsList.Count - 1)
                                        {
                                            sbLogCols.Append(";");
                                        }
                                        iCols++;
                                    }
                                    sb.Append(sbLogCols.ToString().Trim());
                                }
                            }
                            else if (info.Name == "LogTableName")
                            {
                                sb.Append("[" + strQuotedLogTableName + "]");
                            }
                            else if (info.Name == "LogConnectionString")
                            {
                                sb.Append(GlobalFunctions.GetLogConnectionString(this.ModelID));
                            }
                            else
                            {
                                // Other properties, Name included, are written from their current
                                // value.
                                sb.Append(info.Value.ToString());
                            }

                            if (iCount < allProp.Count - 1)
                            {
                                sb.Append("[;;]");
                            }
                            iCount++;
                        }
                    }

                    if (this.Mode == EditModes.Add)
                    {
                        // AddModelAction returns the new id, stored before SaveColumnNames and
                        // SaveExpressionInfo, which both key on ModelActionID. A null or blank
                        // description is passed unchanged, any other is trimmed.
                        this.ModelActionID = this.objBLModelActions.AddModelAction(this.ModelID, Convert.ToInt16(this.cbActions.SelectedValue), this.ActionName.Trim(), this.ActionDescription == null || this.ActionDescription.Trim().Equals(string.Empty) ? this.ActionDescription : this.ActionDescription.Trim(), GlobalVariables.User, sb.ToString(), this.parentModelActionId, null);
                    }
                    else
                    {
                        this.objBLModelActions.UpdateModelAction(this.ModelID, ModelActionID, ActionName.Trim(), ActionDescription.Trim(), GlobalVariables.User, sb.ToString(), this.parentModelActionId);
                    }
                    this.SaveColumnNames();
                    this.SaveExpressionInfo();
                    this.IsCancelled = false; // Mono closes a modal form at once, so the editor must see the save before Close.
                    this.ParentForm.Close();
                }
                this.IsCancelled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.objBLModels.SetModelModifiedDate(this.ModelID);
            }
        }

        /// <summary>
        /// Marks the edit cancelled, then closes the form: directly when nothing changed, or after
        /// the user confirms with OK; Cancel in the prompt keeps the form open.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.IsCancelled = true;
                if (this.isDirty)
                {
                    DialogResult result = MessageBox.Show(Properties.Resources.FormCloseConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        this.ParentForm.Close();
                    }
                    if (result == DialogResult.Cancel)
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
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtActionName_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Adds an empty user-added row, only when a Source is chosen. Adding to the bound list
        /// raises RowsAdded, which fills the new row's combo with the supported types before its
        /// type is set to varchar. The current cell then moves to the new row's alias.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.deriveFieldCols == null)
            {
                return;
            }
            try
            {
                CustomProperty propSource = this.objPropertyGrid.GetCustomProperty("Source");
                if (propSource != null && propSource.Value != null && propSource.Value.ToString().Trim() != string.Empty)
                {
                    DerivedFieldColumns objCol = new DerivedFieldColumns();
                    objCol.CanDelete = true;
                    deriveFieldCols.Add(objCol);
                    btnDelete.Enabled = true;
                    if (this.deriveFieldCols.Count > 0)
                    {
                        // The new row is the last one, at index Count - 1, because grid and list
                        // indices match.
                        this.grdColumnInfo[colDataType.Index, deriveFieldCols.Count - 1].Value = "varchar";
                        this.grdColumnInfo.Refresh();
                        this.grdColumnInfo.CurrentCell= this.grdColumnInfo[this.colAliasName.Index, this.deriveFieldCols.Count - 1];
                    }
                    this.isDirty = true;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.SelectSourceComponent, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the current row only when it is user-added; source rows ignore the click.
        /// UpdateDeleteOption then disables Delete once no user-added row is left. With no current
        /// row nothing happens.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataGridViewRow selectedRow = this.grdColumnInfo.CurrentRow;
            if (selectedRow != null)
            {
                int index = selectedRow.Index;
                if (index <= 0)
                {
                    index = 0;
                }
                if (this.deriveFieldCols[index] != null)
                {
                    if (this.deriveFieldCols[index].CanDelete)
                    {
                        this.deriveFieldCols.RemoveAt(index);
                        this.isDirty = true;
                        this.grdColumnInfo.Refresh();
                    }
                    this.UpdateDeleteOption();
                }

            }
        }

        /// <summary>
        /// An empty handler still stops DataGridView from showing its default error dialog, for
        /// instance when a combo value is not among a row's items.
        /// </summary>
        private void grdColumnInfo_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// The X column clears the current row's expression. The Edit column opens frmExpBuilder
        /// for the current row: it needs a column name and type, passes this control, the
        /// type-group column list and the row's current expression, refuses char, nchar or varchar
        /// columns of length -1, and after the modal dialog writes its strExpression into the
        /// Expression cell and its mode back to the row.
        /// </summary>
        private void grdColumnInfo_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == this.ClearExp.Index)
            {
                this.UpdateExpressionForColumn(null);
                return;
            }
            if (e.ColumnIndex == this.colNumber.Index)
            {
                frmExpBuilder objExpBuilderForm = new frmExpBuilder();
                string strColName = string.Empty;
                string strDataType = string.Empty;
                // Value is the bound ColumnName, not the "source.column" text that CellFormatting
                // shows.
                DataGridViewTextBoxCell objColumn = (DataGridViewTextBoxCell)this.grdColumnInfo[this.colColumnName.Index, this.grdColumnInfo.CurrentCell.RowIndex];
                if (objColumn != null && objColumn.Value != null)
                {
                    strColName = objColumn.Value.ToString();
                }
                DataGridViewComboBoxCell objDataType = (DataGridViewComboBoxCell)this.grdColumnInfo[this.colDataType.Index, this.grdColumnInfo.CurrentCell.RowIndex];
                if (objDataType != null && objDataType.Value != null)
                {
                    strDataType = objDataType.Value.ToString();
                }
                if (strDataType == string.Empty || strColName == string.Empty)
                {
                    MessageBox.Show(Properties.Resources.SelectedValueBlank, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                objExpBuilderForm.uCtrlRef = this;
                // The out parameter also fills the dialog's strNullExp.
                List<string> strCols = this.GetColumnsForDataType(strDataType, out objExpBuilderForm.strNullExp);
                objExpBuilderForm.SetColumnInfo(strColName, strDataType, this.ModelActionID, strCols);
                if (this.grdColumnInfo.CurrentCell.RowIndex >= 0)
                {
                    if (this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].DataType == "char" || this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].DataType == "nchar" || this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].DataType == "varchar")
                    {
                        // A CharacterMaximumLength of -1 is the (max) length, the same value the
                        // log script writes as "(max)".
                        if (this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].CharacterMaximumLength == -1 && this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].CharacterMaximumLength != null)
                        {
                            MessageBox.Show("No functions available for string column with (max) length.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    if (this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].Expression != string.Empty)
                    {
                        objExpBuilderForm.objSlnExpr = this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].ColumnExpr;
                    }
                    objExpBuilderForm.bIsBuiltInMode = this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].ExpMode;
                    objExpBuilderForm.strEditExp = this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].Expression;
                    // For Edit Derived Column Operation
                    if (objExpBuilderForm.strEditExp != string.Empty)
                    {
                        objExpBuilderForm.bUpdateExpr = true;
                    }
                    objExpBuilderForm.InitializeFuncMeta(this.mode, this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].CanDelete);
                    objExpBuilderForm.ShowDialog(this);
                }
                DataGridViewTextBoxCell objExpr = (DataGridViewTextBoxCell)this.grdColumnInfo[this.colExpression.Index, this.grdColumnInfo.CurrentCell.RowIndex];
                if (objExpr != null)
                {
                    // Writing the cell updates the bound row's Expression; isDirty is set only
                    // when the text differs from the one passed in.
                    objExpr.Value = objExpBuilderForm.strExpression;
                    if (objExpBuilderForm.strEditExp != objExpBuilderForm.strExpression)
                    {
                        this.isDirty = true;
                    }
                    this.deriveFieldCols[this.grdColumnInfo.CurrentCell.RowIndex].ExpMode = objExpBuilderForm.bIsBuiltInMode;
                }
            }
        }

        private void grdColumnInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.isDirty = true;
        }

        /// <summary>
        /// Rejects duplicate values after an edit: the trimmed text is compared, case-sensitively,
        /// with the same column in every other row, and "&lt;NULL&gt;" is exempt. In the alias or
        /// column name column a match shows a message and clears the edited cell; in other columns
        /// it stops at the first match without change. Example: with aliases "Total" and "Qty",
        /// typing "Qty " as the first alias clears it, "qty" does not.
        /// </summary>
        private void grdColumnInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cc = grdColumnInfo.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cc.Value != null)
            {
                foreach (DataGridViewRow row in grdColumnInfo.Rows)
                {
                    if (row.Index != cc.RowIndex)
                    {
                        foreach (DataGridViewCell c in row.Cells)
                        {
                            if (c.Value != null)
                            {
                                if (c.ColumnIndex == cc.ColumnIndex && c.Value.ToString().Trim() == cc.Value.ToString().Trim() && cc.Value.ToString().Trim() != "<NULL>")
                                {
                                    if (c.ColumnIndex == this.colAliasName.Index)
                                    {
                                        MessageBox.Show(Properties.Resources.UniqueDisplayName, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        cc.Value = null;
                                    }
                                    else if (c.ColumnIndex == this.colColumnName.Index)
                                    {
                                        MessageBox.Show(Properties.Resources.DuplicateColumnSelection, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        cc.Value = null;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Source rows show their name prefixed with the Source name, for example "Sort 1.Id", and
        /// the whole row is made read-only. User-added rows get a read-only Expression cell, so
        /// expressions change only through the Edit and X buttons.
        /// </summary>
        private void grdColumnInfo_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == this.colColumnName.Index)
            {
                if (this.deriveFieldCols[e.RowIndex] != null)
                {
                    DataGridViewRow dr = grdColumnInfo.Rows[e.RowIndex];
                    if (!this.deriveFieldCols[e.RowIndex].CanDelete)
                    {
                        e.Value = this.strCurrSource + "." + this.deriveFieldCols[e.RowIndex].ColumnName;
                        dr.ReadOnly = true;
                    }
                }
            }
            else if (e.ColumnIndex == this.colExpression.Index)
            {
                if (this.deriveFieldCols[e.RowIndex] != null)
                {
                    DataGridViewRow dr = grdColumnInfo.Rows[e.RowIndex];
                    if (this.deriveFieldCols[e.RowIndex].CanDelete)
                    {
                        if (e.RowIndex >= 0 && grdColumnInfo[e.ColumnIndex, e.RowIndex] != null)
                        {
                            this.grdColumnInfo[e.ColumnIndex, e.RowIndex].ReadOnly = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each added row, resets the type combo cell and fills it: user-added rows get the
        /// supported types from dtSupportedDataTypes, source rows every type in lstColDataTypes.
        /// deriveFieldCols is indexed with the grid row index, which holds because the grid is
        /// bound to that list without a new-row placeholder.
        /// </summary>
        private void grdColumnInfo_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int iRow = e.RowIndex; iRow <= e.RowIndex + e.RowCount - 1; iRow++)
            {
                DataGridViewRow row = this.grdColumnInfo.Rows[iRow];
                if (this.deriveFieldCols[iRow] != null)
                {
                    DataGridViewComboBoxCell dgcCombo = (DataGridViewComboBoxCell)this.grdColumnInfo[colDataType.Index, row.Index];
                    if (dgcCombo != null)
                    {
                        dgcCombo.DataSource = null;
                        dgcCombo.Items.Clear();

                        if (this.deriveFieldCols[iRow] != null)
                        {
                            if (this.deriveFieldCols[iRow].CanDelete)
                            {
                                foreach (DataRow r in this.dtSupportedDataTypes.Rows)
                                {
                                    if (r["DataType"] != null)
                                    {
                                        dgcCombo.Items.Add(r["DataType"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                foreach (string strType in this.lstColDataTypes)
                                {
                                    dgcCombo.Items.Add(strType);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no row has a non-empty Expression, including when there are no rows,
        /// and btnSave_Click then refuses to save. Only string.Empty counts as blank, so a null
        /// Expression counts as present. An exception returns false, letting the save continue.
        /// </summary>
        public bool ValidateIfAllExpAreBlank()
        {
            DerivedFieldColumns derCol = null;
            try
            {
                List<DerivedFieldColumns> derCols = new List<DerivedFieldColumns>(this.deriveFieldCols);
                derCol = derCols.Find(delegate(DerivedFieldColumns info)
                {
                    return info.Expression != string.Empty;
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (derCol == null)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Checks user-added rows only: the first blank of alias, column name and data type gets
        /// its cell selected and a message, and the scan returns false at that row. Source rows are
        /// skipped, and iIndex follows grid row order.
        /// </summary>
        public bool ValidateColumnInfoGrid()
        {
            try
            {
                if (this.deriveFieldCols != null && this.deriveFieldCols.Count > 0)
                {
                    this.grdColumnInfo.ClearSelection();
                    int iIndex = 0;
                    foreach (DerivedFieldColumns colInfo in deriveFieldCols)
                    {
                        bool bSuccess = true;
                        if (colInfo.CanDelete)
                        {
                            if (colInfo.AliasName == null || colInfo.AliasName.Trim() == string.Empty)
                            {
                                bSuccess = false;
                                grdColumnInfo[colAliasName.Index, iIndex].Selected = true;
                            }
                            else if (colInfo.ColumnName == null || colInfo.ColumnName.Trim() == string.Empty)
                            {
                                bSuccess = false;
                                grdColumnInfo[colColumnName.Index, iIndex].Selected = true;
                            }
                            else if (colInfo.DataType == null || colInfo.DataType.Trim() == string.Empty)
                            {
                                bSuccess = false;
                                grdColumnInfo[colDataType.Index, iIndex].Selected = true;
                            }
                        }

                        if (!bSuccess)
                        {
                            MessageBox.Show(Properties.Resources.SelectedValueBlank, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return bSuccess;
                        }
                        iIndex++;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns each data type in strDataType's type group paired with its NullExp. A type name
        /// appearing twice in the group makes Dictionary.Add throw, which returns null after the
        /// message. An unknown type leaves strTypeID empty, so only rows whose TypeID is empty text
        /// match.
        /// </summary>
        public Dictionary<string, string> GetDataTypesForConvert(string strDataType)
        {
            Dictionary<string, string> lstExpData = new Dictionary<string, string>();
            try
            {
                string strTypeID = string.Empty;
                if (this.dtDataTypes != null)
                {
                    foreach (DataRow dr in this.dtDataTypes.Rows)
                    {
                        if (dr["DataType"] != null && dr["DataType"].ToString() == strDataType)
                        {
                            strTypeID = dr["TypeID"].ToString();
                            break;
                        }
                    }

                    foreach (DataRow dr in this.dtDataTypes.Rows)
                    {
                        if (dr["NullExp"] != null && dr["TypeID"] != null && dr["TypeID"].ToString() == strTypeID)
                        {
                            lstExpData.Add(dr["DataType"].ToString(), dr["NullExp"].ToString());
                        }
                    }
                }
                return lstExpData;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Works like GetColumnsForDataType, but the group is found through the DataTypeType
        /// column, rows without a column name are skipped, and no NullExp is returned.
        /// </summary>
        public List<string> GetColumnsForDataTypeType(string strDataTypeType)
        {
            List<string> lstColumns = new List<string>();
            List<string> lstCols = new List<string>();
            try
            {
                string strTypeID = string.Empty;
                if (this.dtDataTypes != null)
                {
                    foreach (DataRow dr in this.dtDataTypes.Rows)
                    {
                        if (dr["DataTypeType"] != null && dr["DataTypeType"].ToString() == strDataTypeType)
                        {
                            strTypeID = dr["TypeID"].ToString();
                            break;
                        }
                    }

                    foreach (DataRow dr in this.dtDataTypes.Rows)
                    {
                        if (dr["TypeID"] != null && dr["TypeID"].ToString() == strTypeID)
                        {
                            string strReqdDataType = dr["DataType"].ToString();
                            if (strReqdDataType != string.Empty && strReqdDataType != null)
                            {
                                lstCols.Add(strReqdDataType);
                            }
                        }
                    }
                }


                foreach (DerivedFieldColumns col in this.deriveFieldCols)
                {
                    if (lstCols.Contains(col.DataType) && col.ColumnName != null && col.ColumnName != string.Empty)
                    {
                        lstColumns.Add(col.ColumnName);
                    }
                }
                return lstColumns;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Names of all rows that have one, in grid order.
        /// </summary>
        public List<string> GetAllColumns()
        {
            List<string> lstColumns = new List<string>();
            try
            {
                foreach (DerivedFieldColumns col in this.deriveFieldCols)
                {
                    if (col.ColumnName != null && col.ColumnName != string.Empty)
                    {
                        lstColumns.Add(col.ColumnName);
                    }
                }
                return lstColumns;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Finds the entry in sourceColumnsList whose name equals strColName, or null; a null
        /// strColName makes CompareTo throw and also yields null after the message.
        /// </summary>
        public SlnModelActionColumnInfo GetColumnInfo(string strColName)
        {
            SlnModelActionColumnInfo colInfo = null;
            try
            {
                colInfo = this.sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info)
                {
                    return strColName.CompareTo(info.ColumnName) == 0;
                });
                return colInfo;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// With an expression object, copies its order, function, action id and parameter text onto
        /// the current row's ColumnExpr, creating one if needed; the Expression text is left to the
        /// caller. With null, clears the current row's expression, ColumnExpr and ExpMode unless
        /// the expression is already empty, and marks the control dirty. A cleared row has no
        /// ColumnExpr, so SaveExpressionInfo writes nothing for it.
        /// </summary>
        public void UpdateExpressionForColumn(SlnActionExpression objExp)
        {
            try
            {
                if (objExp != null)
                {
                    if (this.grdColumnInfo.CurrentCell != null)
                    {
                        int iRow = this.grdColumnInfo.CurrentCell.RowIndex;
                        if (this.deriveFieldCols[iRow].ColumnExpr == null)
                        {
                            this.deriveFieldCols[iRow].ColumnExpr = new SlnActionExpression();
                        }
                        this.deriveFieldCols[iRow].ColumnExpr.DisplyOrder = objExp.DisplyOrder;
                        this.deriveFieldCols[iRow].ColumnExpr.FunctionID = objExp.FunctionID;
                        this.deriveFieldCols[iRow].ColumnExpr.ModelActionID = objExp.ModelActionID;
                        this.deriveFieldCols[iRow].ColumnExpr.ParamExp = objExp.ParamExp;
                    }
                }
                else
                {
                    if (this.grdColumnInfo.CurrentCell != null)
                    {
                        int iRow = this.grdColumnInfo.CurrentCell.RowIndex;
                        if (iRow >= 0)
                        {
                            if (this.deriveFieldCols[iRow].Expression == string.Empty)
                            {
                                return;
                            }
                            this.deriveFieldCols[iRow].ColumnExpr = null;
                            this.deriveFieldCols[iRow].Expression = string.Empty;
                            this.deriveFieldCols[iRow].ExpMode = false;
                            this.grdColumnInfo.Refresh();
                            this.isDirty = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Public counterpart of the Source branch in objPropertyGrid_PropertyValueChanged: sets
        /// Source by name, clears the lists, resets the buttons and loads the named action's
        /// columns as read-only rows. Does nothing when the grid has no Source property.
        /// </summary>
        public void SetSourceProperty(string strSourceName)
        {
            CustomProperty propSource = this.objPropertyGrid.GetCustomProperty("Source");
            if (propSource != null)
            {
                propSource.Value = strSourceName;
                if (this.lstColumns != null)
                {
                    this.lstColumns.Clear();
                }
                if (this.deriveFieldCols != null)
                {
                    this.deriveFieldCols.Clear();
                }
                this.btnDelete.Enabled = false;
                this.btnAdd.Enabled = true;
                if (propSource.Value != null)
                {
                    this.strCurrSource = propSource.Value.ToString();
                }
                this.parentModelActionId = this.GetParentModelActionID(strSourceName.Trim(), propSource);
                if (this.parentModelActionId >= 0)
                {
                    this.sourceColumnsList = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(this.parentModelActionId);
                    DataSet dsParentProperties = this.objBLModelActions.GetModelActionProperties(null, this.parentModelActionId, null);
                    if (dsParentProperties != null && dsParentProperties.Tables.Count > 0)
                    {
                        this.GetParentProperties(dsParentProperties);
                        this.DisplayDeriveFieldGrid(this.sourceColumnsList, null, null);
                    }
                }
            }
        }
    }
}
