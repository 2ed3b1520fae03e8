/*
 * Edits one union step of a model inside a WinForms user control. The property grid on the right
 * picks up to GlobalVariables.MergeAllMaxCount source actions, and the grid on the left lines each
 * output row up with one column from every chosen source. The constructor sets the IDs and Mode,
 * whose setter builds the property grid, and then runs LoadProperties. In Update mode
 * LoadProperties restores the sources, binds each combo column through LoadSourceFields and
 * SetMatchingColumn, and replays the stored mapping through LoadUnionGrid. Choosing a source runs
 * objPropertyGrid_PropertyValueChanged, which validates it and records its columns in
 * uniColMapList, the map shared by most methods. btnSave_Click turns the properties and the grid
 * into a '[;;]'-separated metadata string, adds or updates the action, and then stores the extra
 * parents and the output columns.
 */
using System;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using Insight.PresentationLayer.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Insight.PresentationLayer.UserControls
{
    public partial class uCtrlUnionAll : UserControl
    {
        #region Members

        /// <summary>
        /// Business-layer helpers, each built on the shared connection string. LoadProperties,
        /// SaveColumnNames and btnSave_Click also create their own BLModels or
        /// BLModelActionColumnInfo instances instead of reusing these.
        /// </summary>
        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString); 
        BLActions objBLActions = new BLActions(GlobalVariables.InsightConnString);
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
        BLConnections objBLConnections = new BLConnections(GlobalVariables.InsightConnString);
        /// <summary>
        /// Reads and writes per-action column lists. It is used both for this step's own saved
        /// output columns and for the columns of each chosen source action.
        /// </summary>
        BLModelActionColumnInfo objBLModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

        /// <summary>
        /// Backing field for Mode. New or Update decides whether LoadProperties restores saved
        /// state and whether btnSave_Click adds a new action or updates the existing one.
        /// </summary>
        EditModes mode;

        /// <summary>
        /// In New mode this is replaced by the ID that ModelAction_Add returns. AddParentsToUnion
        /// and SaveColumnNames run after that call and use the new value.
        /// </summary>
        int modelActionID;
        int modelID;

        /// <summary>
        /// Filled only when the ButtonSave getter runs; nothing else in this class reads it.
        /// </summary>
        Button buttonSave;
        /// <summary>
        /// Created by the Mode setter, not by InitializeComponent, so it stays null until Mode has
        /// been assigned.
        /// </summary>
        PropertyGridControl objPropertyGrid;
        /// <summary>
        /// Every action of the model, loaded by LoadProperties. GetActionType searches its rows,
        /// and AddModelActionsList builds the source drop-downs from it.
        /// </summary>
        DataSet dsModelActions;

        /// <summary>
        /// This step's output columns. In Update mode it is loaded from the saved column info, and
        /// SetMatchingColumn reads the saved display names from each entry's AliasName. Before
        /// saving, SetColumnInfo rebuilds it from the grid.
        /// </summary>
        List<SlnModelActionColumnInfo> sourceColumnsList = new List<SlnModelActionColumnInfo>();

        /// <summary>
        /// Starts as String.Empty rather than null because the ActionName setter calls
        /// actionName.Equals on the current value.
        /// </summary>
        string actionName = String.Empty;
        string actionDescription;
        /// <summary>
        /// Gap counter used only by ValidateSourceSelected. It is reset to 2 each time Source2
        /// passes and then counts filled sources from Source3 on.
        /// </summary>
        int iPrevCorrect = 1;
        bool bIsSrcOneSelected = false;
        bool bIsSrcTwoSelected = false;
        /// <summary>
        /// Parent action IDs of Source1 and Source2. They are passed to ModelAction_Add or
        /// UpdateModelAction, and btnSave_Click sets them again from the grid before that call.
        /// </summary>
        int leftParentModelActionId = 0;
        int rightParentModelActionId = 0;
        /// <summary>
        /// Columns of the source loaded most recently, whichever SourceN that was. LoadSourceFields
        /// and SetMatchingColumn read it as the columns of the source they are working on.
        /// </summary>
        List<SlnModelActionColumnInfo> sourceColumnsListLeft = new List<SlnModelActionColumnInfo>();
        /// <summary>
        /// Grows with every earlier value of sourceColumnsListLeft. SetMatchingColumn uses it to
        /// turn a Source1 alias back into a column name.
        /// </summary>
        List<SlnModelActionColumnInfo> sourcePreviousColumnsList = new List<SlnModelActionColumnInfo>();
        int iActionsCount = 0;
        /// <summary>
        /// Scratch entry shared by LoadUnionGrid, SetMatchingColumn, LoadProperties and the
        /// property handlers. LoadSourceFields and GetColumnInfo declare locals of the same name
        /// that hide this field.
        /// </summary>
        UnionColumnInfo unionColInfo;
        /// <summary>
        /// Key "SourceN" maps to the columns of the action chosen for that source. An entry exists
        /// only while its combo column is bound and visible, and Count sets how many columns share
        /// the grid width.
        /// </summary>
        Dictionary<string, UnionColumnInfo> uniColMapList = new Dictionary<string, UnionColumnInfo>();

        /// <summary>
        /// Raised by the ActionName and ActionDescription setters, by grid cell changes and by
        /// source changes. btnCancel_Click asks for confirmation while it is true.
        /// </summary>
        public bool isDirty = false;
        /// <summary>
        /// Defaults to true, so closing the form any way other than a successful save counts as
        /// cancelled.
        /// </summary>
        bool isCancelled = true;

        #endregion

        #region Constructor

        public uCtrlUnionAll(EditModes mode, int modelActionID, int modelID)
        {
            // The designer controls must exist before the bindings and panel calls below.
            InitializeComponent();

            // Binds the text boxes to ActionName and ActionDescription so that user edits go
            // through their setters, which raise isDirty only on a real change.
            txtActionName.DataBindings.Add("Text", this, "ActionName");
            txtActionDescription.DataBindings.Add("Text", this, "ActionDescription");

            ModelActionID = modelActionID;
            ModelID = modelID;
            // Mode must be set before the next two lines, because its setter is what creates
            // objPropertyGrid.
            Mode = mode;
            objPropertyGrid.Dock = DockStyle.Fill;
            this.pnlPropertyGrid.Controls.Add(objPropertyGrid);

            // Loads the saved or default state. Loading raises isDirty through the property
            // setters and through CellValueChanged.
            SetSelectedAction();
            cbActions.Focus();

            // Clears the flag that loading raised, so only later edits by the user count as
            // changes.
            isDirty = false;
        }

        #endregion

        #region Properties

        public Button ButtonSave
        {
            // Returns the designer's Save button and caches it in buttonSave on each read.
            get { return this.buttonSave = this.btnSaveModel; }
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
                // Only a real change marks the control dirty; assigning the same text leaves
                // isDirty as it is.
                if (!actionName.Equals(value))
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
                // Uses != rather than Equals, so a null description on either side is compared
                // without a call on null.
                if (actionDescription != value)
                {
                    actionDescription = value;
                    isDirty = true;
                }
            }
        }

        public EditModes Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                // Each assignment builds a new grid and subscribes its change and Leave events.
                // Putting it into pnlPropertyGrid is done by the constructor and by
                // LoadProperties.
                objPropertyGrid = new PropertyGridControl("Action");
                objPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(objPropertyGrid_PropertyValueChanged);
                objPropertyGrid.Leave += new System.EventHandler(this.objPropertyGrid_Leave);
                objPropertyGrid.Name = "Action";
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
        /// Width passed to GlobalFunctions.SetGridColumnWidths. LoadProperties runs inside the
        /// constructor, before any caller can set ColumnWidth, so widths applied during loading use
        /// 0.
        /// </summary>
        private int iColumnWidth;
        public int ColumnWidth
        {
            get { return iColumnWidth; }
            set { iColumnWidth = value; }
        }

        public PropertyGridControl ActionPropertyGrid
        {
            get
            {
                return objPropertyGrid;
            }
        }

        #endregion

        #region Validation Procedures

        #endregion
        
        #region Functions

        /// <summary>
        /// Returns the Action Type (Source Table, SCD, etc)
        /// </summary>
        string GetActionType(int iModelActionID)
        {
            try
            {
                // Returns the ActionName column, not ModelActionName, of the first row whose
                // ModelActionID equals the argument. It returns null when the data set is empty or
                // no row matches, and also after showing an error.
                if (dsModelActions != null && dsModelActions.Tables.Count > 0)
                {
                    DataTable dtModelActions = dsModelActions.Tables[0];
                    if (dtModelActions != null && dtModelActions.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtModelActions.Rows)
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
        /// Gets the ParentModelActionID of the selected Metadata property.
        /// </summary>
        private int GetParentModelActionID(string strModelActionName,CustomProperty property)
        {
            try
            {
                int returnModelActionID = -1;

                // Reverses the lookup that AddModelActionsList sets up: column 0 of
                // ValueListWithIds holds the ID and column 1 holds the name. For example, the pair
                // {42, "Load Orders"} turns "Load Orders" into 42. The stored name is trimmed but
                // the argument is not, so callers pass a trimmed name.
                if (property != null && property.ValueListWithIds != null)
                {
                    for (int i=0;i<property.ValueList.Length ;i++ )
                    {
                        if (property.ValueListWithIds[i, 1].ToString().Trim().Equals(strModelActionName))
                        {
                            returnModelActionID = Convert.ToInt32(property.ValueListWithIds[i, 0].ToString());
                            return returnModelActionID;
                        }
                    }
                }
                // -1 means no entry matched or the property has no ID list. Callers test for >= 0
                // or > 0 before using the result.
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        #endregion

        #region UI Procedures

        /// <summary>
        /// Loads the properties of the action (Source Table, SCD)
        /// </summary>
        void SetSelectedAction()
        {
            try
            {

                // cbActions is disabled in the designer, so this text only labels the step for the
                // user; LoadProperties does the loading.
                cbActions.Text = "Union";
                LoadProperties();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds the list of model action names to the property's value collection.
        /// This collection will be dispalyed in the property grid as dropdown box.
        /// </summary>
        void AddModelActionsList(DataSet dsPropertyValues, CustomProperty customProperty)
        {
            try
            {
                // Nothing changes on the property when the data set is missing or has no rows, so
                // it keeps whatever value it already had.
                if (dsPropertyValues != null && dsPropertyValues.Tables.Count > 0)
                {
                    DataTable dtPropertyValues = dsPropertyValues.Tables[0];
                    if (dtPropertyValues != null && dtPropertyValues.Rows.Count > 0)
                    {
                        int len = dtPropertyValues.Rows.Count;
                        object[] array = new object[len];
                        object[,] arrayWithIds = new object[len, 2];
                        int index = 0;
                        String strProperty = null;
                        bool chk = false;

                        foreach (DataRow dr in dtPropertyValues.Rows)
                        {
                            //if current action then do not add it to the collection values.
                            if (Convert.ToInt32(dr["ModelActionID"]) == this.ModelActionID || dr["ActionName"].ToString().Trim().Equals("Model Destination"))
                            {
                                continue;
                            }

                            // Kept rows are packed from slot 0 by index, so rows that were skipped
                            // leave unused slots only at the end of both arrays.
                            array[index] = dr["ModelActionName"];
                            arrayWithIds[index, 0] = dr["ModelActionID"];
                            arrayWithIds[index, 1] = dr["ModelActionName"];
                            chk = false;
                            // chk becomes true only when this property is one of Source1 to
                            // SourceN, where N is GlobalVariables.MergeAllMaxCount.
                            for (int i = 1; i <= GlobalVariables.MergeAllMaxCount; i++)
                            {
                                string sourceTemp = "Source" + i.ToString();

                                if (customProperty.Name.Equals(sourceTemp))
                                {
                                    chk = true;
                                }
                            }
                            if (chk)
                            {
                                // A source property arrives holding the parent's ModelActionID.
                                // When that ID matches this row, the row's name is kept so that
                                // the property can show the name instead of the ID.
                                if (customProperty.Value.ToString() == arrayWithIds[index, 0].ToString())
                                {
                                    strProperty = dr["ModelActionName"].ToString();
                                }
                            }

                            index++;
                        }
                        // Source3 onward get one more slot than there are kept rows, and Source1
                        // and Source2 get exactly the kept rows. For example, 5 rows with the
                        // current action skipped give 4 rows and 4 pairs, with a value list of 5
                        // for Source3 and 4 for Source1. The extra slot stays null.
                        if (customProperty.Name != "Source1" && customProperty.Name != "Source2")
                        {
                            len = index + 1;
                        }
                        else
                        {
                            len = index;
                        }
                        object[] valuelist = new object[len];
                        object[,] valueListWithIds = new object[index, 2];


                        if (index <= dtPropertyValues.Rows.Count)
                        {
                            Array.Copy(array, valuelist, index);
                            // Array.Copy walks the 2-D array in row-major order, so copying
                            // index*2 elements takes exactly the first index rows. For example, 3
                            // kept rows copy 6 elements, the ID and the name of each row.
                            Array.Copy(arrayWithIds, valueListWithIds, index * 2);
                        }
                        // Replaces the stored ID with the matching name, or with null when no kept
                        // row matched.
                        customProperty.Value = strProperty;

                        customProperty.Type = typeof(PropertyGridControl.Values);
                        customProperty.ValueList = valuelist;
                        // The ID list travels with the property so that GetParentModelActionID can
                        // turn a chosen name back into a ModelActionID later.
                        customProperty.ValueListWithIds = valueListWithIds;
                        objPropertyGrid.PropertySort = PropertySort.NoSort;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validates if the controls are empty or not.
        /// </summary>
        /// <returns>True, if all the controls entered are proper;False, if there are any empty controls</returns>
        private bool CheckNull()
        {
            try
            {
                // The action name must contain something other than spaces.
                if (ActionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblActionName.Text + " " + Properties.Resources.BlankFieldErrorMessage);
                    return false;
                }

                List<CustomProperty> lstProperties = this.objPropertyGrid.GetAllProperties();
                string strPropertyTemp;

                foreach (CustomProperty property in lstProperties)
                {
                    // UnionAllColumn and every property whose name starts with "Source" and is
                    // longer than six characters are skipped here. Source choices are checked by
                    // ValidateSourceSelected, and the mapping is checked through the grid rows
                    // below.
                    if (property.Name == "UnionAllColumn")
                    {
                        continue;
                    }
                    else
                    {
                        strPropertyTemp = string.Empty;
                        if (property.Name.Length > 6)
                        {
                            strPropertyTemp = property.Name.Substring(0, 6);
                        }
                        if (strPropertyTemp == "Source")
                        {
                            continue;
                        }
                        else
                        {
                            // A null value passes this check. Only a visible property holding an
                            // empty or all-blank string stops the save, and the message names its
                            // display name.
                            if (property.Value != null && property.Visible && property.Value.ToString().Trim().Length == 0)
                            {
                                MessageBox.Show(property.DisplayName + " " + Properties.Resources.BlankFieldErrorMessage);
                                return false;
                            }
                        }
                    }
                }

                // Every output row needs a display name in column 0. CellEndEdit sets a duplicate
                // name to null, and this loop then blocks saving until the user renames it.
                foreach (DataGridViewRow row in dgvUnionColumns.Rows)
                {
                    if (row.Cells[0].Value == null || row.Cells[0].Value.ToString().Trim() == string.Empty)
                    {
                        MessageBox.Show(Properties.Resources.DisplayNameMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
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
        /// Validates if the column already exists.
        /// </summary>
        /// <returns>True, if the column already exists;False, if the column does not exists.</returns>
        private bool CheckExists(string columnName, List<SlnModelActionColumnInfo> lstInfo)
        {
            try
            {
                // The stored ColumnName is trimmed but columnName is not, and Equals is ordinal
                // and case-sensitive, so " Id" or "id" never match "Id". It returns false for a
                // null or empty list.
                if (lstInfo != null && lstInfo.Count > 0)
                {
                    foreach (SlnModelActionColumnInfo info in lstInfo)
                    {
                        if (info.ColumnName.Trim().Equals(columnName))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return false;
        }

        private void LoadUnionGrid()
        {
            try
            {
                // Runs only when the grid has rows; only LoadSourceFields sets RowCount, and only
                // for Source1.
                if (dgvUnionColumns.Rows.Count > 0)
                {
                    // Both stored strings exist only for this replay and for saving, so their
                    // properties are hidden from the user.
                    CustomProperty property = objPropertyGrid.GetCustomProperty("UnionAllColumn");
                    property.Visible = false;
                    CustomProperty columnNameProperty = objPropertyGrid.GetCustomProperty("ColumnName");
                    columnNameProperty.Visible = false;
                    string[] displayColumns = columnNameProperty.Value.ToString().Trim().Split(new Char[] { ';' });

                    // UnionAllColumn holds one entry per output row separated by ';', and each
                    // entry lists one column name per filled source separated by '|', in Source1,
                    // Source2 order, as btnSave_Click writes it. For example,
                    // "CustID|ClientID;Name|<NULL>" gives row 0 CustID and ClientID, and row 1
                    // Name with no column from the second source.
                    string[] mappedTableColumns = property.Value.ToString().Trim().Split(new Char[] { ';' });

                    for (int rows = 0; rows < dgvUnionColumns.Rows.Count; rows++)
                    {
                        // Rows beyond the stored entries keep the values SetMatchingColumn gave
                        // them.
                        if (rows >= mappedTableColumns.Length)
                        {
                            continue;
                        }

                        string[] mappedColumns = mappedTableColumns[rows].Split(new Char[] { '|' });

                        // Part k-1 of a row belongs to Source k. This holds because btnSave_Click
                        // writes a part only for filled sources, and ValidateSourceSelected
                        // requires Source3 onward to be filled without gaps.
                        for (int iSrcPropId = 1; iSrcPropId <= GlobalVariables.MergeAllMaxCount; iSrcPropId++)
                        {
                            string strSourceProp = "Source" + iSrcPropId.ToString();

                            string strSrcPropValue = string.Empty;

                            CustomProperty srcProperty = objPropertyGrid.GetCustomProperty(strSourceProp);

                            if (srcProperty != null && srcProperty.Value != null)
                            {
                                strSrcPropValue = objPropertyGrid.GetCustomProperty(strSourceProp).Value.ToString();
                            }

                            if (strSrcPropValue != string.Empty)
                            {
                                unionColInfo = null;
                                uniColMapList.TryGetValue(strSourceProp, out unionColInfo);
                                SlnModelActionColumnInfo columnInfo;
                                if (unionColInfo != null && unionColInfo.srcColInfo != null)
                                {
                                    // Matches on the trimmed underlying ColumnName, not the alias,
                                    // and then shows the alias, because AliasName is the combo
                                    // column's value member.
                                    columnInfo = unionColInfo.srcColInfo.Find(info =>
                                        info.ColumnName.Trim().CompareTo(mappedColumns[iSrcPropId - 1].Trim()) == 0);

                                    // Source1 cells are left alone: SetMatchingColumn already
                                    // filled them in Source1's column order, and that column is
                                    // read-only.
                                    if (strSourceProp != "Source1")
                                    {
                                        if (columnInfo != null)
                                        {
                                            dgvUnionColumns.Rows[rows].Cells[strSourceProp].Value = columnInfo.AliasName;
                                        }
                                        else
                                        {
                                            // A stored "<NULL>", or a column that no longer exists
                                            // in the source, shows as "<NULL>". The "<NULL>" entry
                                            // that LoadSourceFields adds has an empty ColumnName,
                                            // so it never matches the stored text.
                                            SlnModelActionColumnInfo columnInfo1 = new SlnModelActionColumnInfo();

                                            columnInfo1.AliasName = "<NULL>";
                                            dgvUnionColumns.Rows[rows].Cells[strSourceProp].Value = columnInfo1.AliasName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Spreads iColumnWidth over the grid using the number of loaded sources.
                GlobalFunctions.SetGridColumnWidths(iColumnWidth, this.dgvUnionColumns, uniColMapList.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets the property values(Source Table, Slowly Changing, etc) for the selected action and display it in the property grid.
        /// </summary>
        void LoadProperties()
        {
            try
            {
                
                // The action type this control works with. The same value is passed to
                // ModelAction_Add as (short)9.
                int modelActionType = 9;
                if (modelActionType > 0)
                {
                    Nullable<int> res;
                    Nullable<int> modelActionId = new Nullable<int>();
                    DataSet dsPropertyValues = null;

                    BLModels objBLModel = new BLModels(GlobalVariables.InsightConnString);
                    // dsModelActions must be loaded before the source lists are built, because
                    // AddModelActionsList and GetActionType read it.
                    dsModelActions = objBLModel.GetModelActions(this.ModelID, out res);
                    objPropertyGrid.PropertySort = PropertySort.NoSort;
                    this.pnlPropertyGrid.Controls.Add(objPropertyGrid);
                    
                    
                    if (Mode == EditModes.New)
                    {
                        // The business layer proposes a name for the new step. Setting it through
                        // ActionName raises isDirty, which is cleared at the end of this branch.
                        ActionName = objBLModelActions.GetNewModelActionName(this.modelID, modelActionType,string.Empty);

                        dsPropertyValues = objBLModelActions.GetModelActionProperties(modelActionType, null, null);

                        // SetProperties creates the CustomProperty objects; the GetCustomProperty
                        // calls below find them only after this runs.
                        objPropertyGrid.SetProperties(dsPropertyValues, false);

                        // Fills the drop-down of every SourceN property that exists and skips any
                        // SourceN the property set does not define.
                        for (int iSrcPropId = 1; iSrcPropId <= GlobalVariables.MergeAllMaxCount; iSrcPropId++)
                        {
                            CustomProperty property = objPropertyGrid.GetCustomProperty("Source" + iSrcPropId.ToString());
                            if (property != null)
                            {
                                this.AddModelActionsList(dsModelActions, property);
                            }
                        }

                        #region For Set the LogStatistics Value

                        CustomProperty LogStatisticsProperty = objPropertyGrid.GetCustomProperty("LogStatistics");
                        // The model-wide setting becomes this step's starting value. When it is
                        // "Default Log" or "Default Don't Log" the property is locked, so the step
                        // follows the model setting.
                        string strLogStatisticsValue = objBLModelActions.GetGlobalSettingsValue(LogStatisticsProperty.PropertyID, this.modelID);
                        if (LogStatisticsProperty != null)
                        {
                            LogStatisticsProperty.Value = strLogStatisticsValue;
                            if (LogStatisticsProperty.Value.ToString() == "Default Log" || LogStatisticsProperty.Value.ToString() == "Default Don't Log")
                            {
                                LogStatisticsProperty.ReadOnly = true;
                            }
                        }

                        #endregion

                        #region For Set the LogResults Value

                        CustomProperty LogResultsProperty = objPropertyGrid.GetCustomProperty("LogResults");
                        // The same rule as for LogStatistics, here with the two "Default Archive"
                        // values.
                        string strLogResultsValue = objBLModelActions.GetGlobalSettingsValue(LogResultsProperty.PropertyID, this.modelID);

                        if (LogResultsProperty != null)
                        {
                            LogResultsProperty.Value = strLogResultsValue;

                            if (LogResultsProperty.Value.ToString() == "Default Archive" || LogResultsProperty.Value.ToString() == "Default Don't Archive")
                            {
                                LogResultsProperty.ReadOnly = true;
                            }
                        }

                        #endregion
                        // A new step with only default values starts clean, even though ActionName
                        // was set above.
                        isDirty = false;
                    }

                    if (Mode == EditModes.Update)
                    {
                        SlnModelAction slnModelAction = objBLModelActions.GetSelectedModelAction(Convert.ToInt32(ModelActionID.ToString()));

                        int modelActionCount = 0;
                        int iSrcPropId;

                        #region Setting the Model Action name and description

                        if (slnModelAction != null)
                        {
                            #region Get the Union Column Info

                            // The step's own saved output columns. SetMatchingColumn later reads
                            // the display names saved in their AliasName.
                            sourceColumnsList = objBLModelActionColumnInfo.GetModelActionColumnInfo(this.ModelActionID);
                            #endregion

                            // Setting these through the setters raises isDirty; the flag is
                            // cleared at the end of this branch.
                            ActionName = slnModelAction.ModelActionName.Trim();
                            ActionDescription = slnModelAction.ModelActionDescription.Trim();

                            // Passing this ModelActionID returns the saved values, so each SourceN
                            // property arrives holding its parent's ID.
                            dsPropertyValues = objBLModelActions.GetModelActionProperties(modelActionType, this.ModelActionID, null);
                            objPropertyGrid.SetProperties(dsPropertyValues, false);

                            for (iSrcPropId = 1; iSrcPropId <= GlobalVariables.MergeAllMaxCount; iSrcPropId++)
                            {
                                string strSourceProp = "Source" + iSrcPropId.ToString();

                                string strSrcPropValue = string.Empty;

                                CustomProperty srcProperty = objPropertyGrid.GetCustomProperty(strSourceProp);

                                if (srcProperty != null)
                                {
                                    // Turns the stored ID into the parent's name and installs the
                                    // drop-down. It must run before the check below, which reads
                                    // the converted value.
                                    this.AddModelActionsList(dsModelActions, srcProperty);
                                }

                                if (srcProperty != null && srcProperty.Value != null)
                                {
                                    strSrcPropValue = srcProperty.Value.ToString();
                                }

                                int iParentModelActionID = 0;

                                if (strSrcPropValue != string.Empty)
                                {
                                    // Turns the name back into the parent's ID, or -1 when no
                                    // drop-down entry carries that name.
                                    iParentModelActionID = GetParentModelActionID(srcProperty.Value.ToString().Trim(), srcProperty);

                                    // The Source1 and Source2 parents are kept for the add or
                                    // update call; later sources are linked by AddParentsToUnion
                                    // when the step is saved.
                                    if (strSourceProp == "Source1")
                                    {
                                        leftParentModelActionId = iParentModelActionID;
                                    }
                                    else if (strSourceProp == "Source2")
                                    {
                                        rightParentModelActionId = iParentModelActionID;
                                    }

                                    if (iParentModelActionID >= 0)
                                    {
                                        // sourceColumnsListLeft must hold this source's columns
                                        // before LoadSourceFields reads it. The same list object
                                        // becomes the entry's srcColInfo, so the "<NULL>" entry
                                        // that LoadSourceFields inserts appears in both.
                                        sourceColumnsListLeft = objBLModelActionColumnInfo.GetModelActionColumnInfo(iParentModelActionID);

                                        // An entry created earlier for the same SourceN is kept as
                                        // it is.
                                        if (!uniColMapList.ContainsKey(strSourceProp))
                                        {
                                            unionColInfo = new UnionColumnInfo();

                                            unionColInfo.iModeActionID = iParentModelActionID;
                                            unionColInfo.strSrcProperty = strSourceProp;
                                            unionColInfo.srcColInfo = sourceColumnsListLeft;
                                            uniColMapList.Add(strSourceProp, unionColInfo);
                                        }

                                        string strModelActionType = this.GetActionType(iParentModelActionID);

                                        LoadSourceFields(strSourceProp);

                                    }
                                    // Counts every filled source, including any whose name did not
                                    // resolve to an ID.
                                    modelActionCount++;
                                }
                            }

                            // A union needs at least two sources. With fewer, the message is shown
                            // and loading continues.
                            if (modelActionCount < 2)
                            {
                                MessageBox.Show("Source Not available.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            // Runs after all sources are loaded, so each combo column already has
                            // its items and each row has its Source1 value.
                            LoadUnionGrid();

                            CustomProperty name = objPropertyGrid.GetCustomProperty("Name");
                            if (name != null)
                            {
                                // Name is hidden because SetNameProperty fills it from ActionName
                                // before each save.
                                name.Visible = false;
                            }

                            // In Update mode the saved value is kept; only the lock is applied
                            // when the model-wide setting is one of the "Default" values.
                            CustomProperty LogStatisticsProperty = objPropertyGrid.GetCustomProperty("LogStatistics");
                            string strLogStatisticsValue = objBLModelActions.GetGlobalSettingsValue(LogStatisticsProperty.PropertyID, this.modelID);

                            if (strLogStatisticsValue != null)
                            {
                                if (strLogStatisticsValue == "Default Log" || strLogStatisticsValue == "Default Don't Log")
                                {
                                    LogStatisticsProperty.ReadOnly = true;
                                }
                            }
                            #endregion

                            CustomProperty LogResultsProperty = objPropertyGrid.GetCustomProperty("LogResults");
                            // The same locking rule for LogResults with the two "Default Archive"
                            // values.
                            string strLogResultsValue = objBLModelActions.GetGlobalSettingsValue(LogResultsProperty.PropertyID, this.modelID);

                            if (strLogResultsValue != null)
                            {
                                if (strLogResultsValue == "Default Archive" || strLogResultsValue == "Default Don't Archive")
                                {
                                    LogResultsProperty.ReadOnly = true;
                                }
                            }
                        }

                        // Restoring the saved state raised isDirty through the setters and cell
                        // changes, so the flag is cleared here.
                        isDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool ValidateSourceSelected(string strSource,string strSourceVal)
        {
            // Checks, in this order, that Source1 is filled, that Source2 is filled, that no other
            // SourceN holds strSourceVal, and that Source3 onward have no gaps. Each failure shows
            // a message and returns false.
            string strChkSrc = "Source1";
            string strChkSrcVal = string.Empty;

            CustomProperty property = objPropertyGrid.GetCustomProperty(strChkSrc);
            if (property != null && property.Value != null)
            {
                strChkSrcVal = objPropertyGrid.GetCustomProperty(strChkSrc).Value.ToString();
            }

            if (strChkSrc.CompareTo("Source1") == 0)
            {
                if (strChkSrcVal == string.Empty)
                {
                    MessageBox.Show(Resources.SourceSelectOne, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                bIsSrcOneSelected = true;

                // When Source1 is the one being checked, the method returns after the first test.
                // This lets Source1 be chosen while Source2 is still empty.
                if (strChkSrc == strSource)
                {
                    return true;
                }
            }

            strChkSrc = "Source2";
            strChkSrcVal = string.Empty;

            property = objPropertyGrid.GetCustomProperty(strChkSrc);
            if (property != null && property.Value != null)
            {
                strChkSrcVal = objPropertyGrid.GetCustomProperty(strChkSrc).Value.ToString();
            }

            if (strChkSrc.CompareTo("Source2") == 0)
            {
                if (strChkSrcVal == string.Empty)
                {
                    MessageBox.Show(Resources.SourceSelectTwo, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Reset to 2 on every call, so the gap check below always starts counting from
                // Source2.
                iPrevCorrect = 2;
                bIsSrcTwoSelected = true;
            }
            for (int iSrcPropId = 1; iSrcPropId <= GlobalVariables.MergeAllMaxCount; iSrcPropId++)
            {
                strChkSrc = "Source" + iSrcPropId.ToString();

                strChkSrcVal = string.Empty;

                property = objPropertyGrid.GetCustomProperty(strChkSrc);
                if (property != null && property.Value != null)
                {
                    strChkSrcVal = objPropertyGrid.GetCustomProperty(strChkSrc).Value.ToString();
                }

                if (strChkSrcVal != string.Empty)
                {
                    // The same action chosen under another SourceN is rejected. The entry under
                    // strSource is the new choice itself and is not compared with itself.
                    if (strChkSrcVal.CompareTo(strSourceVal) == 0 && strChkSrc != strSource)
                    {
                        MessageBox.Show(Resources.SourceAlreadySelected, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    if (iSrcPropId > 2) //As Source1 and Source2 can be re-ordered, we need to consider Sourc3-10.  
                    {
                        // Example: Source1, Source2 and Source4 are filled. At Source4 the counter
                        // goes from 2 to 3, which is not 4, so the user is told to fill the next
                        // source first.
                        iPrevCorrect++;
                        if (iPrevCorrect != iSrcPropId)
                        {
                            MessageBox.Show(Resources.SourceSelectNext, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private void LoadSourceFields(string strPropertyName)
        {
            try
            {
                UnionColumnInfo unionColInfo = null;
                uniColMapList.TryGetValue(strPropertyName, out unionColInfo);

                // Only sources that already have a map entry are loaded; any other name returns
                // without changing the grid.
                if (unionColInfo == null)
                {
                    return;
                }
                if (strPropertyName.CompareTo("Source1") == 0)
                {
                    // Only Source1 sets the row count: one row per Source1 column, counted before
                    // the "<NULL>" entry is inserted below. For example, a source with 4 columns
                    // gives 4 rows.
                    dgvUnionColumns.RowCount = unionColInfo.srcColInfo.Count;
                }

                dgvUnionColumns.AutoGenerateColumns = false;

                if (sourceColumnsListLeft != null && sourceColumnsListLeft.Count > 0)
                {
                    // The combo column is found by the SourceN name, which matches the column
                    // names set in the designer.
                    DataGridViewComboBoxColumn cmbColumn = dgvUnionColumns.Columns[unionColInfo.strSrcProperty] as DataGridViewComboBoxColumn;
                    cmbColumn.DataSource = unionColInfo.srcColInfo;
                    // Both the stored value and the shown text of each cell are the column's
                    // alias. Code that needs the column name looks the alias up in a column list.
                    cmbColumn.ValueMember = "AliasName";
                    cmbColumn.DisplayMember = "AliasName";

                    // The column header shows the name of the action chosen for this source.
                    cmbColumn.HeaderText = objPropertyGrid.GetCustomProperty(unionColInfo.strSrcProperty).Value.ToString();
                    cmbColumn.Visible = true;

                    // srcColList is rebuilt from sourceColumnsListLeft, so callers must set that
                    // field to this same source's columns just before calling.
                    unionColInfo.srcColList.Clear();

                    foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsListLeft)
                    {
                        unionColInfo.srcColList.Add(columnInfo.AliasName.Trim());
                    }

                    // Index 0 is reserved for "<NULL>" in both srcColList and srcColInfo. From
                    // index 1 on, entry i of each list is the same source column, and
                    // SetMatchingColumn relies on this.
                    unionColInfo.srcColList.Insert(0, "<NULL>");

                    {
                        SlnModelActionColumnInfo columnInfo1 = new SlnModelActionColumnInfo();

                        columnInfo1.AliasName = "<NULL>";
                        columnInfo1.ColumnName = string.Empty;
                        unionColInfo.srcColInfo.Insert(0, columnInfo1);
                        // Fills the new column's cells. For Source1 this lays out the rows
                        // themselves; for any other source it makes a first guess by column name.
                        SetMatchingColumn(unionColInfo.strSrcProperty, cmbColumn.HeaderText.Trim());
                    }
                }

                // Recomputes column widths now that another source column may be visible.
                GlobalFunctions.SetGridColumnWidths(iColumnWidth, this.dgvUnionColumns, uniColMapList.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetMatchingColumn(string rightCol, string strPropValue)
        {
            try
            {
                // strPropValue is not used. Nothing happens while the grid has fewer than two
                // columns or when no column name is given.
                if (this.dgvUnionColumns.Columns.Count < 2 || rightCol == string.Empty)
                {
                    return;
                }
                DataGridViewComboBoxColumn rightcol = this.dgvUnionColumns.Columns[rightCol] as DataGridViewComboBoxColumn;

                DataGridViewComboBoxColumn leftcol = this.dgvUnionColumns.Columns["Source1"] as DataGridViewComboBoxColumn;

                if (rightCol.CompareTo("Source1") == 0)
                {
                    this.dgvUnionColumns.Columns[0].Visible = true;
                    // Column 1 (Source1) is writable only while its cells are filled and is locked
                    // again below, so the user cannot change which Source1 column a row stands
                    // for.
                    this.dgvUnionColumns.Columns[1].ReadOnly = false;

                    if (dgvUnionColumns.Rows.Count > 0)
                    {
                        dgvUnionColumns.Rows[0].Selected = true;
                        // Starts the user in the display-name cell of the first row.
                        dgvUnionColumns.CurrentCell = dgvUnionColumns[0, 0];
                    }

                    // Reads into the shared unionColInfo field; the branch returns early if
                    // Source1 has no map entry.
                    uniColMapList.TryGetValue("Source1", out unionColInfo);

                    if (unionColInfo == null)
                    {
                        return;
                    }

                    // Starts at 1 to skip "<NULL>", so row r gets entry r+1 and the rows follow
                    // Source1's column order. For example, the aliases "<NULL>", "Cust ID", "Name"
                    // give row 0 "Cust ID" and row 1 "Name".
                    int iIndex = 1;
                    foreach (DataGridViewRow row in dgvUnionColumns.Rows)
                    {
                        DataGridViewComboBoxCell rightComboCell = this.dgvUnionColumns.Rows[row.Index].Cells[leftcol.Index] as DataGridViewComboBoxCell;
                        DataGridViewTextBoxCell rightTextBoxCell = this.dgvUnionColumns.Rows[row.Index].Cells[colDisplayName.Index] as DataGridViewTextBoxCell;

                        string strTemp = unionColInfo.srcColList[iIndex];

                        // The alias is mapped back to its ColumnName through
                        // sourceColumnsListLeft, and that name is then looked up in the saved
                        // output columns.
                        SlnModelActionColumnInfo leftcolumnInfo = sourceColumnsListLeft.Find(delegate(SlnModelActionColumnInfo info) { return info.AliasName.Trim().CompareTo(strTemp.Trim()) == 0; });

                        SlnModelActionColumnInfo col = null;
                        if (leftcolumnInfo != null)
                        {
                            col = sourceColumnsList.Find(delegate(SlnModelActionColumnInfo info) { return info.ColumnName.Trim().CompareTo(leftcolumnInfo.ColumnName.Trim()) == 0; });
                        }

                        if (col != null)
                        {
                            // A saved step shows the display name saved for its output column. A
                            // new one starts from Source1's alias, edited in column 0.
                            rightTextBoxCell.Value = col.AliasName.Trim();
                        }
                        else
                        {
                            rightTextBoxCell.Value = leftcolumnInfo.AliasName.Trim();
                        }
                        // The button style is switched on only while the value is set; ending with
                        // Nothing leaves Source1 cells without a drop-down button.
                        rightComboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                        rightComboCell.Value = unionColInfo.srcColInfo[iIndex].AliasName;
                        rightComboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        iIndex++;
                    }

                    iActionsCount++;

                    this.dgvUnionColumns.Columns[1].ReadOnly = true;

                    // The display-name column is shown once Source1 has filled the rows;
                    // RemoveAllSources hides it again.
                    colDisplayName.Visible = true;

                    return;
                }

                string strColName = string.Empty;
                // For any other source each row gets a first guess. The row's Source1 alias is
                // found in sourcePreviousColumnsList, its ColumnName is looked up among the new
                // source's columns, and that column's alias is shown. For example, row "Cust ID"
                // for CustID, with the new source naming CustID "Customer", shows "Customer".
                foreach (DataGridViewRow row in dgvUnionColumns.Rows)
                {
                    DataGridViewComboBoxCell leftComboCell = this.dgvUnionColumns.Rows[row.Index].Cells[leftcol.Index] as DataGridViewComboBoxCell;

                    DataGridViewComboBoxCell rightComboCell = this.dgvUnionColumns.Rows[row.Index].Cells[rightcol.Index] as DataGridViewComboBoxCell;

                    // Cleared first, so a row with no match ends as "<NULL>" instead of keeping an
                    // earlier value.
                    rightComboCell.Value = null;

                    strColName = leftComboCell.Value.ToString();

                    unionColInfo = null;
                    uniColMapList.TryGetValue(rightCol, out unionColInfo);

                    if (unionColInfo != null)
                    {
                        if (sourceColumnsListLeft != null && sourceColumnsListLeft.Count > 0)
                        {
                            // LoadProperties adds nothing to sourcePreviousColumnsList. While the
                            // list is empty every guess here is "<NULL>", until LoadUnionGrid
                            // writes the stored choices.
                            SlnModelActionColumnInfo sourcePrevColumnInfo = sourcePreviousColumnsList.Find(delegate(SlnModelActionColumnInfo info) { return info.AliasName.Trim().CompareTo(strColName.Trim()) == 0; });

                            SlnModelActionColumnInfo sourceColumnInfo = null;
                            if (sourcePrevColumnInfo != null)
                            {
                                sourceColumnInfo = sourceColumnsListLeft.Find(delegate(SlnModelActionColumnInfo info) { return info.ColumnName.Trim().CompareTo(sourcePrevColumnInfo.ColumnName.Trim()) == 0; });
                            }

                            if (sourceColumnInfo != null)
                            {
                                rightComboCell.Value = sourceColumnInfo.AliasName;
                            }
                        }

                        if (rightComboCell.Value == null)
                        {
                            SlnModelActionColumnInfo columnInfo = new SlnModelActionColumnInfo();

                            columnInfo.AliasName = "<NULL>";
                            rightComboCell.Value = columnInfo.AliasName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            iActionsCount++;
        }

        private void AddParentsToUnion()
        {
            try
            {
                // Starts at Source3 because Source1 and Source2 go in as the left and right
                // parents of ModelAction_Add or UpdateModelAction. ModelActionID must already be
                // set, so btnSave_Click calls this after the add or update.
                for (int iSrcPropId = 3; iSrcPropId <= GlobalVariables.MergeAllMaxCount; iSrcPropId++)
                {
                    string strSourceProp = "Source" + iSrcPropId.ToString();

                    string strSrcPropValue = string.Empty;

                    CustomProperty srcProperty = objPropertyGrid.GetCustomProperty(strSourceProp);

                    if (srcProperty != null && srcProperty.Value != null)
                    {
                        strSrcPropValue = objPropertyGrid.GetCustomProperty(strSourceProp).Value.ToString();
                    }

                    if (strSrcPropValue != string.Empty)
                    {
                        int iParentModelActionID = GetParentModelActionID(srcProperty.Value.ToString().Trim(), srcProperty);

                        // Only positive IDs are linked; a name that does not resolve gives -1 and
                        // is skipped.
                        if (iParentModelActionID > 0)
                        {
                            objBLModelActions.AddParent(ModelID, ModelActionID, iParentModelActionID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetNameProperty()
        {
            try
            {
                CustomProperty nameProperty = objPropertyGrid.GetCustomProperty("Name");

                if (nameProperty != null)
                {
                    // The hidden Name property carries the action name into the metadata, so
                    // btnSave_Click calls this before building it.
                    nameProperty.Value = ActionName.Trim();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string GetAliasName(string strColumnName)
        {
            try
            {
                int iIndex = 0;
                foreach (DataGridViewRow row in dgvUnionColumns.Rows)
                {
                    if (row.Cells[iIndex].Value != null && row.Cells[iIndex].Value.ToString().Trim().Equals(strColumnName))
                    {
                        return row.Cells[iIndex].Value.ToString().Trim();
                    }

                    iIndex++;
                }

                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private SlnModelActionColumnInfo GetColumnInfo(string strColumn, string strSource)
        {
            try
            {
                // Returns the first column of the given source whose alias equals strColumn
                // exactly, which is case-sensitive and untrimmed. It returns null for an empty
                // source name, a source without a map entry, or no match.
                if (strSource.Length > 0)
                {
                    UnionColumnInfo unionColInfo = null;
                    uniColMapList.TryGetValue(strSource, out unionColInfo);

                    if (unionColInfo == null)
                    {
                        return null;
                    }

                    if (unionColInfo.srcColInfo != null && unionColInfo.srcColInfo.Count > 0)
                    {
                        foreach (SlnModelActionColumnInfo columnInfo in unionColInfo.srcColInfo)
                        {
                            if (columnInfo.AliasName == strColumn)
                            {
                                return columnInfo;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        private void SetColumnInfo()
        {
            try
            {
                // Rebuilds the step's output columns from the grid, one per row. btnSave_Click
                // calls it before writing metadata, and SaveColumnNames stores the result.
                sourceColumnsList.Clear();

                foreach (DataGridViewRow row in dgvUnionColumns.Rows)
                {
                    SlnModelActionColumnInfo columnInfo = null;
                    // Takes the first cell from column 1 onward that holds something other than
                    // "<NULL>". Column 1 is Source1 and SetMatchingColumn fills it, so the loop
                    // normally stops there.
                    for (int iColIndex = 1; iColIndex < this.dgvUnionColumns.ColumnCount; iColIndex++)
                    {
                        if (row.Cells[iColIndex].Value != null && row.Cells[iColIndex].Value.ToString().Trim() != "<NULL>")
                        {
                            // The lookup always uses Source1's columns. A row whose first filled
                            // cell has an alias that is not in Source1's list adds nothing.
                            columnInfo = GetColumnInfo(row.Cells[iColIndex].Value.ToString().Trim(), "Source1");
                            break;
                        }
                    }

                    if (columnInfo != null)
                    {
                        // Copies Source1's column definition but stores the display name from
                        // column 0 as the alias. For example, CustID with alias "Cust ID" and
                        // display name "Customer Key" is saved as CustID with alias "Customer
                        // Key".
                        sourceColumnsList.Add(new SlnModelActionColumnInfo(columnInfo.ModelActionID, columnInfo.TableSchema, columnInfo.TableName, columnInfo.ColumnName, columnInfo.DataType,
                            columnInfo.ColumnDefault, columnInfo.IsNullable, columnInfo.CharacterMaximumLength,
                            columnInfo.NumericPrecision,
                              columnInfo.NumericPrecisionRadix,
                                columnInfo.NumericScale,
                                row.Cells[0].Value.ToString().Trim()));


                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void SaveColumnNames()
        {
            try
            {
                // With an empty list nothing is written, and in Update mode the old rows are kept.
                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                {
                    BLModelActionColumnInfo blModelActionColumnInfo = new BLModelActionColumnInfo(GlobalVariables.InsightConnString);

                    // Update replaces the saved columns: every row for this action is deleted
                    // first, then the list is added again in grid order.
                    if (mode == EditModes.Update)
                    {
                        blModelActionColumnInfo.DeleteModelActionColumnInfo(this.ModelActionID);
                    }
                    foreach (SlnModelActionColumnInfo info in sourceColumnsList)
                    {
                        blModelActionColumnInfo.AddModelActionColumnInfo(
                            this.ModelActionID,
                            info.TableSchema.Trim(), info.TableName.Trim(), info.ColumnName.Trim(),
                            info.DataType.Trim(), info.ColumnDefault.Trim(), info.IsNullable.Trim(),
                            info.CharacterMaximumLength == null ? null : info.CharacterMaximumLength,
                            info.NumericPrecision == null ? null : info.NumericPrecision,
                            info.NumericPrecisionRadix == null ? null : info.NumericPrecisionRadix,
                            info.NumericScale == null ? null : info.NumericScale,
                            info.AliasName.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Event Handlers

        private void objPropertyGrid_Leave(object sender, EventArgs e)
        {
            // The three Leave handlers chain focus: description to property grid to union grid,
            // and Cancel back to the action name.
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

        /// <summary>
        /// Occurs when any of the properties of the property grid are modified.
        /// </summary>
        void objPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {

                // The changed property's name is also the name of its combo column in
                // dgvUnionColumns, which is how Source1 to SourceN reach their columns below.
                string strColumn = ((CustomPropertyDescriptor)e.ChangedItem.PropertyDescriptor).Name;

                // The log settings have no grid column and are saved as plain values, so nothing
                // else happens for them.
                if (strColumn == "LogResults" || strColumn == "LogStatistics")
                {
                    return;
                }

                // Choosing blank where nothing was set changes nothing.
                if (Convert.ToString(e.ChangedItem.Value) == string.Empty && e.OldValue == null)
                {
                    return;
                }

                strColumn.Replace(" ", "");

                DataGridViewComboBoxColumn cb = this.dgvUnionColumns.Columns[strColumn] as DataGridViewComboBoxColumn;

                if (e.ChangedItem.Value == e.OldValue || Convert.ToString(e.ChangedItem.Value).Length <= 0)
                {
                    // Clearing a source unbinds and hides its column and drops its map entry.
                    // Clearing Source1 also clears every other source, because the rows are built
                    // from Source1.
                    if (e.OldValue.ToString().Length > 0 && Convert.ToString(e.ChangedItem.Value).Length <= 0)
                    {
                        cb.DataSource = null;
                        cb.Visible = false;
                        uniColMapList.Remove(strColumn);

                        if (strColumn == "Source1")
                        {
                            RemoveAllSources();
                        }
                    }
                    return;
                }

                // A new choice starts from scratch: the old column and map entry are dropped
                // first, and for Source1 all other sources too, so the code below rebuilds them.
                if (e.ChangedItem.Value != e.OldValue)
                {
                    cb.DataSource = null;
                    cb.Visible = false;
                    uniColMapList.Remove(strColumn);

                    if (strColumn == "Source1")
                    {
                        RemoveAllSources();
                    }
                }

                CustomProperty property = objPropertyGrid.GetCustomProperty(strColumn);

                isDirty = true;
                // leftParentModelActionId is reused here for whichever source changed;
                // btnSave_Click sets it again from Source1 while encoding the grid rows.
                leftParentModelActionId = GetParentModelActionID(e.ChangedItem.Value.ToString().Trim(), property);
                if (leftParentModelActionId >= 0)
                {
                    // A rejected choice, such as Source1 missing, a duplicate or a gap, is undone:
                    // the column stays hidden and the property is cleared.
                    if (!ValidateSourceSelected(strColumn, e.ChangedItem.Value.ToString()))
                    {
                        cb = this.dgvUnionColumns.Columns[strColumn] as DataGridViewComboBoxColumn;
                        cb.DataSource = null;
                        cb.Visible = false;
                        uniColMapList.Remove(strColumn);
                        property.Value = null;
                        return;
                    }

                    // Columns are fetched only when this source has no entry yet.
                    if (!uniColMapList.ContainsKey(strColumn))
                    {
                        unionColInfo = new UnionColumnInfo();

                        unionColInfo.iModeActionID = leftParentModelActionId;
                        unionColInfo.strSrcProperty = strColumn;
                        unionColInfo.srcColInfo = objBLModelActionColumnInfo.GetModelActionColumnInfo(leftParentModelActionId);
                        uniColMapList.Add(strColumn, unionColInfo);

                        // The outgoing sourceColumnsListLeft is added to sourcePreviousColumnsList
                        // before being replaced, so SetMatchingColumn can turn Source1 aliases
                        // back into column names. That list only grows.
                        if (sourceColumnsListLeft != null && sourceColumnsListLeft.Count > 0)
                        {
                            sourcePreviousColumnsList.AddRange(sourceColumnsListLeft);
                        }

                        // Must be replaced before LoadSourceFields, which reads it as the new
                        // source's columns.
                        sourceColumnsListLeft = objBLModelActionColumnInfo.GetModelActionColumnInfo(leftParentModelActionId);

                        this.LoadSourceFields(strColumn);

                        objBLModelActions.GetModelActionProperties(null, leftParentModelActionId, null);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// We use the model actions based on the constant ModelActionType. 
        /// </summary>
        void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Name must be filled before the properties are serialized below.
                SetNameProperty();

                CustomProperty Source1Prop = objPropertyGrid.GetCustomProperty("Source1");
                // For Source1 the call checks only that Source1 is set. The Source2 call adds the
                // Source2, duplicate and gap checks.
                if (!ValidateSourceSelected("Source1", (Source1Prop.Value == null ? string.Empty : Source1Prop.Value.ToString())))
                {
                    return;
                }

                CustomProperty Source2Prop = objPropertyGrid.GetCustomProperty("Source2");
                if (!ValidateSourceSelected("Source2", (Source2Prop.Value == null ? string.Empty : Source2Prop.Value.ToString())))
                {
                    return;
                }

                if (CheckNull())
                {
                    StringBuilder metadata = new StringBuilder();

                    List<CustomProperty> lstProperties = objPropertyGrid.GetAllProperties();

                    if (lstProperties != null && lstProperties.Count > 0)
                    {
                        BLModels blModel = new BLModels(GlobalVariables.InsightConnString);
                        SlnModel model = blModel.GetSelectedModel(ModelID);
                        // Log table name joins the model name, the action name and "_Log". For
                        // example, model "Sales" and action "Union1" give "Sales_Union1_Log".
                        string tableName = model.ModelName.Trim() + "_" + ActionName.Trim() + "_Log";

                        DataGridViewRow row = dgvUnionColumns.Rows[0];
                        int iCount = 0;
                        // Must run before the loop, because ColumnName, LogTableScript and
                        // LogColumnMap all read the rebuilt sourceColumnsList.
                        SetColumnInfo();

                        // Each property becomes "PropertyID=value", and entries are separated by
                        // "[;;]". UnionAllColumn and ColumnName add their own separator and
                        // continue; Source properties add theirs and skip the shared one at the
                        // end of the loop.
                        foreach (CustomProperty property in lstProperties)
                        {
                            int parentModelActionID = 0;

                            String strPropertyTemp = String.Empty;

                            // Only names longer than six characters can start with "Source";
                            // shorter names such as "Name" keep an empty prefix and are handled as
                            // ordinary properties.
                            if (property.Name.Length > 6)
                            {
                                strPropertyTemp = property.Name.Substring(0, 6);
                            }

                            if (strPropertyTemp != "Source")
                            {
                                metadata.Append(property.PropertyID.ToString().Trim());
                                metadata.Append("=");
                            }

                            // Stores the mapping that LoadUnionGrid replays, as column names
                            // rather than aliases.
                            if (property.Name == "UnionAllColumn")
                            {
                                int iRows = 0;
                                foreach (DataGridViewRow row1 in dgvUnionColumns.Rows)
                                {
                                    for (int iSrcPropId = 1; iSrcPropId <= GlobalVariables.MergeAllMaxCount; iSrcPropId++)
                                    {
                                        string strSrcPropValue = string.Empty;
                                        string strSourceProp = "Source" + iSrcPropId.ToString();
                                        string strTemp = string.Empty;

                                        CustomProperty srcProperty = objPropertyGrid.GetCustomProperty(strSourceProp);

                                        if (srcProperty != null && srcProperty.Value != null)
                                        {
                                            strSrcPropValue = objPropertyGrid.GetCustomProperty(strSourceProp).Value.ToString();
                                        }

                                        if (strSrcPropValue != string.Empty)
                                        {
                                            int iParentModelActionID = GetParentModelActionID(srcProperty.Value.ToString().Trim(), srcProperty);

                                            // Columns are read fresh from the source action, so
                                            // each alias is turned into its current ColumnName. An
                                            // alias that no longer exists writes an empty part.
                                            List<SlnModelActionColumnInfo> columns = objBLModelActionColumnInfo.GetModelActionColumnInfo(iParentModelActionID);


                                            // These fields are set again for every row; the last
                                            // values go to the add or update call.
                                            if (strSourceProp == "Source1")
                                            {
                                                leftParentModelActionId = iParentModelActionID;
                                            }
                                            else if (strSourceProp == "Source2")
                                            {
                                                rightParentModelActionId = iParentModelActionID;
                                            }
                                            strTemp = row1.Cells[strSourceProp].Value.ToString().Trim();

                                            if (strTemp != "<NULL>")
                                            {
                                                // The alias is compared trimmed on both sides.
                                                SlnModelActionColumnInfo columnInfo = columns.Find(info => info.AliasName.Trim().CompareTo(strTemp.Trim()) == 0);

                                                if (columnInfo != null)
                                                {
                                                    metadata.Append(columnInfo.ColumnName.Trim());
                                                }
                                            }
                                            else
                                            {
                                                metadata.Append("<NULL>");
                                            }
                                            metadata.Append("|");
                                        }
                                    }

                                    // Removes the '|' after the row's last part. For example, the
                                    // parts CustID and ClientID become "CustID|ClientID", and rows
                                    // are joined by ';' with none after the last row.
                                    metadata.Remove(metadata.Length - 1, 1);
                                    if (iRows < dgvUnionColumns.Rows.Count - 1)
                                    {
                                        metadata.Append(";");
                                    }
                                    iRows++;
                                }

                                metadata.Append("[;;]");
                                iCount++;
                                continue;
                            }

                            if (property.Name == "ColumnName")
                            {
                                // Writes the output column names in grid order, joined by ';', for
                                // example "CustID;Name".
                                int i1 = 0;

                                foreach (SlnModelActionColumnInfo columnInfo in sourceColumnsList)
                                {
                                    metadata.Append(columnInfo.ColumnName.Trim());

                                    if (i1 < sourceColumnsList.Count - 1)
                                    {
                                        metadata.Append(";");
                                    }
                                    i1++;
                                }

                                metadata.Append("[;;]");
                                iCount++;
                                continue;
                            }

                            // Source properties store the parent's ModelActionID, not its name;
                            // AddModelActionsList turns it back into a name on load. An unset or
                            // unresolved source appends DBNull.Value, whose text is empty, so only
                            // "ID=" is written.
                            if (strPropertyTemp == "Source")
                            {
                                metadata.Append(property.PropertyID.ToString().Trim());
                                metadata.Append("=");
                                if (property.Value != null && property.Value.ToString() != string.Empty)
                                {
                                    parentModelActionID = GetParentModelActionID(property.Value.ToString(), property);

                                    if (parentModelActionID > 0)
                                    {
                                        metadata.Append(parentModelActionID);
                                    }
                                    else metadata.Append(DBNull.Value);
                                }

                                else metadata.Append(DBNull.Value);


                                //Appends [;;] After every metadata (which is sent from the client to indicate the starting and ending of the metadata properties.)
                                metadata.Append("[;;]");
                            }
                            else if (property.Name == "LogTableScript")
                            {
                                // Builds a T-SQL script that drops the log table if it exists and
                                // creates it again with the output columns. Names are
                                // bracket-quoted with ']' doubled, and inside the N'...' literal
                                // single quotes are doubled too.
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    string quotedTableName = tableName.Trim().Replace("]", "]]");
                                    string ifPart = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + quotedTableName.Replace("'", "''") + "]') AND type in (N'U')) DROP TABLE [" + quotedTableName + "]\n";

                                    StringBuilder sbCreateTable = new StringBuilder(ifPart + "CREATE TABLE ");
                                    sbCreateTable.Append("[" + quotedTableName + "] (");
                                    int iCount1 = 0;

                                    foreach (SlnModelActionColumnInfo info in sourceColumnsList)
                                    {
                                        // Examples of the type suffix: nvarchar of length 50 gives
                                        // "nvarchar(50) ", decimal of precision 18 and scale 2
                                        // gives "decimal(18, 2) ", and varchar of length -1 gives
                                        // "varchar(max) ".
                                        sbCreateTable.Append("[" + info.ColumnName.Trim().Replace("]", "]]") + "] " + info.DataType.Trim());

                                        if (info.CharacterMaximumLength != null && info.CharacterMaximumLength > 0)
                                        {
                                            sbCreateTable.Append("(" + info.CharacterMaximumLength.Value.ToString() + ") ");
                                        }

                                        if (info.DataType == "numeric" || info.DataType == "decimal")
                                        {
                                            // Precision and scale are read through .Value, so
                                            // numeric and decimal columns need both set.
                                            sbCreateTable.Append("(" + info.NumericPrecision.Value.ToString() + ", " + info.NumericScale.Value.ToString() + ") ");
                                        }
                                        else if (info.DataType == "varchar" ||
                                                info.DataType == "nvarchar" ||
                                                info.DataType == "char" ||
                                                info.DataType == "nchar")
                                        {
                                            if (info.CharacterMaximumLength == -1)
                                            { 
                                                sbCreateTable.Append("(");
                                                sbCreateTable.Append("max");
                                                sbCreateTable.Append(") ");
                                            }
                                        }

                                        // Columns are separated by ", " with none after the last
                                        // one, before the closing parenthesis.
                                        if (iCount1 < sourceColumnsList.Count - 1)
                                        {
                                            sbCreateTable.Append(", ");
                                        }

                                        iCount1++;
                                    }
                                    sbCreateTable.Append(")");
                                    metadata.Append(sbCreateTable.ToString().Trim());
                                }

                            }
                            else if (property.Name == "LogColumnMap")
                            {
                                // Maps each output column to the log column of the same name, for
                                // example "A|A;B|B".
                                if (sourceColumnsList != null && sourceColumnsList.Count > 0)
                                {
                                    StringBuilder colMap = new StringBuilder();
                                    int iCountMap = 0;
                                    foreach (SlnModelActionColumnInfo info in sourceColumnsList)
                                    {
                                        colMap.Append(info.ColumnName.Trim() + "|" + info.ColumnName.Trim());

                                        if (iCountMap < sourceColumnsList.Count - 1)
                                        {
                                            colMap.Append(";");
                                        }
                                        iCountMap++;
                                    }

                                    metadata.Append(colMap.ToString().Trim());
                                }
                            }
                            else if (property.Name == "LogTableName")
                            {
                                // The table name is written bracket-quoted, with any ']' doubled.
                                metadata.Append("[" + tableName.Trim().Replace("]", "]]") + "]");
                            }
                            else if (property.Name == "LogConnectionString")
                            {
                                // The log connection string is looked up for this model when the
                                // step is saved, not taken from the property.
                                metadata.Append(GlobalFunctions.GetLogConnectionString(ModelID));
                            }
                            else
                            {
                                // Any other property is saved as the text of its current value.
                                metadata.Append(property.Value.ToString());
                            }

                            // No separator follows the last property.
                            if (iCount < lstProperties.Count - 1 && strPropertyTemp != "Source")
                            {
                                metadata.Append("[;;]");
                            }
                            iCount++;
                        }
                    }

                    if (Mode == EditModes.New)
                    {
                        // ModelAction_Add returns the new ID, and it is stored in ModelActionID
                        // before AddParentsToUnion and SaveColumnNames use it. A blank description
                        // is saved as null.
                        ModelActionID = objBLModelActions.ModelAction_Add(ModelID, (short)9, ActionName.Trim(), (ActionDescription == null || ActionDescription.Trim().Equals(string.Empty) ? null : ActionDescription.Trim()), GlobalVariables.User, metadata.ToString(), leftParentModelActionId,rightParentModelActionId, null);
                    }
                    else
                    {
                        objBLModelActions.UpdateModelAction(ModelID, ModelActionID, ActionName.Trim(), ActionDescription.Trim(), GlobalVariables.User, metadata.ToString(), leftParentModelActionId, rightParentModelActionId);
                    }
                    // Source3 onward become extra parents here; Source1 and Source2 were passed to
                    // the call above.
                    AddParentsToUnion();
                    SaveColumnNames();

                    isDirty = false;

                    this.IsCancelled = false; // Mono closes a modal form at once, so the editor must see the save before Close.
                    this.ParentForm.Close();
                }
                IsCancelled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // A finally block runs on every exit, including validation returns and caught
                // errors, so the model's modified date is updated each time Save is pressed.
                objBLModels.SetModelModifiedDate(ModelID);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before asking, so IsCancelled is true whether or not the form ends up
                // closing.
                IsCancelled = true;

                if (this.isDirty)
                {
                    // OK closes without saving; Cancel leaves the form open with the edits in
                    // place.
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
        /// An attached handler, even an empty one, keeps DataGridView from showing its own error
        /// dialog, so cell data errors are ignored.
        /// </summary>
        private void dgvUnionColumns_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        
        }

        private void dgvUnionColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any cell change marks the step dirty, including changes made while loading; the
            // constructor clears the flag after loading.
            isDirty = true;
        }

        private void dgvUnionColumns_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Keeps each column free of repeats: when another row holds the same trimmed value in
            // the edited column, the edit is undone and only the first clash is reported. "<NULL>"
            // may repeat. For example, a second "Amount" in column 0 becomes null, and CheckNull
            // then blocks saving until it is renamed.
            DataGridViewCell c = dgvUnionColumns.Rows[e.RowIndex].Cells[e.ColumnIndex];

            if (c.Value != null)
            { 
                foreach (DataGridViewRow row in dgvUnionColumns.Rows)
                {
                    if (row.Index != c.RowIndex)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            if (cell.Value != null && cell.ColumnIndex == c.ColumnIndex && cell.Value.ToString().Trim() == c.Value.ToString().Trim() && c.Value.ToString().Trim() != "<NULL>")
                            {
                                // Column 0 holds display names, so a duplicate is cleared; a
                                // source column falls back to "<NULL>".
                                if (cell.ColumnIndex == 0)
                                {
                                    MessageBox.Show(Properties.Resources.UniqueDisplayName, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    c.Value = null;
                                }
                                else
                                {
                                    MessageBox.Show(Properties.Resources.DuplicateColumnSelection, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    c.Value = "<NULL>";
                                }

                                return;
                            }
                        }
                    }
                }
            }

        }
        #endregion

        private void RemoveAllSources()
        {
            DataGridViewComboBoxColumn cb = null;
            CustomProperty property = null;

            try
            {
                // Starts at 2 because the caller handles Source1's own column. Each later source
                // loses its value, its combo column and its map entry.
                for (int iIndex = 2; iIndex <= GlobalVariables.MergeAllMaxCount; iIndex++)
                {
                    string strColumn = "Source" + iIndex.ToString();

                    cb = this.dgvUnionColumns.Columns[strColumn] as DataGridViewComboBoxColumn;

                    property = objPropertyGrid.GetCustomProperty(strColumn);
                    property.Value = string.Empty;

                    cb.DataSource = null;
                    cb.Visible = false;
                    uniColMapList.Remove(strColumn);
                }

                // The display-name column stays hidden until SetMatchingColumn shows it again for
                // a new Source1.
                colDisplayName.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        public void SetSourceProperty(string strSourceName)
        {
            // Sets Source1 from outside the property grid and rebuilds the grid from it, like
            // choosing Source1 by hand but without ValidateSourceSelected. Every other source is
            // cleared.
            string strColumn = "Source1";

            CustomProperty property = objPropertyGrid.GetCustomProperty("Source1");

            if (property != null)
            {
                property.Value = strSourceName;

                DataGridViewComboBoxColumn cb = this.dgvUnionColumns.Columns[strColumn] as DataGridViewComboBoxColumn;
                cb.DataSource = null;
                cb.Visible = false;
                uniColMapList.Remove(strColumn);

                if (strColumn == "Source1")
                {
                    RemoveAllSources();
                }

                CustomProperty property1 = objPropertyGrid.GetCustomProperty("Source1");

                isDirty = true;
                // A name that is not in the drop-down gives -1, and then nothing is loaded.
                leftParentModelActionId = GetParentModelActionID(strSourceName.Trim(), property1);
                if (leftParentModelActionId >= 0)
                {
                    if (!uniColMapList.ContainsKey(strColumn))
                    {
                        unionColInfo = new UnionColumnInfo();

                        unionColInfo.iModeActionID = leftParentModelActionId;
                        unionColInfo.strSrcProperty = strColumn;
                        unionColInfo.srcColInfo = objBLModelActionColumnInfo.GetModelActionColumnInfo(leftParentModelActionId);
                        uniColMapList.Add(strColumn, unionColInfo);

                        if (sourceColumnsListLeft != null && sourceColumnsListLeft.Count > 0)
                        {
                            // As in the property handler, the outgoing column list is kept for
                            // SetMatchingColumn before it is replaced.
                            sourcePreviousColumnsList.AddRange(sourceColumnsListLeft);
                        }

                        sourceColumnsListLeft = objBLModelActionColumnInfo.GetModelActionColumnInfo(leftParentModelActionId);

                        this.LoadSourceFields(strColumn);

                        objBLModelActions.GetModelActionProperties(null, leftParentModelActionId, null);
                    }
                }
            }
        }

        /// <summary>
        /// One entry per chosen source in uniColMapList, created when the source is picked or
        /// restored.
        /// </summary>
        private class UnionColumnInfo
        {
            /// <summary>
            /// ModelActionID of the action chosen for this source.
            /// </summary>
            public int iModeActionID;
            public string[] strColNames;
            /// <summary>
            /// The SourceN name, which is also the combo column's name in dgvUnionColumns.
            /// </summary>
            public string strSrcProperty = string.Empty;
            /// <summary>
            /// Aliases of the source's columns with "&lt;NULL&gt;" at index 0, rebuilt by
            /// LoadSourceFields.
            /// </summary>
            public List<string> srcColList = new List<string>();
            /// <summary>
            /// Column definitions used as the combo column's DataSource. After LoadSourceFields,
            /// index 0 is a "&lt;NULL&gt;" entry with an empty ColumnName.
            /// </summary>
            public List<SlnModelActionColumnInfo> srcColInfo = new List<SlnModelActionColumnInfo>();
        }
}
        #endregion
}
