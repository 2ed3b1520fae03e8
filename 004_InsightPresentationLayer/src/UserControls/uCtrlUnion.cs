/*
 * Hosts the editor for a Union action in a model. The left pane holds the action name, the
 * description and a grid that pairs the columns of two source actions; the right pane holds a
 * PropertyGridControl with the action's properties. Construction sets the IDs, builds the property
 * grid through the Mode setter, binds the meta-action combo, selects its "Union" row and loads
 * either defaults for a new action or the stored action with its two parent sources and saved
 * column pairing. Choosing SourceLeft or SourceRight reloads that side's columns, and once both
 * sides are set the grid rows are rebuilt by matching ColumnName. Saving validates the input,
 * flattens the properties into one "PropertyID=value" string joined by "[;;]", adds or updates the
 * action through BLModelActions, stores its output columns and closes the parent form. The parent
 * IDs, the column lists, the combo value lists and isDirty are fields shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using System.Configuration;

namespace Insight.PresentationLayer.UserControls
{
    public partial class uCtrlUnion : UserControl
    {
        /// <summary>
        /// Starts as an empty string rather than null because the ActionName setter calls
        /// actionName.Equals(value) and CheckNull calls ActionName.Trim(); both would throw on a
        /// null field before a name is loaded.
        /// </summary>
        private string actionName = string.Empty;
        /// <summary>
        /// Left null until it is loaded or edited. The ActionDescription setter compares with != so
        /// null is handled, and the Add save path turns a null or blank description into null.
        /// </summary>
        private string actionDescription;
        /// <summary>
        /// Set to true by btnCancel_Click as soon as Cancel is clicked, whatever the user answers
        /// in the confirmation; readable through IsCancelled.
        /// </summary>
        private bool isCancelled;
        /// <summary>
        /// Raised by the ActionName and ActionDescription setters, by every grid cell value change
        /// and by source changes in the property grid. It is cleared at the end of construction,
        /// after loading and after a save. btnCancel_Click asks for confirmation only while it is
        /// true.
        /// </summary>
        public bool isDirty;

        /// <summary>
        /// The business-layer objects are field initializers, so they exist before the constructor
        /// body runs; the Mode setter called from the constructor already needs objBLActions
        /// through ListMetaActions.
        /// </summary>
        BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

        /// <summary>
        /// Chooses between creating a new action (Add) and editing ModelActionID (Update) in
        /// LoadProperties, LoadUnionGrid, btnSave_Click and SaveColumnNames.
        /// </summary>
        private EditModes mode;
        /// <summary>
        /// In Update mode this is the action being edited; in Add mode btnSave_Click overwrites it
        /// with the ID returned by ModelAction_Add so that SaveColumnNames stores the columns under
        /// the new action. AddModelActionsList uses it to keep the action out of its own source
        /// lists.
        /// </summary>
        private int modelActionID;
        private int modelID;
        private Button buttonSave;
        /// <summary>
        /// Created anew by each Mode assignment, so the constructor must set Mode before it docks
        /// the grid and adds it to pnlPropertyGrid.
        /// </summary>
        private PropertyGridControl objPropertyGrid;
        /// <summary>
        /// IDs of the parent actions chosen in SourceLeft and SourceRight. They start at 0, become
        /// -1 when GetParentModelActionID finds no match, and are what btnSave_Click writes into
        /// the metadata and passes to ModelAction_Add or UpdateModelAction, because the properties
        /// themselves hold display names.
        /// </summary>
        private int leftParentModelActionId;
        private int rightParentModelActionId;

        /// <summary>
        /// Plain alias names of the right and left parent columns with "&lt;NULL&gt;" inserted at
        /// index 0, rebuilt by LoadRightSourceFields and LoadLeftSourceFields. Index 0 is why
        /// SetMatchingColumn and LoadUnionMapping start at 1 and why CheckNull treats
        /// colLeftList[0] and colRightList[0] as the empty choice.
        /// </summary>
        private List<string> colRightList = new List<string>();
        private List<string> colLeftList = new List<string>();
        /// <summary>
        /// The same entries in the "SourceName.Alias" form shown in the grid, again with
        /// "&lt;NULL&gt;" first. They are the DataSource of the two combo columns, so a value
        /// written to a left or right cell has to be one of these strings. Example: source "SalesA"
        /// with aliases Id and Name gives "&lt;NULL&gt;", "SalesA.Id", "SalesA.Name".
        /// </summary>
        private List<string> colRightSourceList = new List<string>();
        private List<string> colLeftSourceList = new List<string>();

        /// <summary>
        /// Column info of the left and right parent actions from GetModelActionColumnInfo. Grid
        /// cells carry the AliasName after the dot, while the saved UnionColumn mapping and the
        /// matching between the two sides use ColumnName, so lookups go both ways.
        /// </summary>
        List<SlnModelActionColumnInfo> sourceColumnsListLeft = new List<SlnModelActionColumnInfo>();
        List<SlnModelActionColumnInfo> sourceColumnsListRight = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Output columns of this action. LoadUnionGrid reads the stored columns of ModelActionID
        /// into it to recover display names; SetColumnInfo rebuilds it from the grid before saving,
        /// and btnSave_Click and SaveColumnNames read it.
        /// </summary>
        List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();

        /// <summary>
        /// The IDs are set before Mode because Mode binds the combo and SetSelectedAction then
        /// loads data for ModelID and ModelActionID; Mode comes before objPropertyGrid is used
        /// because the setter creates it. The bindings carry text box edits into ActionName and
        /// ActionDescription, whose setters raise isDirty. isDirty is cleared last because loading
        /// sets the name and fills grid cells, both of which mark the control dirty.
        /// </summary>
        public uCtrlUnion(EditModes mode, int modelActionID, int modelID)
        {
            InitializeComponent();
            this.txtActionName.DataBindings.Add("Text", this, "ActionName");
            this.txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");
            this.ModelActionID = modelActionID;
            this.ModelID = modelID;
            this.Mode = mode;
            objPropertyGrid.Dock = DockStyle.Fill;
            this.pnlPropertyGrid.Controls.Add(objPropertyGrid);
            // Selects the "Union" entry of the meta-action combo and loads its properties and, in
            // Update mode, the column grid.
            this.SetSelectedAction();
            this.cbActions.Focus();
            isDirty = false;
        }

        public bool IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }

        /// <summary>
        /// Each read stores btnSaveModel in buttonSave and returns it, so the caller gets the
        /// designer's Save button itself.
        /// </summary>
        public Button ButtonSave
        {
            get
            {
                return buttonSave = btnSaveModel;
            }
        }

        public string ActionName
        {
            get { return actionName; }
            // A different value marks the control dirty; assigning the current value again leaves
            // isDirty unchanged.
            set
            {
                if (!(actionName.Equals(value)))
                {
                    actionName = value;
                    isDirty = true;
                }
            }
        }

        public string ActionDescription
        {
            get { return actionDescription; }
            set
            {
                if (actionDescription != value)
                {
                    actionDescription = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// Assigning Mode also creates a fresh PropertyGridControl, wires its PropertyValueChanged
        /// and Leave handlers and rebinds the meta-action combo through ListMetaActions.
        /// </summary>
        public EditModes Mode
        {
            get { return mode; }
            set
            {
                this.mode = value;
                objPropertyGrid = new PropertyGridControl("Action");
                objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
                objPropertyGrid.Leave += new EventHandler(objPropertyGrid_Leave);
                objPropertyGrid.Name = "Action";
                ListMetaActions();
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

        /// <summary>
        /// Model actions of ModelID, loaded by LoadProperties; AddModelActionsList builds the
        /// source choices from it and GetActionType searches it. It is null until LoadProperties
        /// has run.
        /// </summary>
        DataSet dsModelActions = null;

        /// <summary>
        /// Returns the ActionName of the row in dsModelActions whose ModelActionID equals
        /// iModelActionID. It returns null when dsModelActions is not loaded, has no rows or holds
        /// no match, and also after showing a conversion or data error in a message box.
        /// </summary>
        private string GetActionType(int iModelActionID)
        {
            DataTable dtModelActions;
            try
            {
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    dtModelActions = dsModelActions.Tables[0];
                    if (dtModelActions != null && dtModelActions.Rows.Count > 0)
                    {
                        foreach (DataRow dRow in dtModelActions.Rows)
                        {
                            if (Convert.ToInt32(dRow["ModelActionID"].ToString()) == iModelActionID)
                                return dRow["ActionName"].ToString();
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        #region Private Methods

        /// <summary>
        /// Copies the parent's ColumnName property value into this action's ColumnName property.
        /// Only the first row whose trimmed PropertyName is "ColumnName" is used, and the loop
        /// stops there whether or not this grid defines that property. dsProperties must have a
        /// first table; the caller checks Tables.Count before calling.
        /// </summary>
        private void GetParentProperties(DataSet dsProperties)
        {
            try
            {
                DataTable properties = dsProperties.Tables[0];
                string strColumn = string.Empty;
                foreach (DataRow dRow in properties.Rows)
                {
                    if (dRow["PropertyName"].ToString().Trim().Equals("ColumnName"))
                    {
                        strColumn = dRow["PropertyValue"].ToString();
                        CustomProperty cPropColumn = objPropertyGrid.GetCustomProperty("ColumnName");
                        if (cPropColumn == null)
                            break;
                        cPropColumn.Value = strColumn;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps a source display name back to its model action ID using the n by 2 table
        /// AddModelActionsList stored in ValueListWithIds, column 0 the ID and column 1 the name.
        /// Example: {{12, "Filter 1"}, {15, "Join 2"}} with "Join 2" returns 15. It returns -1 for
        /// a null property, a missing table, no match or an error. The loop bound ValueList.Length
        /// equals the table's row count because both arrays are built from the same counter.
        /// </summary>
        private int GetParentModelActionID(string strModelActionName, CustomProperty property)
        {
            try
            {
                if (property != null && property.ValueListWithIds != null)
                {
                    for (int i = 0; i < property.ValueList.Length; i++)
                    {
                        if (property.ValueListWithIds[i, 1].ToString().Trim().Equals(strModelActionName))
                            return Convert.ToInt32(property.ValueListWithIds[i, 0].ToString());
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }


        /// <summary>
        /// SetSelectedAction
        /// This method is used to set the selection of Action to Union "
        /// </summary>
        private void SetSelectedAction()
        {
            // Items are DataRowView objects because ListMetaActions binds a DataTable. The first
            // row named exactly "Union" is selected and LoadProperties runs once; with no such row
            // nothing is loaded. cbActions is disabled in the designer, so this selection is the
            // one the save uses.
            try
            {
                foreach (object item in cbActions.Items)
                {
                    DataRowView drv = item as DataRowView;
                    if (drv.Row["ActionName"].ToString() == "Union")
                    {
                        cbActions.SelectedItem = item;
                        this.LoadProperties();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ListActions
        /// This method is used to list meta actions in the drop-down
        /// </summary>
        private void ListMetaActions()
        {
            // With ValueMember set to ActionID, SelectedValue yields the meta action ID that
            // LoadProperties uses to fetch properties and btnSave_Click passes to ModelAction_Add.
            // A null dataset or one without tables leaves the combo unbound.
            try
            {
                DataSet dsMetaActions = objBLActions.GetAllMetaActions();
                if (dsMetaActions != null && dsMetaActions.Tables.Count > 0)
                {
                    cbActions.DataSource = dsMetaActions.Tables[0];
                    cbActions.DisplayMember = "ActionName";
                    cbActions.ValueMember = "ActionID";
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// AddModelActionsList
        /// This method is used to add items to combo box
        /// </summary>
        /// <param name="dsPropertyValues"></param>
        /// <param name="customProperty"></param>
        private void AddModelActionsList(DataSet dsPropertyValues, CustomProperty customProperty)
        {
            // Turns the model's actions into the choice list of a SourceLeft or SourceRight
            // property. Rows for this action itself and for actions whose ActionName is "Model
            // Destination" are skipped. The property's current Value is read as a model action ID
            // and, when it matches a kept row, replaced by that row's display name. After this
            // call Value holds a name rather than an ID, which is why GetParentModelActionID maps
            // it back.
            try
            {
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable dtPropertyValues = dsPropertyValues.Tables[0];
                    if (dtPropertyValues != null && dtPropertyValues.Rows.Count > 0)
                    {
                        // Scratch arrays are sized for every row because the number of kept rows
                        // is known only after the loop; iCnt counts the kept ones and is the next
                        // free slot.
                        object[] myList = new object[dtPropertyValues.Rows.Count];
                        object[,] myArray = new object[dtPropertyValues.Rows.Count, 2];
                        int iCnt = 0;
                        string selectedValue = null;

                        foreach (DataRow dRow in dtPropertyValues.Rows)
                        {
                            if ((Convert.ToInt32(dRow["ModelActionID"]) != this.ModelActionID) && (!dRow["ActionName"].ToString().Trim().Equals("Model Destination")))
                            {
                                myList[iCnt] = dRow["ModelActionName"];
                                myArray[iCnt, 0] = dRow["ModelActionID"];
                                myArray[iCnt, 1] = dRow["ModelActionName"];
                                if (customProperty.Name.Equals("SourceLeft") || customProperty.Name.Equals("SourceRight"))
                                {
                                    if (customProperty.Value.ToString() == myArray[iCnt, 0].ToString())
                                    {
                                        selectedValue = dRow["ModelActionName"].ToString();
                                    }

                                }
                                iCnt = iCnt + 1;
                            }
                        }

                        // Trims the lists to exactly iCnt entries. Array.Copy walks the
                        // two-dimensional array in row-major order, so copying iCnt * 2 elements
                        // takes the first iCnt ID/name pairs. Example: 5 rows with 2 skipped give
                        // iCnt = 3, copying 3 names and 6 cells. iCnt grows at most once per row,
                        // so the size check holds.
                        object[] newList = new object[iCnt];
                        object[,] newArray = new object[iCnt, 2];
                        if (iCnt <= dtPropertyValues.Rows.Count)
                        {
                            Array.Copy(myList, newList, iCnt);
                            Array.Copy(myArray, newArray, iCnt * 2);
                        }
                        // Value is assigned even when no kept row matched the stored ID, in which
                        // case it becomes null.
                        customProperty.Value = selectedValue;
                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = newList;
                        customProperty.ValueListWithIds = newArray;
                        objPropertyGrid.PropertySort = PropertySort.NoSort;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// CheckNull
        /// This method is to check for null values in controls
        /// </summary>
        private bool CheckNull()
        {
            // Validates before a save and stops at the first problem, showing one message and
            // returning false. It requires a non-blank action name; rejects any visible property
            // other than UnionColumn whose value is non-null but blank (null values pass); then
            // each grid row needs a display name and must not have "<NULL>" on both sides. Cells
            // 0, 1 and 2 are the left, right and display name columns in the designer's order. Any
            // exception, such as a row whose left cell has no value, is shown and also blocks the
            // save.
            try
            {
                if (this.ActionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Properties.Resources.BlankFieldErrorMessage);
                    return false;
                }

                List<CustomProperty> lstProperties = this.objPropertyGrid.GetAllProperties();
                foreach (CustomProperty property in lstProperties)
                {
                    if (property.Name != "UnionColumn" && property.Value != null && property.Visible == true && property.Value.ToString().Trim().Length == 0)
                    {
                        MessageBox.Show(property.DisplayName + " " + Properties.Resources.BlankFieldErrorMessage);
                        return false;
                    }
                }

                foreach (DataGridViewRow dRow in this.dgvUnionColumns.Rows)
                {
                    if (dRow.Cells[2].Value == null || dRow.Cells[2].Value.ToString().Trim() == string.Empty)
                    {
                        MessageBox.Show(Properties.Resources.DisplayNameMessage,
                            Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return false;
                    }

                    // colLeftList[0] and colRightList[0] are the "<NULL>" entries inserted by the
                    // source field loaders, so this rejects a row that takes no column from either
                    // source.
                    if (dRow.Cells[0].Value.ToString().Trim() == this.colLeftList[0]
                        && dRow.Cells[1].Value.ToString().Trim() == this.colRightList[0])
                    {
                        MessageBox.Show(string.Format(Properties.Resources.InputColumnMessage, dRow.Cells[2].Value.ToString().Trim()),
                            Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// CheckExists
        /// This method is used to check if a column exists in the given columnlist
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="lstInfo"></param>
        /// <returns></returns>
        private bool CheckExists(string columnName, List<SlnModelActionColumnInfo> lstInfo)
        {
            // True when any entry's trimmed AliasName equals columnName exactly; columnName itself
            // is not trimmed. A null or empty list gives false.
            try
            {
                if (lstInfo != null && lstInfo.Count > 0)
                {
                    foreach (SlnModelActionColumnInfo sourceColumn in lstInfo)
                    {
                        if (sourceColumn.AliasName.Trim().Equals(columnName))
                            return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// LoadUnionGrid
        /// This method is used to load values in union grid
        /// </summary>
        private void LoadUnionGrid()
        {
            // Rewrites the rows built by the source field loaders with the saved mapping of an
            // existing action. UnionColumn holds "left|right" pairs of ColumnName values joined by
            // ";" and ColumnName holds the output columns joined by ";", the formats btnSave_Click
            // writes. Both properties are hidden because the grid now edits them. Rows beyond the
            // number of saved pairs keep their automatic pairing, and an empty grid is left
            // untouched.
            try
            {
                CustomProperty cPropUnion;
                CustomProperty cPropColumn;
                CustomProperty cPropSourceLeft;
                CustomProperty cPropSourceRight;
                string[] columnNames;
                string[] mappedColumns;
                if (this.dgvUnionColumns.Rows.Count > 0)
                {
                    cPropUnion = this.objPropertyGrid.GetCustomProperty("UnionColumn");
                    cPropUnion.Visible = false;
                    cPropColumn = this.objPropertyGrid.GetCustomProperty("ColumnName");
                    cPropColumn.Visible = false;
                    cPropSourceLeft = this.objPropertyGrid.GetCustomProperty("SourceLeft");
                    cPropSourceRight = this.objPropertyGrid.GetCustomProperty("SourceRight");
                    columnNames = cPropColumn.Value.ToString().Trim().Split(';');
                    mappedColumns = cPropUnion.Value.ToString().Trim().Split(';');

                    SlnModelActionColumnInfo info = null;
                    for (int iCnt = 0; iCnt < this.dgvUnionColumns.Rows.Count; iCnt++)
                    {
                        if (iCnt < mappedColumns.Length)
                        {
                            // Example: the pair "CustID|<NULL>" with left source "SalesA" whose
                            // column CustID has alias Customer gives a left cell of
                            // "SalesA.Customer"; no right column is named "<NULL>", so the right
                            // cell becomes "<NULL>". An entry without "|" makes mappedColumn[1]
                            // throw, which the catch reports.
                            string[] mappedColumn = mappedColumns[iCnt].Split('|');
                            SlnModelActionColumnInfo columnLeftInfo = sourceColumnsListLeft.Find(column => column.ColumnName.Trim().CompareTo(mappedColumn[0].Trim()) == 0);
                            if (columnLeftInfo != null)
                                this.dgvUnionColumns.Rows[iCnt].Cells["colActionLeft"].Value = cPropSourceLeft.Value.ToString().Trim() + "."
                                                                                                    + columnLeftInfo.AliasName.Trim();
                            else
                                this.dgvUnionColumns.Rows[iCnt].Cells["colActionLeft"].Value = "<NULL>";
                            SlnModelActionColumnInfo columnRightInfo = sourceColumnsListRight.Find(column => column.ColumnName.Trim().CompareTo(mappedColumn[1].Trim()) == 0);
                            if (columnRightInfo != null)
                                this.dgvUnionColumns.Rows[iCnt].Cells["colActionRight"].Value = cPropSourceRight.Value.ToString().Trim() + "."
                                                                                                + columnRightInfo.AliasName.Trim();
                            else
                                this.dgvUnionColumns.Rows[iCnt].Cells["colActionRight"].Value = "<NULL>";
                            // A row with neither side loses its display name. In Update mode the
                            // display name is the stored AliasName of this action's column whose
                            // ColumnName matches the saved ColumnName entry at the same position,
                            // and sourceColumnsList is reloaded from the database for each such
                            // row. Otherwise the saved column name itself is shown.
                            if (this.dgvUnionColumns.Rows[iCnt].Cells["colActionLeft"].Value.Equals("<NULL>") && this.dgvUnionColumns.Rows[iCnt].Cells["colActionRight"].Value.Equals("<NULL>"))
                            {
                                this.dgvUnionColumns.Rows[iCnt].Cells["colDisplayName"].Value = null;
                            }
                            else if (this.Mode == EditModes.Update)
                            {
                                sourceColumnsList = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(this.ModelActionID);
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    info = sourceColumnsList.Find(column => column.ColumnName.Trim().CompareTo(columnNames[iCnt].Trim()) == 0);
                                    if (info != null)
                                    {
                                        this.dgvUnionColumns.Rows[iCnt].Cells["colDisplayName"].Value = info.AliasName.Trim();
                                    }
                                }
                            }
                            else
                                this.dgvUnionColumns.Rows[iCnt].Cells["colDisplayName"].Value = columnNames[iCnt];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LoadProperties
        /// This method is used to load properties to grid on select of an action
        /// and also fills the grid in edit mode
        /// </summary>
        private void LoadProperties()
        {
            // Loads the property grid for the selected meta action and, when editing, the whole
            // union setup. Add mode asks BLModelActions for a fresh action name and the default
            // properties. Update mode loads the stored action, converts each stored source ID into
            // its display name, resolves the parent IDs, loads their columns, builds the left
            // rows, pairs them with the right side and finally overlays the saved mapping with
            // LoadUnionGrid. Nothing happens unless the selected ActionID is positive.
            try
            {
                int selectedActionID = Convert.ToInt32(cbActions.SelectedValue);

                if (selectedActionID > 0)
                {
                    int? count;
                    count = null;

                    BLModels blModels = new BLModels(GlobalVariables.InsightConnString);
                    // dsModelActions is loaded first because AddModelActionsList builds the source
                    // lists from it for both modes.
                    dsModelActions = blModels.GetModelActions(this.ModelID, out count);
                    this.pnlPropertyGrid.Controls.Add(this.objPropertyGrid);
                    if (this.Mode == EditModes.Add)
                    {
                        ActionName = objBLModelActions.GetNewModelActionName(modelID, selectedActionID, string.Empty);
                        DataSet dsPropertyAdd = this.objBLModelActions.GetModelActionProperties(selectedActionID, null, null);

                        this.objPropertyGrid.SetProperties(dsPropertyAdd, false);

                        CustomProperty sourceLeft = this.objPropertyGrid.GetCustomProperty("SourceLeft");
                        if (sourceLeft != null)
                        {
                            this.AddModelActionsList(dsModelActions, sourceLeft);
                        }

                        CustomProperty sourceRight = this.objPropertyGrid.GetCustomProperty("SourceRight");
                        if (sourceRight != null)
                        {
                            this.AddModelActionsList(dsModelActions, sourceRight);
                        }

                        // Setting ActionName above marked the control dirty, so it is reset and
                        // Cancel on an untouched new action closes without asking.
                        this.isDirty = false;
                    }
                    if (this.Mode == EditModes.Update)
                    {
                        SlnModelAction modelActionObject = this.objBLModelActions.GetSelectedModelAction(Convert.ToInt32(ModelActionID.ToString()));
                        if (modelActionObject != null)
                        {
                            ActionName = modelActionObject.ModelActionName.Trim();
                            ActionDescription = modelActionObject.ModelActionDescription.Trim();
                            DataSet dsModelActionProperty = this.objBLModelActions.GetModelActionProperties(selectedActionID, ModelActionID, null);
                            this.objPropertyGrid.SetProperties(dsModelActionProperty, false);

                            CustomProperty sourceLeft = this.objPropertyGrid.GetCustomProperty("SourceLeft");
                            if (sourceLeft != null)
                            {
                                this.AddModelActionsList(dsModelActions, sourceLeft);
                            }
                            // After AddModelActionsList, Value holds the display name, so it is
                            // mapped back to an ID here; a negative result skips loading that
                            // side's columns.
                            leftParentModelActionId = this.GetParentModelActionID(sourceLeft.Value.ToString().Trim(),
                                sourceLeft);
                            if (leftParentModelActionId >= 0)
                            {

                                this.sourceColumnsListLeft = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(leftParentModelActionId);

                                this.GetActionType(leftParentModelActionId);
                                DataSet property = this.objBLModelActions.GetModelActionProperties(null, leftParentModelActionId, null);
                                // The left side is loaded first with false, inserting one row per
                                // left column; the right side then runs with true, which clears
                                // those rows and rebuilds them paired with the right columns.
                                if (property != null && property.Tables.Count > 0)
                                    this.LoadLeftSourceFields(false);
                            }

                            CustomProperty sourceRight = this.objPropertyGrid.GetCustomProperty("SourceRight");
                            if (sourceRight != null)
                            {
                                this.AddModelActionsList(dsModelActions, sourceRight);
                            }
                            rightParentModelActionId = this.GetParentModelActionID(sourceRight.Value.ToString().Trim(),
                                    sourceRight);
                            if (rightParentModelActionId >= 0)
                            {
                                this.sourceColumnsListRight = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(rightParentModelActionId);
                                this.GetActionType(rightParentModelActionId);
                                DataSet property = this.objBLModelActions.GetModelActionProperties(null, rightParentModelActionId, null);
                                if (property != null && property.Tables.Count > 0)
                                    this.LoadRightSourceFields(true);
                            }

                            // Runs last because it needs the rows built by LoadRightSourceFields
                            // and overwrites their cells with the saved pairs and display names.
                            this.LoadUnionGrid();

                            // The Name property is hidden in Update mode; SetNameProperty copies
                            // ActionName into it at save time.
                            CustomProperty compProp = this.objPropertyGrid.GetCustomProperty("Name");
                            if (compProp != null)
                            {
                                compProp.Visible = false;
                            }
                        }
                        // Loading sets ActionName, ActionDescription and grid cells, each of which
                        // raises isDirty, so it is reset once loading ends.
                        isDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LoadLeftSourceFields
        /// This method is used to load left source fields based on the selected value
        /// in the grid
        /// </summary>
        /// <param name="rightSourceSelected"></param>
        private void LoadLeftSourceFields(bool rightSourceSelected)
        {
            // Rebuilds the left combo choices from sourceColumnsListLeft and fills the grid's left
            // side; it does nothing when that list is null or empty. With rightSourceSelected
            // false it inserts one row per left column at the top with only the left cell set and
            // leaves the grid hidden. With true it clears the grid, pairs both sides row by row
            // and shows the grid.
            CustomProperty cPropSourceLeft;
            CustomProperty cPropSourceRight;
            try
            {
                dgvUnionColumns.AutoGenerateColumns = false;

                if (sourceColumnsListLeft != null && sourceColumnsListLeft.Count > 0)
                {
                    cPropSourceLeft = this.objPropertyGrid.GetCustomProperty("SourceLeft");
                    cPropSourceRight = this.objPropertyGrid.GetCustomProperty("SourceRight");
                    this.colLeftList.Clear();
                    this.colLeftSourceList.Clear();
                    foreach (SlnModelActionColumnInfo info in sourceColumnsListLeft)
                    {
                        this.colLeftList.Add(info.AliasName.Trim());
                        this.colLeftSourceList.Add(cPropSourceLeft.Value.ToString().Trim() + "."
                            + info.AliasName.Trim());
                    }
                    // The "<NULL>" choice is inserted after the loop at index 0, so the real
                    // columns start at index 1 in both lists.
                    this.colLeftList.Insert(0, "<NULL>");
                    this.colLeftSourceList.Insert(0, "<NULL>");

                    DataGridViewComboBoxColumn colActionLeft = dgvUnionColumns.Columns["colActionLeft"] as DataGridViewComboBoxColumn;
                    // Binding the combo column to colLeftSourceList limits left cells to "<NULL>"
                    // or "SourceLeft.Alias" strings; the header shows the left source's display
                    // name.
                    colActionLeft.DataSource = this.colLeftSourceList;
                    colActionLeft.HeaderText = this.objPropertyGrid.GetCustomProperty("SourceLeft").Value.ToString();

                    if (!rightSourceSelected)
                    {
                        for (int cnt = 0; cnt < sourceColumnsListLeft.Count; cnt++)
                        {
                            DataGridViewRow row = new DataGridViewRow();
                            dgvUnionColumns.Rows.Insert(cnt, row);

                            DataGridViewComboBoxCell cell = (this.dgvUnionColumns.Rows[cnt].Cells["colActionLeft"]) as DataGridViewComboBoxCell;
                            cell.Value = cPropSourceLeft.Value.ToString().Trim() + "."
                                                                         + sourceColumnsListLeft[cnt].AliasName.Trim();
                        }
                    }
                    else
                    {
                        if (sourceColumnsListLeft != null && sourceColumnsListRight != null)
                        {
                            // The longer side sets the row count, and the left side leads when the
                            // counts are equal. Example: left columns ID, Name, City and right
                            // columns ID, Name give 3 rows led by the left; City finds no right
                            // column with that ColumnName and gets "<NULL>" on the right. With 2
                            // left and 4 right columns the right leads and unmatched rows get
                            // "<NULL>" on the left.
                            int maxColumns = sourceColumnsListLeft.Count >= sourceColumnsListRight.Count ? sourceColumnsListLeft.Count 
                                : sourceColumnsListRight.Count;
                            dgvUnionColumns.Rows.Clear();
                                    
                            for (int iCnt = 0; iCnt < maxColumns; iCnt++)
                            {

                                DataGridViewRow row = new DataGridViewRow();
                                dgvUnionColumns.Rows.Add(row);

                                DataGridViewComboBoxCell leftCell = (this.dgvUnionColumns.Rows[iCnt].Cells["colActionLeft"]) as DataGridViewComboBoxCell;
                                DataGridViewComboBoxCell rightCell = (this.dgvUnionColumns.Rows[iCnt].Cells["colActionRight"]) as DataGridViewComboBoxCell;

                                // When the left entry's ColumnName is "<NULL>", the row is built
                                // from the right list at the same index instead.
                                if (maxColumns == sourceColumnsListLeft.Count && sourceColumnsListLeft[iCnt].ColumnName.Trim() != "<NULL>")
                                {
                                    leftCell.Value = cPropSourceLeft.Value.ToString().Trim() + "."
                                                                                                + sourceColumnsListLeft[iCnt].AliasName.Trim();
                                    SlnModelActionColumnInfo infoRight = sourceColumnsListRight.Find(column => column.ColumnName.Trim().CompareTo
                                       (sourceColumnsListLeft[iCnt].ColumnName.Trim()) == 0);
                                    if (infoRight != null)
                                    {
                                        rightCell.Value = cPropSourceRight.Value.ToString().Trim() + "."
                                                                                                         + infoRight.AliasName.Trim();
                                    }
                                    else
                                        rightCell.Value = "<NULL>";
                                }
                                else
                                {
                                    rightCell.Value = cPropSourceRight.Value.ToString().Trim() + "."
                                                                                                        + sourceColumnsListRight[iCnt].AliasName.Trim();
                                    SlnModelActionColumnInfo infoLeft = sourceColumnsListLeft.Find(column => column.ColumnName.Trim().CompareTo
                                        (sourceColumnsListRight[iCnt].ColumnName.Trim()) == 0);
                                    if (infoLeft != null)
                                    {
                                        leftCell.Value = cPropSourceLeft.Value.ToString().Trim() + "."
                                                                                                         + infoLeft.AliasName.Trim();
                                    }
                                    else
                                        leftCell.Value = "<NULL>";
                                }
                            }
                            // The grid, hidden in the designer, is shown only once both sides are
                            // known.
                            dgvUnionColumns.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LoadRightSourceFields
        /// This method is used to load right source fields based on the selected value
        /// in the grid
        /// </summary>
        /// <param name="leftSourceSelected"></param>
        private void LoadRightSourceFields(bool leftSourceSelected)
        {
            // Mirror of LoadLeftSourceFields for the right side: it rebuilds the right combo
            // choices and header, and with leftSourceSelected false inserts one row per right
            // column with only the right cell set. The paired branch is the same code as in
            // LoadLeftSourceFields, so whichever source is chosen last, the same two column lists
            // give the same rows.
            CustomProperty cPropSourceRight;
            CustomProperty cPropSourceLeft;
            try
            {
                dgvUnionColumns.AutoGenerateColumns = false;

                if (sourceColumnsListRight != null && sourceColumnsListRight.Count > 0)
                {
                    cPropSourceLeft = this.objPropertyGrid.GetCustomProperty("SourceLeft");
                    cPropSourceRight = this.objPropertyGrid.GetCustomProperty("SourceRight");
                    this.colRightList.Clear();
                    this.colRightSourceList.Clear();
                    foreach (SlnModelActionColumnInfo info in sourceColumnsListRight)
                    {
                        this.colRightList.Add(info.AliasName.Trim());
                        this.colRightSourceList.Add(cPropSourceRight.Value.ToString().Trim() + "."
                            + info.AliasName.Trim());
                    }
                    this.colRightList.Insert(0, "<NULL>");
                    this.colRightSourceList.Insert(0, "<NULL>");

                    DataGridViewComboBoxColumn colActionRight = dgvUnionColumns.Columns["colActionRight"] as DataGridViewComboBoxColumn;
                    colActionRight.DataSource = this.colRightSourceList;
                    colActionRight.HeaderText = this.objPropertyGrid.GetCustomProperty("SourceRight").Value.ToString();

                    if (!leftSourceSelected)
                    {
                        for (int cnt = 0; cnt < sourceColumnsListRight.Count; cnt++)
                        {
                            DataGridViewRow row = new DataGridViewRow();
                            // Inserting at cnt places these right-only rows at the top, ahead of
                            // any rows already in the grid.
                            dgvUnionColumns.Rows.Insert(cnt, row);
                            DataGridViewComboBoxCell cell = (this.dgvUnionColumns.Rows[cnt].Cells["colActionRight"]) as DataGridViewComboBoxCell;

                            cell.Value = cPropSourceRight.Value.ToString().Trim() + "."
                                                                      + sourceColumnsListRight[cnt].AliasName.Trim();
                        }
                    }
                    else
                    {
                        if (sourceColumnsListLeft != null && sourceColumnsListRight != null)
                        {
                            int maxColumns = sourceColumnsListLeft.Count >= sourceColumnsListRight.Count ? sourceColumnsListLeft.Count 
                                : sourceColumnsListRight.Count;
                            dgvUnionColumns.Rows.Clear();
                                   
                            for (int iCnt = 0; iCnt < maxColumns; iCnt++)
                            {
                                DataGridViewRow row = new DataGridViewRow();
                                dgvUnionColumns.Rows.Add(row);
                                DataGridViewComboBoxCell leftCell = (this.dgvUnionColumns.Rows[iCnt].Cells["colActionLeft"]) as DataGridViewComboBoxCell;
                                DataGridViewComboBoxCell rightCell = (this.dgvUnionColumns.Rows[iCnt].Cells["colActionRight"]) as DataGridViewComboBoxCell;

                                if (maxColumns == sourceColumnsListLeft.Count && sourceColumnsListLeft[iCnt].ColumnName.Trim() != "<NULL>")
                                {
                                    leftCell.Value = cPropSourceLeft.Value.ToString().Trim() + "."
                                                                      + sourceColumnsListLeft[iCnt].AliasName.Trim();
                                    SlnModelActionColumnInfo infoRight = sourceColumnsListRight.Find(column => column.ColumnName.Trim().CompareTo
                                        (sourceColumnsListLeft[iCnt].ColumnName.Trim()) == 0);
                                    if (infoRight != null)
                                    {
                                        rightCell.Value = cPropSourceRight.Value.ToString().Trim() + "."
                                                                      + infoRight.AliasName.Trim();
                                    }
                                    else
                                        rightCell.Value = "<NULL>";
                                }
                                else
                                {
                                    rightCell.Value = cPropSourceRight.Value.ToString().Trim() + "."
                                                         + sourceColumnsListRight[iCnt].AliasName.Trim();
                                    SlnModelActionColumnInfo infoLeft = sourceColumnsListLeft.Find(column => column.ColumnName.Trim().CompareTo
                                        (sourceColumnsListRight[iCnt].ColumnName.Trim()) == 0);
                                    if (infoLeft != null)
                                    {
                                        leftCell.Value = cPropSourceLeft.Value.ToString().Trim() + "."
                                                                                                         + infoLeft.AliasName.Trim();
                                    }
                                    else
                                        leftCell.Value = "<NULL>";
                                }
                            }
                            dgvUnionColumns.Visible = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// SetMatchingColumn
        /// This method is used to select the relative source and target column for the union
        /// </summary>
        /// <param name="maxColumnsOnLeft"></param>
        /// <param name="rowIndex"></param>
        /// <param name="columnName"></param>
        /// <param name="leftSourceName"></param>
        /// <param name="rightSourceName"></param>
        private void SetMatchingColumn(bool maxColumnsOnLeft, int rowIndex, string columnName, string leftSourceName, string rightSourceName)
        {
            // Fills one existing row so that both cells point at the same column. columnName is
            // compared with ColumnName; "<NULL>" or a negative rowIndex leaves the row untouched.
            // The leading side takes the column with that ColumnName directly; the other side is
            // searched through its plain alias list from index 1, past "<NULL>", and gets "<NULL>"
            // when nothing matches and its cell is still empty.
            try
            {
                if (!columnName.Equals("<NULL>") && rowIndex >= 0)
                {
                    if (maxColumnsOnLeft)
                    {
                        DataGridViewComboBoxCell leftCell = (this.dgvUnionColumns.Rows[rowIndex].Cells["colActionLeft"]) as DataGridViewComboBoxCell;
                        SlnModelActionColumnInfo leftInfo = sourceColumnsListLeft.Find(column => column.ColumnName.Trim().CompareTo(columnName.Trim()) == 0);
                        if (leftInfo != null)
                        {
                            leftCell.Value = leftSourceName.Trim() + "."
                                                  + leftInfo.AliasName.Trim();
                        }
                        DataGridViewComboBoxCell rightCell = (this.dgvUnionColumns.Rows[rowIndex].Cells["colActionRight"]) as DataGridViewComboBoxCell;
                        if (this.colRightList != null && this.colRightList.Count > 0)
                        {
                            for (int iCnt = 1; iCnt < this.colRightList.Count; iCnt++)
                            {
                                SlnModelActionColumnInfo rightInfo = sourceColumnsListRight.Find(column => column.AliasName.Trim().CompareTo
                                    (this.colRightList[iCnt].Trim()) == 0);
                                if (rightInfo != null && rightInfo.ColumnName.Trim().Equals(columnName))
                                {
                                    rightCell.Value = rightSourceName.Trim() + "."
                                                      + rightInfo.AliasName.Trim();
                                    break;
                                }
                            }
                            if (rightCell.Value == null)
                                rightCell.Value = "<NULL>";
                        }
                    }
                    else
                    {
                        DataGridViewComboBoxCell rightCell = (this.dgvUnionColumns.Rows[rowIndex].Cells["colActionRight"]) as DataGridViewComboBoxCell;
                        SlnModelActionColumnInfo rightInfo = sourceColumnsListRight.Find(column => column.ColumnName.Trim().CompareTo(columnName.Trim()) == 0);
                        if (rightInfo != null)
                        {
                            rightCell.Value = rightSourceName.Trim() + "."
                                              + rightInfo.AliasName.Trim();
                        }

                        DataGridViewComboBoxCell leftCell = (this.dgvUnionColumns.Rows[rowIndex].Cells["colActionLeft"]) as DataGridViewComboBoxCell;

                        if (this.colLeftList != null && this.colLeftList.Count > 0)
                        {
                            for (int iCnt = 1; iCnt < this.colLeftList.Count; iCnt++)
                            {
                                SlnModelActionColumnInfo leftInfo = sourceColumnsListLeft.Find(column => column.AliasName.Trim().CompareTo
                                    (this.colLeftList[iCnt].Trim()) == 0);
                                if (leftInfo != null && leftInfo.ColumnName.Equals(columnName))
                                {
                                    leftCell.Value = leftSourceName.Trim() + "."
                                                      + leftInfo.AliasName.Trim();
                                    break;
                                }
                            }
                            if (leftCell.Value == null)
                                leftCell.Value = "<NULL>";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// LoadUnionMapping
        /// This method is used to load all relative source and target column mappings
        /// based on max columns
        /// </summary>
        /// <param name="maxColumnsOnLeft"></param>
        /// <param name="columnCount"></param>
        private void LoadUnionMapping(bool maxColumnsOnLeft, int columnCount)
        {
            // Appends columnCount rows and pairs each through SetMatchingColumn, taking the name
            // for row iCnt - 1 from the leading side's plain alias list at iCnt, past the "<NULL>"
            // entry at index 0. Example: columnCount 3 with the left leading adds rows 0 to 2 for
            // colLeftList[1] to colLeftList[3], so columnCount must not exceed that list's count
            // minus one.
            try
            {
                CustomProperty leftSource = this.objPropertyGrid.GetCustomProperty("SourceLeft");
                CustomProperty rightSource = this.objPropertyGrid.GetCustomProperty("SourceRight");
                for (int iCnt = 1; iCnt < columnCount + 1; iCnt++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    dgvUnionColumns.Rows.Add(row);
                    if (maxColumnsOnLeft)
                    {
                        this.SetMatchingColumn(maxColumnsOnLeft, iCnt - 1, this.colLeftList[iCnt],
                            leftSource.Value.ToString().Trim(), rightSource.Value.ToString().Trim());
                    }
                    else
                    {
                        this.SetMatchingColumn(maxColumnsOnLeft, iCnt - 1, this.colRightList[iCnt],
                            leftSource.Value.ToString().Trim(), rightSource.Value.ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// SetNameProperty
        /// This method is used to set the name property to Union Action name
        /// </summary>
        private void SetNameProperty()
        {
            // Copies the trimmed action name into the property grid's Name property, when the grid
            // has one, so the metadata built by btnSave_Click carries the current name even where
            // Name is hidden.
            try
            {
                CustomProperty cPropName = objPropertyGrid.GetCustomProperty("Name");
                if (cPropName != null)
                {
                    cPropName.Value = this.ActionName.Trim();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// With the two handlers below this routes focus: leaving the property grid goes to the
        /// column grid, leaving the description goes to the property grid, and leaving Cancel
        /// returns to the name box.
        /// </summary>
        private void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            this.dgvUnionColumns.Focus();
        }

        private void txtActionDescription_Leave(object sender, EventArgs e)
        {
            this.objPropertyGrid.Focus();
        }

        private void btnCancel_Leave(object sender, EventArgs e)
        {
            this.txtActionName.Focus();
        }



        // PropertyChanged event handler for Property Grid
        private void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Reacts to a new SourceLeft or SourceRight choice; other properties have no effect
            // here. Picking the same action as the other side is refused: a message appears, the
            // old value is put back and nothing else changes. Otherwise the new name is resolved
            // to the parent ID, its columns are fetched and the grid is rebuilt, paired with the
            // other side when that one is already chosen.
            try
            {
                if (e.ChangedItem.Value == e.OldValue)
                    return;

                string propertyName = ((CustomPropertyDescriptor)(object)e.ChangedItem.PropertyDescriptor).Name;
                CustomProperty property = objPropertyGrid.GetCustomProperty("SourceLeft");
                CustomProperty property1 = objPropertyGrid.GetCustomProperty("SourceRight");

                // change left source
                if (propertyName.Trim().Equals("SourceLeft"))
                {
                    // isDirty is raised before the duplicate check, so even a refused choice
                    // counts as a change for Cancel.
                    isDirty = true;
                    bool rightSourceSelected = false;
                    if (property1 != null && property1.Value != null && property1.Value.ToString().Trim() != string.Empty)
                    {
                        if (e.ChangedItem.Value.ToString().Trim() == property1.Value.ToString().Trim())
                        {
                            MessageBox.Show(Properties.Resources.SourceLeftAndRightSame,
                                Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            // Puts back the previous choice so the two sources stay different.
                            property.Value = e.OldValue;
                            return;
                        }
                        rightSourceSelected = true;
                    }

                    leftParentModelActionId = this.GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(),
                        property);
                    if (leftParentModelActionId >= 0)
                    {
                        this.sourceColumnsListLeft = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(leftParentModelActionId);

                        DataSet propertyDataSet = this.objBLModelActions.GetModelActionProperties(null, leftParentModelActionId, null);
                        if (propertyDataSet != null && propertyDataSet.Tables.Count > 0)
                        {
                            // The left branch also copies the parent's ColumnName property through
                            // GetParentProperties; the right branch below does not.
                            this.LoadLeftSourceFields(rightSourceSelected);
                            this.GetParentProperties(propertyDataSet);
                        }
                    }
                }

                // change right source
                if (propertyName.Trim().Equals("SourceRight"))
                {
                    isDirty = true;
                    bool leftSourceSelected = false;
                    if (property != null && property.Value != null && property.Value.ToString().Trim() != string.Empty)
                    {
                        if (e.ChangedItem.Value.ToString().Trim() == property.Value.ToString().Trim())
                        {
                            MessageBox.Show(Properties.Resources.SourceLeftAndRightSame,
                                Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            property1.Value = e.OldValue;
                            return;
                        }
                        leftSourceSelected = true;
                    }
                    rightParentModelActionId = this.GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(),
                        property1);
                    if (rightParentModelActionId >= 0)
                    {
                        this.sourceColumnsListRight = this.objBLModelActionColumnInfo.GetModelActionColumnInfo(rightParentModelActionId);

                        this.GetActionType(rightParentModelActionId);

                        DataSet propertyDataSet = this.objBLModelActions.GetModelActionProperties(null, rightParentModelActionId, null);
                        if (propertyDataSet != null && propertyDataSet.Tables.Count > 0)
                        {
                            this.LoadRightSourceFields(leftSourceSelected);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        // SelectedIndexChanged event handler for Actions Combo Box
        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every selection change and only reassigns ValueMember, keeping
                // SelectedValue mapped to ActionID.
                cbActions.ValueMember = "ActionID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the first column of the right list (leftSource false) or the left list (true)
        /// whose AliasName equals strColumn exactly, without trimming; entries aliased
        /// "&lt;NULL&gt;" are skipped. It returns null when nothing matches, the list is empty or
        /// an error was shown.
        /// </summary>
        private SlnModelActionColumnInfo GetColumn(string strColumn, bool leftSource)
        {
            try
            {
                if (!leftSource)
                {
                    if (sourceColumnsListRight != null && sourceColumnsListRight.Count > 0)
                    {
                        foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsListRight)
                        {
                            if (columnInfo.AliasName != "<NULL>" && columnInfo.AliasName == strColumn)
                                return columnInfo;
                        }
                    }
                }
                else if (leftSource == true)
                {
                    if (sourceColumnsListLeft != null && sourceColumnsListLeft.Count > 0)
                    {

                        foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsListLeft)
                        {
                            if (columnInfo.AliasName != "<NULL>" && columnInfo.AliasName == strColumn)
                                return columnInfo;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Rebuilds sourceColumnsList from the grid as this action's output columns, one per row
        /// that has a usable side. The left cell "Source.Alias" is split on '.' and its alias
        /// looked up in the left list; only when that finds nothing is the right cell tried. The
        /// copy keeps the source column's schema, table, name, type, length, precision and
        /// nullability but takes cell 2, the display name, as its AliasName. When the right list is
        /// null or empty nothing is rebuilt and sourceColumnsList keeps its contents.
        /// </summary>
        private void SetColumnInfo()
        {
            try
            {
                if (sourceColumnsListRight != null && sourceColumnsListRight.Count > 0)
                {
                    sourceColumnsList.Clear();
                    foreach (DataGridViewRow dRow in dgvUnionColumns.Rows)
                    {
                        string[] leftColumn;
                        SlnModelActionColumnInfo columnInfo = null;

                        if (dRow.Cells[0].Value.ToString().Trim() != "<NULL>")
                        {
                            leftColumn = dRow.Cells[0].Value.ToString().Trim().Split('.');
                            columnInfo = sourceColumnsListLeft.Find(info => info.AliasName.Trim().CompareTo(leftColumn[1].Trim()) == 0);
                        }
                        // When both sides are filled, the column metadata comes from the left
                        // source. Example: left "SalesA.Customer" with display name "CustomerKey"
                        // copies the left CustID column under alias CustomerKey.
                        if (columnInfo == null && dRow.Cells[1].Value.ToString().Trim() != "<NULL>")
                        {
                            string[] rightColumn = dRow.Cells[1].Value.ToString().Trim().Split('.');
                            // A right cell without a '.' is taken whole as the alias.
                            columnInfo = sourceColumnsListRight.Find(info => info.AliasName.Trim().CompareTo(rightColumn[rightColumn.Length > 1 ? 1 : 0].Trim()) == 0);
                        }
                        if (columnInfo != null)
                        {
                            sourceColumnsList.Add(new SlnModelActionColumnInfo(columnInfo.ModelActionID,
                                            columnInfo.TableSchema, columnInfo.TableName, columnInfo.ColumnName,
                                            columnInfo.DataType, columnInfo.ColumnDefault, columnInfo.IsNullable,
                                            columnInfo.CharacterMaximumLength,
                                            columnInfo.NumericPrecision, columnInfo.NumericPrecisionRadix,
                                            columnInfo.NumericScale, dRow.Cells[2].Value.ToString().Trim()));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Persists sourceColumnsList under ModelActionID. In Update mode the stored columns are
        /// deleted first so the saved set replaces the old one; in Add mode ModelActionID already
        /// holds the ID from ModelAction_Add, so this must run after the action is created. An
        /// empty list saves nothing and, in Update mode, deletes nothing.
        /// </summary>
        private void SaveColumnNames()
        {
            try
            {
                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                {
                    BLModelActionColumnInfo blModelActionColumninfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);
                    /* If the edit mode is Update, the column information is deleted first 
                                          * else, remains the same    
                                          */
                    if (this.mode == EditModes.Update)
                    {
                        blModelActionColumninfo.DeleteModelActionColumnInfo(ModelActionID);
                    }
                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                    {
                        blModelActionColumninfo.AddModelActionColumnInfo(ModelActionID, columnInfo.TableSchema.Trim(), columnInfo.TableName.Trim(),
                                                                   columnInfo.ColumnName.Trim(), columnInfo.DataType.Trim(), columnInfo.ColumnDefault.Trim(),
                                                                   columnInfo.IsNullable.Trim(),
                                                                   columnInfo.CharacterMaximumLength,
                                                                   columnInfo.NumericPrecision,
                                                                   columnInfo.NumericPrecisionRadix,
                                                                   columnInfo.NumericScale, columnInfo.AliasName.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        // Save Button Click event handler
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Save runs in a fixed order: the Name property is refreshed, CheckNull validates,
                // SetColumnInfo rebuilds the output columns the metadata needs, the metadata
                // string is built, the action is added or updated, its columns are saved and the
                // parent form is closed. An exception reaching this handler is shown and leaves
                // the form open.
                SetNameProperty();
                if (CheckNull())
                {
                    #region "Parse Property Grid"
                    StringBuilder metaData = new StringBuilder();
                    List<CustomProperty> objProperties = this.objPropertyGrid.GetAllProperties();
                    if (objProperties != null && objProperties.Count > 0)
                    {
                        #region "Add Column Names"
                        SetColumnInfo();
                        #endregion

                        #region "Add Log Info"

                        // The first grid row supplies SortLeft and SortRight below; with no rows
                        // this throws and the save stops with a message.
                        DataGridViewRow gridViewRow = dgvUnionColumns.Rows[0];

                        BLModels blModels = new BLModels(GlobalVariables.InsightConnString);
                        SlnModel model = blModels.GetSelectedModel(modelID);
                        // The log table name is ModelName, ActionName and "_Log" joined by
                        // underscores, with "]" doubled so it can sit inside square brackets.
                        // Example: model "Sales" and action "Union 1" give "[Sales_Union 1_Log]".
                        string tableName = model.ModelName.Trim() + "_" + this.ActionName.Trim() + "_Log";
                        string escapedTableName = tableName.Trim().Replace("]", "]]");
                        int propertyCount = 0;
                        // Each property becomes "PropertyID=value" and entries are joined by
                        // "[;;]" with none after the last. SourceLeft and SourceRight write the
                        // parent IDs instead of the display names their values hold; the named
                        // cases below build their values from the grid and sourceColumnsList, and
                        // any other property writes its value's text.
                        foreach (CustomProperty property in objProperties)
                        {
                            metaData.Append(property.PropertyID.ToString().Trim());
                            metaData.Append("=");

                            if (property.Name == "SourceLeft")
                                metaData.Append(leftParentModelActionId);
                            else if (property.Name == "SourceRight")
                                metaData.Append(rightParentModelActionId);
                            else if (property.Name == "UnionColumn")
                            {
                                // Writes one "leftColumn|rightColumn" pair per row, joined by ";",
                                // using the ColumnName found from the alias after the '.' or
                                // "<NULL>" for an empty side, e.g.
                                // "CustID|CustomerID;Name|<NULL>". LoadUnionGrid parses this
                                // format when the action is reopened.
                                int count = 0;
                                foreach (DataGridViewRow dataRow in dgvUnionColumns.Rows)
                                {
                                    if (dataRow.Cells["colActionLeft"].Value.ToString().Trim().Equals("<NULL>"))
                                        metaData.Append("<NULL>");
                                    else
                                    {
                                        string[] leftColumnName;
                                        leftColumnName = dataRow.Cells["colActionLeft"].Value.ToString().Trim().Split('.');
                                        SlnModelActionColumnInfo columnInfo = sourceColumnsListLeft.Find
                                            (info => info.AliasName.Trim().CompareTo(leftColumnName[1].Trim()) == 0);
                                        metaData.Append(columnInfo.ColumnName.Trim());
                                    }

                                    metaData.Append("|");

                                    if (dataRow.Cells["colActionRight"].Value.ToString().Trim().Equals("<NULL>"))
                                        metaData.Append("<NULL>");
                                    else
                                    {
                                        string[] rightColumnName;
                                        rightColumnName = dataRow.Cells["colActionRight"].Value.ToString().Trim().Split('.');
                                        SlnModelActionColumnInfo columnInfo = sourceColumnsListRight.Find
                                            (info => info.AliasName.Trim().CompareTo(rightColumnName[1].Trim()) == 0);
                                        metaData.Append(columnInfo.ColumnName.Trim());
                                    }

                                    if (count < dgvUnionColumns.Rows.Count - 1)
                                        metaData.Append(";");

                                    count++;
                                }
                            }
                            else if (property.Name == "ColumnName")
                            {
                                // Lists the ColumnName of each output column joined by ";" in row
                                // order; the display names are stored separately as AliasName by
                                // SaveColumnNames and matched back by LoadUnionGrid.
                                int count = 0;
                                foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                                {
                                    metaData.Append(columnInfo.ColumnName.Trim());
                                    if (count < sourceColumnsList.Count - 1)
                                        metaData.Append(";");
                                    count++;
                                }
                            }
                            else if (property.Name == "SortLeft")
                            {
                                // The sort columns come from the first grid row: the ColumnName
                                // behind its left and right cells, or "<NULL>".
                                if (gridViewRow.Cells[0].Value.ToString().Trim().Equals("<NULL>"))
                                    metaData.Append("<NULL>");
                                else
                                {
                                    string[] leftColumnName;
                                    leftColumnName = gridViewRow.Cells[0].Value.ToString().Trim().Split('.');
                                    SlnModelActionColumnInfo columnInfo = sourceColumnsListLeft.Find
                                        (info => info.AliasName.Trim().CompareTo(leftColumnName[1].Trim()) == 0);
                                    metaData.Append(columnInfo.ColumnName.Trim());
                                }
                            }
                            else if (property.Name == "SortRight")
                            {
                                if (gridViewRow.Cells[1].Value.ToString().Trim().Equals("<NULL>"))
                                    metaData.Append("<NULL>");
                                else
                                {
                                    string[] rightColumnName;
                                    rightColumnName = gridViewRow.Cells[1].Value.ToString().Trim().Split('.');
                                    SlnModelActionColumnInfo columnInfo = sourceColumnsListRight.Find
                                        (info => info.AliasName.Trim().CompareTo(rightColumnName[1].Trim()) == 0);
                                    metaData.Append(columnInfo.ColumnName.Trim());
                                }
                            }
                            else if (property.Name == "LogTableScript")
                            {
                                // Builds a T-SQL script that drops the log table when sys.objects
                                // lists it as a user table and then creates it with one column per
                                // output column. Names are bracket-quoted with "]" doubled, and
                                // inside the N'' literal single quotes are doubled as well.
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    string dropTableScript = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + escapedTableName.Replace("'", "''")
                                        + "]') AND type in (N'U')) DROP TABLE [" + escapedTableName + "]" +  "\n";
                                    StringBuilder tableScript = new StringBuilder( dropTableScript + "CREATE TABLE ");
                                    tableScript.Append("[" + escapedTableName + "] (");
                                    int count = 0;
                                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                                    {
                                        // A positive CharacterMaximumLength adds "(n)", numeric
                                        // and decimal add "(precision, scale)", and char types
                                        // with length -1 add "(max)". Example: CustID int and Name
                                        // nvarchar of length 50 give "([CustID] int, [Name]
                                        // nvarchar(50) )".
                                        tableScript.Append("[" + columnInfo.ColumnName.Trim().Replace("]", "]]") + "] " + columnInfo.DataType.Trim());
                                        if (columnInfo.CharacterMaximumLength != null && (int)columnInfo.CharacterMaximumLength > 0
                                            && columnInfo.CharacterMaximumLength != null)
                                            tableScript.Append("(" + columnInfo.CharacterMaximumLength.Value + ") ");
                                        if (columnInfo.DataType == "numeric" || columnInfo.DataType == "decimal")
                                            tableScript.Append("(" + columnInfo.NumericPrecision.Value + ", " + columnInfo.NumericScale.Value
                                                + ") ");
                                        else if (columnInfo.DataType == "varchar" || columnInfo.DataType == "nvarchar" || columnInfo.DataType == "char" || columnInfo.DataType == "nchar")
                                        {
                                            if (columnInfo.CharacterMaximumLength != null && (int)columnInfo.CharacterMaximumLength == -1)
                                            {
                                                tableScript.Append("(");
                                                tableScript.Append("max");
                                                tableScript.Append(") ");
                                            }
                                        }

                                        if (count < sourceColumnsList.Count - 1)
                                            tableScript.Append(", ");
                                        count++;
                                    }
                                    tableScript.Append(")");
                                    metaData.Append(tableScript.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogColumnMap")
                            {
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    // Maps each output column to itself as "name|name" joined by
                                    // ";", e.g. "CustID|CustID;Name|Name".
                                    StringBuilder columnMap = new StringBuilder();
                                    int count = 0;
                                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                                    {
                                        columnMap.Append(columnInfo.ColumnName.Trim() + "|" + columnInfo.ColumnName.Trim());
                                        if (count < sourceColumnsList.Count - 1)
                                            columnMap.Append(";");
                                        count++;
                                    }
                                    metaData.Append(columnMap.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogTableName")
                            {
                                metaData.Append("[" + escapedTableName + "]");
                            }
                            else if (property.Name == "LogConnectionString")
                            {
                                // Uses the ResultSetDbConnectionString entry from the application
                                // configuration with a provider and an Auto Translate setting
                                // appended.
                                metaData.Append(ConfigurationManager.ConnectionStrings["ResultSetDbConnectionString"
                                    .Trim()].ConnectionString.Trim() + ";Provider=SQLNCLI.1;Auto Translate=False");
                            }
                            else
                                metaData.Append(property.Value.ToString());

                            if (propertyCount < objProperties.Count - 1)
                                metaData.Append("[;;]");
                            propertyCount = propertyCount + 1;
                        }
                        #endregion
                    }
                    #endregion

                    #region "Save the Action"
                    // In Add mode the returned ID becomes ModelActionID, which SaveColumnNames
                    // then uses; a blank description is saved as null and the meta action ID comes
                    // from cbActions.SelectedValue as Int16.
                    if (this.Mode == EditModes.Add)
                    {
                        ModelActionID = this.objBLModelActions.ModelAction_Add(this.ModelID, Convert.ToInt16(
                            cbActions.SelectedValue), this.ActionName.Trim(),
                            ((this.ActionDescription == null) || (this.ActionDescription.Trim().Equals(string.Empty))) ? null : this.ActionDescription.Trim(),
                            GlobalVariables.User, metaData.ToString(), leftParentModelActionId, rightParentModelActionId, null);
                    }
                    else
                    {
                        this.objBLModelActions.UpdateModelAction(this.ModelID, this.ModelActionID, this.ActionName.Trim(),
                            this.ActionDescription.Trim(), GlobalVariables.User, metaData.ToString(), leftParentModelActionId,
                            rightParentModelActionId);
                    }
                    #endregion

                    #region "Save Column Names"
                    SaveColumnNames();
                    #endregion
                    
                    isDirty = false;
                    this.ParentForm.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        // Cancel Button Click event handler
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // IsCancelled is set before the dirty check, so it stays true even when the user
                // keeps the form open by choosing Cancel in the confirmation.
                this.IsCancelled = true;
                if (isDirty)
                {
                    DialogResult dRes = MessageBox.Show(Properties.Resources.FormCloseConfirmation,
                        Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dRes == DialogResult.OK)
                    {
                        this.ParentForm.Close();
                    }
                    else if (dRes == DialogResult.Cancel)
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
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void txtActionName_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// An attached handler, even an empty one, stops DataGridView from showing its default
        /// error dialog, for example when a combo cell holds a value missing from its DataSource
        /// list.
        /// </summary>
        private void dgvUnionColumns_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// Fires for values set from code as well as by the user, which is why the loading code
        /// resets isDirty after filling the grid.
        /// </summary>
        private void dgvUnionColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            isDirty = true;
        }

        private void dgvUnionColumns_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // After a user edit, a non-null value is checked against the same column in every
            // other row by trimmed text. A match in the display name column (index 2) shows an
            // error and clears the cell; a match in a source column resets it to "<NULL>", which
            // may repeat freely. Only the first duplicate is reported. Example: row 0 shows
            // "Customer" and the user types "Customer" in row 2, so row 2's name is cleared.
            DataGridViewCell cellCurrent = this.dgvUnionColumns.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cellCurrent.Value != null)
            {
                foreach (DataGridViewRow row in this.dgvUnionColumns.Rows)
                {
                    if (row.Index != cellCurrent.RowIndex)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            if (cell.Value != null && cell.ColumnIndex == cellCurrent.ColumnIndex && cell.Value.ToString().Trim() == cellCurrent.Value.ToString().Trim()
                                && cellCurrent.Value.ToString().Trim() != "<NULL>")
                            {
                                if (cell.ColumnIndex == 2)
                                {
                                    MessageBox.Show(Properties.Resources.UniqueDisplayName,
                                        Properties.Resources.InsightMessageCaption,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                                    cellCurrent.Value = null;
                                }
                                else
                                {
                                    MessageBox.Show(Properties.Resources.DuplicateColumnSelection,
                                        Properties.Resources.InsightMessageCaption,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                                    cellCurrent.Value = "<NULL>";
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
